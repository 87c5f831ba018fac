/*
 * Register maps build index 0 to Game and 1 to Hop, and Engine runs the chosen builder at the
 * start of the frame after a LoadScene. Each builder creates the objects, parents the UI under its
 * panels and sets every script field by hand, making the objects a script refers to before filling
 * in that script. Tile and BeatSound make prefabs for scripts to copy, and the small helpers name,
 * parent and equip single UI objects.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as Unity would load it: objects, components and inspector values, with blank
/// placeholder art.
/// </summary>
public static class Scenes {
    public static void Register() {
        // An index with no builder fails on the dictionary lookup in the frame after LoadScene.
        SceneManager.Register(0, Game);
        SceneManager.Register(1, Hop);
    }

    /// <summary>Build index 0: the game, with PlayerFinalController.</summary>
    public static void Game() {
        // The tests expect StillCamera to be the active one during the intro walk, and MainCamera
        // with its CinemachineBrain after the walk.
        var stillCamera = new GameObject("StillCamera");
        var still = stillCamera.AddComponent<Camera>();
        var mainCamera = new GameObject("MainCamera");
        mainCamera.AddComponent<Camera>();
        var brain = mainCamera.AddComponent<CinemachineBrain>();
        var virtualCamera = new GameObject("VirtualCamera").AddComponent<CinemachineVirtualCamera>();

        var info = Label("InfoText", null, "");
        var gamePlayPanel = Panel("GamePlayPanel", null);
        // ScoreText sits under GamePlayPanel, so switching the panel off also hides the score from
        // Find and Status, which follow the parents' active state.
        var score = Label("ScoreText", gamePlayPanel, "0");
        var gameEndPanel = Panel("GameEndPanel", null);
        var slide = gameEndPanel.gameObject.AddComponent<EndPanelAnimation>();
        // With these values the tests expect the end panel to start near y -800 and reach 0 within
        // a second.
        slide.unitOfAnimation = 800f;
        slide.speed = 1600f;
        var scoreAtEnd = Label("ScoreAtEnd", gameEndPanel, "");
        scoreAtEnd.gameObject.AddComponent<TextColorAtStart>();
        var highScoreEnd = Label("HighScoreEnd", gameEndPanel, "");
        highScoreEnd.gameObject.AddComponent<TextColorAtStart>();
        var restart = Button("RestartButton", gameEndPanel);
        restart.AddComponent<ButtonColorAtStart>();
        restart.AddComponent<RestartGame>();
        // The end and review panels are switched off after their children are added. Awake has
        // already run for the scripts on them, but Start waits until the panel is activated.
        gameEndPanel.gameObject.SetActive(false);
        var reviewPanel = Panel("ReviewPanel", null);
        Button("RateButton", reviewPanel);
        Button("CloseButton", reviewPanel);
        reviewPanel.gameObject.SetActive(false);

        var ads = new GameObject("Ads");
        var admob = ads.AddComponent<AdmobController>();
        // Any non-empty unit ids will do: the ads stub treats an ad as loaded only when its unit
        // id is not empty.
        admob.appId = "example-app-id";
        admob.banneradUnitId = "example-banner-unit";
        admob.InteradUnitId = "example-interstitial-unit";
        var adShow = ads.AddComponent<AdShowController>();
        adShow.reviewPanel = reviewPanel;
        adShow.admobC = admob;

        var player = new GameObject("Player");
        player.AddComponent<SpriteRenderer>().sprite = Art("stand");
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        var controller = player.AddComponent<PlayerFinalController>();
        var jump = player.AddComponent<JumpHandling>();
        jump.speedOfJump = 10f;
        jump.heightOfJump = 2f;
        var walk = player.AddComponent<Startanimation>();
        // A 4-unit walk at speed 2: the tests expect x near 2 after one second, and the origin
        // just after two seconds, when the controller takes over.
        walk.startPositionOfPlayer = new Vector3(4f, 0f, 0f);
        walk.playPosition = Vector3.zero;
        walk.speedOfChar = 2f;
        walk.speedOfAnimation = 0.2f;
        walk.walking = new[] { Art("walk1"), Art("walk2") };
        walk.standingSprite = Art("stand");
        walk.cinemBrain = brain;
        walk.stillCamera = still;

        controller.admobC = admob;
        controller.BeatAudioPrefab = BeatSound();
        // The tests expect the first tile at the origin, then (-3, 1, 0) and (-6, 2, 0), each new
        // tile further left and up by these two offsets.
        controller.TilePrefab = Tile();
        controller.TilePosition = Vector3.zero;
        controller.XDifferenceNextTile = 3f;
        controller.YDifferenceNextTile = 1f;
        controller.TimeOfBeat = 1f;
        controller.endSense = 0.5f;
        controller.runningSprite = new[] { Art("run1"), Art("run2") };
        controller.dyingSprite = new[] { Art("dying1"), Art("dying2") };
        controller.stillCamera = stillCamera;
        controller.followingCamera = mainCamera;
        controller.infoText = info;
        controller.scoreText = score;
        controller.jumpHandling = jump;
        // The tests check that after death the player first drops below the point where it fell,
        // and later rises more than 6 units above that point.
        controller.unitsTillDrop = 1f;
        controller.unitsTillUp = 8f;
        controller.speedofAfterDead = 2f;
        controller.deadMusic = new AudioClip { name = "dead", length = 1f };
        controller.gameOverMusic = new AudioClip { name = "game-over", length = 2f };
        controller.vC = virtualCamera;
        controller.gameEndPanel = gameEndPanel;
        controller.gamePlayPanel = gamePlayPanel;
        controller.scoreAtEnd = scoreAtEnd;
        controller.highScoreEnd = highScoreEnd;
    }

    /// <summary>Build index 1: the earlier hop controller, PlayerMovement.</summary>
    public static void Hop() {
        var tapToStart = Label("TapToStartText", null, "Tap To Start");
        var gameOver = Label("GameOverText", null, "Game Over");
        gameOver.gameObject.SetActive(false);

        var player = new GameObject("Player");
        player.AddComponent<SpriteRenderer>().sprite = Art("land");
        var movement = player.AddComponent<PlayerMovement>();
        movement.platformPrefab = Tile();
        movement.positIOfOfBlock = player.transform.position;
        movement.timeOfBeat = 1f;
        movement.heightOfJump = 2f;
        movement.speedOfJump = 10f;
        movement.minSenseTime = 0.2f;
        movement.maxSenseTime = 0.5f;
        movement.playerMotionSprites = new[] { Art("land"), Art("hop1"), Art("hop2") };
        movement.beatClip = BeatSound();
        movement.tapToStartText = tapToStart;
        movement.gameOver = gameOver;
    }

    static GameObject Tile() {
        // A prefab stays out of the scene list: it is not counted as a tile, gets no Awake, Start
        // or Update, and only its Instantiate copies act.
        var tile = GameObject.Prefab("Tile");
        tile.AddComponent<SpriteRenderer>().sprite = Art("tile");
        tile.AddComponent<destroyThisBlock>();
        return tile;
    }

    static GameObject BeatSound() {
        var beat = GameObject.Prefab("BeatSound");
        // The 0.3-second clip fits the tests, which expect the beat-sound object to be gone within
        // 0.35 s of a beat.
        beat.AddComponent<AudioSource>().clip = new AudioClip { name = "beat", length = 0.3f };
        beat.AddComponent<AudioSourcDestroyer>();
        return beat;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static RectTransform Panel(string name, Transform parent) {
        // Adding a RectTransform replaces the object's plain Transform, since Add swaps in any
        // Transform it is given.
        var panel = new GameObject(name).AddComponent<RectTransform>();
        panel.parent = parent;
        return panel;
    }

    static Text Label(string name, Transform parent, string text) {
        var label = new GameObject(name).AddComponent<Text>();
        label.transform.parent = parent;
        label.text = text;
        return label;
    }

    static GameObject Button(string name, Transform parent) {
        var button = new GameObject(name);
        button.transform.parent = parent;
        button.AddComponent<Image>();
        return button;
    }
}
