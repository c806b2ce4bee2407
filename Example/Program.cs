// The start of the game. It does the engine's part: it builds the game's scene from the game's
// classes, runs the frames, and reads one command a line (see README.md), then prints what the
// screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// BuildScene fills these public static fields with the objects that Status and the tests read;
/// they are replaced each time the scene is rebuilt.
/// </summary>
public static class Program
{
    public static GameObject player, enemyAudio;
    public static Health health;
    public static Image blood, crosshair;
    public static Camera fpsCamera;
    /// <summary>
    /// Counts the enemies spawned since the scene was last built; each new one is placed 2 units
    /// further out than the one before.
    /// </summary>
    static int enemies;

    /// <summary>
    /// Sets the tag, places the object at (0, 0, z) and then hangs it under parent when one is
    /// given; with no parent it stays at the top level.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float z = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(0, 0, z);
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// Every clip is one second long; the tests count on this when one-shot effects end after wait
    /// 1.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

    /// <summary>The game's scene: the player faces a wall 50 units ahead.</summary>
    public static void BuildScene()
    {
        // BuildScene runs again on every level load, so enemy placement starts over at z 5.
        enemies = 0;
        var game = Make("GameManager").AddComponent<GameManager>();
        game.spawnManager = Make("SpawnManager");
        game.spawnManager.AddComponent<SpawnManager>();

        player = game.player = Make("Player", tag: "Player");
        var camera = Make("FPSCamera", player, tag: "MainCamera");
        fpsCamera = camera.AddComponent<Camera>();
        var gun = camera.AddComponent<Gun>();
        var gunCamera = Make("GunCamera", player);
        gunCamera.AddComponent<Camera>();
        // FPSInputController reads fpsCamera's field of view in Awake, which runs in the first
        // frame after this method, so the camera must be assigned here.
        var input = player.AddComponent<FPSInputController>();
        input.gun = gun;
        input.fpsCamera = fpsCamera;
        enemyAudio = Make("EnemyAudio", player);
        enemyAudio.AddComponent<AudioSource>().loop = true;
        enemyAudio.AddComponent<EnemyAudio>().clip = new[] { Clip("calm"), Clip("danger") };
        // The original dead body stays 100 units behind; the corpse the tests check is the
        // SpineInfo at z 0, and they tell the two apart by position.
        var deadBody = Make("DeadBody", z: -100);
        deadBody.AddComponent<SpineInfo>().head = Make("Head", deadBody).transform;

        var ui = Make("UI");
        var controller = ui.AddComponent<UIController>();
        controller.mainMenuPanel = Make("MainMenu", ui);
        controller.gamePlayPanel = Make("GamePlay", ui);
        controller.pauseScreenPanel = Make("Pause", ui);
        controller.gameOverPanel = Make("GameOver", ui);
        controller.helpPanel = Make("Help", ui);
        controller.sound = Make("SoundLabel", ui).AddComponent<Text>();
        controller.sound.text = "Sound ON";
        controller.vibrate = Make("VibrateLabel", ui).AddComponent<Text>();
        controller.vibrate.text = "Vibrate ON";
        var crosshairObject = Make("Crosshair", ui);
        crosshair = crosshairObject.AddComponent<Image>();
        camera.AddComponent<FindTarget>().crossHair = crosshair;
        // These are hidden on the main menu and shown once play starts.
        controller.GameElements = new[] { player, crosshairObject };
        blood = Make("Blood", ui).AddComponent<Image>();
        // Blood starts fully transparent, and Health raises its alpha as health falls.
        blood.color = new Color(1, 0, 0, 0);

        health = player.AddComponent<Health>();
        health.blood = blood;
        health.deadBody = deadBody;
        health.fpsCamera = camera;
        health.gunCamera = gunCamera;
        health.FPSmain = player;

        var audio = Make("Audio").AddComponent<AudioContainer>();
        audio.mainMenuBgMusic = Clip("menu music");
        audio.gamePlayBgMusic = Clip("gameplay music");
        audio.queenBird = Clip("queen");
        audio.click = Clip("click");
        audio.eggBroken = Clip("egg broken");
        audio.powerUp = Clip("power up");
        audio.coin = Clip("coin");
        audio.bomb = Clip("bomb");
        audio.blackEgg = Clip("black egg");
        Make("Ads").AddComponent<AdManager>();
        Make("State").AddComponent<StateSync>();
        // A radius of 10 around z 60 puts the near side 50 units ahead; shots that miss every
        // enemy end here.
        Make("Wall", z: 60).AddComponent<Collider>().radius = 10;
    }

