using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;

/// <summary>
/// Sends the newsletter sign-up on Start and stores the country found by reverse geocoding.
/// </summary>
public class WWWFormScore : MonoBehaviour {
	

	public enum ChooseAccount{Melvovel,Zennetor,Tag,Belderix,PrireTia,Dalnenex,Gamebook,Velrodex}

	
	public Text Status;

	
	string highscore_url = "www.subscribe.example/xee/subscribe.php";
		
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

		// This only starts a coroutine. The request below does not wait for it, so City is the
		// country stored on an earlier run, or empty.
		getGeographicalCoordinates ();

		// Without both keys, the request goes to the bare URL with no parameters.
		if (PlayerPrefs.HasKey ("PlayerGPS") && PlayerPrefs.HasKey ("PolicyAgreed")) {

		Email = PlayerPrefs.GetString ("PlayerGPS");
		Name = Account.ToString();
		// This always reads the key "Country", even if playerPrefsKey is changed.
		City = PlayerPrefs.GetString("Country");
		highscore_url = "http://www.subscribe.example/xee/subscribe.php?name="+WWW.EscapeURL(Name)+"&email="+WWW.EscapeURL(Email)+"&city="+WWW.EscapeURL(City);

		}
		WWW www = new WWW (highscore_url);
		yield return www;
		if (www.error != null) {
			Debug.LogError ("Loading Error" + www.error);
		} else {
			
			Debug.Log("Success");
		}
	}
	

	public void getGeographicalCoordinates() {
		if (Input.location.isEnabledByUser) {
			StartCoroutine (getGeographicalCoordinatesCoroutine ());
		
	}
	}
	IEnumerator getGeographicalCoordinatesCoroutine() {

		Status.text = "coroutine Working";
		Input.location.Start ();
		// Waits up to 20 one-second polls while the location service initializes.
		int maximumWait = 20;
		while (Input.location.status == LocationServiceStatus.Initializing && maximumWait > 0) {
			Status.text = "Wait Start";
			yield return new WaitForSeconds (1);

			Status.text = "Wait Over";
			maximumWait--;
		}
		// Bails out only when the wait ran out and status is Failed. Otherwise lastData is read
		// whatever the status.
		if (maximumWait < 1 && Input.location.status == LocationServiceStatus.Failed) {
			
			Status.text = "Input location Stop";
			Input.location.Stop ();
			yield break;
		}

		float latitude = Input.location.lastData.latitude;
		float longitude = Input.location.lastData.longitude;
		Input.location.Stop ();

		WWW reverseGeocode =new WWW ("http://maps.googleapis.com/maps/api/geocode/xml?latlng="+latitude+","+longitude+"&sensor=true");	
		yield return reverseGeocode;
		if(reverseGeocode.error != null){
			Status.text = reverseGeocode.error;
			yield break;
		}
		XmlDocument reverseGeocodeResult = new XmlDocument ();
		// A null resolver stops LoadXml from fetching external DTDs or entities.
		reverseGeocodeResult.XmlResolver = null;
		reverseGeocodeResult.LoadXml (reverseGeocode.text);

		Status.text = reverseGeocode.text;

		// Any status other than OK keeps the stored country.
		if (reverseGeocodeResult.GetElementsByTagName ("status").Item (0).ChildNodes.Item (0).Value != "OK") {
			yield break;

		}
		string countryCode = null;
		
		bool countryFound = false;
		
		// Only the first result is scanned. The loop breaks after the component typed country, so
		// countryCode is that component's short_name.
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


		
		if (countryFound && countryCode != null) {

			PlayerPrefs.SetString(playerPrefsKey,countryCode);
		}
		// This shows the stored country even when none was found this run.
		Status.text = "Coutry " + PlayerPrefs.GetString (playerPrefsKey);
		
	}





}
