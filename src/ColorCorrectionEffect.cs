/*
 * Applies a ramp-texture color correction to the camera image. It gives the ramp to the material
 * from ImageEffectBase and blits the source through that material to the destination.
 */
using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu ("Image Effects/Color Adjustments/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase {
	public Texture textureRamp;

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetTexture ("_RampTex", textureRamp);
		Graphics.Blit (source, destination, material);
	}
}
