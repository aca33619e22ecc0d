/*
 * Runs the MainMenu script headlessly on the stub engine: it resets the engine, builds one
 * MainMenu object and the buttons and screens it points to, runs 3.1 seconds of frames, and then
 * calls each command-line word as a MainMenu method. After the warm-up, and after each call plus
 * one Step, Show prints the active scene, both Text values and which made objects are active.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: builds what the MainMenu scene holds, as Unity loads it first, waits for the menu
/// buttons, then clicks the MainMenu handlers named on the command line and prints what shows.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Engine.Reset ();
		SceneManager.LoadScene ("MainMenu");

		GameObject menu = new GameObject ("MainMenu");
		menu.AddComponent<AudioSource> ();
		// The fields are filled after AddComponent but before any Step, and this engine wakes
		// behaviours only inside Step, so MainMenu's Awake and Start already see them filled.
		MainMenu script = menu.AddComponent<MainMenu> ();
		List<GameObject> shown = new List<GameObject> ();
		Func<string, GameObject> make = name => {
			GameObject go = new GameObject (name);
			shown.Add (go);
			return go;
		};

		// The desktop build, set as the inspector sets it.
		script.isWindows = true;
		script.ButtonClick = new AudioClip ();
		script.Buttons = new GameObject[6];
		for (int i = 0; i < 6; i++)
			script.Buttons [i] = make ("Button" + i);
		script.ButtonQualityInc = make ("ButtonQualityInc");
		script.ButtonQualityDec = make ("ButtonQualityDec");
		script.ButtonVolumeInc = make ("ButtonVolumeInc");
		script.ButtonVolumeDec = make ("ButtonVolumeDec");
		script.ButtonWindow = make ("ButtonWindow");
		script.ButtonFullScreen = make ("ButtonFullScreen");
		script.ButtonIntro = make ("ButtonIntro");
		script.StartingScreen = make ("StartingScreen");
		script.PlayerLogo = make ("PlayerLogo");
		script.LoadingScreen = make ("LoadingScreen");
		script.DemoWords = make ("DemoWords");
		script.TextQuality = new GameObject ("TextQuality").AddComponent<Text> ();
		script.VolumePercentage = new GameObject ("VolumePercentage").AddComponent<Text> ();

		// Run gives 155 frames of 0.02 seconds, from ceil(3.1 / 0.02 - 0.0001).
		Engine.Run (3.1f);

		Show ("start", script, shown);
		foreach (string word in args) {
			// Only a public method that takes no arguments is found, and the name must match case
			// for case.
			MethodInfo handler = typeof (MainMenu).GetMethod (word, Type.EmptyTypes);
			if (handler == null) {
				Console.WriteLine ("no MainMenu button " + word);
				continue;
			}
			handler.Invoke (script, null);
			Engine.Step ();
			Show (word, script, shown);
		}
	}

	static void Show (string step, MainMenu script, List<GameObject> shown)
	{
		List<string> showing = new List<string> ();
		foreach (GameObject go in shown) {
			// A destroyed object compares equal to null, so objects the engine has removed drop
			// out of the list.
			if (go != null && go.activeSelf)
				showing.Add (go.name);
		}
		Console.WriteLine (step + ": scene " + SceneManager.GetActiveScene ().name + ", volume " + script.VolumePercentage.text + ", quality " + script.TextQuality.text);
		Console.WriteLine ("  showing: " + (showing.Count > 0 ? string.Join (", ", showing) : "nothing, the scene has ended"));
	}
}
