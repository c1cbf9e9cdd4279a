/*
 * Tests for the castle game's scripts. They cover the knight's health and powerups, the MasterMind
 * colour puzzle, the fire-cube spawner, the two maze builders, wizards and their bricks, the
 * buttons and the cutscene platform, story messages, burning sludge and sticks, pickups, mouse
 * look and movement, water and gas. Knight, Prefab and Messages build the scene pieces that
 * several tests share, and Knight also sets the bar and window fields. Seen marks a prefab so that
 * every copy the scripts make is added to one static list, which the tests count. The constructor
 * clears that list; xUnit builds a new test object for each test, so each test starts with no
 * recorded copies.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Put on a prefab to see each copy the scripts make of it.
public class Seen : MonoBehaviour
{
	/// <summary>
	/// Static, so it holds entries from every test until the CastleTests constructor clears it.
	/// </summary>
	public static List<GameObject> all = new List<GameObject>();
	void Awake() { all.Add(gameObject); }
}

public class CastleTests : Scene
{
	Slider bar;
	GameObject window;

	// MasterMind's colours, in the order its pegs show them.
	static readonly string[] colours = { "Red", "Green", "Blue", "Purple", "Pink", "Orange", "Black", "White" };

	public CastleTests() { Seen.all.Clear(); }

	// The castle player with its health bar and the exit window of the health UI.
	PlayerHandler Knight()
	{
		// The bar starts full at 200. The health tests read and set bar.value directly.
		bar = Add<Slider>("Health_Bar");
		bar.maxValue = 200;
		bar.value = 200;
		// The exit window sits under Health_UI with a Text child, and starts hidden so escape and
		// death can be seen to open it.
		window = Obj("Exit Window", parent: Obj("Health_UI"));
		Add<Text>("ExitText", parent: window);
		window.SetActive(false);
		GameObject body = Obj("Player", "Player");
		body.AddComponent<Renderer>();
		PlayerHandler knight = body.AddComponent<PlayerHandler>();
		knight.num_powerups = 1;
		return knight;
	}

	/// <summary>
	/// Creates a named object with inactive named children and registers it with Host under the
	/// same name.
	/// </summary>
	static GameObject Prefab(string name, params string[] children)
	{
		GameObject prefab = Obj(name);
		foreach (string child in children)
			Obj(child, parent: prefab).SetActive(false);
		Host.Register(name, prefab);
		return prefab;
	}

	/// <summary>
	/// The message children are inactive and follow the order of the numbers given, so GetChild(0)
	/// is the first number listed.
	/// </summary>
	static GameObject Messages(params int[] numbers)
	{
		GameObject handler = Obj("Message_Handler");
		foreach (int n in numbers)
			Obj("Message " + n, parent: handler).SetActive(false);
		return handler;
	}

	[Fact]
	public void C1_HealthDrainsAndTheSludgePowerupDropsBricks()
	{
		PlayerHandler knight = Knight();
		knight.death_material = new Material((Shader)null);
		Image fill = Add<Image>("Fill");
		Add<PlayerHealthHandler>("Health_Display");
		GameObject message4 = Messages(4).transform.GetChild(0).gameObject;
		Prefab("Sludge_Brick", "Fire");
		Host.Register("Sludge_Mat", new Texture());
		GameObject fire = Obj("Flames", "Fire");
		Host.Frame();
		// Each pass touches the fire and then steps a frame. Fifty passes take the bar from 200 to
		// 50, which is 3 per frame. At 50 the fill must still be green; the sludge shot's 10 more
		// drop it to 40 and turn the fill red.
		for (int i = 0; i < 50; i++, Host.Frame())
			Touch(knight, "OnTriggerStay", fire);
		Assert.Equal(50, bar.value, 2);
		Assert.Equal(new Color(0, 255, 0), fill.color);
		Touch(knight, "OnTriggerEnter", Obj("Shot", "Sludge_Projectile"));
		Host.Frame();
		Assert.Equal(40, bar.value, 2);
		Assert.Equal(new Color(255, 0, 0), fill.color);

		GameObject powerup = Obj("Sludge_Powerup", "Powerup");
		Touch(knight, "OnTriggerEnter", powerup);
		Press("p");
		// A destroyed UnityEngine.Object converts to false, so this checks the powerup was used up
		// by p. Message 4 must also appear.
		Assert.False(powerup);
		Assert.True(message4.activeSelf);
		// While the sludge powerup is active, standing in sludge costs no health.
		Touch(knight, "OnTriggerStay", Obj("Goo", "Sludge"));
		Assert.Equal(40, bar.value, 2);
		// A click drops a brick at (0, 0, 5) with its fire child still off. After that brick is
		// destroyed, another p and click must drop no new brick.
		Press("mouse 0");
		GameObject brick = GameObject.Find("Sludge_Brick");
		Assert.Equal(new Vector3(0, 0, 5), brick.transform.position);
		Assert.False(brick.transform.Find("Fire").gameObject.activeSelf);
		Object.Destroy(brick);
		Press("p");
		Press("mouse 0");
		Assert.Null(GameObject.Find("Sludge_Brick"));

		// Escape toggles the exit window. Twenty more frames in the fire cost more than the 40
		// health left. Death must then set the window text, stop time and swap in the death
		// material, and escape must still open the window afterwards.
		Press("escape");
		Assert.True(window.activeSelf);
		Press("escape");
		Assert.False(window.activeSelf);
		for (int i = 0; i < 20; i++, Host.Frame())
			Touch(knight, "OnTriggerStay", fire);
		Assert.Equal("You Died!", window.GetComponentInChildren<Text>().text);
		Assert.Equal(0, Time.timeScale);
		Assert.Same(knight.death_material, knight.GetComponent<Renderer>().sharedMaterial);
		Press("escape");
		Assert.True(window.activeSelf);
	}

	[Fact]
	public void C2_ColourCodeGradesRowsAndOpensThePool()
	{
		PlayerHandler knight = Knight();
		GameObject water = Obj("Pool_Water", parent: Obj("Pool"));
		water.AddComponent<Renderer>();
		water.transform.localScale = new Vector3(9, 1, 10);
		string[] walls = { "Left_Wall_Pool", "Right_Wall_Pool", "Front_Wall_Pool", "Back_Wall_Pool" };
		// The walls ring a 9-by-10 pool centred on the origin. For i = 0 to 3 the formula gives x
		// = -4.5 and x = 4.5 for the side walls, and z = 10·2−25 = -5 and z = 10·3−25 = 5 for the
		// front and back walls.
		for (int i = 0; i < 4; i++)
			Obj(walls[i]).transform.position = new Vector3(i < 2 ? 9 * i - 4.5f : 0, 0, i < 2 ? 0 : 10 * i - 25);
		GameObject peg = Prefab("MasterMind_Button", "Gold_Light", "White_Light");
		peg.AddComponent<Renderer>();
		// Each peg material is named after its colour, so a peg's shown colour can be read back
		// from the material name.
		peg.AddComponent<MMButtonController>().materials = colours.Select(c => new Material((Shader)null) { name = c }).ToArray();
		Prefab("Fire_Cube");
		FireCubeSpawn spawner = Add<FireCubeSpawn>("Fire_Cube_Origin");
		spawner.max_num_cubes = 100;
		spawner.drop_duration = 1;
		Add<MasterMind>("MasterMind");
		// The secret code is read from the console. After 60 frames, the printed lines that are
		// exactly colour names must number three.
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Host.Frames(60);
		string[] code = log.ToString().Split('\n').Select(l => l.Trim()).Where(colours.Contains).ToArray();
		Assert.Equal(3, code.Length);

		// Pressing h before any guess must cost nothing. Only row 0's pegs exist at this point;
		// row 1 is not yet built.
		Press("h");
		Assert.Equal(200, bar.value);
		Assert.NotNull(GameObject.Find("MM02"));
		Assert.Null(GameObject.Find("MM12"));
		// A wrong guess: code[1] in the first column, then White twice. Grading must cost health,
		// drop more fire cubes, light the first peg gold only if code[0] equals code[1] and white
		// otherwise, leave the other lights as asserted, and build row 1.
		string[] wrong = { code[1], "White", "White" };
		SetRow(knight, 0, wrong);
		int cubes = spawner.transform.childCount;
		float health = bar.value;
		Press("h");
		Host.Frames(25);
		Assert.True(bar.value < health);
		Assert.True(spawner.transform.childCount > cubes);
		Assert.Equal(code[0] == code[1], Light(0, 0, "Gold_Light"));
		Assert.Equal(code[0] != code[1], Light(0, 0, "White_Light"));
		Assert.False(Light(0, 1, "Gold_Light") || Light(0, 1, "White_Light") || Light(0, 2, "White_Light"));
		Assert.NotNull(GameObject.Find("MM12"));
		// Setting row 0 again after grading must not change it: MM01 keeps the White material
		// instance.
		SetRow(knight, 0, code);
		Assert.Equal("White (Instance)", GameObject.Find("MM01").GetComponent<Renderer>().material.name);

		// The right code lights every peg gold and removes the back pool wall. After that, h must
		// build no third row.
		SetRow(knight, 1, code);
		Press("h");
		Assert.True(Light(1, 0, "Gold_Light") && Light(1, 1, "Gold_Light") && Light(1, 2, "Gold_Light"));
		Assert.Null(GameObject.Find("Back_Wall_Pool"));
		Press("h");
		Assert.Null(GameObject.Find("MM22"));
	}

	/// <summary>
	/// Peg names join row and column, so row 0, column 2 is "MM02".
	/// </summary>
	static bool Light(int row, int column, string light)
	{
		return GameObject.Find("MM" + row + column).transform.Find(light).gameObject.activeSelf;
	}

	// Stands on each peg of a row and presses T until it shows the wanted colour.
	void SetRow(PlayerHandler knight, int row, string[] wanted)
	{
		// Presses t once for each place the wanted colour has in colours: none for Red, seven for
		// White. Entering before the presses and exiting after them limits the presses to the peg
		// the knight stands on.
		for (int column = 0; column < 3; column++)
		{
			MMButtonController peg = GameObject.Find("MM" + row + column).GetComponent<MMButtonController>();
			Touch(peg, "OnTriggerEnter", knight);
			for (int i = 0; i < System.Array.IndexOf(colours, wanted[column]); i++)
				Press("t");
			Touch(peg, "OnTriggerExit", knight);
		}
	}

	[Fact]
	public void C3_FireCubesDropUpToTheMaximumAndSteamInWater()
	{
		// The pool is 10 wide, so dropped cubes must land within x ±5. Cubes start at the drop
		// height of 20.
		GameObject water = Obj("Pool_Water", "Water", Obj("Pool"));
		water.AddComponent<Renderer>();
		water.transform.localScale = new Vector3(10, 1, 10);
		Prefab("Fire_Cube").AddComponent<FireParticles>();
		Prefab("Steam");
		FireCubeSpawn spawner = Add<FireCubeSpawn>("Fire_Cube_Origin");
		spawner.max_num_cubes = 3;
		spawner.drop_height = 20;
		// The spawner drops nothing until activate is set. It must then have 2 cubes after 15
		// frames and reach its maximum of 3.
		Host.Frames(25);
		Assert.Equal(0, spawner.transform.childCount);
		spawner.activate = true;
		Host.Frames(15);
		Assert.Equal(2, spawner.transform.childCount);
		Host.Frames(75);
		Assert.Equal(3, spawner.num_cubes);
		Transform cube = spawner.transform.GetChild(0);
		Assert.Equal(20, cube.position.y);
		Assert.InRange(cube.position.x, -5, 5);

		// A cube in water lowers num_cubes to 2 and puts steam one unit below it. Within 20 frames
		// the cube is gone and a new cube restores 3 children.
		Touch(cube.GetComponent<FireParticles>(), "OnTriggerEnter", Obj("Puddle", "Water"));
		Assert.Equal(2, spawner.num_cubes);
		Assert.Equal(new Vector3(cube.position.x, 19, cube.position.z), GameObject.Find("Steam(Clone)").transform.position);
		Host.Frames(20);
		Assert.False(cube);
		Assert.Equal(3, spawner.transform.childCount);

		// After this later loss the count must stay at 2 until activate is set again.
		Host.Frames(200);
		Touch(spawner.transform.GetChild(0).GetComponent<FireParticles>(), "OnTriggerEnter", water);
		Host.Frames(50);
		Assert.Equal(2, spawner.transform.childCount);
		spawner.activate = true;
		Host.Frames(20);
		Assert.Equal(3, spawner.transform.childCount);
	}

	[Fact]
	public void C4_MazesScatterWallsAndFillTheGrid()
	{
		GameObject origin = Obj("Maze_Origin");
		string[] walls = { "Left_Wall", "Right_Wall", "Start_Wall", "Far_Wall" };
		// The walls bound the maze: x from -10 to 10 and z from 0 to 30. The spawned points become
		// children after these four walls, which is why later reads start at child 4.
		for (int i = 0; i < 4; i++)
			Obj(walls[i], parent: origin).transform.localPosition = new Vector3(i < 2 ? 20 * i - 10 : 0, 0, new[] { 10, 10, 0, 30 }[i]);
		Prefab("Maze_Cell_Spawn_Point", "Cell_Wall").transform.GetChild(0).gameObject.AddComponent<Renderer>();
		MazeHandler scatter = Add<MazeHandler>("Scatter");
		scatter.num_spawn_points = 5;
		scatter.distance_bt_walls_LR = 1;
		Host.Frame();
		// Of 5 scatter points, between 1 and 4 must remain, all active, with the absolute x of any
		// two differing by at least 1.
		Transform[] kept = Enumerable.Range(4, origin.transform.childCount - 4).Select(origin.transform.GetChild).ToArray();
		Assert.InRange(kept.Length, 1, 4);
		foreach (Transform a in kept)
		{
			Assert.True(a.gameObject.activeSelf);
			Assert.All(kept.Where(b => b != a), b => Assert.True(Mathf.Abs(Mathf.Abs(a.position.x) - Mathf.Abs(b.position.x)) >= 1));
		}

		foreach (Transform a in kept)
			Object.Destroy(a.gameObject);
		// The scattered points are cleared and the scatter builder disabled, so the grid builder's
		// children are counted alone.
		scatter.gameObject.SetActive(false);
		Obj("Player", "Player").transform.position = new Vector3(0, 0, -100);
		GameObject wizard = Prefab("Sphere_Wizard");
		wizard.AddComponent<WizardEnemy>();
		wizard.AddComponent<Seen>();
		MazeHandler2 grid = Add<MazeHandler2>("Grid");
		// Rotation and wall chances are even; an enemy chance of 100 makes wizards appear.
		grid.spawn_likelihood_wall = grid.rot_likelihood = 50;
		grid.spawn_likelihood_enemy = 100;
		Host.Frames(2);
		Transform[] cells = Enumerable.Range(4, origin.transform.childCount - 4).Select(origin.transform.GetChild).ToArray();
		int n = grid.num_rows;
		Assert.InRange(n, 10, 39);
		// Every one of the (n−1)·n grid slots must hold either a cell or a wizard. Wizards must be
		// level 1 or 2, with at least one at level 2.
		Assert.Equal((n - 1) * n, cells.Length + Seen.all.Count);
		Assert.All(cells, c => Assert.True(c.gameObject.activeSelf));
		Assert.All(Seen.all, w => Assert.Contains(w.GetComponent<WizardEnemy>().level, new[] { 1, 2 }));
		Assert.Contains(Seen.all, w => w.GetComponent<WizardEnemy>().level == 2);
		// Cells are 20/n wide and 30/n deep. For n = 10 that is 2 by 3: a wall turned 90 degrees
		// is 2 long and sits mid-column at an x such as −10 + 2k + 1, on a z line that is a
		// multiple of 3.
		float w = 20f / n, d = 30f / n;
		foreach (Transform cell in cells)
		{
			bool turned = Mathf.Abs(cell.Find("Cell_Wall").eulerAngles.y - 90) < 1;
			Assert.Equal(turned ? w : d, cell.Find("Cell_Wall").localScale.z, 3);
			// Adding 0.001 before Repeat and taking it off after keeps a wall that lies exactly on
			// a grid line at 0. Without it, rounding could wrap that value to w or d.
			Assert.Equal(turned ? w / 2 : 0, Mathf.Repeat(cell.position.x + 10.001f, w) - 0.001f, 3);
			Assert.Equal(turned ? 0 : d / 2, Mathf.Repeat(cell.position.z + 0.001f, d) - 0.001f, 3);
			Assert.True(cell.position.z > d - 0.001f);
			Assert.True(turned || cell.position.x > w / 2 - 10);
		}

		// With reveal distance 5, a player 3 away must show the cell wall and a player 6 away must
		// hide it.
		SpawnHandler nearby = Obj("Cell").AddComponent<SpawnHandler>();
		GameObject wall = Obj("Cell_Wall", parent: nearby.gameObject);
		nearby.reveal_distance = 5;
		GameObject.Find("Player").transform.position = new Vector3(3, 0, 0);
		Host.Frame();
		Assert.True(wall.activeSelf);
		GameObject.Find("Player").transform.position = new Vector3(6, 0, 0);
		Host.Frame();
		Assert.False(wall.activeSelf);
	}

	[Fact]
	public void C5_WizardsFireLitBricksThatBreakOnWallsAndBoxes()
	{
		// A level-1 wizard with the player 10 away, inside the 20-unit detect distance, must have
		// fired two bricks by frame 126, the first one lit.
		GameObject player = Obj("Player", "Player");
		player.transform.position = new Vector3(0, 0, 10);
		GameObject brick = Prefab("Sludge_Brick", "Fire");
		brick.AddComponent<Renderer>();
		brick.AddComponent<Rigidbody>().useGravity = false;
		brick.AddComponent<SludgeBirckHandler>();
		brick.AddComponent<Seen>();
		WizardEnemy wizard = Add<WizardEnemy>("Wizard");
		wizard.level = 1;
		wizard.detect_distance = 20;
		wizard.time_between_shots = 1;
		Host.Frames(126);
		Assert.Equal(2, Seen.all.Count);
		GameObject shot = Seen.all[0];
		Assert.True(shot.transform.Find("Fire").gameObject.activeSelf);
		// With the player out of range, no brick is fired for 150 frames. The first shot keeps a
		// speed of 1, heading along +z.
		player.transform.position = new Vector3(0, 0, 100);
		Host.Frames(150);
		Assert.Equal(2, Seen.all.Count);
		Vector3 velocity = shot.GetComponent<Rigidbody>().velocity;
		Assert.Equal(1, velocity.magnitude, 3);
		Assert.True(velocity.z > 0.99f);

		// A brick that hits a box destroys both; a brick that hits a wall is destroyed but leaves
		// the wall.
		GameObject box = Obj("Crate", "Box"), wall = Obj("Stone", "Wall");
		Touch(shot.GetComponent<SludgeBirckHandler>(), "OnTriggerEnter", box);
		Touch(Seen.all[1].GetComponent<SludgeBirckHandler>(), "OnTriggerEnter", wall);
		Host.Frame();
		Assert.False(shot || box || Seen.all[1]);
		Assert.True(wall);

		wizard.gameObject.SetActive(false);
		// A level-2 wizard fires bricks with the homing material, faster than 1.5 along z. A brick
		// whose health is set to 0.5 goes within 30 frames, and another brick is then fired.
		WizardEnemy homing = Add<WizardEnemy>("Wizard2");
		homing.level = 2;
		homing.detect_distance = 200;
		homing.homing_material = new Material((Shader)null);
		Host.Frames(50);
		Assert.Equal(3, Seen.all.Count);
		GameObject chaser = Seen.all[2];
		Assert.Same(homing.homing_material, chaser.GetComponent<Renderer>().sharedMaterial);
		Assert.True(chaser.GetComponent<Rigidbody>().velocity.z > 1.5f);
		chaser.GetComponent<SludgeBirckHandler>().health = 0.5f;
		Host.Frames(30);
		Assert.False(chaser);
		Assert.Equal(4, Seen.all.Count);

		homing.gameObject.SetActive(false);
		// A copy no wizard fired must leave a box, and itself, untouched.
		GameObject idle = (GameObject)Object.Instantiate(brick);
		Host.Frame();
		Touch(idle.GetComponent<SludgeBirckHandler>(), "OnTriggerEnter", box = Obj("Crate", "Box"));
		Host.Frame();
		Assert.True(idle && box);
	}

	[Fact]
	public void C6_ButtonsRunTheCutscenesLowerThePlatformAndTheGlass()
	{
		PlayerHandler knight = Knight();
		ButtonController room1 = Add<ButtonController>("Button_Room_1"), room2 = Add<ButtonController>("Button_Room_2");
		GameObject platform = Obj("Middle_Platform", parent: Obj("Castle"));
		platform.transform.position = new Vector3(0, 10, 0);
		MiddlePlatformHandler handler = Add<MiddlePlatformHandler>("Platform_Handler", parent: platform);
		handler.time_for_cutscene = 1;
		handler.lower_speed = 10;
		GameObject emitted = Obj("Fire_Emitted", parent: Obj("Emitter", parent: handler.gameObject));
		emitted.SetActive(false);
		GameObject door = Obj("Door", parent: Obj("Wall_With_Door_Maze"));
		GameObject camera = Obj("Middle_Platform_Camera", parent: Obj("Middle_Platform_Camera_Origin"));
		camera.SetActive(false);
		GameObject fires = Obj("Fire_Cube_Origin"), cube = Obj("Fire_Cube", parent: fires);
		// The respawn point where room 1's button must send the knight.
		Obj("Front_of_Pool_Respawn").transform.position = new Vector3(5, 0, 5);
		GameObject messages = Messages(3, 5);
		GameObject exit = Obj("Portal Exit", parent: Obj("Exit_Spot"));
		exit.SetActive(false);
		GameObject end = Obj("Middle_Platform_End");
		end.transform.position = new Vector3(0, -10, 0);
		Host.Frame();
		bar.value = 50;
		// Stepping on room 1's button with 50 health must start the cutscene. The fire and camera
		// turn on and message 3 shows, while the door, the fire-cube origin and its cube go away.
		// The knight moves to the pool respawn with full health, and the camera turns off again
		// within 55 frames.
		Touch(room1, "OnTriggerEnter", knight);
		Host.Frame();
		Touch(room1, "OnTriggerExit", knight);
		Assert.True(emitted.activeSelf && camera.activeSelf && messages.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(door.activeSelf || fires.activeSelf || cube);
		Assert.Equal(new Vector3(5, 0, 5), knight.transform.position);
		Assert.Equal(200, bar.value);
		Host.Frames(55);
		Assert.False(camera.activeSelf);

		// Room 2's button shows the exit portal, the camera and message 5. It also lowers the
		// platform from 10 toward the end marker at -10: the platform is still above -10 after 99
		// frames. Ten frames later the handler is reparented to the end, and the fire and camera
		// are off.
		Touch(room2, "OnTriggerEnter", knight);
		Host.Frame();
		Touch(room2, "OnTriggerExit", knight);
		Assert.True(exit.activeSelf && camera.activeSelf && messages.transform.GetChild(1).gameObject.activeSelf);
		Host.Frames(99);
		Assert.True(platform.transform.position.y > -10);
		Assert.Same(platform.transform, handler.transform.parent);
		Host.Frames(10);
		Assert.Same(end.transform, handler.transform.parent);
		Assert.False(emitted.activeSelf || camera.activeSelf);

		// While the button is pressed, the glass sinks from 10 to 8 within 4 frames; after release
		// it rises back to 10 within 10 frames.
		ButtonController button = Add<ButtonController>("Button");
		HangingGlass glass = Add<HangingGlass>("Glass");
		glass.transform.position = new Vector3(0, 10, 0);
		Host.Frame();
		Touch(button, "OnTriggerEnter", knight);
		Host.Frames(4);
		Assert.Equal(8, glass.transform.position.y);
		Touch(button, "OnTriggerExit", knight);
		Host.Frames(10);
		Assert.Equal(10, glass.transform.position.y);
	}

	[Fact]
	public void C7_StoryMessageFadesInOnceAndItsTriggerGoes()
	{
		GameObject player = Obj("Player", "Player");
		GUI_Controller gui = Add<GUI_Controller>("Messages");
		Message_Handler trigger = Add<Message_Handler>("Message 1", parent: gui.gameObject);
		trigger.message = "The gate is locked.";
		Host.Frame();
		Touch(trigger, "OnTriggerEnter", player);
		Host.Frame();
		// The message is drawn as one label that fades in. Its alpha starts above 0 and rises the
		// next frame. Leaving the trigger makes it fade out and destroys the trigger.
		GUIDrawing shown = Host.drawn.Single(d => d.kind == "Label");
		Host.Frame();
		Assert.Equal("The gate is locked.", Host.drawn.Single().text);
		Assert.True(Host.drawn.Single().textColor.a > shown.textColor.a && shown.textColor.a > 0);

		Touch(trigger, "OnTriggerExit", player);
		shown = Host.drawn.Single();
		Host.Frame();
		Assert.True(Host.drawn.Single().textColor.a < shown.textColor.a);
		Assert.False(trigger);
	}

	[Fact]
	public void C8_FireBurnsSludgeAndSticks()
	{
		Prefab("SludgeSmoke");
		Sludge sludge = Add<Sludge>("Sludge");
		GameObject sludgeFire = Obj("SludgeFire", parent: sludge.gameObject);
		sludgeFire.SetActive(false);
		sludge.transform.position = new Vector3(2, 0, 2);
		Stick stick = Add<Stick>("Stick");
		GameObject stickFire = Obj("StickFire", parent: stick.gameObject);
		stickFire.SetActive(false);
		GameObject torch = Obj("Torch", "Fire");
		Host.Frame();
		Touch(sludge, "OnTriggerEnter", torch);
		Touch(stick, "OnTriggerEnter", torch);
		Assert.True(sludgeFire.activeSelf && stickFire.activeSelf);
		Assert.Equal(new Vector3(2, 0, 2), GameObject.Find("SludgeSmoke(Clone)").transform.position);
		// Touching fire lights both child fires and puts smoke at the sludge. The sludge outlasts
		// two steps of 1.4 but not a third of 1. The stick outlasts 48 steps in all but not 50.
		Host.Frames(2, 1.4f);
		Assert.True(sludge);
		Host.Frame(1f);
		Assert.False(sludge);
		Host.Frames(45, 1f);
		Assert.True(stick);
		Host.Frames(2, 1f);
		Assert.False(stick);
	}

	[Fact]
	public void C9_ItemsAreCarriedAndDropped()
	{
		GameObject player = Obj("Player", "Player");
		player.transform.position = new Vector3(1, 0, 1);
		// Turning 90 degrees about y faces +x. The picked-up torch must sit one unit ahead at (2,
		// 0, 1) and follow the player until q drops it.
		player.transform.Rotate(0, 90, 0);
		Pickup torch = Add<Pickup>("Torch");
		Touch(torch, "OnTriggerEnter", player);
		Assert.Equal(new Vector3(2, 0, 1), torch.transform.position);
		player.transform.position += new Vector3(0, 0, 5);
		Assert.Equal(new Vector3(2, 0, 6), torch.transform.position);
		Press("q");
		player.transform.position += new Vector3(0, 0, 5);
		Assert.Equal(new Vector3(2, 0, 6), torch.transform.position);

		PlayerController holder = Add<PlayerController>("Holder");
		holder.transform.position = new Vector3(7, 1, 7);
		GameObject log = Obj("Log", "Pickup");
		Touch(holder, "OnTriggerEnter", log);
		Assert.Equal(new Vector3(7, 1, 7), log.transform.position);
		// The holder takes the Pickup-tagged log at its own position. The untagged rock is not
		// taken, so it still has one child.
		Touch(holder, "OnTriggerEnter", Obj("Rock"));
		Assert.Equal(1, holder.transform.childCount);
	}

	[Fact]
	public void C10_MouseLooksAndAxesMove()
	{
		MouseLook look = Add<MouseLook>("Head");
		Rigidbody body = look.gameObject.AddComponent<Rigidbody>();
		body.useGravity = false;
		Host.SetAxis("Mouse X", 1);
		Host.Frame();
		Assert.True(body.freezeRotation);
		Assert.Equal(15, look.transform.eulerAngles.y, 3);
		Host.SetAxis("Mouse X", 0);
		Host.SetAxis("Mouse Y", 1);
		Host.Frame();
		// Mouse Y at 1 tilts 15 degrees a frame to 345. Five more frames would reach 270
		// unclamped, but the pitch must stop at 300. The first frame must also freeze the body's
		// rotation.
		Assert.Equal(345, look.transform.eulerAngles.x, 3);
		Host.Frames(5);
		Assert.Equal(300, look.transform.eulerAngles.x, 3);

		// Holding d and w for 50 frames must move the walker equally along x and z, to (5, 0, 5).
		Movement walker = Add<Movement>("Walker");
		walker.speed = 5;
		Host.Hold("d");
		Host.Hold("w");
		Host.Frames(50);
		Assert.Equal(new Vector3(5, 0, 5), walker.transform.position);
	}

	[Fact]
	public void C11_WaterWaveOffsetFollowsTime()
	{
		Renderer water = Add<Renderer>("Water");
		water.sharedMaterial = new Material((Shader)null);
		water.sharedMaterial.SetVector("WaveSpeed", new Vector4(1, 2, 0, 0));
		water.sharedMaterial.SetFloat("_WaveScale", 0.5f);
		water.gameObject.AddComponent<UnityStandardAssets.Water.WaterBasic>();
		// The expected offset matches Time.time / 20 × scale × speed, wrapped into [0, 1), if 30
		// one-second frames make Time.time 30. That gives 1.5 × 0.5 = 0.75 for x; y is twice that,
		// 1.5, which wraps to 0.5.
		Host.Frames(30, 1f);
		Vector4 offset = water.sharedMaterial.GetVector("_WaveOffset");
		Assert.Equal(0.75f, offset.x, 4);
		Assert.Equal(0.5f, offset.y, 4);
		Assert.Equal(0, offset.z);
	}

	[Fact]
	public void C12_GasGoesAfterItsLife()
	{
		ResultGas gas = Add<ResultGas>("Gas");
		// The gas must still exist after 50 frames and be gone after 52.
		gas.life = 1;
		Host.Frames(50);
		Assert.True(gas);
		Host.Frames(2);
		Assert.False(gas);
	}
}
