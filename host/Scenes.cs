// Builds the three scenes in code, as Unity would load them from its scene files: the objects and
// inspector values that the scripts look up, find or are handed, with blank placeholders for art
// and sound clips.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Names that scripts pass to AudioManager's Play and Stop, such as "Alarm" in the snooze
    /// round; each gets a blank clip with the same name, so the stub AudioSource prints that name.
    /// </summary>
    static readonly string[] SoundNames =
    {
        "Menu", "Theme", "Pop", "Damage", "Slap", "Dodge", "Fall", "Alarm", "GameOverFall", "GameOverLights", "GameOverCallCenter"
    };
    /// <summary>
    /// Only these get loop set, which the stub AudioSource prints as "(loop)" when they start.
    /// </summary>
    static readonly string[] Looped = { "Menu", "Theme", "Alarm", "GameOverCallCenter" };

    /// <summary>
    /// Engine.Load calls builders[name], so loading a name not registered here throws
    /// KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("SampleScene", SampleScene);
        Engine.AddScene("GameOverScreen", GameOverScreen);
    }

    /// <summary>
    /// Positions are world positions, so children take their own full coordinates. While a builder
    /// runs, Engine.building is set: SetActive prints nothing, and no script wakes until Load wakes
    /// those on active objects.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Two boxes touch when their centres are closer than half their summed sizes on both axes; the
    /// 0.8 player and a 1 corner zone touch under 0.9.
    /// </summary>
    static GameObject WithCollider(GameObject o, float size)
    {
        o.AddComponent<Collider2D>().size = new Vector2(size, size);
        return o;
    }

    static void MainMenu()
    {
        // Only this scene builds an AudioManager, and Engine.Load destroys it with the scene
        // unless DontDestroyOnLoad marked its object.
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.sounds = SoundNames.Select(n => new Sound
        {
            name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1, loop = Looped.Contains(n)
        }).ToArray();

        var handler = Make("MainMenuHandler").AddComponent<MainMenuHandler>();
        var play = Make("PlayButton");
        play.AddComponent<Animator>();
        // PlayButton is the only Button here and RestartButton the only one in GameOverScreen;
        // SampleScene has none, so there the click command prints that there is no button to
        // click.
        play.AddComponent<Button>().onClick.AddListener(handler.Click);

        var clouds = Make("Clouds");
        clouds.AddComponent<Animator>();
        clouds.AddComponent<BackGroundScroller>().moveUp = true;
    }

    /// <summary>
    /// The player stands at (0, 0) between rounds and at the corners (±2, ±2) in the dodge round;
    /// the snooze round sits below at y = -10 and the knob above at y = 6, apart from each other.
    /// </summary>
    static void SampleScene()
    {
        var game = Make("GameManager").AddComponent<GameManager>();
        game.scoreText = Make("ScoreText").AddComponent<TextMeshProUGUI>();

        var health = Make("HealthSystem").AddComponent<HealthSystem>();
        health.health = health.numOfHearts = 3;
        health.hearts = Enumerable.Range(1, 3).Select(i => Make("Heart" + i).AddComponent<Image>()).ToArray();
        health.fullHeart = new Sprite { name = "FullHeart" };
        health.emptyHeart = new Sprite { name = "EmptyHeart" };
        health.sharedAnimator = Make("Hearts").AddComponent<Animator>();

        var clock = Make("Clock");
        clock.AddComponent<Animator>();
        clock.AddComponent<ClockHandle>();

        var player = WithCollider(Make("Player"), 0.8f);
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        var controller = player.AddComponent<PlayerController>();
        player.AddComponent<PlayerCollision>();
        controller.idlePosition = Make("IdlePosition");
        // Each corner point is also the zone, tagged with its name, that tells the player where it stands.
        controller.topLeftPos = WithCollider(Make("TopLeft", -2, 2, tag: "TopLeft"), 1);
        controller.topRightPos = WithCollider(Make("TopRight", 2, 2, tag: "TopRight"), 1);
        controller.bottomLeftPos = WithCollider(Make("BottomLeft", -2, -2, tag: "BottomLeft"), 1);
        controller.bottomRightPos = WithCollider(Make("BottomRight", 2, -2, tag: "BottomRight"), 1);

        // Each arm rests 1.2 from its corner, so that its lunge of attackDistance reaches the player there.
        var dodgeObject = Make("DodgeMiniGame", active: false);
        var dodge = dodgeObject.AddComponent<DodgeMiniGame>();
        // Arms are children of the round, so showing or hiding it shows or hides them all. A 0.6
        // arm touches the 0.8 player under 0.7: at rest it is 1.2 away, and after a lunge of 1 it
        // is 0.2 away.
        Transform Arm(string name, float x, float y)
        {
            var arm = WithCollider(Make(name, x, y, dodgeObject, "Obstacle"), 0.6f);
            Make(name + "Sprite", x, y, arm).AddComponent<Animator>();
            return arm.transform;
        }
        dodge.rightArms = new[] { Arm("RightArmTop", 3.2f, 2), Arm("RightArmBottom", 3.2f, -2) };
        dodge.leftArms = new[] { Arm("LeftArmTop", -3.2f, 2), Arm("LeftArmBottom", -3.2f, -2) };
        dodge.topArms = new[] { Arm("TopArmLeft", -2, 3.2f), Arm("TopArmRight", 2, 3.2f) };
        dodge.bottomArms = new[] { Arm("BottomArmLeft", -2, -3.2f), Arm("BottomArmRight", 2, -3.2f) };
        dodge.attackDuration = 0.2f;
        dodge.returnDuration = 0.3f;
        dodge.chargeDuration = 0.8f;
        dodge.delayBetweenAttacks = 0.5f;
        dodge.maxAttacksPerStage = 3;
        dodge.attackDistance = 1;

        // Built inactive, so SnoozeMiniGame's Awake, which sets instance, first runs when this
        // object is shown; until then SnoozeMiniGame.instance is null.
        var snoozeObject = Make("SnoozeMiniGame", 0, -10, active: false);
        var snooze = snoozeObject.AddComponent<SnoozeMiniGame>();
        // The 1-wide button at x = 1 and the 0.5 hand touch while the hand's x lies between 0.25
        // and 1.75.
        WithCollider(Make("SnoozeButton", 1, -10, snoozeObject, "Obstacle"), 1);
        // A root of its own, not under the round, so it is shown and hidden separately, as
        // HandBack does.
        var bar = Make("SnoozeBar", 0, -10, active: false);
        Make("BarBG", 0, -10, bar).AddComponent<Animator>();
        var hand = WithCollider(Make("Hand", -3, -10, bar), 0.5f);
        hand.AddComponent<Rigidbody2D>();
        hand.AddComponent<HandCollision>();
        snooze.hand = hand.transform;
        snooze.barStart = Make("BarStart", -3, -10, bar).transform;
        snooze.barEnd = Make("BarEnd", 3, -10, bar).transform;
        // The bar is 6 long, so at 3 a second each sweep takes 2 seconds, 120 frames of 0.05.
        snooze.handSpeed = 3;

        var knob = Make("Knob", 0, 6).AddComponent<KnobMiniGame>();
        knob.volumeBars = Enumerable.Range(1, 5).Select(i => Make("VolumeBar" + i, i - 3, 8, knob.gameObject)).ToArray();
        knob.moveSpeed = 0.75f;
        // A root object, not under Knob, so it is active from the start, six to the right of the
        // idle player.
        var chaser = WithCollider(Make("Chaser", 6, 0, tag: "ObstacleKnob"), 0.8f);
        chaser.AddComponent<MoveTowardsPlayer>().target = player.transform;

        game.dodgeMiniGame = dodgeObject;
        game.snoozeMiniGame = snoozeObject;
        game.snoozeBar = bar;
        game.knobMiniGame = knob.gameObject;
    }

    static void GameOverScreen()
    {
        var lose = Make("LoseScreen").AddComponent<LoseScreen>();
        lose.restartButton = Make("RestartButton").AddComponent<Button>();
        lose.restartButton.onClick.AddListener(lose.Click);
    }
}
