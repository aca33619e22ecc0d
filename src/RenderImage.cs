using UnityEngine;

/// <summary>
/// Camera image effect that draws the frame through SaturationMaterial with saturationAmount, from 0
/// (grey) to 1 (full colour).
/// </summary>
public class RenderImage : MonoBehaviour {

	public float saturationAmount;
	public Material SaturationMaterial;

	void OnRenderImage (RenderTexture source, RenderTexture destination) {

		SaturationMaterial.SetFloat("_Saturation", saturationAmount);
		Graphics.Blit(source, destination, SaturationMaterial);
	}
}
