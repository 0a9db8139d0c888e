/*
 * Checks the single rules the rounds and screens rest on. These are the message queue's timing,
 * the catcher's hold and fail checks, the hooks and the box effects. They also include how the
 * emitter picks and places toys, the camera's views and drags, the move buttons in each view, and
 * the angle and touch helpers. Small helpers load the race scene or lower the claw, so each test
 * starts from the same point.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// Keeps each value sent as msgHello, so the test sees the order and number of deliveries.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public readonly List<object> got = new List<object>();

		void msgHello(object value) { got.Add(value); }
	}

	[Fact]
	public void MsgQueueDeliversADueMessageACall()
	{
		World.Fresh();
		Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
		var queue = new MsgQueue();
		// The later message goes in first. After 0.6 s both are due, yet one Update delivers only
		// value 1 and the next delivers 2. So the queue hands out one message per call, in the
		// order added.
		queue.Add(new MsgElement(0.5f, receiver.gameObject, "msgHello", 1));
		queue.Add(new MsgElement(0.2f, receiver.gameObject, "msgHello", 2));

		// Nothing arrives at once, since neither delay has passed.
		queue.Update();
		Assert.Empty(receiver.got);
		Commands.Wait(0.6f);
		queue.Update();
		Assert.Equal(new object[] { 1 }, receiver.got);
		queue.Update();
		Assert.Equal(new object[] { 1, 2 }, receiver.got);
	}

	/// <summary>
	/// Lowers the claw with the given fail rates, hooks toy 0 and waits for the lift. It then
	/// optionally puts the catcher in the slip region and waits until it moves, so every case is
	/// judged at the same point.
	/// </summary>
	static GameObject Grab(int liftFail, int moveFail, int fallFail, bool slip)
	{
		GameObject toy = World.LowerClaw(liftFail, moveFail, fallFail)[0];
		Commands.Hit("CrookCheck", toy.name + "/Body");
		Catcher catcher = World.Get<Catcher>("Catcher");
		World.Until(() => catcher.GetCatcherState() == CATCHER_STATE.CS_UP);
		if (slip)
		{
			Commands.Hit("SlipRegion", "Catcher");
		}
		World.Until(() => catcher.GetCatcherState() == CATCHER_STATE.CS_MOVE);
		return toy;
	}

	[Theory]
	[InlineData(0, 0, 0, false, true)]		// held up to the top
	[InlineData(100, 0, 0, false, false)]	// the lift fails: never held
	[InlineData(0, 100, 0, false, false)]	// the move fails: dropped at the top
	[InlineData(0, 0, 100, true, false)]	// it slips in the slip zone
	[InlineData(0, 0, 100, false, true)]	// no slip outside the zone
	public void CatcherHoldsTheToyUnlessAFailCheckDropsIt(int lift, int move, int fall, bool slip, bool held)
	{
		GameObject toy = Grab(lift, move, fall, slip);

		// A held toy has a parent and is kinematic, while a dropped one is neither.
		Assert.Equal(held, toy.transform.parent != null);
		Assert.Equal(held, toy.rigidbody.isKinematic);
	}

	[Fact]
	public void HooksCloseOverTimeButLiftAtOnceWhenAllThreeGrip()
	{
		GameObject toy = World.LowerClaw()[0];
		Catcher catcher = World.Get<Catcher>("Catcher");
		Commands.Hit("Crook1", toy.name + "/Body");
		Commands.Hit("Crook2", toy.name + "/Body");
		// Two of three hooks leave the catcher catching; the third lifts at once.
		Assert.Equal(CATCHER_STATE.CS_CATCH, catcher.GetCatcherState());

		Commands.Hit("Crook3", toy.name + "/Body");
		Assert.Equal(CATCHER_STATE.CS_UP, catcher.GetCatcherState());
	}

	[Fact]
	public void TheBoxGlowsBetweenRoundsAndScrollsWhileTheClawPlays()
	{
		World.Load(GD.SCN_RACE00);
		Material box = World.Get<Renderer>("MainBox").material;
		Commands.Wait(0.3f);
		// Before a coin, the box's alpha tween runs.
		Assert.True(World.Get<Tween_Alpha>("MainBox").enabled);

		Commands.Click("PutMoneyBtn");
		Commands.Wait(0.3f);
		Assert.False(World.Get<Tween_Alpha>("MainBox").enabled);
		// After the coin the alpha tween stops and the texture tween runs. Alpha is full and the
		// texture is boxTexture.
		Assert.True(World.Get<Tween_Texture>("MainBox").enabled);
		Assert.Equal(1.0f, box.color.a);
		Assert.Equal("boxTexture", box.mainTexture.name);
	}

	/// <summary>
	/// Loads the race scene with an optional setup and returns its emitter.
	/// </summary>
	static Emitter Machine(System.Action setup = null)
	{
		World.Load(GD.SCN_RACE00, setup);
		return World.Get<Emitter>("Emitter");
	}

	static string[] ToyTypes()
	{
		return World.Toys().Select(o => o.GetComponent<Toy>().mToyType).ToArray();
	}

	[Fact]
	public void EmitterPlacesOneToyOfEachTargetKindThenFillsWithThem()
	{
		Emitter emitter = Machine();
		// Turns the four target kind indexes into type names to compare with the placed toys.
		string[] kinds = GD.mCatchToyKindIndex.Select(i => GD.KEY_TOYTYPE[i]).ToArray();

		Assert.Equal(4, kinds.Distinct().Count());
		Assert.Equal(10, ToyTypes().Length);
		// Ten toys are placed. The first four are one of each target kind in order, and the rest
		// are drawn from the same kinds. With nothing bought, no target is a bought item.
		Assert.Equal(kinds, ToyTypes().Take(4));
		Assert.All(ToyTypes(), t => Assert.Contains(t, kinds));
		Assert.DoesNotContain(GD.mBuyToyItemName, kinds.Contains);
		BoxCollider[] boxes = emitter.mRegion.GetComponentsInChildren<BoxCollider>();
		foreach (GameObject toy in World.Toys())
		{
			// Each toy must lie within one of the region's box colliders.
			Assert.Contains(boxes, b => Inside(toy.transform.position - b.transform.position - b.center, b.size));
		}
	}

	/// <summary>
	/// Compares each axis of the offset against half the box size, so a point on a face counts as
	/// inside.
	/// </summary>
	static bool Inside(Vector3 offset, Vector3 size)
	{
		return Mathf.Abs(offset.x) <= size.x / 2 && Mathf.Abs(offset.y) <= size.y / 2 && Mathf.Abs(offset.z) <= size.z / 2;
	}

	[Fact]
	public void BoughtKindsJoinThePool()
	{
		Emitter emitter = Machine();
		// Two kinds plus items 0 and 5 bought make exactly four, so the targets are expected to be
		// those four, compared in sorted order.
		emitter.mObjectKinds = emitter.mObjectKinds.Take(2).ToArray();
		GD.mBuyToyItemState[0] = GD.mBuyToyItemState[5] = true;

		emitter.ResetEmitter();

		string[] pool = emitter.mObjectKinds.Select(k => k.GetComponent<Toy>().mToyType).Concat(new[] { GD.mBuyToyItemName[0], GD.mBuyToyItemName[5] }).ToArray();
		Assert.Equal(pool.OrderBy(t => t), GD.mCatchToyKindIndex.Select(i => GD.KEY_TOYTYPE[i]).OrderBy(t => t));
	}

	[Fact]
	public void CaughtKindsStayUntilAllAreCaughtThenTheMachineRefills()
	{
		Emitter emitter = Machine();
		ushort kept = GD.mCatchToyKindIndex[1];
		// A kind marked caught keeps its slot and state through a reset and is not chosen for
		// another slot.
		GD.mCatchToyKindState[1] = true;
		emitter.ResetEmitter();
		Assert.Equal(kept, GD.mCatchToyKindIndex[1]);
		Assert.True(GD.mCatchToyKindState[1]);
		Assert.Equal(1, GD.mCatchToyKindIndex.Count(i => i == kept));

		for (int i = 0; i < 4; i++) GD.mCatchToyKindState[i] = true;
		// With all four caught, the exit-count message clears every caught flag and the machine
		// fills again with ten toys.
		GameObject.Find("Race").SendMessage("msgExitCount", null);
		Commands.Frame();
		Assert.DoesNotContain(true, GD.mCatchToyKindState);
		Assert.Equal(10, ToyTypes().Length);
	}

	static MainCamera Camera()
	{
		World.Load(GD.SCN_RACE00);
		return World.Get<MainCamera>("Camera");
	}

	[Fact]
	public void CameraTurnsBetweenThreeViewsAndIgnoresTurnsPastAnEdge()
	{
		MainCamera camera = Camera();
		// A tap on the left turns to the right view: 270 degrees, x at 10. A second left tap
		// changes nothing, and a tap on the right comes back to the centre.
		Commands.Tap(100, 320);
		Commands.Wait(1.1f);
		Assert.Equal(CAMERA_STATE.CAMS_RIGHT, camera.cameraState);
		Assert.Equal(270.0f, camera.transform.eulerAngles.y, 1);
		Assert.Equal(10.0f, camera.transform.position.x, 1);

		Commands.Tap(100, 320);
		Commands.Wait(1.1f);
		Assert.Equal(CAMERA_STATE.CAMS_RIGHT, camera.cameraState);

		Commands.Tap(900, 320);
		Commands.Wait(1.1f);
		Assert.Equal(CAMERA_STATE.CAMS_CENTER, camera.cameraState);
		Assert.Equal(0.0f, camera.transform.eulerAngles.y, 1);
	}

	/// <summary>The camera's turn about Y, from -180 to 180.</summary>
	static float Turn(MainCamera camera)
	{
		// For example, 341.25 comes back as -18.75, while angles up to 180 stay as they are.
		float y = camera.transform.eulerAngles.y;
		return y > 180.0f ? y - 360.0f : y;
	}

	[Theory]
	[InlineData(300, 100, -18.75f, CAMERA_STATE.CAMS_CENTER, 0.0f)]		// a short drag springs back
	[InlineData(100, 700, 56.25f, CAMERA_STATE.CAMS_LEFT, 90.0f)]		// a long one turns to the next view
	public void CameraDrag(float from, float to, float dragged, CAMERA_STATE state, float angle)
	{
		MainCamera camera = Camera();
		Commands.Drag(from, to);
		Commands.Frame();
		// The drag counts once (a screen width is 90 degrees), and the animation runs from there.
		Assert.InRange(Turn(camera) - dragged, 2.9f, 6.1f);
		Commands.Wait(1.1f);

		Assert.Equal(state, camera.cameraState);
		Assert.Equal(angle, camera.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ADragCutOffByTheExitPromptKeepsItsAngle()
	{
		MainCamera camera = Camera();
		// Holds the mouse across two frames to drag 200 pixels left, then opens the exit prompt
		// before the release.
		Input.mouseHeld = true;
		Input.mousePosition = new Vector3(300, 320, 0);
		Commands.Frame();
		Input.mousePosition = new Vector3(100, 320, 0);
		Commands.Frame();
		Commands.Click("ExitBtn");
		Input.mouseHeld = false;
		Commands.Frame();
		// The cut drag keeps its -18.75 degrees instead of springing back.
		Assert.Equal(-18.75f, Turn(camera), 1);

		// The next turn to the right view starts from the dragged angle, not from the centre.
		Commands.Click("NoBtn");
		Commands.Tap(100, 320);
		Commands.Wait(0.5f);
		Assert.InRange(Turn(camera), -70.0f, -60.0f);
	}

	[Theory]
	[InlineData(CAMERA_STATE.CAMS_CENTER, "RightBtn", 1, 0)]
	[InlineData(CAMERA_STATE.CAMS_CENTER, "ForwardBtn", 0, 1)]
	[InlineData(CAMERA_STATE.CAMS_RIGHT, "RightBtn", 0, 1)]
	[InlineData(CAMERA_STATE.CAMS_RIGHT, "ForwardBtn", -1, 0)]
	[InlineData(CAMERA_STATE.CAMS_LEFT, "RightBtn", 0, -1)]
	[InlineData(CAMERA_STATE.CAMS_LEFT, "ForwardBtn", 1, 0)]
	public void MoveButtonsFollowTheCameraView(CAMERA_STATE view, string button, int dx, int dz)
	{
		// The view is set directly, with no turn, and the coin brings out the claw whose position
		// is measured.
		Camera().cameraState = view;
		Commands.Click("PutMoneyBtn");
		Transform claw = GameObject.Find("Claw(Clone)").transform;
		Vector3 start = claw.position;

		Commands.Press(button, true);
		Commands.Wait(0.5f);
		Commands.Press(button, false);
		Commands.Wait(0.2f);

		// Rounding to three places before taking the sign makes drift under 0.0005 count as no
		// move. For example, in the right view RightBtn moves along +z only.
		Vector3 moved = claw.position - start;
		Assert.Equal(dx, System.Math.Sign(System.Math.Round(moved.x, 3)));
		Assert.Equal(dz, System.Math.Sign(System.Math.Round(moved.z, 3)));
	}

	[Fact]
	public void UtilAnglesAndToucherCoordinates()
	{
		World.Fresh();
		// -400 plus 360 gives -40 and 370 less 360 gives 10, both within range. 120 is clamped to
		// 90.
		Assert.Equal(-40.0f, Util.ClampAngle(-400.0f, -90.0f, 90.0f));
		Assert.Equal(10.0f, Util.ClampAngle(370.0f, -90.0f, 90.0f));
		Assert.Equal(90.0f, Util.ClampAngle(120.0f, -90.0f, 90.0f));
		// Angles run counterclockwise from the right, 0 to 360: straight down is 270 and up-left
		// is 135.
		Assert.Equal(270.0f, Util.GetAngleFromRightToVector(new Vector2(0, -1)), 3);
		Assert.Equal(135.0f, Util.GetAngleFromRightToVector(new Vector2(-1, 1)), 3);

		Input.mouseHeld = true;
		Input.mousePosition = new Vector3(100, 140, 0);
		// The position is flipped against a height of 640, so y 140 becomes 500. IsTouched holds
		// on the first frame of the press only.
		Commands.Frame();
		Assert.True(Toucher.IsTouched());
		Assert.Equal(new Vector2(100, 500), Toucher.GetPos());
		Input.mousePosition = new Vector3(130, 140, 0);
		// A touch wins over the mouse: (200, 40) gives (200, 600), and the delta from (100, 500)
		// is (100, 100).
		Input.touches = new[] { new Touch { position = new Vector2(200, 40), phase = TouchPhase.Moved } };
		Commands.Frame();
		Assert.False(Toucher.IsTouched());
		Assert.Equal(new Vector2(200, 600), Toucher.GetPos());
		Assert.Equal(new Vector2(100, 100), Toucher.GetDelta());
		Input.mouseHeld = false;
		Input.touches = new[] { new Touch { position = new Vector2(200, 40), phase = TouchPhase.Ended } };
		Commands.Frame();
		// An ended touch with the mouse up reports a release and no longer touching.
		Assert.True(Toucher.IsUntouched());
		Assert.False(Toucher.IsTouching());
	}
}
