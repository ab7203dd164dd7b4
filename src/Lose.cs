using UnityEngine;

public class Lose : MonoBehaviour {
	void Awake() {
		CommonData.Balance += TraceData.CarsCount * 10 + (int) (CommonCarComponents.Self.Distance * 10);
		CommonData.SaveBalance ();
		CommonCarComponents.Self.Speed = 0;
		CommonCarComponents.Self.Distance = 0;
		TraceData.CarsCount = 0;
	}

	public void Retry() {
		CarController.Play ();
		Application.LoadLevel ("Garage");
	}
}
