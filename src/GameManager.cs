/*
 * Keeps one persistent game controller that records the current game status and changes time scale
 * and UI screens to match it. Start registers the static Instance, caches the SpawnManager
 * component from the assigned spawnManager object, and enters the menu status. SetNewGameStatus
 * runs the handler for the requested status and then records it; Health calls it through Instance
 * when the player dies.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public enum GameStatus
    {
        GameStatus_MENU = 0,
        GameStatus_PAUSE = 1,
        GameStatus_PLAYING = 2,
        GameStatus_GAMEOVER = 3
    }

    public GameObject player;
    public GameObject spawnManager;
    public static SpawnManager spawnManagerInstance;
    public static bool hasSound;

    public static GameManager Instance;
    [HideInInspector]
    public GameStatus curGameStatus;


    private void Start () {
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
        // spawnManager must be assigned in the inspector, because GetComponent is called on it
        // directly here.
        spawnManagerInstance = spawnManager.GetComponent<SpawnManager>();

        SetNewGameStatus(GameStatus.GameStatus_MENU);
    }

    public void SetNewGameStatus(GameStatus newStatus)
    {
        // Each handler runs before curGameStatus is updated, so during a handler the field still
        // holds the previous status.
        switch (newStatus)
        {
            case GameStatus.GameStatus_MENU:
                UIController.Instance.ShowMainMenu();
            break;
            case GameStatus.GameStatus_PAUSE:
                break;
            case GameStatus.GameStatus_PLAYING:
                ResumeGame();
                break;
            case GameStatus.GameStatus_GAMEOVER:
                GameOver();
                break;
            default:
                break;
        }

        curGameStatus = newStatus;
    }

    private void ShowMenu()
    {

    }   

    private void ResumeGame()
    {
        Time.timeScale = 1;

    }

    private void LoadGame()
    {
       // The player is placed at a fixed world position, and the spawn manager object is
       // instantiated at the origin.
       Instantiate(player, new Vector3(13.03659f, 3.488218f, 68.97377f), Quaternion.identity);
        Instantiate(spawnManager, Vector3.zero, Quaternion.identity);
        if ( Time.timeScale < 1)
        {
            Time.timeScale = 1;
        }
    }

    private void PauseGame()
    {
        // A time scale of 0 freezes scaled time, which also stalls coroutines waiting on
        // WaitForSeconds.
        Time.timeScale = 0;

    }

    private void GameOver()
    {
        UIController.Instance.ShowGameOverScreen();
        Time.timeScale = 0;

    }
}
