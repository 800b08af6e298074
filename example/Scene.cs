/*
 * Builds the game's scene in code. Build creates each object by name, adds its components and
 * fills their fields with references to one another. It ends by handing ObjectPool the prefabs
 * made by Prefabs. Objects are later looked up by name through Find, which scans Engine.objects,
 * so the names given here are the ones Program reaches them by. Prefabs come lazily from the wall
 * table and fixed lists and are all inactive; nothing runs until the first Engine.Step wakes the
 * active objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the editor's scene and prefabs hold, laid out in code: every object, component, reference, tag
/// and prefab. Art is a blank placeholder.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Spawn sides shared by most wall types in the table and by the per-side split walls and coin
    /// walls.
    /// </summary>
    static readonly string[] fourSides = { "Top", "Bottom", "Left", "Right" };

    /// <summary>Wall prefabs: type, side suffixes, length, speed.</summary>
    static readonly (string type, string[] sides, float length, float speed)[] wallTable =
    {
        ("Black Wall", fourSides, 8, 4),
        ("Danger Wall", fourSides, 8, 4),
        ("Green Wall", fourSides, 8, 5),
        ("Pink Wall", fourSides, 12, 5),
        ("Blizzard Wall", fourSides, 3, 7),
        ("Clear Wall", fourSides, 8, 4),
        ("Rotating Wall", new[] { "Left", "Right", "Left CC", "Left CW", "Right CC", "Right CW" }, 10, 5),
        ("Orange Wall", new[] { "Top CW", "Top CC", "Bottom CW", "Bottom CC" }, 10, 5),
        ("Purple Wall", new[] { "Left", "Right" }, 16, 4),
        ("Diagonal Wall", new[] { "Left Positive", "Left Negative", "Right Positive", "Right Negative" }, 10, 6),
        ("Rain Wall", new[] { "" }, 2, 7),
        ("Appearing Wall", new[] { "" }, 4, 1),
    };

    /// <summary>
    /// Linear search that returns null when no object has this exact name; when names repeat, the
    /// earliest in Engine.objects wins.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        // With no parent the object stays at the root; the tag defaults to Untagged.
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        // Objects made inactive keep their behaviours asleep, because Engine.Step wakes only
        // behaviours whose object is active in the hierarchy.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each Text gets its own child object; callers reach that object through the returned
    /// component's gameObject.
    /// </summary>
    static Text MakeText(string name, GameObject parent, bool active = true)
    {
        return Make(name, parent, active: active).AddComponent<Text>();
    }

    /// <summary>
    /// Every collider in the scene is a box: the player, walls, coins and powerups use unit boxes
    /// and the shield uses a 2.5 box.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static Vector3 Direction(string side)
    {
        // A Positive or Negative suffix tilts the path by half a unit of y, and the tilt is added
        // only on the Left and Right branches.
        Vector3 tilt = side.EndsWith("Positive") ? new Vector3(0, 0.5f) : side.EndsWith("Negative") ? new Vector3(0, -0.5f) : Vector3.zero;
        // Walls travel away from their spawn side: Bottom goes up, Left goes right, Right goes
        // left, and Top or an empty side goes down. For example, Diagonal Wall Right Negative
        // gives (-1, -0.5, 0), and Rain Wall, whose side is "", gives (0, -1, 0).
        if (side.StartsWith("Bottom")) return new Vector3(0, 1);
        if (side.StartsWith("Left")) return new Vector3(1, 0) + tilt;
        if (side.StartsWith("Right")) return new Vector3(-1, 0) + tilt;
        return new Vector3(0, -1);
    }

    /// <summary>
    /// Turns an object into a moving wall: the Wall tag, a unit box, a child Cube tagged Cube with
    /// an Animator, and an inactive Explosion child, with the component's cube and explosion fields
    /// pointing at those children. T lets split-wall halves get the same setup as SplitWallInner.
    /// </summary>
    static T AddWall<T>(GameObject go, Vector3 movement, float speed) where T : Wall, new()
    {
        go.tag = "Wall";
        Box(go, 1, 1);
        GameObject cube = Make("Cube", go, "Cube");
        cube.AddComponent<Animator>();
        T wall = go.AddComponent<T>();
        wall.movement = movement;
        wall.speed = speed;
        wall.cube = cube;
        wall.explosion = Make("Explosion", go, active: false);
        return wall;
    }

    static IEnumerable<GameObject> Prefabs()
    {
        foreach (var entry in wallTable)
        {
            foreach (string side in entry.sides)
            {
                // Names join type and side, so "Black Wall" with "Top" gives "Black Wall Top", and
                // Trim keeps the one-sided walls as plain "Rain Wall" and "Appearing Wall". Every
                // prefab starts inactive, so its behaviours stay asleep.
                GameObject root = Make((entry.type + " " + side).Trim(), active: false);
                bool vertical = side.StartsWith("Left") || side.StartsWith("Right");
                // Walls lie across their path: Left and Right walls are tall, and the others are
                // wide. For example, Purple Wall Left is scaled to (1, 16, 1) and Pink Wall Top to
                // (12, 1, 1).
                root.transform.localScale = vertical ? new Vector3(1, entry.length, 1) : new Vector3(entry.length, 1, 1);
                Wall wall = AddWall<Wall>(root, Direction(side), entry.speed);
                // Only the CW and CC variants, which come from the Rotating and Orange walls, get
                // WallRotationReset on their Cube.
                if (side.EndsWith("CW") || side.EndsWith("CC")) wall.cube.AddComponent<WallRotationReset>();
                if (entry.type == "Clear Wall")
                {
                    GrowingWall growing = root.AddComponent<GrowingWall>();
                    growing.wall = wall;
                    // Clear walls grow along their length: the y axis for Left and Right walls, x
                    // otherwise. The Glow child matches the root's scale and checks x only when
                    // the wall is wide.
                    growing.axesToScale = vertical ? new Vector3(0, 1, 0) : new Vector3(1, 0, 0);
                    growing.growthRate = 3;
                    growing.changeInSpeed = 2;
                    ScaleMatcher glow = Make("Glow", root).AddComponent<ScaleMatcher>();
                    glow.root = root;
                    glow.checkX = !vertical;
                }
                yield return root;
            }
        }

        foreach (string side in fourSides)
        {
            // Split walls: the outer wall carries two halves that move apart once it has come far enough.
            bool vertical = side == "Left" || side == "Right";
            // Each side yields a split wall and then a coin wall, so in the pool they alternate:
            // Split Wall Top, Coin Wall Top, Split Wall Bottom and so on.
            GameObject root = Make("Split Wall " + side, active: false);
            SplitWallOuter outer = root.AddComponent<SplitWallOuter>();
            // The outer wall's type is the lowercased side, for example "left".
            outer.type = side.ToLower();
            outer.movement = Direction(side);
            outer.speed = 10;
            ResetWallInnerWalls reset = root.AddComponent<ResetWallInnerWalls>();
            reset.walls = new GameObject[2];
            reset.positions = new Vector3[2];
            outer.walls = new SplitWallInner[2];
            for (int i = 0; i < 2; i++)
            {
                // The two halves sit 3 units either side of the centre along the wall's length, i
                // = 0 at +3 and i = 1 at -3; each is 6 long, so together they span -6 to 6.
                Vector3 apart = vertical ? new Vector3(0, 3 - 6 * i) : new Vector3(3 - 6 * i, 0);
                GameObject half = Make("Split Half " + i, root);
                half.transform.localScale = vertical ? new Vector3(1, 6, 1) : new Vector3(6, 1, 1);
                half.transform.localPosition = apart;
                // Each half's movement adds a third of its offset to the side's direction. For
                // Left, the halves get (1, 1, 0) and (1, -1, 0), leaning away from each other, at
                // speed 5 against the outer wall's 10.
                outer.walls[i] = AddWall<SplitWallInner>(half, Direction(side) + apart / 3, 5);
                reset.walls[i] = half;
                // Index i in reset.walls, reset.positions and outer.walls always refers to the
                // same half, and positions keep its starting local offset.
                reset.positions[i] = apart;
            }
            yield return root;

            // The coin wall and its coins share the CoinWall tag; this wall moves through
            // WallMover rather than Wall, at speed 6.
            GameObject coinWall = Make("Coin Wall " + side, tag: "CoinWall", active: false);
            WallMover mover = coinWall.AddComponent<WallMover>();
            mover.movement = Direction(side);
            mover.speed = 6;
            CoinWall coins = coinWall.AddComponent<CoinWall>();
            coins.coins = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject coin = Make("Coin " + i, coinWall, "CoinWall");
                // Coins sit 2 units apart, at -4, -2, 0, 2 and 4 along the wall's length, each
                // with its own unit box.
                coin.transform.localPosition = vertical ? new Vector3(0, 2 * i - 4) : new Vector3(2 * i - 4, 0);
                coin.AddComponent<Coin>();
                Box(coin, 1, 1);
                coins.coins[i] = coin;
            }
            yield return coinWall;
        }

        foreach (string name in new[] { "Powerup_Red", "Powerup_Blue", "Pickup" })
        {
            GameObject powerup = Make(name, tag: "Powerup", active: false);
            Box(powerup, 1, 1);
            // Pickup gets the Pickup component; the other two get Powerup, with isRed true only
            // for Powerup_Red.
            if (name == "Pickup") powerup.AddComponent<Pickup>();
            else powerup.AddComponent<Powerup>().isRed = name == "Powerup_Red";
            yield return powerup;
        }

        // Pulse and Pickup_Trail_Continue are bare named objects with no components.
        yield return Make("Pulse", active: false);
        yield return Make("Pickup_Trail_Continue", active: false);
    }

    /// <summary>
    /// Makes count child objects named group and index, for example "sfx 0" to "sfx 3", each with
    /// one AudioSource, returned in index order.
    /// </summary>
    static AudioSource[] Sources(GameObject parent, string group, int count)
    {
        var sources = new AudioSource[count];
        for (int i = 0; i < count; i++) sources[i] = Make(group + " " + i, parent).AddComponent<AudioSource>();
        return sources;
    }

    /// <summary>
    /// Lays out the scene; the first Engine.Step() then loads it as Unity does (Awake, OnEnable, Start).
    /// </summary>
    public static void Build()
    {
        // Menu and Main_Screen come first because the music-off and SFX-off icons below are made
        // as children of Main_Screen.
        GameObject menuObject = Make("Menu");
        GameObject mainScreen = Make("Main_Screen", menuObject);

        GameObject gameObject = Make("GameController");
        // The GameController object also carries the sound, pool, backup, pickup-spawning and
        // wall-removing components, so they are all activated together.
        GameController game = gameObject.AddComponent<GameController>();
        SFXController sfx = gameObject.AddComponent<SFXController>();
        sfx.sfx = Sources(gameObject, "sfx", 4);
        sfx.wallsSFX = Sources(gameObject, "wallsSFX", 2);
        sfx.buttonSFX = Sources(gameObject, "buttonSFX", 10);
        sfx.pickupMelody = Sources(gameObject, "pickupMelody", 10);
        sfx.shopSFX = Sources(gameObject, "shopSFX", 6);
        sfx.playerExplosionSFX = Sources(gameObject, "playerExplosionSFX", 1);
        sfx.bgMusic = Make("bgMusic", gameObject).AddComponent<AudioSource>();
        sfx.bgPerc = Make("bgPerc", gameObject).AddComponent<AudioSource>();
        sfx.musicIconOff = Make("Music Off", mainScreen, active: false);
        sfx.sfxIconOff = Make("SFX Off", mainScreen, active: false);
        ObjectPool pool = gameObject.AddComponent<ObjectPool>();
        // The backup URL comes from the BACKUP_URL environment variable and is null when that
        // variable is unset.
        gameObject.AddComponent<OnlineBackup>().serverUrl = Environment.GetEnvironmentVariable("BACKUP_URL");
        gameObject.AddComponent<PickupSpawner>().firstSpawnPosition = new Vector3(0, -4, 0);
        gameObject.AddComponent<WallRemover>();

        GameObject player = Make("Player", tag: "Player");
        Animator playerAnimator = player.AddComponent<Animator>();
        playerAnimator.events["Death"] = (2.5f, "DeathAnimationEnded");
        PlayerController playerController = player.AddComponent<PlayerController>();
        playerController.anim = playerAnimator;
        game.player = player.AddComponent<SpriteRenderer>();
        game.playerController = playerController;
        Box(player, 1, 1);
        // The shield starts inactive under the player, with a 2.5 box that reaches past the
        // player's unit box.
        GameObject shieldObject = Make("Shield", player, active: false);
        Shield shield = shieldObject.AddComponent<Shield>();
        Box(shieldObject, 2.5f, 2.5f);

        // The controller moves Main Camera, while its child Camera, at local zero, holds the lens
        // and CameraShake, so a shake offsets only the child's local position.
        GameObject cameraObject = Make("Main Camera");
        cameraObject.transform.position = new Vector3(0, 0, -10);
        CameraController cameraController = cameraObject.AddComponent<CameraController>();
        // resetVector equals the starting position, (0, 0, -10).
        cameraController.resetVector = new Vector3(0, 0, -10);
        cameraController.endMarker = player.transform;
        GameObject lens = Make("Camera", cameraObject);
        lens.transform.localPosition = Vector3.zero;
        lens.AddComponent<CameraShake>();
        cameraController.cam = lens.AddComponent<Camera>();
        cameraController.cam.orthographicSize = 8;

        // The screen-bounds box is tagged ActivateKillBound and sized by ResizeToScreen from the
        // same lens the controller uses.
        GameObject bounds = Make("ScreenBounds", tag: "ActivateKillBound");
        bounds.AddComponent<ResizeToScreen>().cam = cameraController.cam;
        Box(bounds, 1, 1);

        game.playerAppearance = Make("PlayerAppearanceController").AddComponent<PlayerAppearanceController>();
        // Eight soul colours, in order: red, blue, green, pink, orange, grey, purple and yellow.
        game.playerAppearance.soulColors = new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 0.4f, 0.7f),
            new Color(1, 0.5f, 0), new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0, 0.5f), new Color(1, 1, 0) };
        GameObject shieldContinue = Make("ShieldContinue", active: false);
        // WallHolder is reached only by name and tag; Program's show command skips animators on
        // objects whose root is this one.
        Make("WallHolder", tag: "WallHolder");

        GameObject hud = Make("HUD");
        // HideCoins holds both the Coins text, which it shares with GameController, and the Score
        // text, which starts inactive.
        HideCoins scoreHandler = hud.AddComponent<HideCoins>();
        game.coinsText = MakeText("Coins", hud);
        scoreHandler.coins = game.coinsText.gameObject;
        scoreHandler.scoreText = MakeText("Score", hud, false);
        scoreHandler.score = scoreHandler.scoreText.gameObject;
        game.progressionsIndex = MakeText("Progressions Index", hud);
        game.progressionsIndex.text = "0";

        GameObject storyMetersObject = Make("StoryMeters", active: false);
        StoryMeters storyMeters = game.storyMeters = storyMetersObject.AddComponent<StoryMeters>();
        storyMeters.markerPositions = new GameObject[4];
        storyMeters.emptyMarkers = new GameObject[3];
        storyMeters.fullMarkers = new GameObject[3];
        // Makes four marker positions at x -3, -1, 1 and 3, y 7, but only three empty and full
        // markers: the break at i == 3 stops before writing past the three-slot arrays.
        for (int i = 0; i < 4; i++)
        {
            storyMeters.markerPositions[i] = Make("Marker Position " + i, storyMetersObject);
            storyMeters.markerPositions[i].transform.position = new Vector3(2 * i - 3, 7, 0);
            if (i == 3) break;
            storyMeters.emptyMarkers[i] = Make("Empty Marker " + i, storyMetersObject);
            storyMeters.emptyMarkers[i].AddComponent<Animator>();
            storyMeters.fullMarkers[i] = Make("Full Marker " + i, storyMetersObject, active: false);
        }
        storyMeters.pickupCreative = Make("Pickup Creative", storyMetersObject);

        GameObject minuteMeters = Make("MinuteMeters", active: false);
        GameObject comboMeter = Make("Combo Meter", minuteMeters);
        // The combo visual starts inactive under Combo Meter inside the inactive MinuteMeters, and
        // the Combo text is made as its child.
        Image comboVisual = Make("Combo Visual", comboMeter, active: false).AddComponent<Image>();

        GameObject deathFade = Make("DeathFade", active: false);
        deathFade.AddComponent<Animator>().events[""] = (1.5f, "FadeEnded");
        deathFade.AddComponent<DeathFade>();

        var levels = new List<Level>();
        // Only StoryMode is tagged. MinuteMode carries its own Clock, ComboCounter and
        // PowerupGenerator on the same object, with their texts under MinuteMeters and Combo
        // Visual.
        StoryMode story = Make("StoryMode", tag: "StoryMode").AddComponent<StoryMode>();
        levels.Add(story);
        GameObject minuteObject = Make("MinuteMode");
        MinuteMode minute = minuteObject.AddComponent<MinuteMode>();
        minute.scoreHandler = scoreHandler;
        minute.clock = minuteObject.AddComponent<Clock>();
        minute.clock.timeText = MakeText("Time", minuteMeters);
        minute.comboCounter = minuteObject.AddComponent<ComboCounter>();
        minute.comboCounter.comboMeter = comboMeter;
        minute.comboCounter.comboVisual = comboVisual;
        minute.comboCounter.comboText = MakeText("Combo", comboVisual.gameObject);
        minute.powerupGenerator = minuteObject.AddComponent<PowerupGenerator>();
        minute.shield = shield;
        minute.shieldContinue = shieldContinue;
        minute.continueWait = 2;
        levels.Add(minute);
        EndlessMode endless = Make("EndlessMode").AddComponent<EndlessMode>();
        endless.scoreHandler = scoreHandler;
        levels.Add(endless);
        BonusLevel bonus = Make("BonusMode").AddComponent<BonusLevel>();
        levels.Add(bonus);
        // Every level shares one DeathFade and the same story and minute meter objects;
        // StoryMode.StartLevel, for one, shows the story meters and hides the minute meters.
        foreach (Level level in levels)
        {
            level.deathFade = deathFade;
            level.storyMeters = storyMetersObject;
            level.minuteMeters = minuteMeters;
        }

        // The menu and GameController hold the same MenuNavigation, which reaches each mode
        // directly.
        MenuNavigation menu = game.menuNavigation = menuObject.AddComponent<MenuNavigation>();
        menu.menu = menuObject;
        menu.storyMode = story;
        menu.minuteMode = minute;
        menu.endlessMode = endless;
        menu.bonusLevel = bonus;
        GameObject minuteResults = Make("Minute_Results", menuObject, active: false);
        GameObject endlessResults = Make("Endless_Results", menuObject, active: false);
        GameObject bonusResults = Make("Bonus_Results", menuObject, active: false);
        // Screen order is main, initial, then the minute, endless and bonus results; only
        // Main_Screen starts active.
        menu.screens = new[] { mainScreen, Make("Initial_Screen", menuObject, active: false), minuteResults, endlessResults, bonusResults };
        Text minuteScore = MakeText("Minute Score", minuteResults), highestCombo = MakeText("Highest Combo", minuteResults);
        // Adds two MinuteResults to Minute_Results, one per label, sharing the score and
        // highest-combo texts. Each gets its own text, named by trimming spaces and colons, so
        // "Final Score: " becomes "Final Score".
        foreach (string line in new[] { "Final Score: ", "High Score: " })
        {
            MinuteResults results = minuteResults.AddComponent<MinuteResults>();
            results.highscore = line;
            results.scoreText = minuteScore;
            results.maxComboText = highestCombo;
            results.finalScoreText = MakeText(line.TrimEnd(' ', ':'), minuteResults);
        }
        EndlessResults endlessText = endlessResults.AddComponent<EndlessResults>();
        endlessText.scoreText = MakeText("Endless Score", endlessResults);
        endlessText.highScoreText = MakeText("Endless High Score", endlessResults);
        BonusResults bonusText = bonusResults.AddComponent<BonusResults>();
        bonusText.spawnedText = MakeText("Riches Appeared", bonusResults);
        bonusText.collectedText = MakeText("Riches Collected", bonusResults);

        game.store = Make("Store").AddComponent<Store>();

        GameObject button = Make("Button");
        button.AddComponent<Animator>();
        button.AddComponent<ButtonAnimationManager>();
        Make("SyncedAnimationMatrix").AddComponent<SyncedAnimationMatrix>();
        GameObject syncedClient = Make("SyncedAnimationClient");
        SyncedAnimationClient client = syncedClient.AddComponent<SyncedAnimationClient>();
        client.anim = syncedClient.AddComponent<Animator>();
        client.animToSync = "Shimmer";
        Make("StoryContinueJuice").AddComponent<StoryContinueJuice>();
        GameObject sourcePlayer = Make("AudioSourcePlayer");
        sourcePlayer.AddComponent<AudioSource>();
        sourcePlayer.AddComponent<AudioSourcePlayer>();

        // Prefabs runs lazily, so every prefab is created here, after the rest of the scene: 42
        // table walls, then a split wall and a coin wall for each of four sides, three powerups
        // and two bare objects, 55 in all.
        pool.objectPrefabs = new List<GameObject>(Prefabs()).ToArray();
    }
}
