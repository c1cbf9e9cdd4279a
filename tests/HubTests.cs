/*
 * Drives the hub and story scripts and checks what they leave behind: the portals that ask on a
 * query panel before loading a level, a ray-based exit portal and a pad, the cleared-level tracker
 * that reveals the final portal, the loading screen, the ending sequence and the fall catcher.
 * Each test builds its objects with the inherited Add and Obj helpers and drives them with Touch,
 * Press and Host frame steps. It then asserts on the loaded level, on UI state, and on static
 * flags and counters. Those statics outlive a test, so several tests reset
 * LevelProgressTracker.levelsCleared before they start.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HubTests : Scene
{
	[Fact]
	public void H1_PortalAsksThenLoadsOrCloses()
	{
		// The count is static, so it is reset here for the single cleared level asserted later to
		// start from zero.
		LevelProgressTracker.levelsCleared = 0;
		new GameObject("MasterLevelHandler").AddComponent<LevelProgressTracker>();
		GameObject query = new GameObject("TeleportQuery");
		Text text = query.AddComponent<Text>();
		// Portal2 loads a numbered level, LanveriaLevelPortal3 returns to HomeBase and counts a
		// cleared level, and Portal9 has no destination of its own, so its prompt shows an error
		// text.
		Portal portal2 = Add<Portal>("Portal2"), end = Add<Portal>("LanveriaLevelPortal3"), other = Add<Portal>("Portal9");
		foreach (Portal p in new[] { portal2, end, other })
		{
			p.teleportQuery = query;
			p.teleportQueryText = text;
		}
		GameObject cubie = Obj("Cubie");
		// One frame lets the portals start; the query panel must be hidden before anything touches
		// them.
		Host.Frame();
		Assert.False(query.activeSelf);

		// Cubie entering the trigger shows the panel with this portal's question and freezes
		// movement until the question is answered.
		Touch(portal2, "OnTriggerEnter", cubie);
		Assert.True(query.activeSelf);
		Assert.Equal("Teleport to Level 2?", text.text);
		Assert.False(LanveriaMovement.canMove);
		// Answering "y" loads build index 5 for Portal2 and gives movement back.
		Press("y");
		Assert.Equal(5, Application.loadedLevel);
		Assert.True(LanveriaMovement.canMove);

		Touch(end, "OnTriggerEnter", cubie);
		// buttonInput(0) is the on-screen yes; unlike the key path its load is only seen after a
		// frame.
		end.buttonInput(0);
		Host.Frame();
		// Only the trip to HomeBase through LanveriaLevelPortal3 raised the count, to 1; the
		// earlier Portal2 load did not.
		Assert.Equal(1, LevelProgressTracker.levelsCleared);
		Assert.Equal("HomeBase", Application.loadedLevelName);

		Touch(portal2, "OnTriggerEnter", cubie);
		// "n" hides the panel and restores movement without loading anything.
		Press("n");
		Assert.False(query.activeSelf);
		Assert.True(LanveriaMovement.canMove);

		Touch(portal2, "OnTriggerEnter", cubie);
		// buttonInput(1) is the on-screen no; the "y" pressed afterwards must load nothing because
		// the prompt is already closed, so the level stays HomeBase.
		portal2.buttonInput(1);
		Assert.False(query.activeSelf);
		Assert.True(LanveriaMovement.canMove);
		Press("y");
		Assert.Equal("HomeBase", Application.loadedLevelName);
		Assert.False(query.activeSelf);

		// A portal name with no known destination shows the error text instead of a question.
		Touch(other, "OnTriggerEnter", cubie);
		Assert.Equal("Error handling message.", text.text);
	}

	[Fact]
	public void H2_RayPortalLoadsOnlyWhenItsTagIsFirstInFront()
	{
		LevelProgressTracker.levelsCleared = 0;
		new GameObject("MasterLevelHandler").AddComponent<LevelProgressTracker>();
		PortalDetect portal = Add<PortalDetect>("Exit", "ExitPortal");
		portal.sceneToLoad = "Castle";
		portal.tagToLookFor = "Player";
		// A 90° turn about y points the portal's forward along +x, toward the player at x 5, with
		// the wall half way at x 2.5.
		portal.transform.Rotate(0, 90, 0);
		Obj("Player", "Player").transform.position = new Vector3(5, 0, 0);
		GameObject wall = Obj("Wall", "Wall");
		wall.transform.position = new Vector3(2.5f, 0, 0);
		// While the wall is the first thing in front, the level keeps its starting name "Scene"
		// and nothing is counted.
		Host.Frames(2);
		Assert.Equal("Scene", Application.loadedLevelName);
		Assert.Equal(0, LevelProgressTracker.levelsCleared);

		// With the wall inactive the first hit carries the Player tag, so Castle loads and one
		// cleared level is counted.
		wall.SetActive(false);
		Host.Frame();
		Assert.Equal("Castle", Application.loadedLevelName);
		Assert.Equal(1, LevelProgressTracker.levelsCleared);

		// Console output is captured so the pad's printed text can be checked.
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		// Disabling the ray portal keeps it out of the pad checks below.
		portal.gameObject.SetActive(false);
		Add<PortalCollision>("Pad").transform.position = new Vector3(50, 0, 0);
		Host.Frame();
		Assert.DoesNotContain("hi", log.ToString());
		// The pad at x 50 prints nothing on its own; an object 60 units straight above it makes it
		// print "hi".
		Obj("Above").transform.position = new Vector3(50, 60, 0);
		Host.Frame();
		Assert.Contains("hi", log.ToString());
	}

	[Fact]
	public void H3_FourClearedLevelsShowTheFinalPortalInHomeBase()
	{
		LevelProgressTracker.levelsCleared = 1;
		// Starting from one cleared level in HomeBase, the final portal must stay hidden after two
		// presses of "o" and appear after the third.
		Host.SetLevel("HomeBase");
		new GameObject("MasterLevelHandler").AddComponent<LevelProgressTracker>();
		// Portal5 sits under a FinalPortal parent and starts inactive, so showing it means
		// reactivating it.
		GameObject portal5 = Obj("Portal5", parent: Obj("FinalPortal"));
		portal5.SetActive(false);
		Press("o");
		Press("o");
		Assert.False(portal5.activeSelf);
		Press("o");
		Assert.True(portal5.activeSelf);

		Host.SetLevel("Castle");
		// A press in Castle must leave the count at 4.
		Press("o");
		Assert.Equal(4, LevelProgressTracker.levelsCleared);
	}

	[Fact]
	public void H4_LoadingScreenWaitsForContinue()
	{
		// Starting a load first switches to build index 1, the loading scene, not straight to
		// Castle.
		LoadingScreen.StartLoading("Castle");
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);

		new GameObject("Loading").AddComponent<LoadingScreen>();
		Host.Frames(2);
		Assert.Contains(Host.drawn, d => d.kind == "Button" && d.text == "Continue");
		// After two frames the screen draws the Continue button and a white texture 210 wide, and
		// the level is still index 1.
		Assert.Contains(Host.drawn, d => d.kind == "Texture" && d.text == "UnityWhite" && d.rect.width == 210);
		Assert.Equal(1, Application.loadedLevel);

		Host.Click("Continue");
		Host.Frame();
		Assert.Equal("Castle", Application.loadedLevelName);
	}

	[Fact]
	public void H5_EndingFadesImagesInTurnAndReturnsToMenu()
	{
		EndingScript ending = new GameObject("Ending").AddComponent<EndingScript>();
		// Six images and two texts, all starting fully transparent so any fade-in reads as alpha
		// above zero.
		ending.endingImages = new Image[6];
		ending.endingTexts = new Text[2];
		for (int i = 0; i < 6; i++)
			(ending.endingImages[i] = Add<Image>("Image" + i)).color = new Color(1, 1, 1, 0);
		for (int i = 0; i < 2; i++)
			(ending.endingTexts[i] = Add<Text>("Text" + i)).color = new Color(1, 1, 1, 0);
		// By frame 100 the first image has begun fading in.
		Host.Frames(100);
		Assert.True(ending.endingImages[0].color.a > 0);
		Host.Frames(155);
		// Its alpha at frame 255 is kept; by frame 305 it has dropped while the second image is
		// still at zero.
		float shown = ending.endingImages[0].color.a;
		Host.Frames(50);
		Assert.True(ending.endingImages[0].color.a < shown);
		Assert.Equal(0, ending.endingImages[1].color.a);
		// The second image starts fading in by frame 415, after the first has begun fading out.
		Host.Frames(110);
		Assert.True(ending.endingImages[1].color.a > 0);

		// Button 1 reloads the current level, named "Scene" in this host; button 0 goes to
		// MainMenu.
		ending.ButtonSelected(1);
		Host.Frame();
		Assert.Equal("Scene", Application.loadedLevelName);
		ending.ButtonSelected(0);
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void H6_CatcherRespawnsCubieAndEscapeLeavesForHomeBase()
	{
		GameObject cubie = Obj("Cubie");
		cubie.transform.position = new Vector3(1, 2, 3);
		GameObject camera = Obj("Camera", "MainCamera");
		camera.AddComponent<Camera>();
		Catcher catcher = Add<Catcher>("Catcher");
		// This frame records Cubie's position at (1, 2, 3); the move and turn that follow are what
		// the catcher must undo.
		Host.Frame();
		cubie.transform.position = new Vector3(10, -50, 3);
		cubie.transform.Rotate(0, 30, 0);
		Touch(catcher, "OnTriggerEnter", cubie);
		Assert.Equal(new Vector3(1, 2, 3), cubie.transform.position);
		// The respawn sets the yaw to 90 whatever the 30° turn left, and tilts the camera 25°
		// about x.
		Assert.Equal(90, cubie.transform.eulerAngles.y, 3);
		Assert.Equal(25, camera.transform.eulerAngles.x, 3);

		GameObject bgm = Obj("BGM");
		Host.SetLevel("LanveriaLevel2");
		// Escape in LanveriaLevel2 destroys the BGM object and loads HomeBase.
		Press("escape");
		Assert.True(bgm == null);
		Assert.Equal("HomeBase", Application.loadedLevelName);
		// A second escape, now in HomeBase, reloads nothing, so the time since the level loaded
		// keeps growing past zero.
		Press("escape");
		Assert.True(Time.timeSinceLevelLoad > 0);
	}

	[Fact]
	public void H1_EachPortalHasItsTextAndLevels()
	{
		LevelProgressTracker.levelsCleared = 0;
		Add<LevelProgressTracker>("MasterLevelHandler");
		Text text = Add<Text>("TeleportQuery");
		GameObject cubie = Obj("Cubie");
		string[] names = { "Portal1", "Portal3", "Portal4", "Portal5", "LanveriaLevelPortal", "LanveriaLevelPortal2", "LanveriaLevelPortal3" };
		string[] texts = { "Level 1?", "Level 3?", "Level 4?", "Level 5?", "Area 2?", "Area 3?", "The End!" };
		string[] levels = { "2", "6", "8", "12", "LanveriaLevel2", "LanveriaLevel3", "HomeBase" };
		for (int i = 0; i < names.Length; i++)
		{
			Portal portal = Add<Portal>(names[i]);
			portal.teleportQuery = text.gameObject;
			portal.teleportQueryText = text;
			Touch(portal, "OnTriggerEnter", cubie);
			Assert.Equal("Teleport to " + texts[i], text.text);
			Press("y");
			Assert.Equal(levels[i], i < 4 ? Application.loadedLevel.ToString() : Application.loadedLevelName);
			// Returning to "Scene" after the key path makes the load from the button path show up
			// as a change.
			Host.SetLevel("Scene");
			portal.buttonInput(0);
			Host.Frame();
			Assert.Equal(levels[i], i < 4 ? Application.loadedLevel.ToString() : Application.loadedLevelName);
			// The checked portal is switched off before the next one reuses the same query text
			// and cubie.
			portal.gameObject.SetActive(false);
		}
		// LanveriaLevelPortal3 reaches HomeBase twice, once by key and once by button, and the
		// total of 2 matches those two loads.
		Assert.Equal(2, LevelProgressTracker.levelsCleared);
	}
}
