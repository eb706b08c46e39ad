/*
 * Drives levels of the parking game through touches, placements, speeds and collisions, then
 * checks the outcome. This covers the countdown clock, hooking the trailer, when a car counts as
 * parked and a level as cleared, how the pads, brake and wheels act, and which tags end the round
 * on contact. Most tests reach a level through Enter, while EndsTheRound restarts the example
 * itself so that one test can try many tags.
 */
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

public class LevelTests : Play {
	/// <summary>
	/// Screen points of the Gas, Brake, steer-left and Connect pads; a touch made with one of them
	/// stays down until a "release" command.
	/// </summary>
	const string Gas = "touch 730 70", Brake = "touch 610 70", Left = "touch 30 100", Connect = "touch 730 190";

	[Fact]
	public void TheClockCountsDownOnScreenAndTimeOutEndsTheRound() {
		Enter(1);
		Draw clock = Host.Draws.Single(d => d.style == "time");
		Assert.Equal("00:40", clock.text);
		Assert.True(clock.rect.x >= 0 && clock.rect.x + clock.rect.width <= Screen.width);
		Do("frames 125");
		Assert.Equal("00:37", Host.Draws.Single(d => d.style == "time").text);
		// A further 1900 frames run the round out of time, after which the gas gives no torque and
		// the Retry button is drawn.
		Do("frames 1900", Gas, "frames 2");
		Assert.Equal(0, Get<Car>("car").backLeft.motorTorque);
		Assert.True(Drawn("Retry"));
	}

	[Fact]
	public void TheConnectPadHooksTheTrailerAndUnhooksItAgain() {
		Enter(2);
		Do("place guide 0 0.5 -1.3", Connect, "frames 40", "release", "frames 2");
		Transform guide = Get<Transform>("guide");
		Assert.Equal("hook", guide.parent.name);
		Assert.Equal(Get<Transform>("hook").position, guide.position);
		Assert.True(Get<Game>("game").connected);
		Assert.Equal("Connected", Get<GUITexture>("Connect Pad").texture.name);
		// Once hooked, the guide is a child of the hook, so moving the car to z 5 carries it to z
		// 3.7, which is 1.3 less.
		Do("place car 0 0.5 5");
		Assert.Equal(3.7f, guide.position.z, 3);
		Do(Connect, "frames 3", "release", "frames 2");
		Assert.Null(guide.parent);
		Assert.False(Get<Game>("game").connected);
		Assert.Equal("Disconnected", Get<GUITexture>("Connect Pad").texture.name);
		Do("send Music(Clone) LoadLevel 1", "frames 2");
		Assert.False(Get<GUITexture>("Connect Pad").gameObject.activeSelf);
	}

	[Fact]
	public void ParkingStillClearsTheLevelAndOpensTheNextOne() {
		Do("frames 2");
		Click("Play");
		Click("1");
		Do("place car 0 0.5 20", "frames 5");
		Assert.True(Drawn("Cleared Level 1", "label"));
		Assert.True(Drawn("Next Level") && Drawn("Main Menu") && Drawn("More Games"));
		Assert.False(Get<GUITexture>("Gas Pad").gameObject.activeSelf);
		Do("speed car 0 0 1", "frames 1");
		Assert.Equal(100, Get<Car>("car").frontLeft.brakeTorque);
		Click("Main Menu");
		Click("Play");
		// Clearing level 1 unlocks level 2 in the level list, but not level 3.
		Assert.True(Drawn("2"));
		Assert.False(Drawn("3"));
	}

	[Fact]
	public void ACarStillMovingOrWithASensorOutIsNotParked() {
		Enter(1);
		Do("place car 0 0.5 20", "speed car 0 0 1", "frames 3");
		Assert.False(Get<Game>("game").carParked);
		Do("speed car 0 0 0", "place carsensor 5 0 5", "frames 3");
		Assert.False(Get<Game>("game").carParked);
		Assert.False(Drawn("Next Level"));
	}

