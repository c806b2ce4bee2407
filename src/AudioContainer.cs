/*
 * Holds the game's audio clips and turns named requests into calls on the shared AudioManager. It
 * checks the GameInfo sound flag first, so nothing plays while sound is off. Background tracks
 * start as looping objects, and their handles are kept in mainMenuBG and gamePlayBG so the
 * matching Stop method can pass them to StopSound. Effects are played once and not tracked.
 * Instance is set in Awake, so this component must already be in the scene before anything calls
 * it.
 */
using UnityEngine;

public class AudioContainer : MonoBehaviour  {

	public static AudioContainer Instance;

	public AudioClip mainMenuBgMusic;
	public AudioClip gamePlayBgMusic;
	public AudioClip queenBird;
	public AudioClip click;
	public AudioClip eggBroken;
	public AudioClip powerUp;
	public AudioClip coin;
	public AudioClip bomb;
	public AudioClip blackEgg;
	
	/// <summary>
	/// Stays null if sound was off when play was requested; StopSound then returns at once, so
	/// stopping does nothing.
	/// </summary>
	GameObject mainMenuBG;
	GameObject gamePlayBG;



	public void PlayMainMenuBG(){
		if(GameInfo.SharedInstance().HasSound()){
			mainMenuBG =AudioManager.SharedInstance().PlaySoundRepeat(mainMenuBgMusic);
		}
	}
	public void StopMainMenuBG(){
		AudioManager.SharedInstance().StopSound(mainMenuBG);
	}

	public void PlayGamePlayBG(){
		if(GameInfo.SharedInstance().HasSound())
			gamePlayBG = AudioManager.SharedInstance().PlaySoundRepeat(gamePlayBgMusic);
	}
	public void StopGamePlayBG(){
		AudioManager.SharedInstance().StopSound(gamePlayBG);
	}


	//------------------------------------------------------------------------------
	//-----------Sound effect---------------------------
	//------------------------------------------------------------------------------
	public void PlayBomb(){
		PlaySoundOnce (bomb);
	}

	public void PlayBlackEgg(){
		PlaySoundOnce (blackEgg);
	}

	public void PlayEggFall(){
		PlaySoundOnce (eggBroken);
	}

	public void PlayPowerup(){
		PlaySoundOnce (powerUp);
	}

	public void PlayCoin(){
		PlaySoundOnce (coin);
	}

	public void PlayClick(){
		PlaySoundOnce (click);
	}
	public void PlayQueen(){
		if(GameInfo.SharedInstance().HasSound())
			AudioManager.SharedInstance().PlaySoundOnce(queenBird);
	}

	/// <summary>
	/// Shared gate for effects. The sound flag is read on each call, so a toggle takes effect from
	/// the next effect onward.
	/// </summary>
	void PlaySoundOnce(AudioClip clip){
		if(GameInfo.SharedInstance().HasSound()){
			AudioManager.SharedInstance ().PlaySoundOnce (clip);
		}
	}




	void Awake()
	{
		Instance = this;
	}

}
