/*
 * Drives one play-through from the loading screen to quitting. It registers the scenes, opens the
 * first one, and then switches between giving input and advancing frames, printing what it reads
 * back from the scene objects. Input goes in through Press (a key down for one frame), Hold (an
 * axis held for a number of frames) and Input.Click. The scripts run only inside Engine.Frame,
 * which Run repeats. Objects are looked up by name with GameObject.Find, which sees only active
 * objects of the open scene, so references are taken while those objects are live.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

// The start: opens the loading screen and plays one session through the game's scripts, giving
// input as a player gives it, and prints what the scripts did. Buttons call the public method
// they are wired to. The scripts' own log goes to standard error.
Scenes.Register();
// Called outside a frame, so the Loading scene is built at once. Register must come first, because
// opening a scene indexes the build list.
SceneManager.LoadScene(0);
Opened();
// The reference outlives the scene. The last value the loop prints is read from the old slider,
// after the next scene has already replaced it.
var loadingSlider = GameObject.Find("Slider").GetComponent<Slider>();
// The loop ends only when some frame opens another scene. The switch happens at the end of that
// frame.
while (SceneManager.GetActiveScene().buildIndex == 0)
{
    Engine.Frame();
    Console.WriteLine($"  slider {loadingSlider.value:F2}");
}
Opened();
// Called directly, outside any frame, so a scene change it makes through LoadScene takes effect
// before the next line runs.
GameObject.Find("MainMenu").GetComponent<MainMenu>().PlayNewGame();
Opened();

// Time.time grows by the scaled deltaTime of each frame, so frames run at time scale 0 add nothing
// to the wasp's arrival time printed below.
float levelOpened = Time.time;
var player = GameObject.Find("Player");
var controller = player.GetComponent<PlayerController>();
var health = player.GetComponent<PlayerHealth>();
// The vignette is kept by reference, so each later print reads its current intensity.
health.PPV.profile.TryGetSettings(out Vignette vignette);
var options = GameObject.Find("Options").GetComponent<OptionsMenu>();
var dialog = GameObject.Find("Dialog").GetComponent<Text>();
// The level's first frame runs each script's Start while the slider still holds its inspector
// value of 100.
Engine.Frame();
options.MouseSensitivitySlider.value = 250;
// This frame lets Update see 250 before the labels are read.
Engine.Frame();
Console.WriteLine($"Options: slider 250, look speed {controller.MouseSensitivity}, label {options.MouseInfo.text}, debug label {GameObject.Find("DebugMode").GetComponent<Text>().text}");
Console.WriteLine($"Dialog: \"{dialog.text}\"");

// One second is 50 frames of 0.02 s with the axis at 1. Hold then sets the axis back to 0.
Hold("Vertical", 1, 1);
Console.WriteLine($"Walk 1 s: player at {player.transform.position}");
Console.WriteLine($"Dialog: \"{dialog.text}\"");
Hold("Mouse X", 1, 0.5f);
Console.WriteLine($"Look right: facing {player.transform.forward}");
Hold("Mouse X", -1, 0.5f);
Console.WriteLine($"Look left: facing {player.transform.forward}");

var pauseMenu = GameObject.Find("Canvas").GetComponent<PauseMenu>();
// Escape counts only in the frame that Press runs, because Input clears keys at the end of each
// frame.
Press(KeyCode.Escape);
Console.WriteLine($"Escape: paused {pauseMenu.GamePaused}, time scale {Time.timeScale}, panel shown {pauseMenu.PauseMenuUI.activeSelf}, cursor visible {Cursor.visible}");
// Run counts unscaled frames, so this is still 25 frames even if pausing set the time scale to 0.
// In that case deltaTime is 0 in each of them.
Hold("Vertical", 1, 0.5f);
Console.WriteLine($"Walk while paused: player at {player.transform.position}");
Press(KeyCode.Escape);
Console.WriteLine($"Escape: paused {pauseMenu.GamePaused}, time scale {Time.timeScale}, panel shown {pauseMenu.PauseMenuUI.activeSelf}");

Hold("Vertical", 1, 2);
var drawers = GameObject.Find("DrawAnimation").GetComponent<DrawAnimation>();
Press(KeyCode.E);
Console.WriteLine($"E at {player.transform.position}: left drawer open {drawers.LeftDraw.GetComponent<Animator>().GetBool("Open")}, right drawer open {drawers.RightDraw.GetComponent<Animator>().GetBool("Open")}");
Console.WriteLine($"Dialog: \"{dialog.text}\"");

// Taken from SpawnWasp because the wasp starts inactive, and Find skips inactive objects.
var wasp = GameObject.Find("SpawnWasp").GetComponent<SpawnWasp>().Enemy;
while (!wasp.activeSelf)
{
    Engine.Frame();
}
Console.WriteLine($"Dialog: \"{dialog.text}\"");
Console.WriteLine($"Wasp: appears at {wasp.transform.position}, {Time.time - levelOpened:F1} s after the level opened");
Engine.Run(1);
Console.WriteLine($"Wasp: chasing, at {wasp.transform.position}, {Distance():F2} from the player");
// Steps one frame at a time so the distance is checked every frame. After that, 10 more frames
// pass.
while (Distance() >= 3)
{
    Engine.Frame();
}
Engine.Run(0.2f);
Console.WriteLine($"Wasp: within 3 units, a fireball thrown; player health {health.playerHealth}, vignette {vignette.intensity.value:F2}");

var waspHealth = wasp.GetComponent<WaspHealth>();
for (int shot = 1; shot <= 5; shot++)
{
    Input.Click(0);
    Engine.Frame();
    // With several bullets alive, Find gives the oldest one, since clones join the end of the
    // object list.
    var bullet = GameObject.Find("Bullet(Clone)");
    Console.WriteLine($"Shot {shot}: bullet moving {bullet.GetComponent<Rigidbody>().velocity}, gun sound {player.GetComponent<AudioSource>().isPlaying}");
}
Engine.Run(0.3f);
Console.WriteLine($"Wasp: health {waspHealth.Health}, dead {waspHealth.WaspDead}, hurt animation {wasp.GetComponent<Animator>().GetBool("Damage1") || wasp.GetComponent<Animator>().GetBool("Damage2")}, agent stopped {wasp.GetComponent<NavMeshAgent>().isStopped}, attacking {wasp.GetComponent<WaspAttack>().canAttack}");
Engine.Run(0.5f);
Console.WriteLine($"Player: health {health.playerHealth}, vignette {vignette.intensity.value:F2}");
Engine.Run(2);
// Find returns at most one object, so 1 means at least one bullet is left.
Console.WriteLine($"Bullets left after 2 s: {(GameObject.Find("Bullet(Clone)") == null ? 0 : 1)}");

Hold("Vertical", 1, 6);
Press(KeyCode.E);
Console.WriteLine($"E at the vending machine, player at {player.transform.position}");
Engine.Run(2);
Console.WriteLine($"Vending machine: drink out {GameObject.Find("Drink(Clone)") != null}");
Engine.Run(0.5f);
Console.WriteLine($"Cola: taken {GameObject.Find("Drink(Clone)") == null}, sound {health.HealthAudio.isPlaying}, health {health.playerHealth}");
Engine.Run(1);
Console.WriteLine($"Cola: health {health.playerHealth} a second later, vignette {vignette.intensity.value:F2}");

var holder = GameObject.Find("KeyHolder").GetComponent<KeyHolder>();
var hud = holder.KeyHud;
// Found before the walk, since Find no longer sees the card once it is inactive or destroyed.
var card = GameObject.Find("KeyCard");
Hold("Vertical", 1, 2);
Console.WriteLine($"Key card: HUD shown {hud.activeSelf}, sound {card.GetComponent<AudioSource>().isPlaying}, holder armed {holder.PlayerPicked}");
Hold("Vertical", 1, 1);
Engine.Run(1);
Console.WriteLine($"Key holder: flashing, colour {holder.GetComponent<Renderer>().material.GetColor("_Color")}");
Hold("Vertical", 1, 1);
Console.WriteLine($"Key holder: key placed {holder.KeyPlaced}, colour {holder.GetComponent<Renderer>().material.GetColor("_Color")}, placed key shown {holder.PlacedKey.activeSelf}, HUD shown {hud.activeSelf}");
Console.WriteLine($"Front glass: metallic {GameObject.Find("FrontGlass").GetComponent<Renderer>().material.GetFloat("_Metallic")} on its material");
// Build index 2 is the Level scene, in Register's order.
while (SceneManager.GetActiveScene().buildIndex == 2)
{
    Engine.Frame();
}
Opened();
// This frame runs the end screen's Start before the cursor is read.
Engine.Frame();
Console.WriteLine($"End screen: cursor {Cursor.lockState}, visible {Cursor.visible}");
GameObject.Find("EndGame").GetComponent<EndGame>().QuitGame();
Console.WriteLine($"Quit: {Application.hasQuit}");

static void Opened() => Console.WriteLine($"Scene opened: {SceneManager.GetActiveScene().name}");

float Distance() => Vector3.Distance(wasp.transform.position, player.transform.position);