	[Fact]
	public void ATrailerLevelIsClearedOnlyWithTheTrailerParkedToo() {
		foreach (int level in new[] { 2, 4 }) {
			Example.Start();
			Enter(level);
			Do("place car 0 0.5 20", "frames 3");
			Assert.True(Get<Game>("game").carParked);
			// The "tnpark" drawing shows while only the car is parked, and "tpark" appears once
			// the trailer is placed too.
			Assert.Contains(Host.Draws, d => d.style == "tnpark");
			Assert.False(Drawn("Next Level"));
			Do("place trailer 0 0.5 17", "frames 1");
			Assert.Contains(Host.Draws, d => d.style == "tpark");
			Do("frames 4");
			Assert.True(Drawn("Cleared Level " + level, "label"));
			Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void ThePadsDriveTheCarTheWheelsFollowAndTheCameraOrbits() {
		Enter(1);
		Car car = Get<Car>("car");
		Do(Gas, "frames 3");
		// Each of the four wheels gets 2000 × 0.02 = 40 torque after three frames of gas.
		Assert.All(new[] { car.frontRight, car.frontLeft, car.backRight, car.backLeft }, w => Assert.Equal(2000 * 0.02f, w.motorTorque, 3));
		Do("release", "frames 2");
		Assert.Equal(0, car.backRight.motorTorque);
		Do(Left, "frames 40", "release");
		// Held for 40 frames, steering left reaches -30 on the front wheels, while the back wheels
		// keep 0.
		Assert.Equal(-30, car.frontLeft.steerAngle);
		Assert.Equal(-30, car.frontRight.steerAngle);
		Assert.Equal(0, car.backLeft.steerAngle);
		Transform wheel = Get<Transform>("Wheel 0");
		Assert.Equal(0.25f, wheel.position.y, 3);
		Quaternion before = wheel.rotation;
		Do("speed car 0 0 2", "frames 2");
		Assert.NotEqual(before, wheel.rotation);
		Transform camera = Get<Transform>("Camera");
		Vector3 seen = camera.position;
		// Moving the mouse orbits the camera: its position changes, but it stays 6 from the car.
		Do("mouse 5 0");
		Assert.NotEqual(seen, camera.position);
		Assert.Equal(6, Vector3.Distance(camera.position, car.transform.position), 3);
	}

	[Fact]
	public void TheBrakeBrakesAMovingCarAndReversesAStoppedOne() {
		Enter(1);
		Car car = Get<Car>("car");
		// With the car moving at 3, the brake pad brakes with torque 100 and cuts the motor.
		Do("speed car 0 0 3", "frames 1", Brake, "frames 2");
		Assert.Equal(100, car.backLeft.brakeTorque);
		Assert.Equal(0, car.backLeft.motorTorque);
		// Once the car stands still, the same pad drives it backwards at half power, -0.5 × 2000 ×
		// 0.02 = -20, with no brake torque.
		Do("release", "speed car 0 0 0", "frames 2", Brake, "frames 2");
		Assert.Equal(0, car.backLeft.brakeTorque);
		Assert.Equal(-0.5f * 2000 * 0.02f, car.backLeft.motorTorque, 3);
	}

	// Whether a contact of obj with an object of this tag ends the round in level 2.
	static bool EndsTheRound(string obj, string tag) {
		// Restarts the example, so one test can call this for many tags, each call starting from
		// scene 0.
		Example.Start();
		Enter(2);
		// The cone is retagged, the car is powered for two frames, and then obj is made to touch
		// the cone.
		Host.World.First(g => g.name == "cone").tag = tag;
		Do(Gas, "frames 2", "collide " + obj + " cone", "frames 1");
		// If power is still on after the contact, the round goes on, so no Retry button may appear
		// three frames later.
		bool powered = Get<Car>("car").backLeft.motorTorque > 0;
		Do("frames 3");
		Assert.Equal(powered, !Drawn("Retry"));
		return !powered;
	}

	[Fact]
	public void ACrashHidesThePadsCutsThePowerAndBringsTheGameOverMenu() {
		Enter(1);
		Do(Gas, "frames 2", "collide car cone", "frames 1");
		Assert.False(Get<GUITexture>("Gas Pad").gameObject.activeSelf);
		Assert.False(Get<GUITexture>("Single Joystick").gameObject.activeSelf);
		Assert.Equal(0, Get<Car>("car").backLeft.motorTorque);
		Do("frames 3");
		Assert.True(Drawn("Crashed", "label"));
		Assert.False(Get<MouseOrbit>("Camera").enabled);
	}

	[Fact]
	public void OnlyTheirObstacleTagsCrashTheCarAndTheTrailer() {
		// garadge ends the round for the trailer but not for the car, while crate and wall do the
		// opposite.
		foreach (string tag in new[] { "cone", "baricade", "crate", "fence", "pole", "wall", "block", "pipe" }) Assert.True(EndsTheRound("car", tag), tag);
		Assert.False(EndsTheRound("car", "garadge"));
		foreach (string tag in new[] { "cone", "baricade", "fence", "pole", "garadge", "block", "pipe" }) Assert.True(EndsTheRound("trailer", tag), tag);
		Assert.False(EndsTheRound("trailer", "crate"));
		Assert.False(EndsTheRound("trailer", "wall"));
	}

	[Fact]
	public void CargoLostAgainstAnythingButTheTrailerOrACrate() {
		// Cargo is lost even against an untagged object; only trailer and crate contacts spare it.
		Assert.True(EndsTheRound("cargo", "Untagged"));
		Assert.True(EndsTheRound("cargo", "wall"));
		Assert.False(EndsTheRound("cargo", "trailer"));
		Assert.False(EndsTheRound("cargo", "crate"));
	}

	[Fact]
	public void TheLastLevelIsClearedAsAllLevels() {
		Enter(10);
		Do("place car 0 0.5 20", "place trailer 0 0.5 17", "frames 5");
		Assert.True(Drawn("Cleared All Levels", "label"));
		Assert.True(Drawn("Main Menu"));
		Assert.False(Drawn("Next Level"));
	}
}
