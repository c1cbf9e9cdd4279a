/*
 * Drives the racetrack level, where a sphere moved by PlayerLocomotion runs along a generated
 * cylindrical track. The level also has obstacles, speed orbs, a level banner, win and game-over
 * screens and a chase camera. Track builds this scene at the start of each test. It resets the
 * static cleared count and speed multiplier, then stores the player, the UI script and the two
 * info screens in fields for the tests to check. Pieces picks track segments out of the
 * generator's children by name. Tests step frames and check track growth, health, speed changes,
 * obstacle motion and camera placement.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : Scene
{
	PlayerLocomotion player;
	UI_Scripting ui;
	GameObject overInfo, wonInfo;

	// The racetrack scene: the player, the track, the UI screens, the level banner and the level tracker.
	racetrack_generator Track(float forwardSpeed)
	{
		LevelProgressTracker.levelsCleared = 0;
		SpeedPowerup.speedMultiplier = 1;
		Host.SetLevel("Racetrack");
		GameObject ball = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		ball.name = ball.tag = "Player";
		ball.AddComponent<Rigidbody>();
		player = ball.AddComponent<PlayerLocomotion>();
		player.forwardSpeed = forwardSpeed;
		player.sideSpeed = 100;
		racetrack_generator track = Add<racetrack_generator>("raceTrack");
		track.lightMaterial = new Material((Shader)null);
		ui = Add<UI_Scripting>("UI_Interactions");
		// Both sets of end screens are created up front; overInfo and wonInfo are kept to tell
		// which outcome is showing.
		foreach (string screen in new[] { "GameOverBackground", "GameOverRestart", "GameWonBackground", "GameWonRestart" })
			Obj(screen);
		overInfo = Obj("GameOverInfo");
		wonInfo = Obj("GameWonInfo");
		Add<Text>("LevelInfo");
		Add<LevelProgressTracker>("MasterLevelHandler");
		return track;
	}

	/// <summary>
	/// Returns the track's direct children whose name matches exactly, in child order; the default
	/// picks the segments, and the wall name must be written as it is here.
	/// </summary>
	static Transform[] Pieces(racetrack_generator track, string name = "Cylinder")
	{
		return Enumerable.Range(0, track.transform.childCount).Select(track.transform.GetChild).Where(c => c.name == name).ToArray();
	}

	[Fact]
	public void R1_TrackGrowsLevelsUpAndIsWonOnce()
	{
		racetrack_generator track = Track(10000);
		Host.Frame();
		Transform[] pieces = Pieces(track);
		// The track starts with four segments, and every wall segment holds ten left-wall pieces.
		Assert.Equal(4, pieces.Length);
		Assert.All(Pieces(track, "Cylindical Racetrack Walls"), w => Assert.Equal(10, w.Find("Left Walls").childCount));
		// The first segment has no children, while every later segment has some.
		Assert.Equal(0, pieces[0].childCount);
		Assert.All(pieces.Skip(1), p => Assert.NotEqual(0, p.childCount));
		Vector3 at = player.transform.position;
		// The player starts 2.5 from the track's z axis, within the first 100 units along it.
		Assert.Equal(2.5f, new Vector3(at.x, at.y, 0).magnitude, 2);
		Assert.InRange(at.z, 0, 100);

		Text banner = GameObject.Find("LevelInfo").GetComponent<Text>();
		float level2 = 0, scale = 0, later = 0;
		// The loop ends when the win screen shows, or after 2000 frames.
		for (int i = 0; i < 2000 && !wonInfo.activeSelf; i++)
		{
			Host.Frame();
			if (banner.enabled && banner.text == "LEVEL 2" && level2 == 0)
			{
				level2 = Time.time;
				scale = banner.transform.localScale.x;
			}
			// The last scale read within 1.1 s of LEVEL 2 first showing has had two growth steps,
			// hence the squared factor below.
			if (level2 > 0 && Time.time - level2 < 1.1f)
				later = banner.transform.localScale.x;
		}
		// The banner grows by 1% each half second.
		Assert.Equal(scale * 1.01f * 1.01f, later, 4);
		// The first segment has been destroyed, and a new one keeps the count at four.
		Assert.False(pieces[0]);
		Assert.Equal(4, Pieces(track).Length);
		Assert.True(wonInfo.activeSelf);
		// Winning sets the time scale to 0, and 100 more frames leave the cleared count at 1, so
		// the win is counted once.
		Assert.Equal(0, Time.timeScale);
		Host.Frames(100);
		Assert.Equal(1, LevelProgressTracker.levelsCleared);
	}

	[Fact]
	public void R2_RunnerTurnsTheTrackTakesHitsHealsAndDies()
	{
		racetrack_generator track = Track(1000);
		Host.Frame();
		float z = player.transform.position.z;
		Host.Frame();
		Assert.True(player.transform.position.z > z);
		Press("d", 10);
		Transform[] pieces = Pieces(track);
		// Steering with "d" turns the track: every segment shares one tilted right vector.
		Assert.True(pieces[0].right.x < 0.999f);
		Assert.All(pieces, p => Assert.Equal(pieces[0].right, p.right));

		GameObject obstacle = track.getObstacles().First(o => o.GetComponent<SpeedPowerup>() == null);
		Assert.Equal(Color.cyan, obstacle.GetComponent<Renderer>().material.color);
		Touch(player, "OnCollisionEnter", obstacle);
		Host.Frame();
		// getHealth rises while the player touches the obstacle: 1 after one frame and 2 after
		// eleven, when the obstacle shows Lerp(red, cyan, 0.9).
		Assert.Equal(1, player.getHealth());
		Host.Frames(10);
		Assert.Equal(2, player.getHealth());
		Assert.Equal(Color.Lerp(Color.red, Color.cyan, 0.9f), obstacle.GetComponent<Renderer>().material.color);
		Touch(player, "OnCollisionExit", obstacle);
		// After the player leaves, the value holds at 2 for 20 frames and drops to 1 by 40.
		Host.Frames(20);
		Assert.Equal(2, player.getHealth());
		Host.Frames(20);
		Assert.Equal(1, player.getHealth());

		Touch(player, "OnCollisionEnter", obstacle);
		// Staying in contact raises it to 20, which shows the game-over screen and sets the time
		// scale to 0.
		for (int i = 0; i < 1000 && !overInfo.activeSelf; i++)
			Host.Frame();
		Assert.True(overInfo.activeSelf);
		Assert.Equal(20, player.getHealth());
		Assert.Equal(0, Time.timeScale);
		Touch(player, "OnCollisionExit", obstacle);

		// resetScene reloads Racetrack with the time scale back at 1; reloadMainLevel likewise
		// restores it from 0 while going to HomeBase.
		ui.resetScene();
		Host.Frame();
		Assert.Equal("Racetrack", Application.loadedLevelName);
		Assert.Equal(0, Time.timeSinceLevelLoad);
		Assert.Equal(1, Time.timeScale);
		Press("escape");
		Assert.Equal("HomeBase", Application.loadedLevelName);
		Host.SetLevel("Racetrack");
		Time.timeScale = 0;
		ui.reloadMainLevel();
		Host.Frame();
		Assert.Equal("HomeBase", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void R3_OrbsChangeTheSpeedForTwoSeconds()
	{
		Track(1000);
		Host.Frame();
		GameObject fast = SpeedPowerup.createPowerUp(player), slow = SpeedPowerup.createPowerUp(player);
		fast.GetComponent<SpeedPowerup>().setSpeedPowerupToIncreasing(true);
		slow.GetComponent<SpeedPowerup>().setSpeedPowerupToIncreasing(false);
		// The increasing orb hides itself on contact and doubles the speed multiplier.
		Touch(fast.GetComponent<SpeedPowerup>(), "OnTriggerEnter", player);
		Assert.False(fast.activeSelf);
		Assert.Equal(2, SpeedPowerup.getSpeedMultiplier());
		// The multiplier is still 2 after 95 frames (1.9 s at 0.02 s a frame) and back to 1 by 105
		// (2.1 s); the decreasing orb halves it.
		Host.Frames(95);
		Assert.Equal(2, SpeedPowerup.getSpeedMultiplier());
		Host.Frames(10);
		Assert.Equal(1, SpeedPowerup.getSpeedMultiplier());
		Touch(slow.GetComponent<SpeedPowerup>(), "OnTriggerEnter", player);
		Assert.Equal(0.5f, SpeedPowerup.getSpeedMultiplier());
	}

	[Fact]
	public void R4_ObstaclesSpinAndSlideAcrossTheTrack()
	{
		Track(0);
		RotatingObstacle spinner = Add<RotatingObstacle>("Spinner");
		MovingObstacle mover = Add<MovingObstacle>("Mover");
		mover.transform.position = new Vector3(0, 0, 30);
		Host.Frame();
		float[] angles = new float[3];
		for (int i = 0; i < 3; i++, Host.Frame())
			angles[i] = spinner.transform.eulerAngles.z;
		// Maps the angle change into −180 to 180 so a wrap past 360 doesn't read as a jump: 2
		// after 358 gives 4.
		float step = Mathf.Repeat(angles[1] - angles[0] + 180, 360) - 180;
		Assert.NotEqual(0, step, 3);
		Assert.Equal(step, Mathf.Repeat(angles[2] - angles[1] + 180, 360) - 180, 3);

		Vector3 before = mover.transform.position;
		// A 0.01 s frame moves the mover half as far as the default frame after it, so its motion
		// scales with frame time.
		Host.Frame(0.01f);
		Vector3 half = mover.transform.position - before;
		Host.Frame();
		Assert.Equal(2 * half.magnitude, (mover.transform.position - before - half).magnitude, 4);

		Vector3 start = mover.transform.position, right = mover.transform.right;
		float farthest = 0;
		bool back = false;
		for (int i = 0; i < 300; i++)
		{
			Host.Frame();
			Vector3 at = mover.transform.position;
			// A near-zero cross product with the starting right vector keeps the mover on one line
			// along that axis.
			Assert.True(Vector3.Cross(at - start, right).magnitude < 0.001f);
			float r = new Vector3(at.x, at.y, 0).magnitude;
			// The clamp keeps the largest radius seen, and back records a return inside 3 after
			// the mover has passed 3.5.
			farthest = Mathf.Clamp(farthest, r, 100);
			back |= farthest > 3.5f && r < 3;
		}
		Assert.True(back);
		Assert.InRange(farthest, 3.5f, 3.65f);
	}

	[Fact]
	public void R5_ChaseCameraLightsThePlayerAndShrinksPassedObstacles()
	{
		racetrack_generator track = Track(0);
		GameObject camera = Obj("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		PlayerCamera chase = camera.AddComponent<PlayerCamera>();
		chase.distanceAway = 10;
		chase.distanceUp = 3;
		Light spot = Add<Light>("Spotlight", parent: camera);
		Host.Frame();
		Vector3 at = player.transform.position;
		Assert.Equal(at.z - 10, camera.transform.position.z, 3);
		Assert.True(Vector3.Dot(camera.transform.forward, (at - camera.transform.position).normalized) > 0.999f);
		// The lamp index is (z + 7.5) / 10, truncated: a player at z 12.5 maps to child 2 of the
		// first wall segment's Left Walls.
		Transform lamp = Pieces(track, "Cylindical Racetrack Walls")[0].Find("Left Walls").GetChild((int)((at.z + 7.5f) / 10));
		Assert.Equal(lamp.GetComponent<Renderer>().material.GetColor("_EmissionColor"), spot.color);

		GameObject passed = track.getObstacles()[0];
		// An obstacle put 5 behind the player is passed: the next frame drops it from the obstacle
		// list and scales it to 0.9, then to 0.81 the frame after.
		passed.transform.position = new Vector3(0, 0, at.z - 5);
		Vector3 size = passed.transform.localScale;
		Host.Frame();
		Assert.DoesNotContain(passed, track.getObstacles());
		Assert.Equal(size * 0.9f, passed.transform.localScale);
		Host.Frame();
		Assert.Equal(size * 0.81f, passed.transform.localScale);
		Assert.True(passed);
		// Only after 4.1 s of real time and two more frames is the passed obstacle destroyed.
		System.Threading.Thread.Sleep(4100);
		Host.Frames(2);
		Assert.False(passed);
	}
}
