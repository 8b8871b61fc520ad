/*
 * Plays each gameplay job through its scene, opened by build index: 0 loading, 1 main menu, 2
 * level, 3 end screen, 4 death screen. Open resets the engine and the static pause flag, then
 * loads the scene and runs one frame, so every test must call it before it looks anything up.
 * Tests drive input with Hold, Press, Input.Click and Input.axes, and move time with Engine.Frame
 * and Engine.Run. They then assert on components found by object name. Timing checks bracket each
 * delay between two runs, such as 14.9 s and then 0.2 s more, so a delay is pinned to a window
 * around its value.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

// The stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job: each opens the scene the job lives in from a clean start and plays it through
// input and frames. The level lies along z: drawers at 6, plants at 12, vending machine at 18,
// key card at 22, key holder at 26; the wasp appears at 16.
public class JobTests
{
    // The cursor starts locked and hidden, as gameplay leaves it.
    static void Open(int scene)
    {
        // The reset comes first so no scene, clock or input from the previous test survives.
        // GameIsPause is static and is cleared by hand, or a test that ended paused would start
        // the next one paused.
        Engine.Reset();
        PauseMenu.GameIsPause = false;
        Register();
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        SceneManager.LoadScene(scene);
        // One frame after the load lets the scene's scripts start before any lookup or assert.
        Engine.Frame();
    }

    /// <summary>
    /// GameObject.Find returns null when no active object has the name, so a missing object fails
    /// the test with a NullReferenceException here.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Looked up on each use, so after a scene change it finds the new scene's player.
    /// </summary>
    static GameObject Player => GameObject.Find("Player");
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Height is forced to 0. For example, MovePlayer(0, 16) stands two units short of the vending
    /// machine at 18.
    /// </summary>
    static void MovePlayer(float x, float z) => Player.transform.position = new Vector3(x, 0, z);

    /// <summary>
    /// The result of TryGetSettings is ignored, so a profile without a Vignette gives null and the
    /// caller's asserts throw.
    /// </summary>
    static Vignette Vignette(PlayerHealth health)
    {
        health.PPV.profile.TryGetSettings(out Vignette vignette);
        return vignette;
    }

    [Fact]
    public void LoadingSliderFollowsTheLoadThenTheMainMenuOpens()
    {
        Open(0);
        var slider = Find<Slider>("Slider");
        Engine.Frame();
        // One frame into the load the slider is partly filled. The load finishes within the next
        // 0.2 s.
        Assert.InRange(slider.value, 0.1f, 0.9f);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuPlayOpensTheLevelAndQuitQuits()
    {
        Open(1);
        var menu = Find<MainMenu>("MainMenu");
        menu.PlayNewGame();
        Assert.Equal("Level", Scene);
        // The menu reference outlives the scene change to Level and still quits.
        menu.QuitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void OptionsSliderSetsTheLookSpeedAndBothLabels()
    {
        Open(2);
        Find<OptionsMenu>("Options").MouseSensitivitySlider.value = 250;
        // The new slider value reaches the player and both labels only after a frame runs.
        Engine.Frame();
        Assert.Equal(250, Player.GetComponent<PlayerController>().MouseSensitivity);
        Assert.Equal("250", Find<Text>("MouseInfo").text);
        Assert.Equal("250", Find<Text>("DebugMode").text);
    }

    [Fact]
    public void WalkMovesForwardAtItsSpeedAndLookTurnsWithoutPitchWhilePaused()
    {
        Open(2);
        var controller = Player.GetComponent<PlayerController>();
        Hold("Vertical", 1, 1);
        // Holding forward for 1 s moves z by playerSpeed, to one decimal place.
        Assert.Equal(controller.playerSpeed, Player.transform.position.z, 1);
        Hold("Mouse X", 1, 0.2f);
        // Positive Mouse X yaws right, so forward gains +x.
        Assert.True(Player.transform.forward.x > 0.3f);
        Hold("Mouse Y", 1, 0.1f);
        Assert.NotEqual(0, controller.xRotation);
        float pitch = Player.transform.forward.y;
        Assert.True(pitch > 0.1f);
        // With input released, the pitch must not drift over 0.2 s.
        Engine.Run(0.2f);
        Assert.Equal(pitch, Player.transform.forward.y, 3);
        Press(KeyCode.Escape);
        // Once paused, xRotation reads 0.
        Assert.Equal(0, controller.xRotation);
    }

    [Fact]
    public void PauseStopsTimeAndResumeLetsThePlayerShootAndTheMainMenuLeavesTimeRunning()
    {
        Open(2);
        var pause = Find<PauseMenu>("Canvas");
        // Escape toggles the pause. Time stops, the menu shows and the cursor is freed, and a
        // second press undoes all three.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.PauseMenuUI.activeSelf);
        Assert.True(Cursor.visible);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.PauseMenuUI.activeSelf);

        Press(KeyCode.Escape);
        // Resume, the button path, must also relock the cursor so the next click fires.
        pause.Resume();
        Input.Click(0);
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Press(KeyCode.Escape);
        // After GotoMainMenu and a new game, walking more than 1 unit in 1 s shows time was left
        // running. The old pause reference still quits.
        pause.GotoMainMenu();
        Assert.Equal("MainMenu", Scene);
        Find<MainMenu>("MainMenu").PlayNewGame();
        Hold("Vertical", 1, 1);
        Assert.True(Player.transform.position.z > 1);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        pause.QuitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void ShootingFiresAlongTheMuzzleWithSoundAndBulletsVanishAfterTwoSeconds()
    {
        Open(2);
        Press(KeyCode.Escape);
        // A click while paused spawns no bullet.
        Input.Click(0);
        Engine.Frame();
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Press(KeyCode.Escape);

        // Fire1 held through the axis fires as a click does. The player faces +z at the start, so
        // the bullet flies along +z.
        Input.axes["Fire1"] = 1;
        Engine.Frame();
        var bullet = GameObject.Find("Bullet(Clone)");
        Assert.True(bullet.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.True(Player.GetComponent<Shooting>().GunAudio.isPlaying);
        Press(KeyCode.Escape);
        // Paused for 3 s with Fire1 held, the bullet survives, so its 2 s lifetime does not run
        // while time is stopped.
        Engine.Run(3);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Input.axes["Fire1"] = 0;
        Press(KeyCode.Escape);
        // Unpaused, the bullet is gone within 2.1 s.
        Engine.Run(2.1f);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void WaspAppearsAfterFifteenSecondsChasesAndItsFireballsHurt()
    {
        Open(2);
        var wasp = Find<SpawnWasp>("SpawnWasp").Enemy;
        var health = Player.GetComponent<PlayerHealth>();
        Engine.Run(14.9f);
        Assert.False(wasp.activeSelf);
        Engine.Run(0.2f);
        Assert.True(wasp.activeSelf);
        float start = Vector3.Distance(wasp.transform.position, Player.transform.position);
        Engine.Run(1);
        // The wasp closes more than 2 units in its first second.
        Assert.True(Vector3.Distance(wasp.transform.position, Player.transform.position) < start - 2);
        Assert.Equal(100, health.playerHealth);
        Engine.Run(3);
        // One fireball, then none for 3 s.
        Assert.Equal(95, health.playerHealth);
        Assert.True(wasp.GetComponent<WaspAttack>().AttackAudio.isPlaying);
        // Moved 30 behind the start, out of reach, the player leaves no fireball in flight after
        // 0.32 s.
        MovePlayer(0, -30);
        Engine.Run(0.32f);
        Assert.Null(GameObject.Find("FireBall(Clone)"));
    }

    [Fact]
    public void FiveBulletsKillTheWaspWhichThenStopsAndTakesNoMoreDamage()
    {
        Open(2);
        var wasp = Find<SpawnWasp>("SpawnWasp").Enemy;
        var waspHealth = wasp.GetComponent<WaspHealth>();
        // In its range, so it has thrown and waits out its 3 s when it dies.
        MovePlayer(0, 14);
        // 15.1 s lets the 15 s spawn happen with the player already in range.
        Engine.Run(15.1f);
        Input.Click(0);
        Engine.Run(1);
        // One bullet takes 100 to 80, so each hit is 20.
        Assert.Equal(80, waspHealth.Health);
        var animator = wasp.GetComponent<Animator>();
        // A hit sets one of two damage flags.
        Assert.True(animator.GetBool("Damage1") || animator.GetBool("Damage2"));
        // Four of these shots take 80 to 0. The fifth lands on a dead wasp, and Health still reads
        // 0.
        for (int shot = 0; shot < 5; shot++)
        {
            Input.Click(0);
            Engine.Frame();
        }
        Engine.Run(1);
        Assert.True(waspHealth.WaspDead);
        Assert.Equal(0, waspHealth.Health);
        Assert.True(animator.GetBool("Die"));
        Assert.False(wasp.GetComponent<WaspAttack>().canAttack);
        Assert.True(wasp.GetComponent<NavMeshAgent>().isStopped);
        var position = wasp.transform.position;
        var health = Player.GetComponent<PlayerHealth>();
        float playerHealth = health.playerHealth;
        // Over 3 s the dead wasp neither moves nor hurts the player.
        Engine.Run(3);
        Assert.Equal(position, wasp.transform.position);
        Assert.Equal(playerHealth, health.playerHealth);
    }

    [Fact]
    public void HitsTakeFiveAndDeepenTheVignetteUntilTheScreenGoesBlackAndTheDeathScreenOpens()
    {
        Open(2);
        var health = Player.GetComponent<PlayerHealth>();
        health.PlayerDamage();
        var vignette = Vignette(health);
        Assert.Equal(95, health.playerHealth);
        // Each PlayerDamage takes 5 health and adds 0.02 to the vignette, so 100 becomes 95 and
        // the vignette 0.02.
        Assert.Equal(0.02f, vignette.intensity.value, 3);
        for (int hit = 0; hit < 21; hit++)
        {
            health.PlayerDamage();
        }
        // The vignette climbs 0.02 a hit up to 0.3, then stays at 0.4.
        Assert.Equal(0.4f, vignette.intensity.value, 3);
        Assert.InRange(health.Intensity, 0.29f, 0.33f);
        // Health goes below zero rather than stopping at it.
        Assert.Equal(-5, health.playerHealth);
        // The screen turns black by 10.1 s, but the death screen loads only between 10.1 and 12.1
        // s.
        Engine.Run(10.1f);
        Assert.Equal(Color.black, vignette.color.value);
        Assert.Equal("Level", Scene);
        Engine.Run(2);
        Assert.Equal("PlayerDead", Scene);
    }

    [Fact]
    public void VendingMachineGivesADrinkTwoSecondsAfterEOnlyNearIt()
    {
        Open(2);
        // At the start the player is 18 from the machine, so E gives nothing.
        Press(KeyCode.E);
        Engine.Run(2.5f);
        Assert.Null(GameObject.Find("Drink(Clone)"));
        MovePlayer(0, 16);
        Press(KeyCode.E);
        // Two units away, the drink appears between 1.9 and 2.1 s after E and is thrown along -x.
        Engine.Run(1.9f);
        Assert.Null(GameObject.Find("Drink(Clone)"));
        Engine.Run(0.2f);
        Assert.True(GameObject.Find("Drink(Clone)").GetComponent<Rigidbody>().velocity.x < 0);
    }

    [Fact]
    public void ColaIsTakenWithASoundAndHealsFortyASecondLater()
    {
        Open(2);
        var health = Player.GetComponent<PlayerHealth>();
        // Twelve hits of 5 leave 40.
        for (int hit = 0; hit < 12; hit++)
        {
            health.PlayerDamage();
        }
        MovePlayer(0, 18);
        Press(KeyCode.E);
        // At the drink's landing spot, by 2.3 s the drink is taken and its sound plays, but health
        // is unchanged until a second later, when it rises by 40.
        Engine.Run(2.3f);
        Assert.Null(GameObject.Find("Drink(Clone)"));
        Assert.True(health.HealthAudio.isPlaying);
        Assert.Equal(40, health.playerHealth);
        Engine.Run(1);
        Assert.Equal(80, health.playerHealth);
        Assert.Equal(0.04f, Vignette(health).intensity.value, 3);
    }

    [Fact]
    public void ColaHealsUpToOneHundredAndNotAtFullHealth()
    {
        Open(2);
        var health = Player.GetComponent<PlayerHealth>();
        MovePlayer(0, 18);
        Press(KeyCode.E);
        // At full health a drink leaves 100.
        Engine.Run(4);
        Assert.Equal(100, health.playerHealth);
        health.PlayerDamage();
        // From 95, a drink stops at 100 rather than 135, and the vignette returns to 0.
        Press(KeyCode.E);
        Engine.Run(4);
        Assert.Equal(100, health.playerHealth);
        Assert.Equal(0, Vignette(health).intensity.value);
    }

    [Fact]
    public void KeyCardShowsTheHudAndTheHolderTakesItThenTheEndScreenOpens()
    {
        Open(2);
        var holder = Find<KeyHolder>("KeyHolder");
        var card = GameObject.Find("KeyCard");
        // Half a unit from the card at 22, one frame is enough to pick it up, show the HUD and
        // play the card's sound.
        MovePlayer(0, 21.5f);
        Engine.Frame();
        Assert.True(holder.KeyHud.activeSelf);
        Assert.True(card.GetComponent<AudioSource>().isPlaying);
        // Holding the card alone does not change the holder's colour.
        Engine.Run(2.1f);
        var material = holder.GetComponent<Renderer>().material;
        Assert.Equal(holder.FirstColor, material.GetColor("_Color"));
        // Half a unit from the holder at 26, the card is placed in one frame: sound, new colour,
        // placed key shown, HUD hidden.
        MovePlayer(0, 25.5f);
        Engine.Frame();
        Assert.True(holder.GotKey.isPlaying);
        Assert.Equal(holder.PlacedKeyColor, material.GetColor("_Color"));
        Assert.True(holder.PlacedKey.activeSelf);
        Assert.False(holder.KeyHud.activeSelf);
        // The end screen loads between 2.9 and 3.1 s after placing.
        Engine.Run(2.9f);
        Assert.Equal("Level", Scene);
        Engine.Run(0.2f);
        Assert.Equal("EndGame", Scene);
    }

    [Fact]
    public void EndScreenFreesTheCursorAndQuits()
    {
        Open(3);
        // The end screen frees the cursor that Open locked.
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Find<EndGame>("EndGame").QuitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void DeathScreenFreesTheCursorAndOpensTheMainMenuOrQuits()
    {
        Open(4);
        // The death screen frees the cursor, and its reference still quits after MainMenu changes
        // scene.
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        var screen = Find<PlayerDead>("PlayerDead");
        screen.MainMenu();
        Assert.Equal("MainMenu", Scene);
        screen.QuitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void DialogTypesEachSentenceThenTheNextThreeSecondsLaterThenClears()
    {
        Open(2);
        var dialog = Find<Dialog>("Dialog");
        var text = dialog.textDisplay;
        // After Open's single frame the first letter shows. By 0.12 s three letters show, so text
        // is typed a letter at a time.
        Assert.Equal("F", text.text);
        Engine.Run(0.12f);
        Assert.Equal("Fin", text.text);
        while (text.text != dialog.sentences[0])
        {
            Engine.Frame();
        }
        // A finished sentence holds for 3 s. The next one starts within 0.1 s.
        Engine.Run(3);
        Assert.Equal(dialog.sentences[0], text.text);
        Engine.Run(0.1f);
        Assert.Equal("B", text.text);
        while (text.text != dialog.sentences[1])
        {
            Engine.Frame();
        }
        // Within 3.1 s after the second sentence finishes, the display is empty.
        Engine.Run(3.1f);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void EOpensAndClosesADrawerAndMovesAPlantAndBack()
    {
        Open(2);
        var drawers = Find<DrawAnimation>("DrawAnimation");
        var drawer = drawers.LeftDraw.GetComponent<Animator>();
        var plant = drawers.LeftPlant.GetComponent<Animator>();
        MovePlayer(-1, 6);
        Press(KeyCode.E);
        // A second E sets Close and clears Open, while the plant's Move flag toggles back.
        Assert.True(drawer.GetBool("Open"));
        Press(KeyCode.E);
        Assert.True(drawer.GetBool("Close"));
        Assert.False(drawer.GetBool("Open"));
        MovePlayer(-1, 12);
        Press(KeyCode.E);
        Assert.True(plant.GetBool("Move"));
        Press(KeyCode.E);
        Assert.False(plant.GetBool("Move"));
    }

    [Fact]
    public void DrawersAndPlantsReactWithinThreeOnTheLeftAndTwoOnTheRight()
    {
        Open(2);
        var drawers = Find<DrawAnimation>("DrawAnimation");
        // Each z lies 2.5 past a drawer and a plant, inside the left reach of 3 but outside the
        // right reach of 2.
        foreach (float z in new[] { 8.5f, 14.5f })
        {
            MovePlayer(-2, z);
            Press(KeyCode.E);
            MovePlayer(1.5f, z);
            Press(KeyCode.E);
        }
        Assert.True(drawers.LeftDrawOpen && drawers.LeftPlantMoved);
        Assert.False(drawers.RightDrawOpen || drawers.RightPlantMoved);
    }

    [Fact]
    public void FrontGlassMetallicReachesItsMaterialEveryFrame()
    {
        Open(2);
        var glass = Find<FrontGlass>("FrontGlass");
        // The material takes metallic on start, and any change takes effect after the next frame.
        Assert.Equal(glass.metallic, glass.GetComponent<Renderer>().material.GetFloat("_Metallic"));
        glass.metallic = 0.3f;
        Engine.Frame();
        Assert.Equal(0.3f, glass.GetComponent<Renderer>().material.GetFloat("_Metallic"));
    }

    [Fact]
    public void OptionsCapTheLookSpeedAtFiveHundredAndTurnZeroIntoOneHundred()
    {
        Open(2);
        var options = Find<OptionsMenu>("Options");
        options.MouseSensitivitySlider.value = 600;
        Engine.Frame();
        // 600 is capped to 500, while the label still shows the raw 600.
        Assert.Equal(500, Player.GetComponent<PlayerController>().MouseSensitivity);
        Assert.Equal("600", options.MouseInfo.text);
        options.MouseSensitivitySlider.value = 0;
        Engine.Frame();
        // A slider value of 0 gives a speed of 100.
        Assert.Equal(100, Player.GetComponent<PlayerController>().MouseSensitivity);
    }
}
