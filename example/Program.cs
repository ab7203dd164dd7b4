/*
 * The host: does for the game's scripts what Unity does for a player. It builds the Start, Garage
 * and Trace scenes in code, as their scene files would hold them, runs the engine stand-in's
 * frames, and turns typed commands into the calls that the scenes' buttons and pedals make,
 * printing the screen after each.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public const float frameTime = 1 / 60f;
	// The buttons that make a call only while they are shown and interactable.
	private static readonly Dictionary<string, GameObject> _buttons = new Dictionary<string, GameObject>();

	public static void Main() {
		Console.WriteLine(Open());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(Run(line.Trim()));
		}
	}

	/// <summary>Registers the scenes and opens the game on the Start scene, with its first frame.</summary>
	public static string Open() {
		Engine.scenes["Start"] = _Start;
		Engine.scenes["Garage"] = _Garage;
		Engine.scenes["Trace"] = _Trace;
		Engine.Load("Start");
		Engine.Frame(frameTime);
		return Screen();
	}

	/// <summary>
	/// A public method of an active component, as a button or pedal calls it, then one frame;
	/// "tilt X" sets the phone's tilt; "frames N" runs N frames.
	/// </summary>
	public static string Run(string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (words.Length == 2 && words[0] == "tilt" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float tilt)) {
			Input.acceleration = new Vector3(tilt, 0, 0);
			frames = 0;
		} else if (words.Length == 2 && words[0] == "frames" && int.TryParse(words[1], out frames)) {
		} else {
			var target = (from o in Engine.objects where o.activeSelf
				from c in o.components
				let method = c.GetType().GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly, Type.EmptyTypes)
				where method != null
				select (c, method)).FirstOrDefault();
			if (target.method == null) {
				return "unknown command: " + command;
			}
			if (_buttons.TryGetValue(command, out GameObject button) && !(button.activeSelf && button.GetComponent<Button>()?.interactable != false)) {
				return command + ": the button is off";
			}
			target.method.Invoke(target.c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame(frameTime);
		}
		return Screen();
	}

	/// <summary>The scene, the time scale, and each active object with what it shows.</summary>
	public static string Screen() {
		StringBuilder screen = new StringBuilder(Engine.scene + ", time scale " + Time.timeScale + "\n");
		foreach (GameObject o in Engine.objects.Where(o => o.activeSelf)) {
			Vector3 p = o.transform.position;
			screen.Append("  " + o.name + ": " + (o.GetComponent<Text>()?.text
				?? o.GetComponent<Image>()?.fillAmount.ToString("fill 0.00")
				?? (o.GetComponent<Button>() is Button b ? "interactable " + b.interactable : null)
				?? (o.GetComponent<AudioSource>() is AudioSource a ? a.volume.ToString("volume 0.00") + (a.isPlaying ? ", playing" : "") : null)
				?? o.GetComponent<Light>()?.intensity.ToString("intensity 0.00")
				?? string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", p.x, p.y, p.z)) + "\n");
		}
		return screen.ToString();
	}

	private static void _Start() {
		GameObject start = new GameObject("Start");
		start.AddComponent<StartInit>();
		start.AddComponent<UnityAdsExample>();
		start.AddComponent<StartUserActions>();
	}

	private static void _Garage() {
		GameObject[] cars = Enumerable.Range(0, 5).Select(i => _Inactive(new GameObject("Car" + i))).ToArray();
		GameObject buttonBuy = _Inactive(new GameObject("ButtonBuy"));
		GarageUserActions actions = new GameObject("Garage").AddComponent<GarageUserActions>();
		GarageInit init = actions.gameObject.AddComponent<GarageInit>();
		init.cars = actions.cars = cars;
		actions.buttonBuy = buttonBuy;
		actions.buttonNext = _Add<Button>("ButtonNext");
		_buttons["Buy"] = buttonBuy;
		_buttons["LoadTraceScene"] = actions.buttonNext.gameObject;
		init.textBalance = actions.textBalance = _Add<Text>("TextBalance");
		actions.textPrice = _Add<Text>("TextPrice");
		init.textCars = _Add<Text>("TextCars");
		init.textDistance = _Add<Text>("TextDistance");
		init.progressSpeed = actions.progressSpeed = _Add<Image>("ProgressSpeed");
		init.progressControll = actions.progressControll = _Add<Image>("ProgressControll");
	}

	private static void _Trace() {
		_Add<TraceInit>("TraceInit");
		_Add<CommonCarComponents>("Pedals");
		foreach (string tag in new[] { "SoundGas", "SoundBreak" }) {
			_Add<AudioSource>(tag, tag);
		}
		foreach (string tag in new[] { "TextSpeed", "TextDistance", "TextCars" }) {
			_Add<Text>(tag, tag);
		}
		foreach (string tag in new[] { "LightBreakRight", "LightBreakLeft", "LightForward" }) {
			new GameObject(tag) { tag = tag };
		}
		Camera cam = _Add<Camera>("Camera");
		cam.transform.position = new Vector3(0.31f, 12, -8);
		GameObject[] traces = Enumerable.Range(1, 4).Select(i => new GameObject("Trace" + i)).ToArray();
		for (int i = 0; i < 4; i++) {
			traces[i].transform.position = new Vector3(0, 0, i == 3 ? -800 : i * 800);
		}
		Lose lose = _Add<Lose>("PanelLose");
		_Inactive(lose.gameObject);

		// Top speed, acceleration each 1/60 s and steering of each car, in the order of its stat bars.
		float[,] values = { { 100, 0.10f, 0.30f }, { 110, 0.11f, 0.35f }, { 130, 0.12f, 0.40f }, { 115, 0.11f, 0.30f }, { 190, 0.16f, 0.60f } };
		GameObject[] cars = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			CarController car = _Box<CarController>("Car" + i, 0, 0.5f, 0, 1.8f, 1, 4);
			car.maxSpeed = values[i, 0];
			car.accelerationSpeed = values[i, 1];
			car.accelerationCoefficient = values[i, 2];
			car.panelLose = lose.gameObject;
			car.gameObject.AddComponent<Rigidbody>();
			cars[i] = _Inactive(car.gameObject);
		}

		// The tunnel: Road3 dims the light at its mouth and Road4 brings it back at its end.
		Light light = _Add<Light>("Light");
		_Box<Road3>("Road", 0, 0, 150, 20, 0.2f, 1).light = light;
		_Box<Road4>("Road", 0, 0, 250, 20, 0.2f, 1).light = light;

		PositionsController positions = _Add<PositionsController>("PositionsController");
		positions.cars = cars;
		positions.cam = cam;
		positions.trace1 = traces[0];
		positions.trace2 = traces[1];
		positions.trace3 = traces[2];
		positions.trace4 = traces[3];

		TransportGenerator generator = _Add<TransportGenerator>("TransportGenerator");
		generator.Cam = cam.gameObject;
		generator.Bus50 = _Transport("Bus-50-Pr", 2.6f, 3, 10);
		generator.Bus55 = _Transport("Bus-55-Pr", 2.6f, 3, 11);
		generator.Car60 = _Transport("Car-60-Pr", 1.8f, 1.4f, 4);
		generator.Car65 = _Transport("Car-65-Pr", 1.8f, 1.4f, 4.2f);
		generator.Car70 = _Transport("Car-70-Pr", 1.9f, 1.4f, 4.4f);
		generator.Car75 = _Transport("Car-75-Pr", 1.9f, 1.4f, 4.6f);
		generator.Pickup53 = _Transport("Pickup-53-Pr", 2, 1.8f, 5);
		generator.Pickup58 = _Transport("Pickup-58-Pr", 2, 1.8f, 5.2f);
		generator.Pickup63 = _Transport("Pickup-63-Pr", 2, 1.8f, 5.4f);
		generator.Truck52 = _Transport("Truck-52-Pr", 2.5f, 3.3f, 12);
		generator.Truck57 = _Transport("Truck-57-Pr", 2.5f, 3.3f, 14);
	}

	/// <summary>A traffic prefab named Kind-Speed-Pr, driving at that speed, looking out from itself.</summary>
	private static GameObject _Transport(string name, float width, float height, float length) {
		PreventTransports transport = _Box<PreventTransports>(name, 0, 0, -5000, width, height, length);
		transport.speed = float.Parse(name.Split('-')[1], CultureInfo.InvariantCulture);
		transport.insider = transport.gameObject;
		return _Inactive(transport.gameObject);
	}

	private static T _Box<T>(string name, float x, float y, float z, float width, float height, float length) where T : Component, new() {
		T component = _Add<T>(name);
		component.gameObject.AddComponent<Collider>();
		component.transform.position = new Vector3(x, y, z);
		component.transform.lossyScale = new Vector3(width, height, length);
		return component;
	}

	private static T _Add<T>(string name, string tag = "Untagged") where T : Component, new() {
		return new GameObject(name) { tag = tag }.AddComponent<T>();
	}

	private static GameObject _Inactive(GameObject o) {
		o.SetActive(false);
		return o;
	}
}
