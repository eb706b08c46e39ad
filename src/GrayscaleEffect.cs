/*
 * Gives a ramp texture and a ramp offset to the material from ImageEffectBase, then blits the
 * camera image through that material every frame.
 */
using UnityEngine;

[AddComponentMenu ("Image Effects/Color Adjustments/Grayscale")]
[ExecuteInEditMode]
public class GrayscaleEffect : ImageEffectBase {
	public Texture textureRamp;
	public float rampOffset;

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetTexture("_RampTex", textureRamp);
		material.SetFloat("_RampOffset", rampOffset);
		Graphics.Blit (source, destination, material);
	}
}
