/*
 * Plain singleton holding the sound and vibrate switches, read from the PlayerPrefs keys isSound
 * and isVibrate on the first SharedInstance call. A missing key is written as 1 and treated as on.
 * The setters change only the in-memory flags, so saving a change to PlayerPrefs is up to callers
 * such as UIController.OnSoundClick.
 */
using UnityEngine;

public class GameInfo {

	public static GameInfo Instance;
	private GameInfo(){
		if(PlayerPrefs.HasKey("isSound")){
			if(PlayerPrefs.GetInt ("isSound") == 1){
				isSound = true;
			}else{
				isSound =false;
			}
		}else{
			PlayerPrefs.SetInt("isSound",1);
			isSound = true;
		}

		if(PlayerPrefs.HasKey("isVibrate")){
			if(PlayerPrefs.GetInt ("isVibrate") == 1){
				isVibrate = true;
			}else{
				isVibrate =false;
			}
		}else{
			PlayerPrefs.SetInt("isVibrate",1);
			isVibrate = true;
		}

	}

	/// <summary>
	/// Static, so the values are shared by every instance and outlive a replaced Instance.
	/// </summary>
	static bool isSound= true;
	static bool isVibrate = true;

	public static GameInfo SharedInstance(){
		
		if(Instance == null){
			Instance = new GameInfo();
		}
		return Instance;
	}
	public void SetSound(bool flag){
		isSound = flag;
	}
	public void SetVibrate(bool flag){
		isVibrate = flag;
	}
	public bool HasSound(){
		
		return isSound;
	}
	public bool HasVibrate(){
		return isVibrate;
	}
}
