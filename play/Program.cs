// The start: does the Unity player's part on a console. It loads Menu, then reads one command a line:
// wait S, key up|escape, click NAME, tap X Y, show NAME, quit. Each key, click or tap lets one frame pass.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs the game on a console: Main registers the scenes, loads Menu, then feeds each input line to
/// Execute until a quit. Execute drives Host. Keys, clicks and taps queue input, then run one 0.02
/// s frame so scripts see it. Show and Describe print an object's subtree.
/// </summary>
public static class Program {

	static void Main() {
		// Numbers formatted through the current culture, such as the ToString("0.00") calls in
		// Describe, then print with a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Host.Load("Menu");
		string line;
		// QuitCalled is tested before reading, so Application.Quit in the previous command ends
		// the loop without waiting for input.
		while (!Host.QuitCalled && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Execute(line);
		}
		if (Host.QuitCalled) {
			Console.WriteLine("Application quit");
		}
	}

	public static void Execute(string line) {
		// The split yields at most two parts, so "tap 10 20" gives the argument "10 20".
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "", argument = words.Length > 1 ? words[1].Trim() : "";
		float seconds;
		// "wait 1" runs Math.Round(1 / 0.02) = 50 frames; an unparsable number falls through to
		// the unknown-command message.
		if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Host.Run(seconds);
		}
		else if (command == "key" && (argument == "up" || argument == "escape")) {
			Host.Press(argument);
			// Press only queues the key; Input reports it during the next frame alone, so that
			// frame must run here.
			Host.Run(Time.deltaTime);
		}
		else if (command == "click" || command == "show") {
			GameObject go = GameObject.Find(argument);
			if (go == null) {
				Console.WriteLine("No active object named " + argument);
			}
			else if (command == "show") {
				Show(go.transform, "");
			}
			else {
				// A touch on a button: NGUI's press, FingerGestures' finger down, then NGUI's click.
				go.SendMessage("OnPress", true);
				// Every active script gets the event at the centre of the 800x480 screen, with the
				// button as Selection.
				Host.Broadcast("OnFingerDown", new FingerDownEvent { Position = new Vector2(400, 240), Selection = go });
				go.SendMessage("OnClick");
				Host.Run(Time.deltaTime);
			}
		}
		else if (command == "tap" && Tap(argument)) {
			Host.Run(Time.deltaTime);
		}
		else if (command != "") {
			Console.WriteLine("Unknown command: " + line.Trim() + " (wait S, key up|escape, click NAME, tap X Y, show NAME, quit)");
		}
	}

	static bool Tap(string argument) {
		string[] xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			|| !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			return false;
		}
		// A tap carries no Selection, only the screen point.
		Host.Broadcast("OnFingerDown", new FingerDownEvent { Position = new Vector2(x, y) });
		return true;
	}

	/// <summary>
	/// One line for the object and one for each object below it: name, active, position and what its
	/// components hold.
	/// </summary>
	static void Show(Transform t, string indent) {
		var parts = new List<string> { indent + t.name, t.gameObject.activeSelf ? "active" : "inactive", "pos=" + t.position };
		// The Transform comes back here too; Describe gives null for it, so it adds nothing.
		foreach (Component c in t.gameObject.GetComponents<Component>()) {
			string held = Describe(c);
			if (held != null) {
				parts.Add(held);
			}
		}
		Console.WriteLine(string.Join(" ", parts));
		// Children print even when inactive, each two spaces deeper than its parent.
		for (int i = 0; i < t.childCount; i++) {
			Show(t.GetChild(i), indent + "  ");
		}
	}

	static string Describe(Component c) {
		if (c is UILabel) { return "text=\"" + ((UILabel)c).text + "\""; }
		if (c is UISprite) { return "sprite=" + ((UISprite)c).spriteName + " color=" + ((UISprite)c).color; }
		if (c is UISlider) { return "slider=" + ((UISlider)c).value.ToString("0.00"); }
		if (c is TweenPosition) { return "tweenPosition=" + ((TweenPosition)c).to + (((UITweener)c).enabled ? " (moving)" : ""); }
		if (c is TweenAlpha) { return "alpha=" + ((TweenAlpha)c).value.ToString("0.00"); }
		if (c is TweenScale) { return "scale=" + c.transform.localScale + (((UITweener)c).enabled ? " (tweening)" : ""); }
		if (c is SpriteRenderer) { return "tint=" + ((SpriteRenderer)c).color; }
		if (c is Animator) { return "animator=" + (((Animator)c).enabled ? "on" : "off") + " lastTrigger=" + ((Animator)c).lastTrigger; }
		if (c is Rigidbody2D) { return "velocity=" + ((Rigidbody2D)c).velocity; }
		if (c is AudioSource) {
			AudioSource a = (AudioSource)c;
			// AudioClip converts to false when null or destroyed, which gives "none".
			return "audio=" + (a.clip ? a.clip.name : "none") + (a.isPlaying ? " playing" : " silent") + " pitch=" + a.pitch.ToString("0.00");
		}
		// The first matching test wins, so this catch-all only names scripts without a case above.
		if (c is MonoBehaviour) { return c.GetType().Name; }
		return null;
	}
}
