/*
 * Each test drives the game through Program.Command, just as console input would, and checks
 * panels, game status, time scale, health, audio and saved files. Everything lives in static
 * engine state, so test parallelization is turned off, and the constructor rebuilds that state for
 * each test. The constructor resets the engine and the GameInfo and StateSync singletons, points
 * saves at a fresh temporary folder, captures console output and loads the scene. Count then reads
 * that captured output, so printed lines such as "ad: interstitial" or "play coin" serve as
 * evidence of ads and sounds.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the README's start command does, on an empty engine.</summary>
public class GameTests
{
    /// <summary>
    /// Holds everything printed since the constructor ran, including the start-up frame, so counts
    /// include the opening banner and any music started then.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Engine.Reset();
        GameInfo.Instance = null;
        StateSync.state_instance = null;
        // A fresh folder per test, so a save file written by one test is never read by another.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(log);
        Engine.Load(Program.BuildScene);
    }

    /// <summary>
    /// Each command runs one frame, except wait, which runs its own count of frames.
    /// </summary>
    static void Run(params string[] commands) => Array.ForEach(commands, Program.Command);

    /// <summary>
    /// Counts printed lines containing text, not occurrences, across the whole test so far.
    /// </summary>
    int Count(string text) => log.ToString().Split('\n').Count(line => line.Contains(text));

    /// <summary>
    /// Fails unless exactly one panel is active, so it also proves the others are hidden.
    /// </summary>
    static string Panel() => Assert.Single(Program.Panels(), p => p.activeSelf).name;

    static GameManager.GameStatus Status => GameManager.Instance.curGameStatus;
    static EnemyAudio Music => Program.enemyAudio.GetComponent<EnemyAudio>();

    [Fact]
    public void StartShowsOnlyTheMainMenuAndABanner()
    {
        Assert.Equal("MainMenu", Panel());
        Assert.All(UIController.Instance.GameElements, e => Assert.False(e.activeSelf));
        Assert.Equal(GameManager.GameStatus.GameStatus_MENU, Status);
        Assert.Equal("Sound ON", UIController.Instance.sound.text);
        Assert.Equal(1, Count("ad: banner"));
    }

    [Fact]
    public void PlayShowsTheGame()
    {
        Run("UI Play");
        Assert.Equal("GamePlay", Panel());
        Assert.All(UIController.Instance.GameElements, e => Assert.True(e.activeSelf));
        Assert.Equal(GameManager.GameStatus.GameStatus_PLAYING, Status);
    }

    [Fact]
    public void PauseStopsTimeAndResumeStartsIt()
    {
        Run("UI Play", "UI ShowPauseScreen");
        // Pausing shows one interstitial and sets the time scale to 0, so wait would advance no
        // game time.
        Assert.Equal((1, "Pause", GameManager.GameStatus.GameStatus_PAUSE, 0f), (Count("ad: interstitial"), Panel(), Status, Time.timeScale));
        Run("UI ShowResumeScreen");
        Assert.Equal(("GamePlay", GameManager.GameStatus.GameStatus_PLAYING, 1f), (Panel(), Status, Time.timeScale));
    }

    [Fact]
    public void HelpAndBack()
    {
        Run("UI Help");
        Assert.Equal((1, "Help"), (Count("ad: interstitial"), Panel()));
        Run("UI Back");
        Assert.Equal("MainMenu", Panel());
    }

    [Fact]
    public void SoundSettingTurnsOffAndOn()
    {
        Run("UI OnSoundClick");
        Assert.Equal(("Sound OFF", 0, false), (UIController.Instance.sound.text, PlayerPrefs.GetInt("isSound"), GameInfo.SharedInstance().HasSound()));
        Run("UI OnSoundClick", "UI Settings");
        Assert.Equal(("Sound ON", 1, true), (UIController.Instance.sound.text, PlayerPrefs.GetInt("isSound"), GameInfo.SharedInstance().HasSound()));
    }

    [Fact]
    public void RestartAfterGameOverLoadsTheLevelAndTheNewGameRuns()
    {
        // Two axe hits of 70 each take health from 100 past zero, and wait 5 covers the delay
        // before game over.
        Run("UI Play", "hit AxeHit", "hit AxeHit", "wait 5");
        Assert.Equal(GameManager.GameStatus.GameStatus_GAMEOVER, Status);
        Run("UI OnRestartGame");
        Assert.Equal("MainMenu", Panel());
        Run("UI Play");
        float time = Time.time;
        Run("wait 1");
        // After the restart, wait 1 is 64 frames of 1/64 at time scale 1, and it adds exactly 1 to
        // game time because the step is a power of two.
        Assert.Equal((1f, 1f), (Time.timeScale, Time.time - time));
    }

    [Fact]
    public void MoreAppsOpensTheStorePage()
    {
        Run("UI OnMoreApps");
        Assert.Equal(1, Count("open https://play.google.com/store/apps/developer?id="));
    }

    [Fact]
    public void QuitSavesTheStateAndEnds()
    {
        Run("UI OnQuitGame");
        Assert.True(Engine.quit);
        Assert.Equal(1, Count("ad: interstitial"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "playerInfo.bin")));
    }

    [Fact]
    public void ShootDestroysTheEnemyInTheLineOfFireButNotTheWallNorAfterDeath()
    {
        // With no enemy, the ray ends on the wall, which lacks AS_BulletHiter and so survives.
        Run("UI Play", "UI Shoot");
        Assert.NotNull(GameObject.Find("Wall"));
        Run("enemy", "UI Shoot");
        Assert.Null(GameObject.Find("Enemy"));
        // Once the player is dead, the gun is disabled, so the new enemy at z 7 survives the shot.
        Run("enemy", "hit AxeHit", "hit AxeHit", "UI Shoot");
        Assert.NotNull(GameObject.Find("Enemy"));
    }

    [Fact]
    public void ZoomNarrowsTheViewThenReturnsIt()
    {
        Run("UI Play", "UI Zoom");
        // Each zoom toggle shows an interstitial: the first narrows the view to 30 and the second
        // restores 60.
        Assert.Equal((30f, 1), (Program.fpsCamera.fieldOfView, Count("ad: interstitial")));
        Run("UI Zoom");
        Assert.Equal((60f, 2), (Program.fpsCamera.fieldOfView, Count("ad: interstitial")));
    }

    [Fact]
    public void HitsTakeHealthByTagAndHealthComesBack()
    {
        Run("UI Play", "hit AxeHit");
        // 100 − 70 = 30, plus one frame of regrowth (1/64) during the command's frame, which the
        // range allows for; health 30 gives a blood alpha of 0.6.
        Assert.InRange(Program.health.health, 30, 30.1);
        Assert.Equal(0.6f, Program.blood.color.a);
        Run("hit ArmHit");
        // 30.016 − 20 = 10.016, again inside the range.
        Assert.InRange(Program.health.health, 10, 10.1);
        float health = Program.health.health;
        Run("hit Untagged");
        // An unknown tag does no damage, so only one frame's regrowth of Engine.step is added.
        Assert.Equal(health + Engine.step, Program.health.health);
        Run("wait 5");
        // wait 5 is 320 frames, each adding 1/64, so health grows by exactly 5.
        Assert.Equal(health + Engine.step + 5, Program.health.health);
    }

    [Fact]
    public void DeathLeavesACorpseAndGameOverFollowsFiveSecondsLater()
    {
        Run("UI Play", "hit AxeHit", "hit AxeHit");
        Assert.Equal(1f, Program.blood.color.a);
        Assert.False(Program.fpsCamera.GetComponent<Gun>().enabled);
        Assert.False(Program.health.gunCamera.activeSelf);
        var corpse = Object.FindObjectsOfType<SpineInfo>().Single(s => s.transform.position.z == 0);
        // The FPS camera is moved onto the corpse's head, and the head hangs under the corpse
        // itself.
        Assert.Same(corpse.head, Program.fpsCamera.transform.parent);
        Assert.Same(corpse.transform, corpse.head.parent);
        // 4.9 s rounds to 314 frames, still short of the 320 frames (5 s) before game over.
        Run("wait 4.9");
        Assert.Equal(GameManager.GameStatus.GameStatus_PLAYING, Status);
        // 0.1 s is 6.4 frames, rounded to 6, which completes the 320 frames.
        Run("wait 0.1");
        Assert.Equal(("GameOver", GameManager.GameStatus.GameStatus_GAMEOVER, 0f, 1), (Panel(), Status, Time.timeScale, Count("ad: interstitial")));
        Assert.Equal(0, Program.health.health);
    }

    [Fact]
    public void FourCloseEnemiesBringTheDangerMusicUntilThreeAreLeft()
    {
        Run("UI Play");
        Assert.Equal("calm", Music.currclip.name);
        // Three enemies within range are not enough for the danger music.
        Run("enemy", "enemy", "enemy");
        Assert.Equal("calm", Music.currclip.name);
        Run("enemy");
        Assert.Equal("danger", Music.currclip.name);
        // Two shots leave two enemies, and after 3 seconds the calm clip is back.
        Run("UI Shoot", "UI Shoot", "wait 3");
        Assert.Equal("calm", Music.currclip.name);
    }

    [Fact]
    public void ChangeClipDangerNeitherRestartsTheClipNorPlaysOnAStoppedSource()
    {
        Run("UI Play");
        Music.ChangeClipDanger(Music.clip[0]);
        // The one "play calm" line comes from starting play; asking for the clip already playing
        // does not print it again.
        Assert.Equal(1, Count("play calm"));
        Program.enemyAudio.GetComponent<AudioSource>().Stop();
        Music.ChangeClipDanger(Music.clip[1]);
        // On a stopped source the clip may change, but nothing starts playing.
        Assert.Equal(0, Count("play danger"));
    }

    [Fact]
    public void CrosshairIsRedOnAnEnemyAndWhiteOnTheWall()
    {
        Run("UI Play", "enemy");
        // The first enemy at z 5 lies in the line of fire, so the crosshair turns red; once it is
        // shot, the ray reaches the wall and the crosshair turns white.
        Assert.Equal(Color.red, Program.crosshair.color);
        Run("UI Shoot");
        Assert.Equal(Color.white, Program.crosshair.color);
    }

    [Fact]
    public void MusicLoopsUntilStoppedEffectsPlayOnceAndNothingPlaysWithSoundOff()
    {
        Run("Audio PlayMainMenuBG");
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), s => s.loop && s.clip.name == "menu music");
        Run("Audio StopMainMenuBG", "Audio PlayCoin");
        Assert.Equal(1, Count("stop menu music"));
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.loop);
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), s => !s.loop && s.clip.name == "coin");
        Run("wait 1");
        // Clips last one second, so after wait 1 the coin's source is gone.
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.clip.name == "coin");
        var other = new GameObject();
        AudioManager.SharedInstance().StopSound(other);
        // StopSound on an object that carries no sound leaves it alive; the implicit bool of
        // Object is false for a destroyed object.
        Assert.True(other);
        Run("UI OnSoundClick", "Audio PlayGamePlayBG", "Audio PlayCoin");
        // With sound off, the music is not played and the coin count stays at the 1 from before.
        Assert.Equal((0, 1), (Count("play gameplay music"), Count("play coin")));
        AudioManager.SharedInstance().SetGlobalVolume(0.5f);
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void GameInfoSavesOnByDefaultAndReadsASavedZeroAsOff()
    {
        Engine.Reset();
        GameInfo.Instance = null;
        // Reset empties the prefs, so the first SharedInstance finds no keys, treats both settings
        // as on and saves 1 for each.
        Assert.Equal((true, true, 1, 1), (GameInfo.SharedInstance().HasSound(), GameInfo.SharedInstance().HasVibrate(), PlayerPrefs.GetInt("isSound"), PlayerPrefs.GetInt("isVibrate")));
        PlayerPrefs.SetInt("isSound", 0);
        PlayerPrefs.SetInt("isVibrate", 0);
        // Clearing the instance makes the next SharedInstance read the saved zeros again.
        GameInfo.Instance = null;
        Assert.Equal((false, false), (GameInfo.SharedInstance().HasSound(), GameInfo.SharedInstance().HasVibrate()));
    }

    [Theory]
    [InlineData(1, "Sound ON", true)]
    [InlineData(0, "Sound OFF", false)]
    [InlineData(5, "as it was", true)]
    [InlineData(null, "as it was", true)]
    public void CheckSoundNowFollowsTheSavedValue(int? saved, string label, bool hasSound)
    {
        Engine.Reset();
        if (saved != null)
            PlayerPrefs.SetInt("isSound", saved.Value);
        GameInfo.SharedInstance().SetSound(false);
        // The flag is preset to the opposite of the expected result for 0 and 1, so those cases
        // only pass if CheckSoundNow writes it.
        GameManager.hasSound = saved != 1;
        UIController.Instance.sound.text = "as it was";
        UIController.Instance.CheckSoundNow();
        Assert.Equal((label, hasSound), (UIController.Instance.sound.text, GameManager.hasSound));
        Assert.Equal(saved == null, GameInfo.SharedInstance().HasSound());
        Assert.True(PlayerPrefs.HasKey("isSound"));
    }

    [Fact]
    public void OnSoundClickWithNoKeySavesSoundOn()
    {
        Engine.Reset();
        UIController.Instance.sound.text = "as it was";
        UIController.Instance.OnSoundClick();
        // With no key, the click saves 1 but leaves the label as it was.
        Assert.Equal((1, "as it was"), (PlayerPrefs.GetInt("isSound"), UIController.Instance.sound.text));
    }

    [Theory]
    [InlineData("ArmHit", 20)]
    [InlineData("AxeHit", 70)]
    [InlineData("axehit", 0)]
    public void DamageKnowsTheHitTags(string tag, int damage) => Assert.Equal(damage, Damage.Instance.CheckTag(tag));

    [Theory]
    [InlineData(100, 0)]
    [InlineData(90.5f, 0)]
    [InlineData(90, 0.1f)]
    [InlineData(10, 0.9f)]
    [InlineData(0, 1)]
    public void BloodFollowsTheHealthBands(float health, float alpha)
    {
        Run("UI Play");
        Program.health.health = health;
        // One frame lets Health turn the set value into a blood alpha.
        Engine.Frame();
        Assert.Equal(alpha, Program.blood.color.a);
    }

    [Fact]
    public void SavedStateComesBackAndTheLevelIsLoaded()
    {
        StateSync.CreateState();
        var state = StateSync.state_instance;
        (state.mode, state.score, state.volume, state.music, state.mute, state.money) = (2, 1L << 40, 0.5f, 0.25f, true, 99);
        var ui = UIController.Instance;
        StateSync.ApplicationSave("Level");
        // ApplicationSave also loads a level, so this frame rebuilds the scene and
        // UIController.Instance becomes a new object.
        Engine.Frame();
        Assert.NotSame(ui, UIController.Instance);
        var loaded = StateSync.ApplicationLoad();
        Assert.Equal((2, 1L << 40, 0.5f, 0.25f, true, 99L), (loaded.mode, loaded.score, loaded.volume, loaded.music, loaded.mute, loaded.money));
    }

    [Fact]
    public void LoadGivesNullForNoFileANullStateAndAShortFile()
    {
        var manager = new GameStateManager();
        string file = Path.Combine(Application.persistentDataPath, "state.bin");
        Assert.Null(manager.LoadBF(file));
        manager.SaveBF(null, file);
        Assert.Null(manager.LoadBF(file));
        manager.SaveBF(new GameState(), file);
        // Keeping only the first 6 bytes makes a short file, which must give null rather than
        // throw.
        File.WriteAllBytes(file, File.ReadAllBytes(file)[..6]);
        Assert.Null(manager.LoadBF(file));
    }

    [Fact]
    public void ConnectionCheckIsTrueOnAReplyAndFalseWithoutOne()
    {
        var state = GameObject.Find("State").GetComponent<StateSync>();
        StateSync.ip = "127.0.0.1";
        StateSync.internetAvailable = false;
        state.StartCoroutine(StateSync.CheckConnectionToMasterServer());
        // A loopback reply comes over the real network, so this waits up to 320 frames with 2 ms
        // sleeps, about 640 ms, and stops as soon as the flag turns true.
        for (int frame = 0; frame < 320 && !StateSync.internetAvailable; frame++, Thread.Sleep(2))
            Engine.Frame();
        Assert.True(StateSync.internetAvailable);
        StateSync.ip = "no-such-host.invalid";
        state.StartCoroutine(StateSync.CheckConnectionToMasterServer());
        // A name that cannot resolve keeps the old true value through 4.9 s (314 frames).
        Run("wait 4.9");
        Assert.True(StateSync.internetAvailable);
        // 0.2 s more (13 frames) passes the 5 s mark, and the flag turns false.
        Run("wait 0.2");
        Assert.False(StateSync.internetAvailable);
    }
}
