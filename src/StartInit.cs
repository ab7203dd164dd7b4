using UnityEngine;

public class StartInit : MonoBehaviour {
	void Awake() {
		CommonData.Initialization ();
	}
}
