/*
 * Drives the Lanveria puzzle scripts: Cubie's movement and jump, area labels, room detectors and
 * doors, a key and the inventory, ice sliding, a room camera, colour tiles and hit points, the two
 * Area 3 puzzles, a sign, moving platforms and world rotation. xUnit creates a new PuzzleTests
 * instance for each test, and the constructor uses that to turn the static movement and rotation
 * flags back on. Tests that depend on other static progress fields reset those fields themselves.
 * Every test then builds its own objects, drives them with Touch, Press and Host frame steps, and
 * checks positions, colours, texts and door objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : Scene
{
	public PuzzleTests()
	{
		// These flags are static and some tests leave them off: L1 sets canMove false, L7 checks
		// canJump false and L13 sets canRotate false.
		LanveriaMovement.canMove = LanveriaMovement.canJump = true;
		Rotation.canMove = Rotation.canRotate = true;
	}

	[Fact]
	public void L1_CubieMovesTurnsAndJumpsOnce()
	{
		LanveriaMovement cubie = Add<LanveriaMovement>("Cubie");
		cubie.speed = 4;
		// Gravity is off, so nothing changes the vertical velocity between jumps and the checks
		// can read 5, 10 and 15 exactly.
		Rigidbody body = cubie.gameObject.AddComponent<Rigidbody>();
		body.useGravity = false;
		// At speed 4, 50 frames of "w" cover 4 units along z, which is 4 × 0.02 × 50 with the
		// default 0.02 s frame; 25 frames of "d" then give 4 × 0.02 × 25 = 2 along x.
		Press("w", 50);
		Assert.Equal(4, cubie.transform.position.z, 3);
		Press("d", 25);
		Assert.Equal(2, cubie.transform.position.x, 3);
		// One press of right turns Cubie 2° about y.
		Press("right");
		Assert.Equal(2, cubie.transform.eulerAngles.y, 3);

		// The first jump gives an upward velocity of 5; a second press before touching a
		// Floor-tagged object changes nothing.
		Press("space");
		Assert.Equal(5, body.velocity.y);
		Press("space");
		Assert.Equal(5, body.velocity.y);
		// Touching a Floor-tagged object allows another jump, which adds 5 for 10.
		Touch(cubie, "OnCollisionEnter", Obj("Ground", "Floor"));
		Press("space");
		Assert.Equal(10, body.velocity.y);
		// After 50 idle frames a further jump is accepted without another floor touch; it and the
		// two frames after it run with a 0.005 s step, and the velocity reaches 15.
		Host.Frames(50);
		Press("space", 1, 0.005f);
		Host.Frames(2, 0.005f);
		Assert.Equal(15, body.velocity.y);

		// With canMove off, neither movement keys nor space change Cubie's x, z or vertical
		// velocity.
		LanveriaMovement.canMove = false;
		Vector3 at = cubie.transform.position;
		Press("w", 10);
		Press("space");
		Assert.Equal(at.x, cubie.transform.position.x);
		Assert.Equal(at.z, cubie.transform.position.z);
		Assert.Equal(15, body.velocity.y);
	}

	[Fact]
	public void L2_EnteringAnAreaNamesItOnTheLabel()
	{
		Text label = Add<Text>("Location");
		label.gameObject.AddComponent<LocationManager>();
		LanveriaMovement cubie = Add<LanveriaMovement>("Cubie");
		// A frame lets the label's LocationManager start before Cubie enters any area.
		Host.Frame();
		Touch(cubie, "OnTriggerEnter", Obj("Area2Room1.5"));
		Assert.Equal("Area 2 - Room 1.5", label.text);
		Touch(cubie, "OnTriggerEnter", Obj("Area3RoomEnd"));
		Assert.Equal("Area 3 - Room End", label.text);
		Touch(cubie, "OnTriggerEnter", Obj("AreaSecret"));
		// A trigger name without an area number and room shows "?" for both.
		Assert.Equal("Area ? - Room ?", label.text);
		string[] rooms = { "Area1Room0.5", "Area1Room1", "Area2Room2.5", "Area2Room2", "Area3Room3.5", "Area3Room3" };
		foreach (string room in rooms)
		{
			Touch(cubie, "OnTriggerEnter", Obj(room));
			// Character 4 is the area digit and everything from index 9, after "AreaNRoom", is the
			// room: "Area2Room2.5" gives "Area 2 - Room 2.5".
			Assert.Equal("Area " + room[4] + " - Room " + room.Substring(9), label.text);
		}
	}

	[Fact]
	public void L3_BothPlaceholdersOpenRoomOne()
	{
		// The room progress and both FadeDoor flags are static, so they are cleared before the
		// detectors run.
		LevelManager.room1Progress = 0;
		FadeDoor.fade = FadeDoor.fadeDone = false;
		Rm1Detector1 first = Add<Rm1Detector1>("Detector1");
		Rm1Detector2 second = Add<Rm1Detector2>("Detector2");
		first.audioSrc = first.gameObject.AddComponent<AudioSource>();
		second.audioSrc = second.gameObject.AddComponent<AudioSource>();
		Obj("Door1");
		Obj("Door1b");
		GameObject fading = Add<FadeDoor>("FadeDoor").gameObject;
		GameObject cube = Obj("Cube_Placeholder");
		// A rock is ignored, and the cube placeholder counts once however often it enters, so
		// progress is 1 and the sound plays once.
		Touch(first, "OnTriggerEnter", Obj("Rock"));
		Touch(first, "OnTriggerEnter", cube);
		Touch(first, "OnTriggerEnter", cube);
		Host.Frame();
		Assert.Equal(1, LevelManager.room1Progress);
		Assert.Equal(1, first.audioSrc.playCount);
		// A UnityEngine.Object tests as false once destroyed; here the fade door still exists
		// after one placeholder.
		Assert.True(fading);

		// The second detector plays its own sound once for the Hexathing placeholder, and a frame
		// later the fade door is gone.
		Touch(second, "OnTriggerEnter", Obj("Hexathing_Placeholder"));
		Assert.Equal(1, second.audioSrc.playCount);
		Host.Frame();
		Assert.False(fading);
		// Door1 still stands until the first detector sees its cube again; then Door1 and Door1b
		// are both removed.
		Assert.NotNull(GameObject.Find("Door1"));
		Touch(first, "OnTriggerEnter", cube);
		Host.Frame();
		Assert.Null(GameObject.Find("Door1"));
		Assert.Null(GameObject.Find("Door1b"));
	}

	[Fact]
	public void L4_CylindersInOrderOpenRoomTwo()
	{
		// The switch state is static and is cleared before the cylinders are touched.
		LevelManager.clearAllSwitches();
		AudioSource[] sounds = "ABCD".Select(c => Add<AudioSource>("SFX" + c)).ToArray();
		Obj("Door2");
		Obj("Door2b");
		LanveriaMovement cubie = Add<LanveriaMovement>("Cubie");
		// Touching A, C and D without B leaves the door standing.
		foreach (char c in "ACD")
			Touch(cubie, "OnTriggerEnter", Obj("Rm2Cylinder" + c));
		Host.Frame();
		Assert.NotNull(GameObject.Find("Door2"));
		// The full order A, B, C, D removes both halves of door 2.
		foreach (char c in "ABCD")
			Touch(cubie, "OnTriggerEnter", Obj("Rm2Cylinder" + c));
		Host.Frame();
		Assert.Null(GameObject.Find("Door2"));
		Assert.Null(GameObject.Find("Door2b"));
		// Every touch plays its cylinder's sound, in order or not: A, C and D were touched twice
		// and B once.
		Assert.Equal(new[] { 2, 1, 2, 2 }, sounds.Select(s => s.playCount));
	}

	[Fact]
	public void L5_AKeyIsListedOnceAndUsedUpByItsDoor()
	{
		Text label = Add<Text>("Inventory");
		label.gameObject.AddComponent<InventoryManager>();
		Rm2_5Detector1 key = Add<Rm2_5Detector1>("Key1");
		LanveriaMovement cubie = Add<LanveriaMovement>("Cubie");
		GameObject door3 = Obj("Door3"), door4 = Obj("Door4");
		Obj("Door3b");
		Host.Frame();
		Touch(key, "OnTriggerEnter", cubie);
		// Touching the same key a second time does not add a second line to the inventory.
		Touch(key, "OnTriggerEnter", cubie);
		Host.Frame();
		Assert.Equal("Inventory:\n-Door Key 1\n", label.text);

		// Key 1 does nothing at Door4; at Door3 it removes Door3 and Door3b and empties the
		// inventory, whose empty text is "- None" with a space.
		Touch(cubie, "OnTriggerEnter", door4);
		Touch(cubie, "OnTriggerEnter", door3);
		Host.Frame();
		Assert.False(door3);
		Assert.Null(GameObject.Find("Door3b"));
		Assert.True(door4);
		Assert.Equal("Inventory:\n- None", label.text);
	}

	[Fact]
	public void L6_IceSlidesCubieUntilAPillarOrTheMazeEnd()
	{
		// Slip keeps its state in static fields shared by every Slip component, here both the ice
		// and the pillar, so they are reset first.
		Slip.sliding = Slip.hitPillar = false;
		Slip.horizontal = Slip.vertical = 0;
		GameObject cubie = Obj("Cubie");
		Slip ice = Add<Slip>("IceCube"), pillar = Add<Slip>("IcePillar");
		MazeEndTrigger end = Add<MazeEndTrigger>("MazeEnd");
		Host.Frame();
		// The key held as Cubie enters the ice sets the slide direction, "d" for +x, and the slide
		// goes on after the key is released.
		Host.Hold("d");
		Touch(ice, "OnTriggerEnter", cubie);
		Host.Release("d");
		Assert.False(LanveriaMovement.canMove);
		Host.Frames(5);
		Assert.True(cubie.transform.position.x > 0);
		Assert.Equal(0, cubie.transform.position.z);

		// The pillar stops the slide; the next press, "w", starts a new slide along +z.
		Touch(pillar, "OnTriggerEnter", cubie);
		Vector3 stopped = cubie.transform.position;
		Host.Frames(5);
		Assert.Equal(stopped, cubie.transform.position);
		Press("w");
		Host.Frames(5);
		Assert.True(cubie.transform.position.z > 0);

		// The maze end gives control back and ends sliding.
		Touch(end, "OnTriggerEnter", cubie);
		Assert.True(LanveriaMovement.canMove);
		Assert.False(Slip.sliding);

		// Entering the ice with no key held still takes control away; the next press of "a" then
		// slides Cubie toward −x.
		Touch(ice, "OnTriggerEnter", cubie);
		Assert.False(LanveriaMovement.canMove);
		Vector3 waiting = cubie.transform.position;
		Press("a");
		Host.Frames(5);
		Assert.True(cubie.transform.position.x < waiting.x);
	}

	[Fact]
	public void L7_RoomViewLiftsTheCameraAndRResetsCubie()
	{
		GameObject camera = Obj("Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 10, 0);
		GameObject cubie = Obj("Cubie");
		cubie.transform.position = new Vector3(1, 0, 1);
		AntiJumpDetection room = Add<AntiJumpDetection>("Room");
		// Entering lifts the camera 5, from 10 to 15, tilts it 25° about x and bans jumping;
		// Cubie's position on entry, (1, 0, 1), is where "r" returns it.
		Touch(room, "OnTriggerEnter", cubie);
		Assert.Equal(15, camera.transform.position.y);
		Assert.Equal(25, camera.transform.eulerAngles.x, 3);
		Assert.False(LanveriaMovement.canJump);

		cubie.transform.position = new Vector3(4, 0, 4);
		Slip.sliding = true;
		// "r" puts Cubie back and clears Slip.sliding, but jumping stays banned while Cubie is
		// inside.
		Press("r");
		Assert.Equal(new Vector3(1, 0, 1), cubie.transform.position);
		Assert.False(Slip.sliding);
		Assert.False(LanveriaMovement.canJump);

		// Leaving undoes the lift and the tilt exactly and allows jumping again.
		Touch(room, "OnTriggerExit", cubie);
		Assert.Equal(10, camera.transform.position.y);
		Assert.Equal(0, camera.transform.eulerAngles.x, 3);
		Assert.True(LanveriaMovement.canJump);
	}

	[Fact]
	public void L8_ColourTilesAndHitPoints()
	{
		StatusHandler.currentHP = 100;
		GameObject squares = Obj("Squares");
		for (int c = 0; c < 3; c++)
		{
			GameObject column = Obj("Column" + c, parent: squares);
			for (int r = 0; r < 9; r++)
				Obj("Tile", parent: column).AddComponent<Renderer>();
		}
		Area2Puzzle2Manager room = Add<Area2Puzzle2Manager>("Room");
		GameObject cubie = Obj("Cubie");
		cubie.transform.position = new Vector3(3, 3, 3);
		Host.Frame();
		// Entering colours all 27 tiles and renames each after its colour, so a tile's name picks
		// its expected colour from the dictionary.
		Touch(room, "OnTriggerEnter", cubie);
		Dictionary<string, Color> colours = new Dictionary<string, Color> {
			{ "WhiteTile", Color.white }, { "BlueTile", Color.blue }, { "YellowTile", Color.yellow },
			{ "GreenTile", Color.green }, { "RedTile", Color.red }, { "BrownTile", new Color(0.54f, 0.27f, 0.07f) } };
		GameObject[] tiles = Enumerable.Range(0, 3).SelectMany(c => Enumerable.Range(0, 9).Select(r => squares.transform.GetChild(c).GetChild(r).gameObject)).ToArray();
		foreach (GameObject tile in tiles)
		{
			Assert.Equal(colours[tile.name], tile.GetComponent<Renderer>().material.color);
			// Only brown tiles are solid; every other colour has a trigger collider.
			Assert.Equal(tile.name != "BrownTile", tile.GetComponent<BoxCollider>().isTrigger);
		}
		Assert.Contains(tiles, t => t.name == "BrownTile");
		// Entering also moves the catcher's respawn point to (-6, 11.5, 0).
		Assert.Equal(new Vector3(-6, 11.5f, 0), Catcher.basePosition);

		// From 100 HP the first loss of 60 leaves Cubie in place; the second loss of 60, more than
		// the 40 left, sends Cubie to the respawn point.
		Area2Puzzle2Manager.LoseHP(60);
		Assert.Equal(new Vector3(3, 3, 3), cubie.transform.position);
		Area2Puzzle2Manager.LoseHP(60);
		Assert.Equal(new Vector3(-6, 11.5f, 0), cubie.transform.position);
	}

	[Fact]
	public void L9_FourRightAnswersInARowOpenTheDoor()
	{
		// Both puzzle fields are static and are reset before the room is built.
		Area3Room1.totalRight = 0;
		Area3Room1.puzzleDone = false;
		Area3Room1 room = Add<Area3Room1>("Room");
		room.Tiles = Obj("Tiles");
		room.QueryPane = Obj("Pane");
		room.happyAudio = room.badAudio = room.gameObject.AddComponent<AudioSource>();
		Transform[] floor = new Transform[49], ceiling = new Transform[49];
		foreach (string side in new[] { "Floor", "Ceiling" })
		{
			GameObject parent = Obj(side, parent: room.Tiles);
			// c * 7 + r - 8 flattens column c and row r, both 1 to 7, into 0 to 48: Col1/Tile1 is
			// 0 and Col7/Tile7 is 48.
			for (int c = 1; c <= 7; c++)
			{
				GameObject column = Obj("Col" + c, parent: parent);
				for (int r = 1; r <= 7; r++)
				{
					GameObject tile = Obj("Tile" + r, parent: column);
					tile.AddComponent<Renderer>();
					if (side == "Floor") tile.AddComponent<SquareBW>();
					(side == "Floor" ? floor : ceiling)[c * 7 + r - 8] = tile.transform;
				}
			}
		}
		GameObject door = Obj("Room1Door"), cubie = Obj("Cubie");
		Host.Frame();
		for (int round = 0; round < 5; round++)
		{
			// Each entry repaints the grids so that exactly one floor tile differs in colour from
			// the ceiling tile at the same index.
			Touch(room, "OnTriggerEnter", cubie);
			int[] odd = Enumerable.Range(0, 49).Where(i => floor[i].GetComponent<Renderer>().material.color != ceiling[i].GetComponent<Renderer>().material.color).ToArray();
			Assert.Single(odd);
			// In round 0 Cubie stands on the next index, with 48 wrapping to 0, to give a wrong
			// answer; in later rounds it stands on the odd tile.
			Touch(floor[round == 0 ? (odd[0] + 1) % 49 : odd[0]].GetComponent<SquareBW>(), "OnTriggerEnter", cubie);
			// "z" opens the query pane and freezes Cubie; "y" then submits the tile Cubie stands
			// on.
			Press("z");
			Assert.True(room.QueryPane.activeSelf);
			Assert.False(LanveriaMovement.canMove);
			cubie.transform.position = Vector3.zero;
			Press("y");
			// The wrong first answer keeps the count at 0 and moves Cubie to (5.75, 3, -8); the
			// four right answers take it to 4, and only then is the door hidden.
			Assert.Equal(round, Area3Room1.totalRight);
			Assert.Equal(round < 4, door.activeSelf);
			if (round == 0) Assert.Equal(new Vector3(5.75f, 3, -8), cubie.transform.position);
		}

		// Clearing puzzleDone lets "z" open the pane again; "n" closes it and gives control back
		// without an answer.
		Area3Room1.puzzleDone = false;
		Press("z");
		Press("n");
		Assert.False(room.QueryPane.activeSelf);
		Assert.True(LanveriaMovement.canMove);
	}

	[Fact]
	public void L10_SudokuCellsStepWithWrapAndTheSolvedGridsOpenTheDoor()
	{
		Area3Room2 room = Add<Area3Room2>("Room");
		room.audio = room.gameObject.AddComponent<AudioSource>();
		// Each entry is a cell name and its digit, so "A14" is cell A1 holding 4; only A1 of the
		// first grid is editable.
		string[] grids = { "A14 A22 A33 A41 B23 B34 C21 C32 D12 D43", "B12 B21 B33 B44 C22 C31 D11 D42", "A14 A41 D13 D44 C12 C24 C31 C43", "A14 A43 C13 C42 B11 B23 B32 B44" };
		for (int g = 0; g < 4; g++)
		{
			GameObject grid = Obj("4Sudoku" + (g + 1), parent: room.gameObject);
			foreach (string cell in grids[g].Split(' '))
			{
				GameObject square = Obj(cell.Substring(0, 2), parent: grid);
				square.AddComponent<SquareSudoku>().isEditable = cell == "A14" && g == 0;
				Add<Text>("Digit", parent: Obj("Canvas", parent: square)).text = cell.Substring(2);
			}
		}
		// Children keep their creation order, so child 0 of grid 1 is A1, editable and holding 4,
		// and child 1 is A2, fixed and holding 2.
		Transform fixedCell = room.transform.GetChild(0).GetChild(1), editable = room.transform.GetChild(0).GetChild(0);
		GameObject door = Obj("Room2Door"), cubie = Obj("Cubie");
		Host.Frame();
		// "z" on a fixed cell leaves its digit unchanged.
		Touch(fixedCell.GetComponent<SquareSudoku>(), "OnTriggerEnter", cubie);
		Press("z");
		Assert.Equal("2", fixedCell.GetComponentInChildren<Text>().text);

		Touch(editable.GetComponent<SquareSudoku>(), "OnTriggerEnter", cubie);
		// "z" steps the editable digit up and wraps 4 to 1; with A1 no longer 4 the door stays up.
		Press("z");
		Assert.Equal("1", editable.GetComponentInChildren<Text>().text);
		Assert.True(door.activeSelf);
		// "x" steps down and wraps 1 to 4, which restores the solved grids, hides the door and
		// plays the sound once.
		Press("x");
		Assert.Equal("4", editable.GetComponentInChildren<Text>().text);
		Assert.False(door.activeSelf);
		Assert.Equal(1, room.audio.playCount);
	}

	[Fact]
	public void L11_SignPromptFadesInAndRShowsTheText()
	{
		SignScript sign = Add<SignScript>("Sign");
		sign.SignCanvas = Obj("Canvas");
		sign.SignHelp = Obj("Help");
		Image help = sign.SignHelp.AddComponent<Image>();
		help.color = new Color(1, 1, 1, 0);
		sign.SignHelpText = Add<Text>("HelpText");
		sign.SignTextText = Add<Text>("SignText");
		sign.SignText = sign.SignTextText.gameObject;
		sign.thisText = "Beware the ice.";
		sign.SignCanvas.SetActive(false);
		GameObject otherText = Obj("OtherSignText");
		otherText.SetActive(false);
		((GameObject)Object.Instantiate(sign.gameObject)).GetComponent<SignScript>().SignText = otherText;
		GameObject cubie = Obj("Cubie");
		Touch(sign, "OnTriggerEnter", cubie);
		Assert.True(sign.SignCanvas.activeSelf);
		Assert.Equal("Press 'R' to read the sign.", sign.SignHelpText.text);
		// The help image fades in across frames: its alpha is above zero after one frame and
		// higher after the next.
		Host.Frame();
		float first = help.color.a;
		Host.Frame();
		Assert.True(help.color.a > first && first > 0);

		Press("r");
		Assert.True(sign.SignText.activeSelf);
		Assert.False(otherText.activeSelf);
		Assert.Equal("Beware the ice.", sign.SignTextText.text);
		Assert.Equal("Press 'R' to stop reading the sign.", sign.SignHelpText.text);
		// A second "r" hides the sign text again.
		Press("r");
		Assert.False(sign.SignText.activeSelf);

		// Leaving fades the help image out and hides the canvas within 10 frames.
		Touch(sign, "OnTriggerExit", cubie);
		Host.Frames(10);
		Assert.True(help.color.a <= 0);
		Assert.False(sign.SignCanvas.activeSelf);
	}

	[Fact]
	public void L12_PlatformsSwingAndCarryCubie()
	{
		MovingPlane plane = Add<MovingPlane>("Plane");
		plane.transform.position = new Vector3(10, 0, 0);
		GameObject cubie = Obj("Cubie");
		Host.Frame();
		// Cubie is placed on the plane after the first frame, so its x should follow the plane's x
		// from here on.
		cubie.transform.position = plane.transform.position;
		Touch(plane, "OnTriggerEnter", cubie);
		float least = 10, most = 10;
		for (int i = 0; i < 200; i++)
		{
			Host.Frame();
			// Clamping against the current x as the upper bound keeps a running minimum, and as
			// the lower bound a running maximum, while x stays within ±100.
			least = Mathf.Clamp(least, -100, plane.transform.position.x);
			most = Mathf.Clamp(most, plane.transform.position.x, 100);
			Assert.Equal(plane.transform.position.x, cubie.transform.position.x, 3);
		}
		// Over 200 frames the plane swings about 4 units either side of its start at 10.
		Assert.InRange(least, 5.8f, 6);
		Assert.InRange(most, 14, 14.2f);

		// After Cubie exits, 10 more frames leave it where it was.
		Touch(plane, "OnTriggerExit", cubie);
		Vector3 left = cubie.transform.position;
		Host.Frames(10);
		Assert.Equal(left, cubie.transform.position);

		AttachToInvisible carrier = Add<AttachToInvisible>("Invisible");
		Touch(carrier, "OnTriggerEnter", cubie);
		// While Cubie is inside, moving the invisible carrier 3 along z moves Cubie too, with no
		// frame needed; after exit the same move leaves Cubie alone.
		carrier.transform.position += new Vector3(0, 0, 3);
		Assert.Equal(left.z + 3, cubie.transform.position.z, 3);
		Touch(carrier, "OnTriggerExit", cubie);
		carrier.transform.position += new Vector3(0, 0, 3);
		Assert.Equal(left.z + 3, cubie.transform.position.z, 3);
	}

	[Fact]
	public void L13_ArrowsTiltTheWorldAndSpaceTurnsRotate()
	{
		Rotation world = Add<Rotation>("World");
		world.speed = 2;
		Rotate turner = Add<Rotate>("Turner");
		// One press of up tilts the world −2° about x, read back as 358; with canRotate off a
		// second press changes nothing.
		Press("up");
		Assert.Equal(358, world.transform.eulerAngles.x, 3);
		Rotation.canRotate = false;
		Press("up");
		Assert.Equal(358, world.transform.eulerAngles.x, 3);

		// Space turns the Rotate object 90° about z.
		Press("space");
		Assert.Equal(90, turner.transform.eulerAngles.z, 3);
	}
}
