/*
 * End-of-demo menu actions: Awake confines the cursor to the window and shows it, and the public
 * methods load the MainMenu scene or open web pages.
 */
using UnityEngine;

using UnityEngine.SceneManagement; //Transfering Levels

public class DemoEnd : MonoBehaviour
{

	public void Awake()
	{
		Cursor.lockState = CursorLockMode.Confined;
		Cursor.visible = true;
	}

	public void ButtonMainMenu()
	{
		SceneManager.LoadScene ("MainMenu");
	}

	public void WeblinkToYoutube()
	{
		Application.OpenURL ("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	public void WeblinkToWebsite()
	{
		Application.OpenURL ("http://www.studio.example/");
	}
}
