/*
 * Sends a subscription request at startup, after an optional location lookup that finds the
 * player's country code. Start waits for getGeographicalCoordinates, which runs the lookup only
 * when the user has enabled location. The lookup reads one GPS fix, reverse-geocodes it and stores
 * the country code in PlayerPrefs. When the PlayerGPS and PolicyAgreed keys exist, Start builds
 * the query from the Account name, the PlayerGPS value and the stored country; otherwise it
 * requests the plain base address.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;
using System.Globalization;

public class WWWFormScore : MonoBehaviour {
	

	public enum ChooseAccount{Melvovel,Zennetor,Tag,Belderix,PrireTia,Dalnenex,Gamebook,Velrodex}

	
	public Text Status;

	
	string subscribe_url = "www.subscribe.example/xee/subscribe.php";
		
	string Email;
	string City;
	public string playerPrefsKey = "Country";

	string playName = "Player 1";
	private int score = -1;

	string Name;

	WWWForm form;
	public ChooseAccount Account;


	// Use this for initialization
	IEnumerator Start () {

		// Waits for the country lookup, so City below is the country found on this run, else the
		// one stored on an earlier run, or empty.
		yield return getGeographicalCoordinates ();

		if (PlayerPrefs.HasKey ("PlayerGPS") && PlayerPrefs.HasKey ("PolicyAgreed")) {

		Email = PlayerPrefs.GetString ("PlayerGPS");
		Name = Account.ToString();
		City = PlayerPrefs.GetString(playerPrefsKey);
		// Each value is URL-escaped so that spaces or ampersands cannot split the query.
		subscribe_url = "https://www.subscribe.example/xee/subscribe.php?name="+WWW.EscapeURL(Name)+"&email="+WWW.EscapeURL(Email)+"&city="+WWW.EscapeURL(City);

		}
		WWW www = new WWW (subscribe_url);
		yield return www;
		if (www.error != null) {
			Debug.LogError ("Loading Error" + www.error);
		} else {
			
			Debug.Log("Success");
		}
	}
	

	public Coroutine getGeographicalCoordinates() {
		if (Input.location.isEnabledByUser) {
			return StartCoroutine (getGeographicalCoordinatesCoroutine ());
		
	}
		// A null Coroutine makes the yield in Start wait one frame and then continue, with no
		// lookup.
		return null;
	}
	IEnumerator getGeographicalCoordinatesCoroutine() {

		Status.text = "coroutine Working";
		Input.location.Start ();
		// Allows up to 20 one-second waits, so about 20 seconds for the service to leave
		// Initializing.
		int maximumWait = 20;
		while (Input.location.status == LocationServiceStatus.Initializing && maximumWait > 0) {
			Status.text = "Wait Start";
			yield return new WaitForSeconds (1);

			Status.text = "Wait Over";
			maximumWait--;
		}
		// Bails out unless the service runs: it failed, or it is still initializing after the wait.
		if (Input.location.status != LocationServiceStatus.Running) {
			
			Status.text = "Input location Stop";
			Input.location.Stop ();
			yield break;
		}

		float latitude = Input.location.lastData.latitude;
		float longitude = Input.location.lastData.longitude;
		Input.location.Stop ();

		WWW reverseGeocode =new WWW ("http://maps.googleapis.com/maps/api/geocode/xml?latlng="+latitude.ToString(CultureInfo.InvariantCulture)+","+longitude.ToString(CultureInfo.InvariantCulture)+"&sensor=true");	
		yield return reverseGeocode;
		if(reverseGeocode.error != null){
			Status.text = reverseGeocode.error;
			yield break;
		}
		XmlDocument reverseGeocodeResult = new XmlDocument ();
		// With no resolver set, external entities or DTDs in the response are not fetched.
		reverseGeocodeResult.XmlResolver = null;
		reverseGeocodeResult.LoadXml (reverseGeocode.text);

		Status.text = reverseGeocode.text;

		// Stops unless the first status element's text is OK, which leaves any country stored
		// earlier in place.
		if (reverseGeocodeResult.GetElementsByTagName ("status").Item (0).ChildNodes.Item (0).Value != "OK") {
			yield break;

		}
		string countryCode = null;
		
		bool countryFound = false;
		
		// Walks only the first result's address_component children and takes short_name from each.
		// The loop stops after the first component typed country, so countryCode ends as that
		// component's short name.
		foreach (XmlNode eachAdressComponent in reverseGeocodeResult.GetElementsByTagName("result").Item (0).ChildNodes) {


				if(eachAdressComponent.Name =="address_component"){
					Status.text = "address.components";

						foreach(XmlNode eachAddressAttribute in eachAdressComponent.ChildNodes)
						{ 
						Status.text = "in last foreach";
							
							if(eachAddressAttribute.Name =="short_name"){
								countryCode = eachAddressAttribute.FirstChild.Value;

							}
							if(eachAddressAttribute.Name ==	"type" && eachAddressAttribute.FirstChild.Value == "country"){
								countryFound = true;
							}
						}
						if(countryFound){
							break;
						}

			}


			}


		
		// Saves only when a country component was found and some short_name was read.
		if (countryFound && countryCode != null) {

			PlayerPrefs.SetString(playerPrefsKey,countryCode);
		}
		Status.text = "Coutry " + PlayerPrefs.GetString (playerPrefsKey);
		
	}





}
