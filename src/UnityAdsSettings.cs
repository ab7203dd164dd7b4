/*
 * ScriptableObject holding per-platform Unity Ads game IDs, test mode and per-level log switches;
 * the constructor starts both IDs at the default constants.
 */
using UnityEngine;
using System;

public class UnityAdsSettings : ScriptableObject {

	public const String defaultIosGameId="YOUR_IOS_GAME_ID";
	public const String defaultAndroidGameId="YOUR_ANDROID_GAME_ID";
	// Store game id
	public String iosGameId;
	public String androidGameId;
	public bool enableTestMode=true;
	public bool showWarningLogs=true;
	public bool showErrorLogs=true;
	public bool showInfoLogs=false;
	public bool showDebugLogs=false;

	public UnityAdsSettings(){
		this.iosGameId=defaultIosGameId;
		this.androidGameId=defaultAndroidGameId;
	}
}
