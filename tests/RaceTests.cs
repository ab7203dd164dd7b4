/*
 * The race, played through the host's Trace scene, and the rules under them. Traffic
 * comes at random, so the tests that need none turn its generator off and place vehicles themselves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests {
	[Fact]
	public void TheSelectedCarDrivesWithGasBrakeAndTilt() {
		// Race(false) leaves car 0, with top speed 100, acceleration 0.10 and steering 0.30 in the
		// host, and no traffic.
		Play.Race(false);
		Assert.Equal(new[] { 0 }, Play.ShownCars());
		float z = Play.Car.z;
		Program.Run("GasingDown");
		// 100 frames are about 1.67 s; speed and distance are read from the on-screen texts, whose
		// first word is the number.
		Program.Run("frames 100");
		Assert.True(Play.Car.z > z + 20);
		Assert.True(Play.Speed > 25);
		Assert.True(float.Parse(Play.Text("TextSpeed").Split(' ')[0]) > 25);
		Assert.True(float.Parse(Play.Text("TextDistance").Split(' ')[0]) > 0);
		float speed = Play.Speed;
		Program.Run("BreakingDown");
		Program.Run("frames 10");
		Assert.True(Play.Speed < speed);
		// tilt sets Input.acceleration.x and runs no frame, so the car moves only during the next
		// ten.
		Program.Run("tilt 0.5");
		Program.Run("frames 10");
		Assert.True(Play.Car.x > 0);
	}

	[Fact]
	public void SpeedStaysBetweenTopSpeedAnd25AndTiltWithinTheRoad() {
		Play.Race(false);
		Program.Run("GasingDown");
		Program.Run("frames 400");
		// 400 frames (6.7 s) of gas reach car 0's top speed exactly; released gas lets the speed
		// fall to 25 and no lower.
		Assert.Equal("100.00 км/ч", Play.Text("TextSpeed"));
		Program.Run("GasingUp");
		Program.Run("frames 1600");
		Assert.Equal("25.00 км/ч", Play.Text("TextSpeed"));
		Program.Run("tilt 1");
		Program.Run("frames 300");
		// Full tilt pins x just inside ±8.65; the way to the left edge takes 600 frames because it
		// starts from the right one.
		Assert.InRange(Play.Car.x, 8.6f, 8.65f);
		Program.Run("tilt -1");
		Program.Run("frames 600");
		Assert.InRange(Play.Car.x, -8.65f, -8.6f);
	}

	[Fact]
	public void SpeedAndDistanceGoByTimeNotFrames() {
		// The same 1 s of gas and 0.5 s of brake at 60 and at 20 frames a second; Engine.Frame is
		// called directly so only the frame length differs, and the tolerances allow for the
		// coarser steps.
		float[] Drive(int framesASecond) {
			Play.Race(false);
			Program.Run("GasingDown");
			for (int i = 0; i < framesASecond; i++) {
				Engine.Frame(1f / framesASecond);
			}
			Program.Run("BreakingDown");
			for (int i = 0; i < framesASecond / 2; i++) {
				Engine.Frame(1f / framesASecond);
			}
			return new[] { Play.Speed, CommonCarComponents.Self.Distance };
		}
		float[] fast = Drive(60), slow = Drive(20);
		Assert.InRange(slow[0], fast[0] - 0.5f, fast[0] + 0.5f);
		Assert.InRange(slow[1], fast[1] * 0.97f, fast[1] * 1.03f);
	}

	[Fact]
	public void PedalsSwitchLightsAndSounds() {
		Play.Race(false);
		AudioSource gas = Play.Find("SoundGas").GetComponent<AudioSource>();
		float volume = gas.volume;
		Program.Run("BreakingDown");
		// The brake lights and sounds are plain tagged objects of the Trace scene; LightForward
		// toggles on each call.
		Assert.True(Play.Find("LightBreakRight").activeSelf && Play.Find("LightBreakLeft").activeSelf);
		Assert.True(Play.Find("SoundBreak").GetComponent<AudioSource>().isPlaying);
		Program.Run("BreakingUp");
		Assert.False(Play.Find("LightBreakRight").activeSelf || Play.Find("LightBreakLeft").activeSelf);
		Program.Run("SwitchOnLightForward");
		Assert.True(Play.Find("LightForward").activeSelf);
		Program.Run("SwitchOnLightForward");
		Assert.False(Play.Find("LightForward").activeSelf);
		Program.Run("GasingDown");
		Program.Run("frames 100");
		// The gas sound's volume is expected to rise as the car speeds up.
		Assert.True(gas.volume > volume);
	}

	[Fact]
	public void PassedRoadPiecesMoveAheadAndTheWorldShiftsBack() {
		Play.Race(false);
		// Trace4 is built at z −800 but sits at 2400 after the first frame, the far end of the
		// four 800-long pieces.
		Assert.Equal(2400, Play.Find("Trace4").transform.position.z);
		Program.Run("GasingDown");
		Program.Run("frames 600");
		// After 10 s Trace1 has moved from 0 to the front at 2400 and the others are each 800
		// further back, so the car's z is shifted back too, and the camera stays 8 behind it as in
		// the scene setup.
		Assert.Equal(new[] { 2400f, 0, 800, 1600 }, new[] { 1, 2, 3, 4 }.Select(i => Play.Find("Trace" + i).transform.position.z));
		Assert.InRange(Play.Car.z, -380, 0);
		Assert.Equal(Play.Car.z - 8, Play.Find("Camera").transform.position.z);
	}

	[Fact]
	public void TrafficAppearsAheadAsDistanceGrows() {
		Play.Race(true);
		Program.Run("GasingDown");
		Program.Run("frames 200");
		// Instantiate names each copy after its prefab plus "(Clone)", which is how the
		// generator's traffic is found.
		GameObject[] traffic = Engine.objects.Where(o => o.name.EndsWith("-Pr(Clone)")).ToArray();
		Assert.NotEmpty(traffic);
		Assert.All(traffic, o => Assert.True(o.transform.position.z > Play.Car.z + 40));
	}

	[Fact]
	public void TrafficMovesIsCountedWhenOvertakenAndRemovedFarAhead() {
		Play.Race(false);
		GameObject bus = Play.Spawn("Bus-50-Pr", 5, Play.Car.z + 20);
		// The bus 20 ahead stays and moves on by itself, while the car 108 ahead is gone after one
		// frame; once overtaken, the bus is removed and counted in TextCars.
		GameObject far = Play.Spawn("Car-60-Pr", -5, Play.Car.z + 108);
		float z = bus.transform.position.z;
		Program.Run("frames 1");
		Assert.True(bus.transform.position.z > z);
		Assert.DoesNotContain(far, Engine.objects);
		Program.Run("GasingDown");
		Program.Run("frames 600");
		Assert.DoesNotContain(bus, Engine.objects);
		Assert.Equal("1", Play.Text("TextCars"));
	}

	[Fact]
	public void TrafficChangesLaneOrSlowsBehindAnother() {
		Play.Race(false);
		// Car-65 closing on the slower Car-60 in the same lane is expected to move to x between
		// 1.8 and 1.9 within 1.5 s.
		GameObject car = Play.Spawn("Car-65-Pr", 0, Play.Car.z + 40);
		Play.Spawn("Car-60-Pr", 0, Play.Car.z + 48.1f);
		Program.Run("frames 90");
		Assert.InRange(car.transform.position.x, 1.8f, 1.9f);

		car = Play.Spawn("Car-75-Pr", 0, Play.Car.z + 60);
		Play.Spawn("Bus-55-Pr", 0, Play.Car.z + 68.3f);
		// These walls, 1.8 wide at x ±2.5, cover both neighbouring lanes, so the car can only take
		// the bus's speed, in the same units scaled by speedCalculationError.
		Play.Obstacle("Wall", 2.5f, Play.Car.z + 60, 30);
		Play.Obstacle("Wall", -2.5f, Play.Car.z + 60, 30);
		Program.Run("frames 1");
		Assert.Equal(55 * PreventTransports.speedCalculationError, car.GetComponent<PreventTransports>().speed);
		Assert.Equal(0, car.transform.position.x);
	}

	[Fact]
	public void TheTunnelDimsTheLightAndBringsItBack() {
		Play.Race(false);
		Light light = Play.Find("Light").GetComponent<Light>();
		Program.Run("GasingDown");
		// Road3's box is at z 150 and Road4's at 250, both 1 deep; each loop stops just past one
		// of them.
		while (Play.Car.z < 200) {
			Program.Run("frames 1");
		}
		Assert.Equal(0, light.intensity);
		while (Play.Car.z < 260) {
			Program.Run("frames 1");
		}
		Assert.Equal(1, light.intensity);
	}

	[Fact]
	public void ACrashPaysAndSavesRecordsAndRetryLeadsToTheGarageAndTheNextRace() {
		Play.Race(false);
		Program.Run("GasingDown");
		Program.Run("frames 1700");
		// CarsCount is set directly so the saved record is known; the 1700 frames build up
		// distance first.
		TraceData.CarsCount = 3;
		float distance = CommonCarComponents.Self.Distance;
		// A car 3 ahead overlaps the player's 4-long box, so the next frame's collision pass ends
		// the race.
		Play.Spawn("Car-60-Pr", 0, Play.Car.z + 3);
		Program.Run("frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Find("PanelLose").activeSelf);
		// The expected pay is 30 plus ten coins per unit of distance, truncated.
		int balance = 30 + (int)(distance * 10);
		Assert.True(balance > 30);
		Assert.Equal(balance, PlayerPrefs.GetInt("Balance"));
		Assert.Equal(3, PlayerPrefs.GetInt("RecordCars"));
		Assert.Equal(distance, PlayerPrefs.GetFloat("RecordDistance"));
		Program.Run("Retry");
		Assert.Equal("Garage", Engine.scene);
		Assert.Equal(balance + " 3", Play.Text("TextBalance") + " " + Play.Text("TextCars"));
		// Loading Trace builds the scene afresh, so the generator is active again and traffic
		// appears.
		Program.Run("LoadTraceScene");
		Program.Run("GasingDown");
		float z = Play.Car.z;
		Program.Run("frames 200");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Speed > 25 && Play.Car.z > z);
		Assert.Contains(Engine.objects, o => o.name.EndsWith("-Pr(Clone)"));
	}

	[Fact]
	public void RoadPiecesAndFencesAreNoCrash() {
		Play.Race(false);
		foreach (string name in new[] { "Road", "Trace1", "Trace2", "Trace3", "Trace4", "FenceLeft", "FenceRight" }) {
			// All seven boxes overlap the car and none ends the race, while a box named Fence
			// does.
			Play.Obstacle(name, 0, Play.Car.z + 1, 1);
		}
		Program.Run("frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Find("PanelLose").activeSelf);
		Play.Obstacle("Fence", 0, Play.Car.z + 1, 1);
		Program.Run("frames 1");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheGameAndPlayResumesIt() {
		Play.Race(false);
		// With time scale 0, Engine.Frame gives a deltaTime of 0, so ten frames leave the car
		// where it was.
		Program.Run("Pause");
		Assert.Equal(0, Time.timeScale);
		float z = Play.Car.z;
		Program.Run("frames 10");
		Assert.Equal(z, Play.Car.z);
		Program.Run("Play");
		Program.Run("frames 10");
		Assert.True(Play.Car.z > z);
	}
}
