/*
 * Wraps PlayerPrefs so values are saved and loaded by their runtime type, limited to int, float
 * and string. Save writes and flushes at once. Load throws PlayerPrefsException when the key is
 * absent, and callers catch it to seed defaults.
 */
using System;
using UnityEngine;
public class PlayerPrefsHelper:MonoBehaviour {

	public static object Save(string key,System.Object value){
		if(value.GetType()==typeof(Int32)){
			PlayerPrefs.SetInt(key,(Int32)value);
			PlayerPrefs.Save();
			return value;
		}else if(value.GetType()==typeof(float)){
			PlayerPrefs.SetFloat(key,(float)value);
			PlayerPrefs.Save();
			return value;
		}else if(value.GetType()==typeof(string)){
			PlayerPrefs.SetString(key,(string)value);
			PlayerPrefs.Save();
			return value;
		}
		else{
			// Any other type, such as double or long, is rejected rather than converted.
			throw new PlayerPrefsException("Invalid type \""+value.GetType());
		}
	}

	public static object Load(string key,Type type){
		// If the requested type is unsupported but the key exists, this boxed int 0 is returned
		// instead of an exception.
		object value=0;
		if(PlayerPrefs.HasKey(key)){
			if(type==typeof(Int32)){
				value=PlayerPrefs.GetInt (key);
			}
			if(type==typeof(float)){
				value=PlayerPrefs.GetFloat(key);
			}
			if(type==typeof(string)){
				value=PlayerPrefs.GetString (key);
			}
			return value;
		}
		else{
			throw new PlayerPrefsException("The Key \""+key+"\" is not exist");
		}
	}

	// 删除单键
	public static bool Remove(string key){
		try{
			PlayerPrefs.DeleteKey(key);
			return true;
		}
		catch(PlayerPrefsException e){
			Debug.Log(e.Message);
			return false;
		}
	}
	// 删除所有键
	public static bool RemoveAll(){
		try{
			PlayerPrefs.DeleteAll();
			return true;
		}
		catch(PlayerPrefsException e){
			Debug.Log(e.Message);
			return false;
		}
	}

}
