// The start: plays the Unity engine's part for the game's scripts. It builds the loading screen, runs
// frames until the main menu is up, then takes one command a line from standard input:
//   NAME                         clicks the active, interactable button of that name
//   wait S                       runs S seconds of frames
//   key Escape                   presses the key for one frame
//   send OBJECT METHOD [OTHER]   SendMessage to OBJECT, with OTHER's Collider, or OTHER as a number
// After each line it prints the log lines since the last one, every active text and the buttons.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
EngineHost.LoadScene("Startup");
EngineHost.RunSeconds(0.5f);
Show();
string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	Console.WriteLine("> " + line.Trim());
	float seconds;
	KeyCode key;
	if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
		EngineHost.RunSeconds(seconds);
	} else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out key)) {
		EngineHost.PressKey(key);
		EngineHost.Frame();
	} else if (words[0] == "send" && words.Length >= 3) {
		Send(words);
		EngineHost.Frame();
	} else {
		string scene = EngineHost.LoadedScene;
		EngineHost.Click(line.Trim());
		EngineHost.Frame();
		if (scene != EngineHost.LoadedScene) EngineHost.Frame();
	}
	Show();
}

static void Send (string[] words) {
	GameObject target = GameObject.Find(words[1]);
	float number;
	if (target == null) {
		Debug.Log("(no active object " + words[1] + ")");
	} else if (words.Length == 3) {
		target.SendMessage(words[2]);
	} else if (float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
		target.SendMessage(words[2], number);
	} else if (GameObject.Find(words[3]) != null) {
		target.SendMessage(words[2], GameObject.Find(words[3]).GetComponent<Collider>());
	} else {
		Debug.Log("(no active object " + words[3] + ")");
	}
}

static void Show () {
	foreach (string entry in EngineHost.Log) Console.WriteLine("  log: " + entry);
	EngineHost.Log.Clear();
	Console.WriteLine("  [" + EngineHost.LoadedScene + "]");
	foreach (GameObject go in EngineHost.ActiveObjects()) {
		Text text = go.GetComponent<Text>();
		if (text != null && text.enabled) Console.WriteLine("  " + go.name + ": " + text.text.Replace("\n", " "));
	}
	Console.WriteLine("  buttons: " + string.Join(", ", EngineHost.ActiveObjects().Where(g => g.GetComponent<Button>() != null && g.GetComponent<Button>().interactable).Select(g => g.name)));
}
