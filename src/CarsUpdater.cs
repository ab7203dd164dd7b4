/*
 * Holds a car-count Text reference; its Update is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarsUpdater : MonoBehaviour {

    public Text carText;

    void Update ()
    {
		
	}

}
