using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen fader: moves the Fader image's colour toward black, toward clear, or back to the colour it
/// had when the scene started, at fadeSpeed per second.
/// </summary>
public class FadeInAndOut : MonoBehaviour {

	public Image Fader;
	public float fadeSpeed;
	public bool FadeIntoBlack;
	public bool FadeIntoGame;
	public bool FadeIntoOriginal;

	private Color OriginalColor;

	void Start () {
		OriginalColor = Fader.color;
	}

	void Update () {

		if(FadeIntoBlack){
			Fader.color = Color.Lerp(Fader.color, Color.black, fadeSpeed * Time.deltaTime);
		}
		else if(FadeIntoGame){
			Fader.color = Color.Lerp(Fader.color, Color.clear, fadeSpeed * Time.deltaTime);
		}
		else if(FadeIntoOriginal){
			Fader.color = Color.Lerp(Fader.color, OriginalColor, fadeSpeed * Time.deltaTime);
		}
	}
}
