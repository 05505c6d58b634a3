/*
 * Places objects that each carry one movement or display component and runs frames to check where
 * they end up. The cases are a camera orbiting a centre, two kinds of thief following waypoints, a
 * follower closing on a dog, a patrolling animal, fleeing animals, an off-screen arrow and a
 * scrolling texture. The constructor's Level.Load gives each test a fresh level. Some tests load a
 * numbered level instead, because the thief's camera depends on the level. Helpers build tagged
 * colliders, thieves and iTweenPath objects whose cubesArr holds the path points.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The camera, the thief, the followers, the animals, the arrow and
// the scroller, each run by the stand-in's frame loop.
public class MovementTests
{
	public MovementTests() { Level.Load(); }

	[Fact]
	public void CameraOrbitsItsCentreBySpeedDegreesASecondWhileRotating()
	{
		// Orbiting at 30 degrees a second from (10, 0, 0) around the origin gives (10·cos 30°, 0,
		// −10·sin 30°) = (8.66, 0, −5) after one second, with yaw 30.
		GameObject cam = Level.Make("Camera", typeof(CFX_Demo_RotateCamera));
		cam.transform.position = new Vector3(10, 0, 0);
		cam.GetComponent<CFX_Demo_RotateCamera>().rotationCenter = new GameObject("Centre").transform;
		Engine.Run(1f);
		Assert.Equal(8.66f, cam.transform.position.x, 2);
		Assert.Equal(-5f, cam.transform.position.z, 2);
		Assert.Equal(30f, cam.transform.eulerAngles.y, 1);

		// rotating is static, so it is set back to true to keep it from carrying over into other
		// tests.
		CFX_Demo_RotateCamera.rotating = false;
		Engine.Run(1f);
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal(30f, cam.transform.eulerAngles.y, 1);
	}

	/// <summary>
	/// The name and the tag are the same, and the BoxCollider is what the trigger messages are
	/// given.
	/// </summary>
	static GameObject Tagged(string tag, Vector3 position)
	{
		GameObject go = Level.Make(tag, typeof(BoxCollider));
		go.tag = tag;
		go.transform.position = position;
		return go;
	}

	static EnemyRun Thief(params GameObject[] waypoints)
	{
		GameObject thief = Level.Make("Thief", typeof(Rigidbody), typeof(AudioSource), typeof(EnemyRun));
		Level.AddClips(thief, "run", "fall");
		EnemyRun run = thief.GetComponent<EnemyRun>();
		run.waypoints = System.Array.ConvertAll(waypoints, w => w.transform);
		run.cam = new GameObject("ThiefCam");
		// The thief camera starts hidden so that turning it on after a catch can be seen.
		run.cam.SetActive(false);
		return run;
	}

	[Fact]
	public void ThiefRunsEightUnitsASecondAndFallsOnceWhenCaught()
	{
		// Level 2 turns the camera on about 2 s after the fall. The thief covers 8 units along z
		// in one second toward its waypoint and stops where it is when caught.
		Level.Load(2, "L2");
		EnemyRun run = Thief(Tagged("Waypoint", new Vector3(0, 0, 100)));
		Engine.Run(1f);
		Assert.Equal(8f, run.transform.position.z, 1);
		Assert.True(run.animation.IsPlaying("run"));

		run.caught = true;
		Engine.Run(0.1f);
		Assert.True(run.rigidbody.isKinematic);
		Assert.True(run.audio.isPlaying);
		Assert.True(run.animation.IsPlaying("fall"));
		Assert.Equal(WrapMode.Once, run.animation.wrapMode);
		Assert.Equal(8f, run.transform.position.z, 1);
		Assert.False(run.cam.activeInHierarchy);
		Engine.Run(2f);
		Assert.True(run.cam.activeInHierarchy);
	}

	[Fact]
	public void ThiefCameraStaysOffOutsideLevelsTwoAndFive()
	{
		// With the default level the thief still falls, but the camera never comes on.
		EnemyRun run = Thief(Tagged("Waypoint", new Vector3(0, 0, 100)));
		Engine.Run(0.1f);
		run.caught = true;
		Engine.Run(3f);
		Assert.True(run.animation.IsPlaying("fall"));
		Assert.False(run.cam.activeInHierarchy);
	}

	[Fact]
	public void WaypointTagsAdvanceWrapStepPastAndStopTheThief()
	{
		GameObject first = Tagged("Waypoint", new Vector3(0, 0, 100)), second = Tagged("Waypoint", new Vector3(100, 0, 0));
		GameObject last = Tagged("LastWaypoint", new Vector3(0, 0, -100)), escape = Tagged("EscapePoint", new Vector3(0, 0, 10));
		EnemyRun run = Thief(first, second, last);
		Engine.Run(0.1f);
		// Each Waypoint trigger moves the index on by one, and at index 2 of three waypoints the
		// next one wraps it back to 0. LastWaypoint moves it on and disables its own collider.
		run.gameObject.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
		Assert.Equal(1, run.curretTargetNumber);
		run.gameObject.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
		Assert.Equal(2, run.curretTargetNumber);
		run.gameObject.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
		Assert.Equal(0, run.curretTargetNumber);

		run.gameObject.SendMessage("OnTriggerEnter", last.GetComponent<Collider>());
		Assert.Equal(1, run.curretTargetNumber);
		Assert.False(last.GetComponent<Collider>().enabled);

		// The index is now 1, the waypoint at (100, 0, 0), so x grows. EscapePoint then sets
		// escaped, disables its collider and freezes the position.
		Engine.Run(0.5f);
		Assert.True(run.transform.position.x > 3f);
		run.gameObject.SendMessage("OnTriggerEnter", escape.GetComponent<Collider>());
		Assert.True(run.escaped);
		Assert.False(escape.GetComponent<Collider>().enabled);
		Vector3 stopped = run.transform.position;
		Engine.Run(0.5f);
		Assert.Equal(stopped, run.transform.position);
	}

	[Fact]
	public void AnimatorThiefSteersTowardItsWaypointAndFallsWhenCaught()
	{
		// This thief steers rather than moving itself: its Animator gets Speed 5, it turns to yaw
		// 90 to face the waypoint on +x, and its position stays at the origin.
		Level.Load(5, "L5");
		GameObject thief = Level.Make("Thief", typeof(Rigidbody), typeof(AudioSource), typeof(Animator), typeof(EnemyRunMechAnim));
		EnemyRunMechAnim run = thief.GetComponent<EnemyRunMechAnim>();
		run.waypoints = new[] { Tagged("Waypoint", new Vector3(100, 0, 0)).transform };
		run.cam = new GameObject("ThiefCam");
		run.cam.SetActive(false);
		Engine.Run(0.1f);
		Assert.Equal(5f, thief.GetComponent<Animator>().GetFloat("Speed"));
		Assert.Equal(90f, thief.transform.eulerAngles.y, 1);
		Assert.Equal(Vector3.zero, thief.transform.position);

		run.caught = true;
		Engine.Run(0.1f);
		Assert.True(thief.GetComponent<Animator>().GetBool("Fall"));
		Assert.True(run.rigidbody.isKinematic && run.audio.isPlaying);
		Engine.Run(2f);
		Assert.True(run.cam.activeInHierarchy);
	}

	[Fact]
	public void FollowerWalksToTheDogAndStandsWithinFifteenUnits()
	{
		GameObject follower = Level.Make("Policeman", typeof(Animator), typeof(FollowDog));
		// The dog is 20 units ahead. With speed 0.3 the follower moves 5 units a second, so it is
		// at z 2.5 after 0.5 s. It stops at z 5, which is 15 units from the dog, and speed falls
		// to 0.
		follower.GetComponent<FollowDog>().dog = new GameObject("Dog").transform;
		follower.GetComponent<FollowDog>().dog.position = new Vector3(0, 0, 20);
		Engine.Run(0.5f);
		Assert.Equal(0.3f, follower.GetComponent<Animator>().GetFloat("speed"));
		Assert.Equal(2.5f, follower.transform.position.z, 2);
		Engine.Run(2f);
		Assert.Equal(0f, follower.GetComponent<Animator>().GetFloat("speed"));
		Assert.Equal(5f, follower.transform.position.z, 0);
	}

	static GameObject Path(string name, params Vector3[] points)
	{
		GameObject path = Level.Make(name, typeof(iTweenPath));
		// Each path point becomes a cube, and cubesArr keeps them in order.
		path.GetComponent<iTweenPath>().cubesArr = System.Array.ConvertAll(points, p =>
		{
			GameObject cube = new GameObject("Cube");
			cube.transform.position = p;
			return cube;
		});
		return path;
	}

	[Fact]
	public void PatrolWalksCubeToCubeInALoopWhileThePlayerIsNear()
	{
		GameObject path = Path("Path", new Vector3(0, 0, 10), new Vector3(10, 0, 10));
		GameObject[] cubes = path.GetComponent<iTweenPath>().cubesArr;
		GameObject animal = Level.Make("Deer", typeof(NavMeshAgent), typeof(Animator), typeof(NavAgentMove));
		animal.GetComponent<NavMeshAgent>().speed = 10;
		Level.AddClips(animal, "idle", "run");
		NavAgentMove move = animal.GetComponent<NavAgentMove>();
		move.MoveOnPath = path;
		move.Player = new GameObject("Player");
		move.IdleAnimation = animal.animation["idle"].clip;
		move.RunningAnimation = animal.animation["run"].clip;

		List<GameObject> targets = new List<GameObject>();
		// Runs 300 frames of 0.02 s and records FollowObject each time it changes. The patrol is
		// expected to loop cube 0, cube 1, cube 0, cube 1.
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Frame(0.02f);
			if (move.FollowObject != null && (targets.Count == 0 || targets[targets.Count - 1] != move.FollowObject)) targets.Add(move.FollowObject);
			if (frame == 50) Assert.True(animal.animation.IsPlaying("run"));
		}
		Assert.Equal(new[] { cubes[0], cubes[1], cubes[0], cubes[1] }, targets.GetRange(0, 4));

		// Moving the player 200 units away stops the animal on idle with CanMove false.
		move.Player.transform.position = new Vector3(0, 0, 200);
		Engine.Run(0.1f);
		Vector3 halted = animal.transform.position;
		Engine.Run(0.5f);
		Assert.Equal(halted, animal.transform.position);
		Assert.True(animal.animation.IsPlaying("idle"));
		Assert.False(move.CanMove);
	}

	static VicinityCheck Animal(Vector3 playerAt, params Vector3[] pathPoints)
	{
		GameObject animal = Level.Make("Zebra", typeof(AudioSource), typeof(VicinityCheck));
		Level.AddClips(animal, "idle", "run");
		// Audio starts disabled so that enabling it on flight can be seen.
		animal.GetComponent<AudioSource>().enabled = false;
		VicinityCheck check = animal.GetComponent<VicinityCheck>();
		check.player = new GameObject("Player");
		check.player.transform.position = playerAt;
		check.pathGameObj = Path("FleePath", pathPoints);
		check.speed = 0.01f;
		check.IdleAnimation = animal.animation["idle"].clip;
		check.RunningAnimation = animal.animation["run"].clip;
		return check;
	}

	[Fact]
	public void AnimalFleesForwardAlongItsPathAndStopsBeyondTheWidenedDistance()
	{
		// The player is behind the animal, so it runs forward toward x 100, facing 90, and widens
		// ScareDist to 50. It stops near x 49, where its distance from the player, √(49² + 10²) ≈
		// 50, passes the widened range. ScareDist then returns to 30.
		VicinityCheck check = Animal(new Vector3(0, 0, -10), Vector3.zero, new Vector3(100, 0, 0));
		Engine.Run(0.5f);
		Assert.Equal(50f, check.ScareDist);
		Assert.True(check.animation.IsPlaying("run") && check.audio.enabled);
		Assert.Equal(25f, check.transform.position.x, 1);
		Assert.Equal(90f, check.transform.eulerAngles.y, 1);

		Engine.Run(1.5f);
		Assert.Equal(49f, check.transform.position.x, 1);
		Assert.Equal(30f, check.ScareDist);
		Assert.True(check.animation.IsPlaying("idle"));
		Assert.False(check.audio.enabled);
	}

	[Fact]
	public void AnimalFleesBackwardAlongItsPathWhenThePlayerIsAhead()
	{
		// With the player ahead, the animal runs back toward −100, facing 270, and stops at the
		// mirrored x −49.
		VicinityCheck check = Animal(new Vector3(0, 0, 10), new Vector3(-100, 0, 0), Vector3.zero);
		Engine.Run(2f);
		Assert.Equal(-49f, check.transform.position.x, 1);
		Assert.Equal(270f, check.transform.eulerAngles.y, 1);
		Assert.True(check.animation.IsPlaying("idle"));
	}

	[Fact]
	public void ArrowIsDrawnAtTheScreenEdgeTowardTheTargetAndTurnedWhenItIsLeft()
	{
		GameObject cam = Level.Make("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		GameObject target = new GameObject("Thief");
		target.transform.position = new Vector3(100, 0, 10);
		arrowTest arrow = Level.Make("Arrow", typeof(arrowTest)).GetComponent<arrowTest>();
		arrow.goTarget = target.transform;
		arrow.targetArrow = new Texture();
		Engine.Run(0.02f);
		// A target to the right is drawn at Screen.width − 50 with angle 0. A target to the left
		// is drawn at x 0 and turned 180.
		Assert.Same(arrow.targetArrow, GUI.drawnTexture);
		Assert.Equal(Screen.width - 50, GUI.drawnRect.x);
		Assert.Equal(0f, GUI.drawnAngle);

		target.transform.position = new Vector3(-100, 0, 10);
		Engine.Run(0.02f);
		Assert.Equal(0f, GUI.drawnRect.x);
		Assert.Equal(180f, GUI.drawnAngle);

		// After the target is destroyed, the new texture is never drawn.
		Object.Destroy(target);
		arrow.targetArrow = new Texture();
		Engine.Run(0.02f);
		Assert.NotSame(arrow.targetArrow, GUI.drawnTexture);
	}

	[Fact]
	public void TextureOffsetIsTimeTimesEachSpeed()
	{
		GameObject water = Level.Make("Water", typeof(MeshRenderer), typeof(ScrollUV));
		water.GetComponent<Renderer>().material = new Material();
		water.GetComponent<ScrollUV>().scrollSpeed_Y = 0.25f;
		// Only the y speed is set. The x offset is expected to use a speed of 0.5.
		Engine.Run(1f);
		Vector2 offset = water.GetComponent<Renderer>().material.mainTextureOffset;
		Assert.Equal(Time.time * 0.5f, offset.x, 4);
		Assert.Equal(Time.time * 0.25f, offset.y, 4);
	}
}
