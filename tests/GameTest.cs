using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as play/ does, on saved state of its own, and types commands into it.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string prefsFile = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		AudioListener.volume = 1;
		Console.SetOut(output);
		Scenes.Register();
		Host.Load("Menu");
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefsFile);
	}

	/// <summary>
	/// Types the commands and returns what the game printed meanwhile.
	/// </summary>
	protected string Type(params string[] commands) {
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) {
			Program.Execute(command);
		}
		return output.ToString().Substring(start);
	}

	protected static T Get<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string name) {
		return Get<UILabel>(name).text;
	}

	protected static float X(string name) {
		return GameObject.Find(name).transform.position.x;
	}

	protected static float Y(string name) {
		return GameObject.Find(name).transform.position.y;
	}

	/// <summary>
	/// A tap on the screen point where the object is.
	/// </summary>
	protected static string TapAt(string name) {
		Vector3 at = GameObject.Find(name).transform.position - GameObject.Find("Main Camera").transform.position;
		return string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", at.x * 48 + 400, at.y * 48 + 240);
	}

	/// <summary>
	/// Lifts the hero high over the track, where nothing reaches it, to keep the run going.
	/// </summary>
	protected static void Hover() {
		GameObject hero = GameObject.Find("Hero");
		hero.GetComponent<Rigidbody2D>().gravityScale = 0;
		hero.transform.position = new Vector3(hero.transform.position.x, 10, 0);
	}

	/// <summary>
	/// From the menu through Loading into a fresh run.
	/// </summary>
	protected void StartRun() {
		Assert.Contains("Scene Main", Type("click BtnPlay", "wait 0.04"));
	}
}
