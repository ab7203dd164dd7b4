/*
 * Stands in for Unity Ads and its helper: Initialize takes the Android game id and test mode from a
 * UnityAdsSettings, and from then on a video is ready; showing one plays nothing and reports it
 * watched to the end. Before Initialize nothing is ready.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }
}

public static class UnityAdsHelper {
	internal static UnityAdsSettings settings;

	public static void Initialize() {
		settings = new UnityAdsSettings();
		Debug.Log("Unity Ads initialised: game " + settings.androidGameId + ", test mode " + settings.enableTestMode);
	}

	public static bool IsReady() {
		return settings != null;
	}

	public static void ShowAd(Action<ShowResult> resultCallback) {
		resultCallback(ShowResult.Finished);
	}
}
