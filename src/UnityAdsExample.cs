/*
 * Initializes Unity Ads through UnityAdsHelper when this component starts.
 */
using UnityEngine;

public class UnityAdsExample : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UnityAdsHelper.Initialize();
	}
	
}
