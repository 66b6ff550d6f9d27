/*
 * Gives each test a fresh engine and scene set, plus the helpers the tests drive them with. The
 * constructor resets the engine, points PlayerPrefs at a new temporary file, clears the proxy and
 * location variables and the spin manager's static flag, then registers the scenes; Dispose
 * deletes the file. Parallel runs are turned off because all of this is process-wide static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the engine for each test, with its own PlayerPrefs file and the example's scenes.
/// </summary>
public abstract class World : IDisposable {

	/// <summary>
	/// A unique path per test; PlayerPrefs reloads whenever the variable names another path, so no
	/// test sees another's saves.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs.txt");

	protected World () {
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable("http_proxy", null);
		Environment.SetEnvironmentVariable("DEVICE_LOCATION", null);
		// isCreated is a private static field that would otherwise keep the value an earlier test
		// left in it.
		typeof(DailySpinManager).GetField("isCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Scenes.Register();
	}

	public void Dispose () {
		File.Delete(prefs);
	}

	protected static void Menu () {
		EngineHost.LoadScene("MainMenuScene");
		EngineHost.Frame();
	}

	protected static void PlayLevel (int level) {
		GameController.Instance.SelectedLevel = level;
		EngineHost.LoadScene("PlayScene");
		EngineHost.Frame();
	}

	protected static void OpenStore () {
		Click("Missions", "Continue");
		Wait(1);
	}

	protected static void OpenStages () {
		OpenStore();
		Click("Race");
		Wait(1);
	}

	/// <summary>
	/// Each click must find its object, and a frame runs after each so the next name sees the
	/// result.
	/// </summary>
	protected static void Click (params string[] names) {
		foreach (string name in names) {
			Assert.True(EngineHost.Click(name), name);
			EngineHost.Frame();
		}
	}

	protected static void Wait (float seconds) {
		EngineHost.RunSeconds(seconds);
	}

	protected static void Send (string target, string method, object value = null) {
		GameObject.Find(target).SendMessage(method, value);
	}

	protected static PopUp PopUp (string action) {
		// The prefab is instantiated and filled in directly, then one frame runs so it has started
		// before the test clicks it.
		PopUp popUp = ((GameObject)UnityEngine.Object.Instantiate(Scenes.PopUpPrefab, new Vector3(), Quaternion.identity)).GetComponent<PopUp>();
		popUp.setPopUp("Title", "Message", "OK", action);
		EngineHost.Frame();
		return popUp;
	}

	/// <summary>Starts the menu with the web stand-in as proxy and the location set; returns the sign-ups it recorded.</summary>
	protected static string WithWebServices (string location) {
		string file = Path.GetTempFileName(), certificate = Path.GetTempFileName();
		// Port 0 lets the server pick a free port; its http address becomes the proxy for the
		// game's requests.
		WebApplication web = WebServices.Build("http://127.0.0.1:0", file, certificate);
		web.StartAsync().Wait();
		try {
			Environment.SetEnvironmentVariable("http_proxy", web.Urls.First(u => u.StartsWith("http:")));
			Environment.SetEnvironmentVariable("DEVICE_TRUSTED_CERT", certificate);
			Environment.SetEnvironmentVariable("DEVICE_LOCATION", location);
			PlayerPrefs.SetString("PlayerGPS", "ana@example.org");
			PlayerPrefs.SetInt("PolicyAgreed", 1);
			PlayerPrefs.SetString("Country", "DE");
			// The menu starts with the saved email, agreed policy and stored country in place; the
			// 0.1 second wait lets the requests finish before the recorded sign-ups are read.
			Menu();
			Wait(0.1f);
			return File.ReadAllText(file);
		} finally {
			web.StopAsync().Wait();
			File.Delete(file);
			File.Delete(certificate);
		}
	}

	protected static T Find<T> (string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text (string name) {
		return Find<Text>(name).text;
	}

	/// <summary>
	/// Relies on GameObject.Find returning null for an object that is absent or inactive.
	/// </summary>
	protected static bool Shown (string name) {
		return GameObject.Find(name) != null;
	}

	protected static bool Logged (string part) {
		return EngineHost.Log.Any(line => line.Contains(part));
	}

	/// <summary>The names of the active, interactable buttons that start with the prefix.</summary>
	protected static string[] Buttons (string prefix) {
		// Reads ActiveObjects, so inactive buttons are never listed.
		return EngineHost.ActiveObjects().Where(g => g.name.StartsWith(prefix) && g.GetComponent<Button>() != null && g.GetComponent<Button>().interactable).Select(g => g.name).ToArray();
	}
}
