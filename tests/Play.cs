/*
 * Test helpers: a first run with no saved progress, played through the host, and the current
 * scene's objects by name. The engine's state is static, so the tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	public static void Fresh() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		UnityAdsHelper.settings = null;
		Time.timeScale = 1;
		Input.acceleration = new Vector3();
	}

	/// <summary>A first run from the Start scene into a race in car 0, after its first frame.</summary>
	public static void Race(bool traffic) {
		Fresh();
		Program.Open();
		Program.Run("LoadGarageScene");
		Program.Run("LoadTraceScene");
		Find("TransportGenerator").SetActive(traffic);
		Program.Run("frames 1");
	}

	public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

	public static string Text(string name) => Find(name).GetComponent<Text>().text;

	public static int[] ShownCars() => Enumerable.Range(0, 5).Where(i => Find("Car" + i).activeSelf).ToArray();

	public static Vector3 Car => PositionsController.car.transform.position;

	public static float Speed => CommonCarComponents.Self.Speed / PreventTransports.speedCalculationError;

	/// <summary>A copy of a traffic prefab, as TransportGenerator makes them.</summary>
	public static GameObject Spawn(string prefab, float x, float z) {
		return (GameObject)Object.Instantiate(Find(prefab), new Vector3(x, 0.77f, z), Quaternion.identity);
	}

	/// <summary>A still box that the player's car may run into.</summary>
	public static GameObject Obstacle(string name, float x, float z, float length) {
		GameObject obstacle = new GameObject(name);
		obstacle.AddComponent<Collider>();
		obstacle.transform.position = new Vector3(x, 0.77f, z);
		obstacle.transform.lossyScale = new Vector3(1.8f, 2, length);
		return obstacle;
	}
}
