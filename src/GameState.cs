/*
 * Saves and loads a small player record as a binary file in the app's persistent data folder.
 * StateSync survives scene changes and owns the manager, the current record and a reachability
 * check. SaveBF writes a presence flag and then the six fields in a fixed order; LoadBF reads them
 * back in that same order. ApplicationSave and ApplicationQuit write state_instance before
 * changing scene or quitting. StateSync.Awake must run first, because it sets path and creates
 * state_manager.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class GameStateManager
{
	//-------------------------------------------------------------------------
	//---------------------Save and Load Functions-----------------------------
	//-------------------------------------------------------------------------

	public void SaveBF(GameState state,string path){
		try{
			using FileStream fd=File.Create(path);
			BinaryWriter bw = new BinaryWriter(fd);
			//Save the gameState
			bw.Write(state != null);
			if(state != null){
				// The order and types here must match the reads in LoadBF exactly: int, long,
				// float, float, bool, long.
				bw.Write(state.mode);
				bw.Write(state.score);
				bw.Write(state.volume);
				bw.Write(state.music);
				bw.Write(state.mute);
				bw.Write(state.money);
			}
			bw.Flush();
		}catch(System.Exception e){
			Debug.Log(e);
		}
	}
	
	/*
		Loads the game state from the file at the given path.
		Returns null if the file is not found or cannot be read.
		*/
	public GameState LoadBF(string path){
		GameState state = new GameState();
		try{
			
			if(File.Exists(path)){
				using FileStream fd=File.Open(path,FileMode.Open);
				BinaryReader br = new BinaryReader(fd);
				// Example: a file saved from a null state holds only false, so no further fields
				// are read. A truncated file throws on the read, and the catch below turns that
				// into null.
				if(br.ReadBoolean()){
					state.mode = br.ReadInt32();
					state.score = br.ReadInt64();
					state.volume = br.ReadSingle();
					state.music = br.ReadSingle();
					state.mute = br.ReadBoolean();
					state.money = br.ReadInt64();
				}else{
					state = null;
				}
			}else{
				state = null;
			}
			
		}catch(System.Exception e){
			Debug.Log(e);
			state=null;
		}
		return state;
	}

	
}

[System.Serializable]
public class GameState
{	
	public int mode;
	public long score;
	public float volume;
	public float music;
	public bool mute;
	public long money;
	
}

public class StateSync : MonoBehaviour
{
	public static string ip = "203.0.113.24"; // the master server; a run may point it elsewhere

	public static string path; // persistent storage path for application

	public static GameStateManager state_manager;
	public static GameState state_instance = null;
	public static bool internetAvailable;

	void Awake()
	{
		// Static methods that load or save use this path, so they depend on Awake having run.
		path = Application.persistentDataPath + "/playerInfo.bin";
		
		if (state_manager == null) {
			state_manager = new GameStateManager ();
		}
		
		// Keeps the object across scene loads, so OnApplicationQuit still saves at exit.
		DontDestroyOnLoad(gameObject);
	}
	
	public static void CreateState()
	{
		if(state_instance == null)
		{
			state_instance = new GameState();

		}
	}
	
	public static void CreateStateManager()
	{
		if(state_manager == null)
		{
			state_manager = new GameStateManager();

		}
	}
		
	//--------------------------------------------------------------------------
	//---------------------Helper Functions-------------------------------
	//--------------------------------------------------------------------------
	
	public static GameState ApplicationLoad(){
		
		return state_manager.LoadBF(path);
	}

	/// <summary>
	/// Saves first, then starts loading the scene named by level asynchronously.
	/// </summary>
	public static void ApplicationSave(string level){

		state_manager.SaveBF(state_instance, path);
		Application.LoadLevelAsync(level);
	}

	public static void ApplicationQuit(){

		state_manager.SaveBF(state_instance, path);

		Application.Quit();
	}
	
	
	

	
	/// <summary>
	/// Must be run as a coroutine, for example through StartCoroutine.
	/// </summary>
	public static IEnumerator CheckConnectionToMasterServer()
	{
		Ping pingMasterServer = new Ping(ip);
		float startTime = Time.time;
		
		// Polls every 0.1 s for up to 5 seconds of game time. internetAvailable becomes true only
		// if the ping finishes within that window.
		while(!pingMasterServer.isDone && Time.time < startTime+5)
			yield return new WaitForSeconds(0.1f);    

		if(pingMasterServer.isDone){			
			internetAvailable = true;
		}else{
			internetAvailable = false;
		}
	}

	void OnApplicationQuit()
	{
		ApplicationQuit();
	}
}
