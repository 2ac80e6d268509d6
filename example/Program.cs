/*
 * Launches the first scene, then reads commands from standard input one line at a time until
 * "quit" or the input ends. Run picks a command by its word together with how many words follow
 * it, so a command with the wrong number of arguments is reported as unknown. Most commands end by
 * running at least one frame, so answers queued with Engine.Later and scene loads requested with
 * LoadLevel are carried out before the next command.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's host for the scripts: starts the first scene, then runs frames for each typed
/// command and prints what the scripts log and what the stand-ins show.
/// </summary>
public static class Program
{
	/// <summary>
	/// Read with GetString by the prefs command; only keys that have been set are printed.
	/// </summary>
	static readonly string[] stringPrefs = { gameEnum.Bus2unlocked, gameEnum.Bus3unlocked, gameEnum.Bus4unlocked, gameEnum.Bus5unlocked, gameEnum.NoAds, gameEnum.gplusclicked, "newgamename", "oldgames" };
	static readonly string[] intPrefs = { gameEnum.LevelsUnlocked, gameEnum.Score };

	public static void Main()
	{
		Scenes.Launch();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces collapse, so "click  10 20" still gives three words.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try
			{
				if (!Run(words)) Console.WriteLine("? not a command: " + line);
			}
			catch (FormatException)
			{
				Console.WriteLine("? not a number in: " + line);
			}
		}
	}

	static bool Run(string[] w)
	{
		// n(0) is the first argument: w[1], parsed with '.' as the decimal point on any machine.
		Func<int, float> n = i => float.Parse(w[i + 1], CultureInfo.InvariantCulture);
		// For "click 400 240" the key is "click 2".
		switch (w[0] + " " + (w.Length - 1))
		{
			case "show 0": Show(); return true;
			case "click 2": Engine.Click(n(0), n(1)); return true;
			case "drag 4": Engine.Drag(n(0), n(1), n(2), n(3)); return true;
			case "back 0": Engine.Key(KeyCode.Escape); return true;
			case "wait 1": Engine.Wait(n(0)); return true;
			case "touch 2":
				// Engine.Touch hands the other object's collider to OnTriggerEnter, and Send
				// matches methods by each argument's type, so the collider must exist.
				GameObject trigger = GameObject.Find(w[1]), other = GameObject.Find(w[2]);
				if (trigger && other && other.GetComponent<Collider>()) Engine.Touch(trigger, other);
				else Console.WriteLine("? no such objects with a collider: " + w[1] + ", " + w[2]);
				return true;
			case "load 1":
				if (!Scenes.names.Contains(w[1])) Console.WriteLine("? no scene " + w[1] + "; the scenes: " + string.Join(" ", Scenes.names));
				else Application.LoadLevel(w[1]);
				Engine.Frame();
				return true;
			case "send 2":
			case "send 3":
				// Any third word is passed as one string argument, so the target method must take
				// a string.
				if (!Engine.SendMessage(w[1], w[2], w.Skip(3).ToArray())) Console.WriteLine("? no object " + w[1] + " with a method " + w[2]);
				Engine.Frame();
				return true;
			case "prefs 0":
				foreach (string key in stringPrefs.Where(PlayerPrefs.HasKey)) Console.WriteLine(key + " = " + PlayerPrefs.GetString(key));
				foreach (string key in intPrefs.Where(PlayerPrefs.HasKey)) Console.WriteLine(key + " = " + PlayerPrefs.GetInt(key));
				return true;
			case "rate 0":
			case "remind 0":
				// The answer is queued for a later frame, and the Frame below delivers it.
				if (!RateMe.answer(w[0] == "rate")) Console.WriteLine("? no rate dialog is open");
				Engine.Frame();
				return true;
		}
		return false;
	}

	static void Show()
	{
		Console.WriteLine("scene " + Engine.loadedLevel + ", time " + Time.time + ", more-games view showing: " + WebViewTest.ismoreGamesShowing);
		foreach (GameObject o in Engine.scene.Where(o => o.activeInHierarchy))
		{
			string line = "  " + o.name;
			if (o.guiTexture) line += " rect " + o.guiTexture.GetScreenRect() + (o.guiTexture.texture ? " texture " + o.guiTexture.texture.name : "");
			if (o.GetComponent<AudioSource>()) line += o.GetComponent<AudioSource>().isPlaying ? " sound playing" : " sound stopped";
			Console.WriteLine(line);
		}
		Console.WriteLine("isfront = " + frontcheck.isfront + ", selectedflight = " + flightselection.selectedflight);
	}
}
