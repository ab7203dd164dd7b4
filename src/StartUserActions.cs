/*
 * Button handler on the start screen that switches to the Garage scene.
 */
using UnityEngine;

public class StartUserActions : MonoBehaviour {

	public void LoadGarageScene() {
		Application.LoadLevel("Garage");
	}
}