    /// <summary>Runs one command: OBJECT METHOD [ARG], hit TAG, enemy or wait SECONDS.</summary>
    public static void Command(string line)
    {
        // Runs of spaces are ignored; a blank line does nothing and runs no frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "wait")
        {
            // Seconds become whole frames of Engine.step: wait 4.9 gives 4.9 × 64 = 313.6, rounded
            // to 314 frames. Each frame adds step × timeScale to game time, so while paused no
            // game time passes. wait runs no extra frame afterwards.
            for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step); frames > 0; frames--)
                Engine.Frame();
            return;
        }
        // The tagged collider goes straight to the player's scripts as a trigger, with no movement
        // or physics involved.
        if (words[0] == "hit")
            player.SendMessage("OnTriggerEnter", Make("Hit", z: -10, tag: words[1]).AddComponent<Collider>());
        else if (words[0] == "enemy")
        {
            // Enemies line up ahead at z 5, 7, 9 and so on. AS_BulletHiter lets Gun.Shoot destroy
            // them, and EnemyAudio's object is told of each one as a trigger.
            var enemy = Make("Enemy", z: 5 + 2 * enemies++, tag: "Enemy");
            enemy.AddComponent<AS_BulletHiter>();
            enemyAudio.SendMessage("OnTriggerEnter", enemy.AddComponent<Collider>());
        }
        else if (words.Length > 1)
        {
            // The argument is passed as a float when it parses in the invariant culture, and
            // otherwise as the raw word; with no argument, as in "UI Zoom", the method gets null.
            object value = words.Length < 3 ? null
                : float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : words[2];
            // An unknown object name is ignored, but the frame below still runs.
            GameObject.Find(words[0])?.SendMessage(words[1], value);
        }
        // Every command other than wait ends with exactly one frame, so new objects wake up and
        // timers move one step.
        Engine.Frame();
    }

    /// <summary>
    /// The fixed order also sets the order in which Status lists active panels.
    /// </summary>
    public static GameObject[] Panels()
    {
        var ui = UIController.Instance;
        return new[] { ui.mainMenuPanel, ui.gamePlayPanel, ui.pauseScreenPanel, ui.gameOverPanel, ui.helpPanel };
    }

    public static string Status()
    {
        var ui = UIController.Instance;
        // Gives one line such as "panel GamePlay | PLAYING | time scale 1 | health 30.02 | …".
        // Active panels are joined with commas (empty if none is active), the status loses its
        // GameStatus_ prefix, health keeps up to two decimals and the blood alpha one.
        return string.Join(" | ", "panel " + string.Join(",", Panels().Where(p => p.activeSelf).Select(p => p.name)),
            GameManager.Instance.curGameStatus.ToString().Replace("GameStatus_", ""),
            "time scale " + Time.timeScale, "health " + health.health.ToString("0.##", CultureInfo.InvariantCulture),
            "blood " + blood.color.a.ToString("0.#", CultureInfo.InvariantCulture),
            "crosshair " + (crosshair.color.Equals(Color.red) ? "red" : "white"), ui.sound.text, "field of view " + fpsCamera.fieldOfView);
    }

    static void Main()
    {
        Engine.Load(BuildScene);
        Console.WriteLine(Status());
        string line;
        // Stops at end of input or once Engine.quit is set; the state is printed after every line,
        // including the last.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Status());
        }
    }
}
