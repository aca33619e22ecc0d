/*
 * Runs the title menu: it restores the saved volume, reveals the menu buttons on a timer, toggles
 * the options and credits panels, and loads a scene for each menu action. Start hides every panel
 * and button, then the LoadingButtons coroutine shows the main buttons. The options and credits
 * handlers share the isOptions and isCredits flags, and each one closes the other's panel before
 * toggling its own. Volume is saved under the AudioVolume preference, which the next Start reads
 * back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public bool isAndroid;
	public bool isWindows;
	public bool isDemo;
	/// <summary>
	/// Volume as a percentage, changed in steps of 10 by the volume buttons; the listener volume is
	/// kept at this value divided by 100.
	/// </summary>
	public float VolumeLevel;
	public float AudioListenerSetting;
	public AudioClip ButtonClick;
	public bool isOptions;
	public bool isCredits;
	/// <summary>
	/// Label index: 1 is LOW, 2 is MEDIUM and 3 is HIGH. The quality buttons keep it in that range,
	/// and Update draws the label from it every frame.
	/// </summary>
	public int QualityNumber;



	public GameObject LoadingScreen;



	/// <summary>
	/// LoadingButtons reveals entries 0 through 5, so this array needs at least six buttons.
	/// </summary>
	public GameObject[] Buttons;
	public GameObject ButtonQualityInc;
	public GameObject ButtonQualityDec;
	public Text TextQuality;
	public GameObject DemoWords;
	public GameObject ButtonVolumeInc;
	public GameObject ButtonVolumeDec;
	public Text VolumePercentage;
	public GameObject ButtonWindow;
	public GameObject ButtonFullScreen;
	public GameObject ButtonIntro;
	public GameObject StartingScreen;
	public GameObject PlayerLogo;


	public void Awake ()
	{
		Cursor.lockState = CursorLockMode.Confined;
		Cursor.visible = true;
	}


	void Start ()
	{
		AudioListener.volume = 1;
		// A time scale of 0 would stall the scaled WaitForSeconds delays in LoadingButtons, and
		// the buttons would never appear.
		Time.timeScale = 1;

		// GetFloat returns 0 for a missing key, so a missing key and a stored 0 both take the
		// second branch and restore 100 percent. Example: a stored 70 gives a listener volume of
		// 0.7 and the label 70%.
		if (PlayerPrefs.GetFloat ("AudioVolume") != 0) {
			VolumeLevel = PlayerPrefs.GetFloat ("AudioVolume");
			AudioListener.volume = VolumeLevel / 100;
			VolumePercentage.text = VolumeLevel.ToString () + "%";
		} else if (PlayerPrefs.GetFloat ("AudioVolume") == 0) {
			AudioListener.volume = 1;
			VolumeLevel = 100;
			VolumePercentage.text = VolumeLevel.ToString () + "%";
			PlayerPrefs.SetFloat ("AudioVolume", VolumeLevel);
		}


		LoadingScreen.SetActive (false);



		foreach (GameObject but in Buttons) {
			but.SetActive (false);

		}
		DemoWords.SetActive (false);
		ButtonQualityInc.SetActive (false);
		ButtonQualityDec.SetActive (false);
		PlayerLogo.SetActive (false);
		StartingScreen.SetActive (false);
		ButtonIntro.SetActive (false);
		ButtonVolumeInc.SetActive (false);
		ButtonVolumeDec.SetActive (false);
		ButtonWindow.SetActive (false);
		ButtonFullScreen.SetActive (false);



		isOptions = false;
		isCredits = false;

		StartCoroutine (LoadingButtons ());

		QualityNumber = 2;


		TextQuality.text = "MEDIUM";



	}

	void Update ()
	{
		if (QualityNumber == 1) {
			TextQuality.text = "LOW";
		}

		if (QualityNumber == 2) {
			TextQuality.text = "MEDIUM";
		}

		if (QualityNumber == 3) {
			TextQuality.text = "HIGH";
		}



	}

	/// <summary>
	/// Shows Buttons[0] after 2 seconds and each later button 0.2 seconds apart, 3.0 seconds in
	/// all. In demo mode Buttons[1] is skipped, the run takes 2.8 seconds, and the demo text
	/// appears last.
	/// </summary>
	IEnumerator LoadingButtons ()
	{
		yield return new WaitForSeconds (2);
		Buttons [0].SetActive (true);

		if (!isDemo) {
			yield return new WaitForSeconds (0.2f);
			Buttons [1].SetActive (true);
		}

		yield return new WaitForSeconds (0.2f);
		Buttons [2].SetActive (true);


		yield return new WaitForSeconds (0.2f);
		Buttons [3].SetActive (true);

		yield return new WaitForSeconds (0.2f);
		Buttons [4].SetActive (true);

		yield return new WaitForSeconds (0.2f);
		Buttons [5].SetActive (true);

		if (isDemo) {
			DemoWords.SetActive (true);
		}
	}

	/// <summary>
	/// In demo mode this loads the demo level at once, with no click sound. Otherwise it closes the
	/// options and credits panels and opens the starting screen instead of loading a scene.
	/// </summary>
	public void ButtonStart ()
	{
        if (isDemo)
        {
            SceneManager.LoadScene("LevelDEMO");
        }

        else if (!isDemo)
        {
            GetComponent<AudioSource>().PlayOneShot(ButtonClick);
            ButtonQualityInc.SetActive(false);
            ButtonQualityDec.SetActive(false);
            ButtonVolumeInc.SetActive(false);
            ButtonVolumeDec.SetActive(false);
            PlayerLogo.SetActive(false);
            StartingScreen.SetActive(false);
            ButtonWindow.SetActive(false);
            ButtonFullScreen.SetActive(false);
            isOptions = false;
            isCredits = false;
            StartingScreen.SetActive(true);
        }

	
	}

	public void ButtonBack ()
	{
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		StartingScreen.SetActive (false);

	}

	/// <summary>
	/// Starts a new game by setting the progress keys back to level 1, with no evolution and no
	/// people convinced. This overwrites an earlier run's progress before the intro scene loads.
	/// </summary>
	public void ButtonStartStart ()
	{
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		PlayerPrefs.SetInt ("Evolution", 0);
		PlayerPrefs.SetInt ("PeopleConvinced", 0);
		PlayerPrefs.SetInt ("EvolveUnit1", 0);
		PlayerPrefs.SetInt ("EvolveUnit2", 0);
		PlayerPrefs.SetInt ("EvolveUnit3", 0);
		PlayerPrefs.SetInt ("EvolveUnit4", 0);



		 
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		LoadingScreen.SetActive (true);

        SceneManager.LoadScene ("Intro");

	}

	/// <summary>
	/// Both window modes use a fixed 1280 by 720 resolution; full screen frees the cursor and
	/// windowed confines it again.
	/// </summary>
	public void FullScreen ()
	{
		Screen.SetResolution (1280, 720, true);
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		Cursor.lockState = CursorLockMode.None;
	}

	public void Windowed ()
	{
		Screen.SetResolution (1280, 720, false);
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		Cursor.lockState = CursorLockMode.Confined;
	}

	public void ReplayIntro ()
	{
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		LoadingScreen.SetActive (true);
        SceneManager.LoadScene ("TEASER");
	}

	public void ButtonLoad ()
	{
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);

		LoadingScreen.SetActive (true);
        SceneManager.LoadScene ("LevelSelect");
	}

	/// <summary>
	/// Toggles the options panel; opening it closes the start screen and credits. The window-mode
	/// buttons are only toggled when isWindows is set.
	/// </summary>
	public void ButtonOptions ()
	{
		
		StartingScreen.SetActive (false);
		PlayerLogo.SetActive (false);
		isCredits = false;
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);


		if (isOptions) {
			if (isWindows) {
				ButtonWindow.SetActive (false);
				ButtonFullScreen.SetActive (false);
			}
			ButtonQualityInc.SetActive (false);
			ButtonQualityDec.SetActive (false);
			ButtonVolumeInc.SetActive (false);
			ButtonVolumeDec.SetActive (false);
			isOptions = false;


		} else if (!isOptions) {
			if (isWindows) {
				ButtonWindow.SetActive (true);
				ButtonFullScreen.SetActive (true);
			}
			ButtonQualityInc.SetActive (true);
			ButtonQualityDec.SetActive (true);
			ButtonVolumeInc.SetActive (true);
			ButtonVolumeDec.SetActive (true);
			isOptions = true;
		}





	}

	/// <summary>
	/// Closes the start screen and the whole options panel, including the window-mode buttons
	/// whatever isWindows is, then flips the credits logo on or off.
	/// </summary>
	public void ButtonCredits ()
	{

		ButtonWindow.SetActive (false);
		ButtonFullScreen.SetActive (false);

		StartingScreen.SetActive (false);
		ButtonQualityInc.SetActive (false);
		ButtonQualityDec.SetActive (false);
		ButtonVolumeInc.SetActive (false);
		ButtonVolumeDec.SetActive (false);
		isOptions = false;

		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		if (!isCredits) {
			PlayerLogo.SetActive (true);
			isCredits = true;

		} else if (isCredits) {
			PlayerLogo.SetActive (false);
			isCredits = false;
		}
	}

	public void WeblinkToYoutube ()
	{
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	public void WeblinkToWebsite ()
	{
		Application.OpenURL ("http://www.studio.example/");
	}

	/// <summary>
	/// Raises the engine quality one level, applying expensive changes. The label index stops at 3,
	/// so a press at HIGH gives 4, which is set back to 3.
	/// </summary>
	public void QualityInc ()
	{
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		QualitySettings.IncreaseLevel (true);
		QualityNumber++;

		if (QualityNumber > 3) {
			QualityNumber = 3;
		}
	}

	public void QualityDec ()
	{
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		QualitySettings.DecreaseLevel (true);
		QualityNumber--;

		if (QualityNumber < 1) {
			QualityNumber = 1;
		}
	}

	/// <summary>
	/// Example: at 100 a press gives 110 and a listener volume above 1, and the clamp block resets
	/// both to 100 and 1.0. The label and preference are written before the clamp, so the block
	/// writes them again.
	/// </summary>
	public void VolumeIncrease ()
	{
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		AudioListener.volume += 0.1f;
		VolumeLevel += 10;
		VolumePercentage.text = VolumeLevel.ToString () + "%";
		PlayerPrefs.SetFloat ("AudioVolume", VolumeLevel);

		if (VolumeLevel > 100) {
			VolumeLevel = 100;
			AudioListener.volume = 1f;
			VolumePercentage.text = VolumeLevel.ToString () + "%";
			PlayerPrefs.SetFloat ("AudioVolume", VolumeLevel);
		}

		AudioListenerSetting = AudioListener.volume;
	}

	/// <summary>
	/// Mirror of VolumeIncrease: at 0 a press gives -10, which the clamp block resets to 0 with a
	/// listener volume of 0 before saving again.
	/// </summary>
	public void VolumeDecrease ()
	{
		GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
		AudioListener.volume -= 0.1f;
		VolumeLevel -= 10;
		VolumePercentage.text = VolumeLevel.ToString () + "%";
		PlayerPrefs.SetFloat ("AudioVolume", VolumeLevel);

		if (VolumeLevel < 0) {
			VolumeLevel = 0;
			AudioListener.volume = 0f;
			VolumePercentage.text = VolumeLevel.ToString () + "%";
			PlayerPrefs.SetFloat ("AudioVolume", VolumeLevel);
		}

		AudioListenerSetting = AudioListener.volume;
	}

	public void ButtonQuit ()
	{
		Application.Quit ();
	}
}
