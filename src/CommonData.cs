/*
 * Keeps the balance, records and selected car in static properties mirrored to PlayerPrefs through
 * PlayerPrefsHelper. Initialization loads all of them. When a key is absent, each Load method
 * catches the PlayerPrefsException and writes 0, so the key exists afterward. Save methods write
 * the current value and assign back what Save returns, which is the same boxed value.
 */
using UnityEngine;

public class CommonData {

	public static int Balance { get; set; }

	public static int Record { get; set; }
	public static int RecordCars { get; set; }
	public static float RecordDistance { get; set; }

	public static int SelectedCar { get; set; }

	public static void Initialization() {
		LoadBalance ();
		LoadRecords ();
		LoadSelectedCar ();
	}

	public static void LoadBalance() {
		try{
			// Balance.GetType() is always Int32 here, so Load reads the key with GetInt.
			Balance = (int)PlayerPrefsHelper.Load ("Balance", Balance.GetType());
		}
		catch(PlayerPrefsException){
			Balance = (int)PlayerPrefsHelper.Save ("Balance", 0);
		}
	}

	public static void SaveBalance() {
		Balance = (int)PlayerPrefsHelper.Save ("Balance", Balance);
	}


	public static void LoadRecords() {
		try{
			Record = (int)PlayerPrefsHelper.Load ("Record", Record.GetType());
		}
		catch(PlayerPrefsException){
			Record = (int)PlayerPrefsHelper.Save ("Record", 0);
		}
		try{
			RecordCars = (int)PlayerPrefsHelper.Load ("RecordCars", RecordCars.GetType());
		}
		catch(PlayerPrefsException){
			RecordCars = (int)PlayerPrefsHelper.Save ("RecordCars", 0);
		}
		try{
			RecordDistance = (float)PlayerPrefsHelper.Load ("RecordDistance", RecordDistance.GetType());
		}
		catch(PlayerPrefsException){
			// The fallback must be 0f. An int 0 would be written with SetInt and returned boxed as
			// an int, and the (float) unbox would then throw InvalidCastException.
			RecordDistance = (float)PlayerPrefsHelper.Save ("RecordDistance", 0f);
		}
	}
		

	public static void SaveRecord() {
		Record = (int)PlayerPrefsHelper.Save ("Record", Record);
	}
	public static void SaveRecordCars() {
		RecordCars = (int)PlayerPrefsHelper.Save ("RecordCars", RecordCars);
	}
	public static void SaveRecordDistance() {
		RecordDistance = (float)PlayerPrefsHelper.Save ("RecordDistance", RecordDistance);
	}

	public static void LoadSelectedCar() {
		try{
			SelectedCar = (int)PlayerPrefsHelper.Load ("SelectedCar", SelectedCar.GetType());
		}
		catch(PlayerPrefsException){
			SelectedCar = (int)PlayerPrefsHelper.Save ("SelectedCar", 0);
		}
	}

	public static void SaveSelectedCar() {
		SelectedCar = (int)PlayerPrefsHelper.Save ("SelectedCar", SelectedCar);
	}




}
