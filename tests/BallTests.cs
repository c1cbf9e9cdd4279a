/*
 * Tests for the ball game's scripts: PlayerScript, Wind, Platform, GOD, Cam, Follow, CamTurn, Char
 * and Gravity. Each test builds objects with the inherited Scene helpers, feeds key presses and
 * trigger touches, steps frames through Host, and then checks velocities, Physics.gravity,
 * rotations, texts and sound play counts. Ball builds the shared player rig and stores its
 * Rigidbody and AudioSources in fields. Jump and the first four tests read those fields, so Ball
 * must run before them. Physics.gravity is static and several scripts change it, so Ball sets it
 * afresh for each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallTests : Scene
{
	/// <summary>
	/// Set by Ball; sounds keeps the order in which Ball added the five sources, and G2 checks play
	/// counts by index.
	/// </summary>
	Rigidbody body;
	AudioSource[] sounds;

	// The ball with its five sounds in order, its labels, camera, god object and walls.
	PlayerScript Ball()
	{
		// Ball resets gravity here because a value left by an earlier test would otherwise carry
		// over, and G2 and G3 compare gravity against this start value.
		Physics.gravity = new Vector3(0, -9.8f, 0);
		GameObject ball = Obj("Player", "Player");
		body = ball.AddComponent<Rigidbody>();
		// Keeps gravity out of the velocities the tests compare, so only the scripts' pushes and
		// jumps change them.
		body.useGravity = false;
		for (int i = 0; i < 5; i++) ball.AddComponent<AudioSource>();
		sounds = ball.GetComponents<AudioSource>();
		PlayerScript player = ball.AddComponent<PlayerScript>();
		player.countText = Add<Text>("Count");
		player.powerText = Add<Text>("Power");
		player.cpText = Add<Text>("Checkpoint");
		player.cam = Obj("Camera");
		player.god = Obj("God");
		player.wall1 = Obj("Wall1");
		player.wall2 = Obj("Wall2");
		player.wall3 = Obj("Wall3");
		player.wall4 = Obj("Wall4");
		player.wall5 = Obj("Wall5");
		// The jump strength behind the 6-unit velocity jumps checked in G1 and G3.
		player.jump = 300;
		// One frame lets the player script's start-up run before a test acts on it.
		Host.Frame();
		return player;
	}

	/// <summary>
	/// Returns the velocity change caused by one space press; a zero change means the player script
	/// refused the jump.
	/// </summary>
	Vector3 Jump()
	{
		Vector3 before = body.velocity;
		Press("space");
		return body.velocity - before;
	}

	[Fact]
	public void G1_BallRollsAlongTheCameraAndJumpsOncePerLanding()
	{
		PlayerScript player = Ball();
		// Turning the camera 90 degrees about y points its forward along +x. Holding w must then
		// roll the ball along +x with no z, and its spin about z must be negative.
		player.cam.transform.Rotate(0, 90, 0);
		Press("w", 10);
		Assert.True(body.velocity.x > 0);
		Assert.Equal(0, body.velocity.z, 4);
		Assert.True(body.angularVelocity.z < 0);

		// Zeroing the velocity first makes Jump measure only the jump. The floor touch counts as a
		// landing: one jump gives 6 up, and a second jump before landing again gives nothing.
		body.velocity = Vector3.zero;
		Touch(player, "OnTriggerEnter", Obj("Floor", "floor"));
		Assert.Equal(6, Jump().y, 3);
		Assert.Equal(0, Jump().y, 3);

		// The jump pill allows a second jump after the next landing: 6, 6, and then 0.
		Touch(player, "OnTriggerEnter", Obj("Pill", "jump"));
		Assert.Equal("Double Jump Available!", player.powerText.text);
		Touch(player, "OnTriggerEnter", Obj("Floor", "floor"));
		Assert.Equal(6, Jump().y, 3);
		Assert.Equal(6, Jump().y, 3);
		Assert.Equal(0, Jump().y, 3);
	}

	[Fact]
	public void G2_GemsOpenCheckpointsAndAFallRespawns()
	{
		PlayerScript player = Ball();
		// Three frames after one gem, the count text, the first wall, and sounds 0 and 1 must all
		// show it.
		Touch(player, "OnTriggerEnter", Obj("Gem", "gem"));
		Host.Frames(3);
		Assert.Equal("Gem Count: 1/5", player.countText.text);
		Assert.False(player.wall1.activeSelf);
		Assert.Equal(1, sounds[0].playCount);
		Assert.Equal(1, sounds[1].playCount);

		// Far below the level, still falling and with gravity flipped, one frame must respawn the
		// ball at (0, 5, -50) at rest. The same frame must restore downward gravity and play sound
		// 4.
		player.transform.position = new Vector3(0, -150, 0);
		body.velocity = new Vector3(0, -20, 0);
		Physics.gravity = new Vector3(0, 9.8f, 0);
		Host.Frame();
		Assert.Equal(new Vector3(0, 5, -50), player.transform.position);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(new Vector3(0, -9.8f, 0), Physics.gravity);
		Assert.Equal(1, sounds[4].playCount);

		// Seventeen more gems, eighteen in all, must load the Ending level after one frame.
		for (int i = 1; i < 18; i++)
			Touch(player, "OnTriggerEnter", Obj("Gem", "gem"));
		Host.Frame();
		Assert.Equal("Ending", Application.loadedLevelName);
	}

	[Fact]
	public void G3_PadsSetGravityGodAndTheJump()
	{
		PlayerScript player = Ball();
		// The BLUE pad turns gravity to +x and rolls the god object 90 degrees. A jump from a
		// floor touch then pushes against gravity: -6 along x.
		Touch(player, "OnTriggerEnter", Obj("Pad", "BLUE"));
		Assert.Equal(new Vector3(9.8f, 0, 0), Physics.gravity);
		Assert.Equal(90, player.god.transform.eulerAngles.z, 3);
		Touch(player, "OnTriggerEnter", Obj("Floor", "floor"));
		Assert.Equal(new Vector3(-6, 0, 0), Jump());

		Touch(player, "OnTriggerEnter", Obj("Pad", "WHITE"));
		Assert.Equal(new Vector3(0, -9.8f, 0), Physics.gravity);
		Assert.Equal(0, player.god.transform.eulerAngles.z, 3);
		// Each of these pads must leave the god's up axis exactly opposite gravity. With up a unit
		// vector and gravity of length 9.8, the dot product is then -9.8.
		foreach (string pad in new[] { "ORANGE", "RED" })
		{
			Touch(player, "OnTriggerEnter", Obj("Pad", pad));
			Assert.Equal(-9.8f, Vector3.Dot(player.god.transform.up, Physics.gravity), 3);
		}
	}

	[Fact]
	public void G4_WindFansPlatformsAndTheCarryingFloor()
	{
		PlayerScript player = Ball();
		Wind wind = Add<Wind>("Wind");
		wind.player = player.gameObject;
		wind.w1 = Obj("Fan1");
		wind.w2 = Obj("Fan2");
		wind.w3 = Obj("Fan3");
		Platform platform = Add<Platform>("Platform");
		// After 50 frames the platform sits at 345 degrees about z, that is -15, and every fan is
		// tilted away from straight up.
		Host.Frames(50);
		Assert.Equal(345, platform.transform.eulerAngles.z, 1);
		foreach (GameObject fan in new[] { wind.w1, wind.w2, wind.w3 })
			Assert.True(fan.transform.up.y < 0.99f);

		// At each z the ball is placed, settled one frame, stopped, and then given one frame for
		// the wind to act. The x velocity it picks up is recorded. The wind at -160 must push
		// toward -x, the wind at -200 must push exactly three times as hard, and at 0 there must
		// be no wind.
		float[] push = new float[3];
		float[] places = { -200, -160, 0 };
		for (int i = 0; i < 3; i++)
		{
			player.transform.position = new Vector3(0, 0, places[i]);
			Host.Frame();
			body.velocity = Vector3.zero;
			Host.Frame();
			push[i] = body.velocity.x;
		}
		Assert.True(push[1] < 0);
		Assert.Equal(3 * push[1], push[0], 4);
		Assert.Equal(0, push[2]);

		// Staying on floor2 must carry the ball around the origin: x grows while its distance from
		// the origin stays at 5.
		player.transform.position = new Vector3(0, 5, 0);
		Touch(player, "OnTriggerStay", Obj("Wheel", "floor2"));
		Assert.True(player.transform.position.x > 0);
		Assert.Equal(5, player.transform.position.magnitude, 3);
	}

	[Fact]
	public void G5_BReversesGravityAndBackAgain()
	{
		// Each b press flips gravity, at strength 9.81 here, and rolls the god object 180 degrees.
		// A second press must restore both.
		GOD god = Add<GOD>("God");
		Press("b");
		Assert.Equal(new Vector3(0, 9.81f, 0), Physics.gravity);
		Assert.Equal(180, god.transform.eulerAngles.z, 3);
		Press("b");
		Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
		Assert.Equal(0, god.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void G6_CamerasFollowAndOrbitThePlayer()
	{
		GameObject player = Obj("Player");
		Cam cam = Add<Cam>("Cam");
		cam.player = player;
		// The camera starts 5 up and 10 behind the player at the origin. When the player moves to
		// (3, 1, 2), Cam must keep that offset, giving (3, 6, -8), while Follow copies the
		// player's position.
		cam.transform.position = new Vector3(0, 5, -10);
		Follow follow = Add<Follow>("Follow");
		follow.player = player;
		CamTurn orbit = Add<CamTurn>("Orbit");
		orbit.player = player;
		orbit.empty = Obj("Empty");
		orbit.transform.position = new Vector3(0, 0, -10);
		// Holding left for 50 frames must swing the orbit object 100 degrees around the player at
		// radius 10. That puts it at x = 10·cos 10° ≈ 9.848 and z = 10·sin 10° ≈ 1.736, starting
		// from (0, 0, -10).
		Press("left", 50);
		Assert.Equal(9.848f, orbit.transform.position.x, 2);
		Assert.Equal(1.736f, orbit.transform.position.z, 2);

		player.transform.position = new Vector3(3, 1, 2);
		Host.Frame();
		Assert.Equal(new Vector3(3, 6, -8), cam.transform.position);
		Assert.Equal(new Vector3(3, 1, 2), follow.transform.position);
	}

	[Fact]
	public void G7_PickupsAndKeysSetGravity()
	{
		Char character = Add<Char>("Character");
		character.parent = Obj("World");
		AudioSource sound = character.gameObject.AddComponent<AudioSource>();
		character.gameObject.AddComponent<Rigidbody>().useGravity = false;
		Host.Frame();
		// A blue pickup must vanish, turn gravity to +x, roll the World parent 90 degrees about z,
		// and play the character's sound once.
		GameObject pickup = Obj("Pickup", "blue");
		Touch(character, "OnTriggerEnter", pickup);
		Assert.False(pickup.activeSelf);
		Assert.Equal(new Vector3(9.81f, 0, 0), Physics.gravity);
		Assert.Equal(90, character.parent.transform.eulerAngles.z, 3);
		Assert.Equal(1, sound.playCount);
		// With the world rolled, left must move the character down along -y, with no x motion.
		Press("left", 2);
		Assert.True(character.rb.velocity.y < 0);
		Assert.Equal(0, character.rb.velocity.x);

		// The Gravity script maps w to upward gravity and d to -x gravity.
		Gravity gravity = Add<Gravity>("Gravity");
		Press("w");
		Assert.Equal(new Vector3(0, 9.81f, 0), Physics.gravity);
		Press("d", 1, 0.005f);
		Assert.Equal(new Vector3(-9.81f, 0, 0), Physics.gravity);
	}
}
