using UnityEngine;
using System;

public class GarageData {
	private const int carsCount = 5;
	public static bool[] isCarBought = new bool[carsCount];
	public static void Initialization() {
		LoadCarsBought();
	}
	
	public static void LoadCarsBought() {
		isCarBought[0] = true;
		try {
			PlayerPrefsHelper.Save("Car0", 1);
		} catch (PlayerPrefsException) {}
		for (int i = 1; i < isCarBought.Length; i++) {
			isCarBought[i] = LoadCarBought(i);
		}
	}

	public static bool LoadCarBought(int index) {
		try {
			if ((int)PlayerPrefsHelper.Load ("Car" + index, Type.GetType ("System.Int32")) == 1) {
				return true;
			} else {
				return false;
			}
		} catch (PlayerPrefsException) {
			PlayerPrefsHelper.Save("Car" + index, 0);
			return false;
		}
	}

	public static void SaveCarBought(int index, bool isBought) {
		if (isBought) {
			PlayerPrefsHelper.Save ("Car" + index, 1);
		} else {
			PlayerPrefsHelper.Save ("Car" + index, 0);
		}
	}
}
