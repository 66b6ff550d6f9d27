// Stand-in for the two web servers that WWWFormScore calls and that can't be reached here: the
// newsletter sign-up (www.subscribe.example/xee/subscribe.php) and the reverse geocoding service
// (maps.googleapis.com/maps/api/geocode/xml). It listens on loopback and the game reaches it as its
// HTTP proxy (http_proxy), so the fixed host names that the game names come here. The sign-up is taken
// over HTTPS only: a CONNECT through the proxy reaches a TLS side whose certificate, made at each start
// for www.subscribe.example, is written to the certificate file for the device to trust.
//   dotnet run --project stubs/WebServices -- [url] [sign-ups file] [certificate file]
using System;
using System.Buffers;
using System.Globalization;
using System.IO;
using System.IO.Pipelines;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

WebServices.Build(args.Length > 0 ? args[0] : "http://127.0.0.1:8089", args.Length > 1 ? args[1] : "signups.txt", args.Length > 2 ? args[2] : "webservices.pem").Run();

public static class WebServices {

	/// <summary>Rough bounding boxes: code, name, south, north, west, east. The first box that holds the point wins.</summary>
	static readonly Tuple<string, string, double, double, double, double>[] Countries = {
		Tuple.Create("US", "United States", 24.5, 49.4, -124.8, -66.9),
		Tuple.Create("CA", "Canada", 41.7, 83.1, -141.0, -52.6),
		Tuple.Create("MX", "Mexico", 14.5, 32.7, -118.4, -86.7),
		Tuple.Create("BR", "Brazil", -33.8, 5.3, -74.0, -34.8),
		Tuple.Create("GB", "United Kingdom", 49.9, 60.9, -8.2, 1.8),
		Tuple.Create("FR", "France", 42.3, 51.1, -5.1, 8.2),
		Tuple.Create("ES", "Spain", 36.0, 43.8, -9.3, 3.3),
		Tuple.Create("DE", "Germany", 47.3, 55.1, 5.9, 15.0),
		Tuple.Create("IT", "Italy", 36.6, 47.1, 6.6, 18.5),
		Tuple.Create("IN", "India", 6.7, 35.5, 68.1, 97.4),
		Tuple.Create("JP", "Japan", 24.0, 45.6, 122.9, 146.0),
		Tuple.Create("AU", "Australia", -43.7, -10.7, 113.3, 153.6)
	};

	public static WebApplication Build (string url, string signUpsFile, string certificateFile) {
		X509Certificate2 certificate = Certificate(certificateFile);
		Uri proxy = new Uri(url);
		WebApplication app = null;
		WebApplicationBuilder builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		builder.WebHost.ConfigureKestrel(kestrel => {
			kestrel.Listen(IPAddress.Parse(proxy.Host), proxy.Port, listen => listen.Use(next => Tunnel(next, () => new Uri(app.Urls.First(u => u.StartsWith("https:"))).Port)));
			kestrel.Listen(IPAddress.Loopback, 0, listen => listen.UseHttps(certificate));
		});
		app = builder.Build();
		app.MapGet("/xee/subscribe.php", (HttpRequest request) => {
			if (!request.IsHttps) return "sign-ups are taken over https only";
			string name = request.Query["name"], email = request.Query["email"], city = request.Query["city"];
			if (string.IsNullOrEmpty(email)) return "no sign-up";
			string signUp = "name=" + name + " email=" + email + " city=" + city;
			Console.WriteLine("sign-up: " + signUp);
			File.AppendAllText(signUpsFile, signUp + Environment.NewLine);
			return "subscribed";
		});
		app.MapGet("/maps/api/geocode/xml", (HttpRequest request) => Results.Content(Geocode(request.Query["latlng"]), "application/xml"));
		return app;
	}

	/// <summary>A self-signed certificate for the sign-up host, its PEM written to the file.</summary>
	static X509Certificate2 Certificate (string file) {
		CertificateRequest request = new CertificateRequest("CN=www.subscribe.example", ECDsa.Create(ECCurve.NamedCurves.nistP256), HashAlgorithmName.SHA256);
		SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
		names.AddDnsName("www.subscribe.example");
		request.CertificateExtensions.Add(names.Build());
		X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
		File.WriteAllText(file, certificate.ExportCertificatePem());
		return certificate;
	}

	/// <summary>Takes a CONNECT through to the TLS side; any other request goes on to the plain side.</summary>
	static ConnectionDelegate Tunnel (ConnectionDelegate next, Func<int> tlsPort) {
		return async connection => {
			PipeReader input = connection.Transport.Input;
			ReadResult read = await input.ReadAsync();
			string head;
			while (!(head = Encoding.ASCII.GetString(read.Buffer.ToArray())).Contains("\r\n\r\n") && !read.IsCompleted) {
				input.AdvanceTo(read.Buffer.Start, read.Buffer.End);
				read = await input.ReadAsync();
			}
			if (!head.StartsWith("CONNECT ")) {
				input.AdvanceTo(read.Buffer.Start);
				await next(connection);
				return;
			}
			input.AdvanceTo(read.Buffer.GetPosition(head.IndexOf("\r\n\r\n") + 4));
			using (TcpClient tls = new TcpClient()) {
				await tls.ConnectAsync(IPAddress.Loopback, tlsPort());
				await connection.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
				await Task.WhenAny(input.CopyToAsync(tls.GetStream()), tls.GetStream().CopyToAsync(connection.Transport.Output));
			}
		};
	}

	static string Geocode (string latlng) {
		string[] parts = (latlng ?? "").Split(',');
		double lat, lng;
		if (parts.Length != 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat) || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng)) {
			return "<GeocodeResponse><status>INVALID_REQUEST</status></GeocodeResponse>";
		}
		Tuple<string, string, double, double, double, double> country = Countries.FirstOrDefault(c => lat >= c.Item3 && lat <= c.Item4 && lng >= c.Item5 && lng <= c.Item6);
		if (country == null) return "<GeocodeResponse><status>ZERO_RESULTS</status></GeocodeResponse>";
		return "<GeocodeResponse><status>OK</status><result><type>country</type><formatted_address>" + country.Item2 + "</formatted_address>"
			+ "<address_component><long_name>" + country.Item2 + "</long_name><short_name>" + country.Item1 + "</short_name><type>country</type><type>political</type></address_component>"
			+ "</result></GeocodeResponse>";
	}
}
