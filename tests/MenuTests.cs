/*
 * Drives the main menu, level select and demo end screens through their public button methods,
 * then checks UI visibility, the active scene name, PlayerPrefs, AudioListener.volume and the
 * cursor after each call. Every test builds its objects, moves the engine forward with Engine.Run
 * or Engine.Step, and then asserts. BuildMenu is the setup shared by the menu tests, and the level
 * select tests build a camera with a follow script instead. Several tests depend on call order,
 * because a second press of the options or credits button closes what the first press opened.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	/// <summary>
	/// Creates a menu object with an AudioSource beside MainMenu and passes the script through
	/// Fill. The build flags are set afterwards, so they overwrite whatever Fill left, and they are
	/// set before the caller moves the engine forward.
	/// </summary>
	MainMenu BuildMenu (bool demo = false, bool windows = false, bool android = false)
	{
		GameObject menu = Obj ("MainMenu");
		Add<AudioSource> (menu);
		MainMenu script = Fill (Add<MainMenu> (menu));
		// Trimming to six buttons makes Buttons[5] the last button the demo test checks, and it
		// makes Assert.All cover exactly these six.
		script.Buttons = script.Buttons.Take (6).ToArray ();
		script.isDemo = demo;
		script.isWindows = windows;
		script.isAndroid = android;
		return script;
	}

	[Fact]
	public void MainMenuShowsButtonsInTurnAndStartsAGame ()
	{
		MainMenu menu = BuildMenu ();
		// No button is active at 1.9 s, only the first is active at 2.1 s, and all six are active
		// by 3.1 s, so the buttons appear one after another starting just after two seconds.
		Engine.Run (1.9f);
		Assert.DoesNotContain (menu.Buttons, b => b.activeSelf);
		Engine.Run (0.2f);
		Assert.True (menu.Buttons [0].activeSelf);
		Assert.False (menu.Buttons [1].activeSelf);
		Engine.Run (1);
		Assert.All (menu.Buttons, b => Assert.True (b.activeSelf));
		Assert.False (menu.DemoWords.activeSelf);

		// ButtonStart opens the starting screen and ButtonBack closes it, and neither call changes
		// the scene.
		menu.ButtonStart ();
		Assert.True (menu.StartingScreen.activeSelf);
		menu.ButtonBack ();
		Assert.False (menu.StartingScreen.activeSelf);

		// Saved progress is planted before the calls. CurrentLevel 6 must survive ReplayIntro and
		// ButtonLoad, and after ButtonStartStart the level reads 1 and the other three keys read
		// 0.
		PlayerPrefs.SetInt ("CurrentLevel", 6);
		PlayerPrefs.SetInt ("Evolution", 3);
		PlayerPrefs.SetInt ("PeopleConvinced", 12);
		PlayerPrefs.SetInt ("EvolveUnit2", 1);
		// ReplayIntro switches to the TEASER scene without any engine step.
		menu.ReplayIntro ();
		Assert.Equal ("TEASER", SceneManager.GetActiveScene ().name);
		menu.ButtonLoad ();
		Assert.Equal ("LevelSelect", SceneManager.GetActiveScene ().name);
		Assert.Equal (6, PlayerPrefs.GetInt ("CurrentLevel"));
		menu.ButtonStartStart ();
		// ButtonStartStart needs one Engine.Step before Intro becomes active. Unity's overloaded
		// equality also treats a destroyed object as null, so the null check means the menu's
		// buttons did not outlive the scene change.
		Engine.Step ();
		Assert.Equal ("Intro", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Evolution"));
		Assert.Equal (0, PlayerPrefs.GetInt ("PeopleConvinced"));
		Assert.Equal (0, PlayerPrefs.GetInt ("EvolveUnit2"));
		Assert.True (menu.Buttons [0] == null);
	}

	[Fact]
	public void DemoMenuSkipsTheSecondButtonAndStartsTheDemoLevel ()
	{
		// In the demo build at 3.2 s, the second button is still hidden while the sixth is shown,
		// and the demo words appear. ButtonStart then loads LevelDEMO directly instead of opening
		// the starting screen.
		MainMenu menu = BuildMenu (demo: true);
		Engine.Run (3.2f);
		Assert.False (menu.Buttons [1].activeSelf);
		Assert.True (menu.Buttons [5].activeSelf);
		Assert.True (menu.DemoWords.activeSelf);
		menu.ButtonStart ();
		Assert.Equal ("LevelDEMO", SceneManager.GetActiveScene ().name);
		Assert.False (menu.StartingScreen.activeSelf);
	}

	[Fact]
	public void OptionsStepAndClampVolumeAndQuality ()
	{
		MainMenu menu = BuildMenu ();
		// One step is needed before the label shows 100%, which is the value when no volume has
		// been saved.
		Engine.Step ();
		Assert.Equal ("100%", menu.VolumePercentage.text);

		menu.ButtonOptions ();
		Assert.True (menu.ButtonVolumeInc.activeSelf);
		Assert.True (menu.ButtonQualityDec.activeSelf);
		// Volume moves in steps of ten and is kept in three places that must agree: the label,
		// AudioListener.volume as a fraction from 0 to 1, and the AudioVolume pref from 0 to 100.
		// An increase at 100 stays at 100, two decreases give 80 and 0.8, and ten more stop at 0.
		menu.VolumeIncrease ();
		Assert.Equal ("100%", menu.VolumePercentage.text);
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal (100f, PlayerPrefs.GetFloat ("AudioVolume"));
		menu.VolumeDecrease ();
		menu.VolumeDecrease ();
		Assert.Equal ("80%", menu.VolumePercentage.text);
		// The fraction is compared to three decimals because float arithmetic leaves 0.8 inexact.
		Assert.Equal (0.8f, AudioListener.volume, 3);
		Assert.Equal (80f, PlayerPrefs.GetFloat ("AudioVolume"));
		for (int i = 0; i < 10; i++)
			menu.VolumeDecrease ();
		Assert.Equal ("0%", menu.VolumePercentage.text);
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("AudioVolume"));

		// Two decreases end at 1, labelled LOW, and three increases from 1 stop at 3, labelled
		// HIGH, instead of reaching 4. Each result needs a step before the number and label are
		// checked.
		menu.QualityDec ();
		menu.QualityDec ();
		Engine.Step ();
		Assert.Equal (1, menu.QualityNumber);
		Assert.Equal ("LOW", menu.TextQuality.text);
		for (int i = 0; i < 3; i++)
			menu.QualityInc ();
		Engine.Step ();
		Assert.Equal (3, menu.QualityNumber);
		Assert.Equal ("HIGH", menu.TextQuality.text);

		// ButtonStart hides the option buttons. After ButtonBack, one ButtonOptions press shows
		// them and the next press hides them, so ButtonOptions toggles.
		menu.ButtonStart ();
		Assert.False (menu.ButtonVolumeInc.activeSelf);
		menu.ButtonBack ();
		menu.ButtonOptions ();
		Assert.True (menu.ButtonVolumeInc.activeSelf);
		Assert.True (menu.ButtonQualityInc.activeSelf);
		menu.ButtonOptions ();
		Assert.False (menu.ButtonVolumeInc.activeSelf);
		Assert.False (menu.ButtonQualityInc.activeSelf);
	}

	[Fact]
	public void ASavedVolumeShowsOnTheNextStart ()
	{
		// A volume of 70 saved before the menu starts is shown as 70% and applied as 0.7 after the
		// first step.
		PlayerPrefs.SetFloat ("AudioVolume", 70);
		MainMenu menu = BuildMenu ();
		Engine.Step ();
		Assert.Equal ("70%", menu.VolumePercentage.text);
		Assert.Equal (0.7f, AudioListener.volume, 3);
	}

	[Fact]
	public void AFreshProfileKeepsFullVolumeInTheFirstLevel ()
	{
		// Started straight from the first level, with no volume saved yet.
		Fill (Add<GameScriptLevel1> (Obj ("GameController", "GameController")));
		// The first level, started alone with no AudioVolume saved, must leave the volume at 1.
		Engine.Step ();
		Assert.Equal (1f, AudioListener.volume);
		SceneManager.LoadScene ("MainMenu");

		// Going through the menu's ButtonStartStart, which resets saved progress, and then into
		// Level1 again must still leave the volume at 1.
		MainMenu menu = BuildMenu ();
		Engine.Step ();
		menu.ButtonStartStart ();
		Engine.Step ();
		SceneManager.LoadScene ("Level1");
		Fill (Add<GameScriptLevel1> (Obj ("GameController", "GameController")));
		Engine.Step ();
		Assert.Equal (1f, AudioListener.volume);
	}

	[Fact]
	public void WindowButtonsShowInTheWindowsBuildOnly ()
	{
		// With windows set, ButtonOptions shows the window and full screen buttons and a second
		// press hides them. With android set, the volume buttons show but those two stay hidden.
		MainMenu windows = BuildMenu (windows: true);
		Engine.Step ();
		windows.ButtonOptions ();
		Assert.True (windows.ButtonWindow.activeSelf);
		Assert.True (windows.ButtonFullScreen.activeSelf);
		windows.ButtonOptions ();
		Assert.False (windows.ButtonWindow.activeSelf);

		MainMenu android = BuildMenu (android: true);
		Engine.Step ();
		android.ButtonOptions ();
		Assert.True (android.ButtonVolumeInc.activeSelf);
		Assert.False (android.ButtonWindow.activeSelf);
		Assert.False (android.ButtonFullScreen.activeSelf);
	}

	[Fact]
	public void WindowModesCreditsQuitAndLinks ()
	{
		// In the Windows build the cursor is confined after the first step. FullScreen switches to
		// 1280 by 720 full screen and frees the cursor, and Windowed leaves full screen and
		// confines the cursor again.
		MainMenu menu = BuildMenu (windows: true);
		Engine.Step ();
		Assert.Equal (CursorLockMode.Confined, Cursor.lockState);
		menu.FullScreen ();
		Assert.Equal (1280, Screen.width);
		Assert.Equal (720, Screen.height);
		Assert.True (Screen.fullScreen);
		Assert.Equal (CursorLockMode.None, Cursor.lockState);
		menu.Windowed ();
		Assert.False (Screen.fullScreen);
		Assert.Equal (CursorLockMode.Confined, Cursor.lockState);

		menu.ButtonOptions ();
		// Opening credits while the options are showing clears isOptions and hides the option and
		// window buttons, so only the credits panel is open.
		menu.ButtonCredits ();
		Assert.True (menu.PlayerLogo.activeSelf);
		Assert.False (menu.isOptions);
		Assert.False (menu.ButtonVolumeInc.activeSelf);
		Assert.False (menu.ButtonWindow.activeSelf);
		// After a start and back, credits still toggles: one press shows the logo and the next
		// press hides it.
		menu.ButtonStart ();
		menu.ButtonBack ();
		menu.ButtonCredits ();
		Assert.True (menu.PlayerLogo.activeSelf);
		menu.ButtonCredits ();
		Assert.False (menu.PlayerLogo.activeSelf);

		// The links and quit are checked through the text Printed returns while they run, by their
		// OpenURL and Quit lines.
		string printed = Printed (() => {
			menu.WeblinkToYoutube ();
			menu.WeblinkToWebsite ();
			menu.ButtonQuit ();
		});
		Assert.Contains ("OpenURL https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID", printed);
		Assert.Contains ("OpenURL http://www.studio.example/", printed);
		Assert.Contains ("Quit", printed);
	}

	[Fact]
	public void LevelSelectShowsUnlockedTabletsAndGlidesToTheCurrentOne ()
	{
		// CurrentLevel 3 should show tablets 1 to 3 and hide tablets 0 and 4. Tablets are placed
		// at x equal to their index, so the camera's x shows which tablet it is heading for.
		PlayerPrefs.SetInt ("CurrentLevel", 3);
		PlayerPrefs.SetFloat ("AudioVolume", 50);
		GameObject camera = Obj ("Main Camera");
		OwnSmoothFollow follow = Add<OwnSmoothFollow> (camera);
		LevelSelection select = Fill (Add<LevelSelection> (camera));
		select.MainCamera = camera;
		follow.Target = select.LevelTablets [1].transform;
		for (int i = 0; i < select.LevelTablets.Length; i++)
			select.LevelTablets [i].transform.position = new Vector3 (i, 0, 1);

		// After one step the camera sits at 2.65, short of tablet 3 at x 3, and the saved 50
		// becomes volume 0.5.
		Engine.Step ();
		Assert.Equal (new[] { false, true, true, true, false }, select.LevelTablets.Take (5).Select (t => t.activeSelf));
		Assert.True (select.LevelNames [3].activeSelf);
		Assert.False (select.LevelNames [4].activeSelf);
		Assert.Equal (2.65f, camera.transform.position.x, 3);
		Assert.Equal (0.5f, AudioListener.volume);

		// The camera holds still through 0.9 s and has started moving by 1.2 s. By 3.2 s it is
		// within 0.02 of tablet 3, and the follow target has switched to that tablet.
		Engine.Run (0.9f);
		Assert.Equal (2.65f, camera.transform.position.x, 3);
		Engine.Run (0.3f);
		Assert.InRange (camera.transform.position.x, 2.66f, 2.99f);
		Engine.Run (2);
		Assert.InRange (camera.transform.position.x, 3f, 3.02f);
		Assert.Equal (select.LevelTablets [3].transform, follow.Target);

		// For a level past the first, StartLevel goes to Intro and shows the loading image, and
		// ButtonMainMenu returns to MainMenu.
		select.StartLevel ();
		Assert.Equal ("Intro", SceneManager.GetActiveScene ().name);
		Assert.True (select.LoadingImage.activeSelf);
		select.ButtonMainMenu ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void LevelSelectStartsTheFirstLevelDirectly ()
	{
		// With CurrentLevel 1, tablet 1 shows and tablet 2 does not, and StartLevel loads Level1
		// directly instead of Intro.
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		GameObject camera = Obj ("Main Camera");
		OwnSmoothFollow follow = Add<OwnSmoothFollow> (camera);
		LevelSelection select = Fill (Add<LevelSelection> (camera));
		select.MainCamera = camera;
		follow.Target = select.LevelTablets [1].transform;
		Engine.Step ();
		Assert.True (select.LevelTablets [1].activeSelf);
		Assert.False (select.LevelTablets [2].activeSelf);
		select.StartLevel ();
		Assert.Equal ("Level1", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void DemoEndFreesTheCursorAndGoesBack ()
	{
		// The cursor starts locked and hidden, so after one step the test can see DemoEnd confine
		// it and make it visible.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		DemoEnd end = Add<DemoEnd> (Obj ("DemoEnd"));
		Engine.Step ();
		Assert.Equal (CursorLockMode.Confined, Cursor.lockState);
		Assert.True (Cursor.visible);
		Assert.Contains ("OpenURL http://www.studio.example/", Printed (end.WeblinkToWebsite));
		Assert.Contains ("OpenURL https://www.youtube.com/", Printed (end.WeblinkToYoutube));
		end.ButtonMainMenu ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}
}
