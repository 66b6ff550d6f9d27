// Stand-in for the Unity engine's web requests (WWW, WWWForm) and the device's location service
// (Input.location). WWW makes a real HTTP GET through the machine's proxy setting (http_proxy); with
// none set the device has no network and every request ends in an error. Besides the system's roots, the
// device trusts the certificate in the PEM file that DEVICE_TRUSTED_CERT names. The location fix comes from
// the environment variable DEVICE_LOCATION ("lat,lng"); with none set, location is not enabled by the user.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWW {
		readonly Task<Tuple<string, string>> request;

		public WWW (string url) {
			request = Get(url.Contains("://") ? url : "http://" + url);
		}

		static async Task<Tuple<string, string>> Get (string url) {
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			if (string.IsNullOrEmpty(proxy)) return Tuple.Create("", "Cannot resolve destination host");
			try {
				HttpClientHandler handler = new HttpClientHandler { Proxy = new WebProxy(proxy.Contains("://") ? proxy : "http://" + proxy), UseProxy = true };
				handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => Trusted(certificate, errors);
				using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) }) {
					HttpResponseMessage response = await client.GetAsync(url);
					string body = await response.Content.ReadAsStringAsync();
					return Tuple.Create(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			} catch (Exception e) {
				return Tuple.Create("", e.Message);
			}
		}

		/// <summary>The system's check, else a chain to the device's own trusted certificate; the host name must match.</summary>
		static bool Trusted (X509Certificate2 certificate, SslPolicyErrors errors) {
			if (errors == SslPolicyErrors.None) return true;
			string file = Environment.GetEnvironmentVariable("DEVICE_TRUSTED_CERT");
			if (errors != SslPolicyErrors.RemoteCertificateChainErrors || string.IsNullOrEmpty(file)) return false;
			using (X509Chain chain = new X509Chain()) {
				chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				chain.ChainPolicy.CustomTrustStore.Add(X509Certificate2.CreateFromPem(File.ReadAllText(file)));
				return chain.Build(certificate);
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result.Item1 : ""; } }
		public string error { get { return isDone ? request.Result.Item2 : null; } }

		/// <summary>A coroutine yielding this request resumes once it is done.</summary>
		internal void WaitDone () { request.Wait(TimeSpan.FromSeconds(15)); }

		public static string EscapeURL (string s) { return WebUtility.UrlEncode(s); }
	}

	public class WWWForm {}

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo {
		public float latitude, longitude;
	}

	public class LocationService {
		static string Fix { get { return Environment.GetEnvironmentVariable("DEVICE_LOCATION"); } }

		public bool isEnabledByUser { get { return !string.IsNullOrEmpty(Fix); } }
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get; private set; }

		public void Start () {
			string[] parts = (Fix ?? "").Split(',');
			float lat, lng;
			if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat) && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng)) {
				lastData = new LocationInfo { latitude = lat, longitude = lng };
				status = LocationServiceStatus.Running;
			} else {
				status = LocationServiceStatus.Failed;
			}
		}

		public void Stop () { status = LocationServiceStatus.Stopped; }
	}
}
