using UnityEngine;
using UnityEngine.UI;

public class GarageInit : MonoBehaviour {
	public GameObject[] cars;
	public Text textBalance;
	public Text textCars;
	public Text textDistance;
	public Image progressSpeed;
	public Image progressControll;

	void Awake() {
		GarageData.Initialization();
		_RenderCar();
		_RenderUI();
	}
	
	private void _RenderCar() {
		cars[CommonData.SelectedCar].SetActive(true);
	}

	private void _RenderUI() {
		textBalance.text = CommonData.Balance + string.Empty;
		textCars.text = CommonData.RecordCars + string.Empty;
		textDistance.text = CommonData.RecordDistance.ToString("0.##");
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
}
