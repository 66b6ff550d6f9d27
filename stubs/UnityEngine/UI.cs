// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): images, texts and
// buttons whose onClick the host's clicks invoke. Nothing is drawn; the host prints the texts.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		internal readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener (UnityAction call) { calls.Add(call); }

		public void Invoke () {
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount = 1f;
		public Sprite sprite;
		public Sprite overrideSprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent : Events.UnityEvent {}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
