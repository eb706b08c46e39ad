/*
 * Checks the camera's grayscale effect through the blits the host records each frame. It covers
 * the ramp and offset on the material, the effect turning itself off without image-effect or
 * shader support, and the material being reused until a disable destroys it.
 */
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

public class ImageEffectTests : Play {
	[Fact]
	public void EachCameraEffectBlitsThroughItsMaterialWithTheRamp() {
		Do("frames 1");
		Material gray = Host.Blits.Single();
		Assert.Equal("GrayscaleRamp", gray.GetTexture("_RampTex").name);
		Assert.Equal(0.25f, gray.GetFloat("_RampOffset"), 3);
		Do("click 300 230", "click 300 70", "frames 1");
		Assert.Equal("ColorRamp", Host.Blits.Single().GetTexture("_RampTex").name);
	}

	[Fact]
	public void AnEffectTurnsItselfOffWhereImageEffectsOrItsShaderAreUnsupported() {
		Host.ImageEffects = false;
		Do("frames 1");
		Assert.False(Get<GrayscaleEffect>("Camera").enabled);
		Assert.Empty(Host.Blits);

		Example.Start();
		Get<GrayscaleEffect>("Camera").shader = Host.Shader("Grayscale", false);
		Do("frames 1");
		Assert.False(Get<GrayscaleEffect>("Camera").enabled);
	}

	[Fact]
	public void TheMaterialIsBuiltOnceAndAgainAfterOnDisable() {
		Do("frames 2");
		Material first = Host.Blits.Single();
		Do("frames 1");
		Assert.Same(first, Host.Blits.Single());
		Get<GrayscaleEffect>("Camera").enabled = false;
		// first == null uses the engine's ==, so this checks that disabling destroyed the
		// material.
		Assert.True(first == null);
		Get<GrayscaleEffect>("Camera").enabled = true;
		Do("frames 1");
		Assert.NotSame(first, Host.Blits.Single());
	}
}
