// Plays the racetrack on the stand-in for the Unity engine: builds in code what the racetrack scene
// holds, runs frames until the won screen shows, and prints each LEVEL banner as it appears.
using System;
using UnityEngine;
using UnityEngine.UI;

// Clear sets the level "Scene" first, at build index 0, so "Racetrack" becomes index 1, with its
// level time starting at 0.
Host.Clear();
Host.SetLevel("Racetrack");

GameObject player = GameObject.CreatePrimitive(PrimitiveType.Sphere);
player.name = "Player";
player.tag = "Player";
player.AddComponent<Rigidbody>();
PlayerLocomotion locomotion = player.AddComponent<PlayerLocomotion>();
locomotion.forwardSpeed = 2500;
locomotion.sideSpeed = 100;

new GameObject("raceTrack").AddComponent<racetrack_generator>().lightMaterial = new Material((Shader)null) { name = "Lamp" };

GameObject camera = new GameObject("Main Camera");
camera.tag = "MainCamera";
camera.AddComponent<Camera>();
PlayerCamera chase = camera.AddComponent<PlayerCamera>();
chase.distanceAway = 10;
chase.distanceUp = 3;
new GameObject("Spotlight").AddComponent<Light>().transform.parent = camera.transform;

new GameObject("UI_Interactions").AddComponent<UI_Scripting>();
foreach (string screen in new[] { "GameOverBackground", "GameOverRestart", "GameOverInfo", "GameWonBackground", "GameWonRestart" })
	new GameObject(screen);
GameObject wonInfo = new GameObject("GameWonInfo");
Text banner = new GameObject("LevelInfo").AddComponent<Text>();
new GameObject("MasterLevelHandler").AddComponent<LevelProgressTracker>();

string shown = null;
// Each Host.Frame call defaults to 0.02 seconds scaled by Time.timeScale, so at a scale of 1 this
// cap is 2000 seconds of game time.
for (int frame = 0; frame < 100000; frame++)
{
	Host.Frame();
	// The test comes after Host.Frame, so the first frame's Awake and Start calls have already run
	// when GameWonInfo is first checked.
	if (wonInfo.activeSelf)
		break;
	// Each new banner text prints once while the Text is enabled; clearing shown on disable lets
	// the same text print again when it reappears.
	if (banner.enabled && banner.text != shown)
		Console.WriteLine(shown = banner.text);
	if (!banner.enabled)
		shown = null;
}
Console.WriteLine(wonInfo.activeSelf ? "Won screen shown, time scale " + Time.timeScale : "The won screen never showed.");
Console.WriteLine("Levels cleared: " + LevelProgressTracker.levelsCleared);
