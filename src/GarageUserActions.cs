/*
 * Handles the garage buttons. Left and Right step the shared selected-car index, then redraw the
 * car, the buy button and the stat bars in that order, because the later steps read the updated
 * index. Buy takes the selected car's price from the shared balance, saves it, and marks the car
 * owned both on disk and in GarageData's array. The ad button registers ReclamaShowed as the
 * finish callback before asking for a video, which then adds a 1000-coin bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageUserActions : MonoBehaviour {
	public GameObject[] cars;
	public GameObject buttonBuy;
	public Button buttonNext;
	public Text textBalance;
	public Text textPrice;
	public Image progressSpeed;
	public Image progressControll;

	public void Left() {
		_CarRender(false);
		_ButtonsRender();
		_CarInformationRender();
	}

	public void Right() {
		_CarRender(true);
		_ButtonsRender();
		_CarInformationRender();
	}

	/// <summary>
	/// Keeps the index within 0..cars.Length-1, so pressing Right on the last car leaves it
	/// selected; every car is then hidden and only the chosen one is shown.
	/// </summary>
	private void _CarRender(bool isRight) {
		if (isRight) {
			if (CommonData.SelectedCar < cars.Length - 1) {
				CommonData.SelectedCar++;
			}
		} else {
			if (CommonData.SelectedCar > 0) {
				CommonData.SelectedCar--;
			}
		}
		foreach (GameObject car in cars) {
			car.SetActive(false);
		}
		cars[CommonData.SelectedCar].SetActive(true);
	}

	/// <summary>
	/// An unowned car shows its price and disables Next, so a race can't start with a car that
	/// isn't bought.
	/// </summary>
	private void _ButtonsRender() {
		if (GarageData.isCarBought[CommonData.SelectedCar]) {
			buttonBuy.SetActive(false);
			textPrice.text = string.Empty;
			buttonNext.interactable = true;
		} else {
			buttonBuy.SetActive(true);
			textPrice.text = _GetCarPrice() + string.Empty;
			buttonNext.interactable = false;
		}
	}

	private void _CarInformationRender() {
		switch (CommonData.SelectedCar) {
		case 0:
			progressSpeed.fillAmount = 0.31f;
			progressControll.fillAmount = 0.34f;
			break;
		case 1:
			progressSpeed.fillAmount = 0.33f;
			progressControll.fillAmount = 0.43f;
			break;
		case 2:
			progressSpeed.fillAmount = 0.42f;
			progressControll.fillAmount = 0.53f;
			break;
		case 3:
			progressSpeed.fillAmount = 0.35f;
			progressControll.fillAmount = 0.32f;
			break;
		case 4:
			progressSpeed.fillAmount = 0.83f;
			progressControll.fillAmount = 0.76f;
			break;
		}
	}

	/// <summary>
	/// Car 0 has no case, so it is never charged. With too few coins, for example 5000 against 5100
	/// for car 1, nothing changes, but the balance text is still refreshed.
	/// </summary>
	public void Buy() {
		switch (CommonData.SelectedCar) {
		case 1:
			if (CommonData.Balance >= 5100) {
				CommonData.Balance -= 5100;
				CommonData.SaveBalance();
				GarageData.SaveCarBought(CommonData.SelectedCar, true);
				GarageData.isCarBought[CommonData.SelectedCar] = true;
				_ButtonsRender();
			}
			break;
		case 2:
			if (CommonData.Balance >= 12000) {
				CommonData.Balance -= 12000;
				CommonData.SaveBalance();
				GarageData.SaveCarBought(CommonData.SelectedCar, true);
				GarageData.isCarBought[CommonData.SelectedCar] = true;
				_ButtonsRender();
			}
			break;
		case 3:
			if (CommonData.Balance >= 7500) {
				CommonData.Balance -= 7500;
				CommonData.SaveBalance();
				GarageData.SaveCarBought(CommonData.SelectedCar, true);
				GarageData.isCarBought[CommonData.SelectedCar] = true;
				_ButtonsRender();
			}
			break;
		case 4:
			if (CommonData.Balance >= 30000) {
				CommonData.Balance -= 30000;
				CommonData.SaveBalance();
				GarageData.SaveCarBought(CommonData.SelectedCar, true);
				GarageData.isCarBought[CommonData.SelectedCar] = true;
				_ButtonsRender();
			}
			break;
		}
		textBalance.text = CommonData.Balance + string.Empty;
	}

	public void LoadTraceScene() {
		// Persists the selection before the scene switch.
		CommonData.SaveSelectedCar();
		Application.LoadLevel("Trace");
	}
	
	public void LoadStartScene() {
		Application.LoadLevel("Start");
	}

	/// <summary>
	/// These prices must match the amounts charged in Buy; index 0 and unknown indexes give 0.
	/// </summary>
	private int _GetCarPrice() {
		switch (CommonData.SelectedCar) {
		case 1:
			return 5100;
		case 2:
			return 12000;
		case 3:
			return 7500;
		case 4:
			return 30000;
		default:
			return 0;

		}
	}

	public void Reclama() {
		AdsController.Instance ().onVideoFinished = new AdsController.OnVideoFinished (ReclamaShowed);
		AdsController.Instance ().TryToShowVideoBanner ();
	}

	public void ReclamaShowed() {
		Debug.Log (CommonData.Balance);
		CommonData.Balance += 1000;
		CommonData.SaveBalance ();
		textBalance.text = CommonData.Balance + string.Empty;
	}
}
