/*
 * Defines the five scenes in build order, together with the helpers the host uses to give input.
 * Register pairs each name with a builder. SceneManager.Open clears the old scene and then calls
 * that builder, so each builder creates fresh objects that join the engine's list in creation
 * order, which is also the order in which their scripts get Start and Update. Level links the
 * game's scripts to each other through public fields, and gives the player, the wasp, the key card
 * and the key holder, among others, sphere colliders whose overlaps become OnTriggerEnter calls.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds each scene of the build list as the engine builds it from its scene file: the objects,
// their scripts and the public fields the scripts read. Positions, speeds and colours are the
// inspector's choices. The level lies along the z axis, ahead of the player.
public static class Scenes
{
    public static void Register()
    {
        // This is index 0. The slider sits on its own object named Slider, which the host finds by
        // that name; the loader only holds a reference to it.
        SceneManager.buildList.Add(("Loading", () => new GameObject("LevelLoader").AddComponent<LevelLoader>().slider = Add<Slider>("Slider")));
        SceneManager.buildList.Add(("MainMenu", () => Add<MainMenu>("MainMenu")));
        // This is index 2, and the host waits on this index to detect the end of the level.
        SceneManager.buildList.Add(("Level", Level));
        SceneManager.buildList.Add(("EndGame", () => Add<EndGame>("EndGame")));
        SceneManager.buildList.Add(("PlayerDead", () => Add<PlayerDead>("PlayerDead")));
    }

    // The player presses a key for one frame, or holds an axis for a while.
    public static void Press(KeyCode key)
    {
        // Keys are cleared at the end of each frame, so exactly this one frame sees the press.
        Input.Press(key);
        Engine.Frame();
    }

    public static void Hold(string axis, float value, float seconds)
    {
        // The axis keeps this value for Round(seconds / 0.02) frames, for example 50 frames for 1
        // s. It is then set to 0, not back to any earlier value.
        Input.axes[axis] = value;
        Engine.Run(seconds);
        Input.axes[axis] = 0;
    }

    static GameObject Place(string name, float x = 0, float z = 0, bool prefab = false)
    {
        // A prefab object is left out of the engine's list, so it is never simulated, touched or
        // found, only cloned.
        var go = new GameObject(name, prefab);
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Each call makes a new object at y = 0 that holds only a Transform and a T.
    /// </summary>
    static T Add<T>(string name, float x = 0, float z = 0) where T : Component, new() => Place(name, x, z).AddComponent<T>();

    static GameObject Prefab(string name, string tag, float radius)
    {
        var prefab = Place(name, prefab: true);
        prefab.tag = tag;
        prefab.AddComponent<Rigidbody>();
        // Clones keep this radius, because Instantiate copies the component's fields.
        prefab.AddComponent<Collider>().radius = radius;
        return prefab;
    }

    static void Level()
    {
        // Created first, so in every frame the pause script gets its Start and Update before every
        // other script in the level.
        var pause = Add<PauseMenu>("Canvas");
        pause.PauseMenuUI = new GameObject("PausePanel");
        pause.PauseMenuUI.SetActive(false);

        var options = Add<OptionsMenu>("Options");
        options.MouseSensitivitySlider = options.gameObject.AddComponent<Slider>();
        options.MouseSensitivitySlider.value = 100;
        options.MouseInfo = Add<Text>("MouseInfo");

        // The CharacterController added below is also a Collider, with radius 0.5. The player
        // therefore overlaps another collider once their distance drops below 0.5 plus that
        // collider's radius.
        var player = new GameObject("Player") { tag = "Player" };
        var controller = player.AddComponent<PlayerController>();
        controller.controller = player.AddComponent<CharacterController>();
        controller.MouseSenObject = options.gameObject;
        controller.PauseMenuObject = pause.gameObject;

        var shooting = player.AddComponent<Shooting>();
        shooting.Muzzle = player.transform;
        shooting.Bullet = Prefab("Bullet", "Bullet", 0.1f);
        shooting.Bullet.AddComponent<Bullet>();
        shooting.bulletForce = 1000;
        // The player carries two AudioSources. GetComponent<AudioSource> returns the first one
        // added, which is this gun one.
        shooting.GunAudio = player.AddComponent<AudioSource>();
        shooting.PauseMenuObject = pause.gameObject;

        var health = player.AddComponent<PlayerHealth>();
        health.PPV = player.AddComponent<PostProcessVolume>();
        health.PPV.profile.settings.Add(new Vignette { color = { value = Color.red } });
        health.HealthAudio = player.AddComponent<AudioSource>();

        var debug = Add<DebugMode>("DebugMode");
        debug.MouseSen = debug.gameObject.AddComponent<Text>();
        debug.Player = player;

        var wasp = Add<NavMeshAgent>("Wasp", 0, 16).gameObject;
        wasp.AddComponent<Collider>();
        var waspController = wasp.AddComponent<WaspController>();
        waspController.Player = player;
        waspController.waspAnimator = wasp.AddComponent<Animator>();
        var attack = wasp.AddComponent<WaspAttack>();
        attack.FireBall = Prefab("FireBall", "Untagged", 0.2f);
        attack.FireBall.AddComponent<FireBall>().Player = player;
        attack.Mouth = wasp;
        attack.FireBallForce = 750;
        attack.player = player.transform;
        attack.AttackAudio = wasp.AddComponent<AudioSource>();
        wasp.AddComponent<WaspHealth>();
        // While inactive, the wasp is skipped by movement, overlap tests, scripts and Find until
        // some script activates it.
        wasp.SetActive(false);
        Add<SpawnWasp>("SpawnWasp").Enemy = wasp;

        var drawers = Add<DrawAnimation>("DrawAnimation");
        drawers.LeftDraw = Add<Animator>("LeftDraw", -2, 6).gameObject;
        drawers.RightDraw = Add<Animator>("RightDraw", 1.5f, 6).gameObject;
        drawers.LeftPlant = Add<Animator>("LeftPlant", -2, 12).gameObject;
        drawers.RightPlant = Add<Animator>("RightPlant", 1.5f, 12).gameObject;
        drawers.Player = player.transform;

        // Faces the path, so a drink is pushed towards the player.
        var machine = Add<VendingMachine>("VendingMachine", 2, 18);
        // Forward comes out as (-1, 0, 0). It points from x = 2 towards the path at x = 0, with
        // the drink point at x = 1 between them.
        machine.transform.rotation = Quaternion.Euler(0, -90, 0);
        machine.Player = player.transform;
        machine.Drink = Prefab("Drink", "Cola", 0.2f);
        machine.drinkPosition = Place("DrinkPosition", 1, 18).transform;

        var hud = new GameObject("KeyHud");
        var holder = Add<KeyHolder>("KeyHolder", 0, 26);
        holder.gameObject.AddComponent<Collider>();
        holder.FirstColor = Color.yellow;
        holder.SecondColor = Color.red;
        holder.PlacedKeyColor = new Color(0, 1, 0);
        // Holder is the key holder's own object, so the Renderer added next is the one whose
        // colour the host prints.
        holder.Holder = holder.gameObject;
        holder.Holder.AddComponent<Renderer>();
        holder.PlacedKey = new GameObject("PlacedKey");
        holder.PlacedKey.SetActive(false);
        holder.KeyHud = hud;
        holder.GotKey = holder.gameObject.AddComponent<AudioSource>();

        // All these radii are 0.5, so a player on the z axis first overlaps the card once its z
        // passes 21, and the holder at z = 26 once its z passes 25.
        var card = Add<KeyCard>("KeyCard", 0, 22);
        card.gameObject.AddComponent<Collider>();
        card.KeyAudio = card.gameObject.AddComponent<AudioSource>();
        card.KeyHolder = holder.gameObject;
        card.KeyHud = hud;

        var dialog = Add<Dialog>("Dialog");
        dialog.textDisplay = dialog.gameObject.AddComponent<Text>();
        dialog.sentences = new[] { "Find the key card.", "Bring it to its holder." };
        dialog.typingSpeed = 0.05f;

        var glass = Add<FrontGlass>("FrontGlass", 0, 30);
        glass.metallic = 0.8f;
        glass.gameObject.AddComponent<Renderer>();
    }
}
