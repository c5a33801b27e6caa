/*
 * Loads the Gameplay scene after boot and checks the background layers, the wheel track pool, the
 * touch agent and the touch pad against camera moves and fake input set on Host. Follow places the
 * camera at an x and runs one frame so the layers react. Watch routes both the agent's own event
 * and per-collider handlers into one list, and Frame clears that list and runs one frame. Each
 * assert therefore sees one frame's events in the order they fired.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GameplayTests {
	/// <summary>
	/// The camera is reached through the gameplay controller's environment and camera manager.
	/// </summary>
	static Camera Camera() { return GameplayControllerBase.Instance.environment.cameraManager.cameraInfo.myCamera; }

	static void Follow(float x) {
		// Only x changes; y stays 0 and z stays -10, so each call is a pure horizontal follow.
		Camera().transform.position = new Vector3(x, 0, -10);
		Play.Frames();
	}

	[Fact]
	public void TheEqualLayerRecyclesEachItemOneSpacingAfterTheLast() {
		Play.Boot();
		Play.Load("Gameplay");
		BackgroundEqualLayer trees = Play.Find<BackgroundEqualLayer>();
		// The camera steps one unit at a time up to 60. After every step the sorted item x
		// positions stay exactly 10 apart, so moving an item to the far end never leaves a gap or
		// an overlap.
		for (int x = 0; x <= 60; x++) {
			Follow(x);
			float[] xs = trees.items.Select(t => t.position.x).OrderBy(v => v).ToArray();
			for (int i = 1; i < xs.Length; i++) Assert.Equal(10f, xs[i] - xs[i - 1]);
		}
		// After the camera reaches 60, item 1 sits at x 50. This is consistent with each recycled
		// item being placed one spacing past the current last item.
		Assert.Equal(50f, trees.items[1].position.x);
	}

	[Fact]
	public void ShopsStandEndToEndFromTheCameraAndTheLeftmostMovesToTheEnd() {
		Play.Boot();
		Play.Load("Gameplay");
		BackgroundElement[] shops = Play.Find<BackgroundShopsLayer>().elements;
		float left = GameplayControllerBase.Instance.environment.cameraManager.cameraInfo.CameraBounds.xMin;
		// A shop's left edge is its position plus its streetSurface.xMin. At start, the first
		// shop's edge lies on the camera's left bound and each later shop starts at the previous
		// shop's LastX.
		Assert.Equal(left, shops[0].myTransform.position.x + shops[0].streetSurface.xMin, 3);
		Assert.Equal(shops[0].LastX, shops[1].myTransform.position.x + shops[1].streetSurface.xMin, 3);
		Assert.Equal(shops[1].LastX, shops[2].myTransform.position.x + shops[2].streetSurface.xMin, 3);

		// At 5.9 the first shop has not moved, and at 6.1 it has moved to start at the third
		// shop's LastX. The switch happens between these two camera positions.
		Follow(5.9f);
		Assert.Equal(left, shops[0].myTransform.position.x + shops[0].streetSurface.xMin, 3);
		Follow(6.1f);
		Assert.Equal(shops[2].LastX, shops[0].myTransform.position.x + shops[0].streetSurface.xMin, 3);
		// After further recycling at 30, the shops are still end to end.
		Follow(30);
		Assert.Equal(shops[0].LastX, shops[1].myTransform.position.x + shops[1].streetSurface.xMin, 3);
	}

	[Fact]
	public void WheelTracksArePooledAndReusedOldestFirst() {
		Play.Boot();
		Play.Load("Gameplay");
		Play.Frames();
		WheelTrackManager tracks = Play.Find<WheelTrackManager>();
		// The pool is found as the children of poolTransform. There are five copies, named
		// WheelTrack and WheelTrack1 to WheelTrack4.
		Transform[] pool = Host.Objects.Select(go => go.transform).Where(t => t.parent == tracks.poolTransform).ToArray();
		Assert.Equal(new[] { "WheelTrack", "WheelTrack1", "WheelTrack2", "WheelTrack3", "WheelTrack4" }, pool.Select(t => t.name));
		// Every pooled copy takes the sample's local scale.
		Assert.All(pool, t => Assert.Equal(tracks.sampleTransform.localScale, t.localScale));

		// Six activations go into the pool.
		for (int i = 1; i <= 6; i++) tracks.Activate(new Vector3(i, 0, 0));
		// The asserts trace the rotation: the second activation lands on pool[2], the fifth on the
		// sample and the sixth on pool[1]. The oldest placed track is reused first, and z is set
		// to 0.5 whatever z is passed.
		Assert.Equal(new Vector3(5, 0, 0.5f), tracks.sampleTransform.position);
		Assert.Equal(new Vector3(6, 0, 0.5f), pool[1].position);
		Assert.Equal(new Vector3(2, 0, 0.5f), pool[2].position);
	}

	static Collider2D Box(string name, float x, int layer = 0) {
		var go = new GameObject(name) { layer = layer };
		go.transform.position = new Vector3(x, 0, 0);
		return go.AddComponent<Collider2D>();
	}

	static List<string> Watch(TouchAgent agent, params Collider2D[] boxes) {
		var events = new List<string>();
		// Agent events are recorded as "event fingerId" and collider events as "name event". The
		// two formats tell them apart in one list.
		agent.OnTouchEvent += (ref TouchAgent.FingerTracker f, TouchAgent.TouchEvent e) => events.Add(e + " " + f.TouchID);
		foreach (Collider2D box in boxes)
			agent.RegisterColliderHandler(box, (ref TouchAgent.FingerTracker f, TouchAgent.ColliderTouchEvent e) => events.Add(box.name + " " + e));
		return events;
	}

	static List<string> Frame(List<string> events) {
		events.Clear();
		Play.Frames();
		return events;
	}

	[Fact]
	public void TheMouseTouchesStaysMovesAcrossCollidersAndLetsGo() {
		Play.Boot();
		Play.Load("Gameplay");
		TouchAgent agent = Play.Find<TouchAgent>();
		List<string> events = Watch(agent, Box("A", 0), Box("B", 2));

		Host.MouseDown = true;
		// A press at screen point (640, 360) hits A, and the mouse reports as finger 0. The
		// collider handler fires before the agent's own event.
		Host.MousePosition = new Vector3(640, 360, 0);
		Assert.Equal(new[] { "A Touched", "Touched 0" }, Frame(events));
		// Held is set again before each frame. The frame at the Detouched assert runs without it
		// and reads as a release.
		Host.MouseHeld = true;
		Assert.Equal(new[] { "A Stationary", "Stationary 0" }, Frame(events));
		Host.MouseHeld = true;
		Host.MousePosition = new Vector3(784, 360, 0);
		// Moving 144 pixels right reaches B at x 2. Entered for the new collider comes before
		// Exited for the old one, and then the agent reports Moved.
		Assert.Equal(new[] { "B Entered", "A Exited", "Moved 0" }, Frame(events));
		Host.MouseHeld = true;
		Assert.Equal(new[] { "B Stationary", "Stationary 0" }, Frame(events));
		Assert.Equal(new[] { "B Detouched", "Detouched 0" }, Frame(events));
		// Once released, a frame produces no events at all.
		Assert.Empty(Frame(events));
	}

	[Fact]
	public void TouchesKeepTheirTrackersUpToMaxTouchesAndCullingPicksTheLayers() {
		Play.Boot();
		Play.Load("Gameplay");
		// The Android platform makes the agent read Host.Touches instead of the mouse; the finally
		// block restores the platform so later tests use the mouse.
		Application.platform = RuntimePlatform.Android;
		try {
			TouchAgent agent = Play.Find<TouchAgent>();
			List<string> events = Watch(agent, Box("A", 0, 3));
			Touch[] five = Enumerable.Range(0, 5).Select(i => new Touch { fingerId = i, position = new Vector2(640, 360) }).ToArray();
			Host.Touches = five;
			// Five touches produce only four Touched events. Fingers 0 to 3 get trackers and the
			// fifth gets none.
			Assert.Equal(new[] { "A Touched", "Touched 0", "A Touched", "Touched 1", "A Touched", "Touched 2", "A Touched", "Touched 3" }, Frame(events));
			five[1].deltaPosition = new Vector2(3, 0);
			Host.Touches = five.Take(2).ToArray();
			// With only fingers 0 and 1 left, finger 1 has a nonzero delta and reports Moved while
			// finger 0 reports Stationary. The missing fingers are Detouched, 3 before 2.
			Assert.Equal(new[] { "A Stationary", "Stationary 0", "A Moved", "Moved 1", "A Detouched", "Detouched 3", "A Detouched", "Detouched 2" }, Frame(events));
			Frame(events);

			// With layer 3 off, the touch still reaches the agent but A, which is on layer 3, gets
			// no collider event.
			agent.TurnLayerOff(3);
			Assert.False(agent.isLayerOn(3));
			Host.Touches = five.Take(1).ToArray();
			Assert.Equal(new[] { "Touched 0" }, Frame(events));
			agent.TurnLayerOn(35);
			Host.Touches = five.Take(1).ToArray();
			// The Entered on A shows that layer 3 is on again after TurnLayerOn(35). It is Entered
			// rather than Touched because finger 0 was already down.
			Assert.Equal(new[] { "A Entered", "Stationary 0" }, Frame(events));
			// TurnOffExcept leaves only the given layer on.
			agent.TurnOffExcept(4);
			Assert.False(agent.isLayerOn(3));
			Assert.True(agent.isLayerOn(4));
			agent.TurnOnAllLayers();
			Assert.True(agent.isLayerOn(31));
		}
		finally {
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}

	[Fact]
	public void TheTouchPadTurnsADragIntoTouchedMovedAndDetouched() {
		Play.Boot();
		Play.Load("Gameplay");
		TouchPad pad = Play.Find<TouchPad>();
		var events = new List<string>();
		// Pad events are recorded with the x of the pointer position, so each entry shows which
		// drag call produced it.
		pad.OnTouch += (position, e) => events.Add(e + " " + position.x);
		pad.OnBeginDrag(new PointerEventData { position = new Vector2(1, 0) });
		pad.OnDrag(new PointerEventData { position = new Vector2(2, 0) });
		pad.OnEndDrag(new PointerEventData { position = new Vector2(3, 0) });
		Assert.Equal(new[] { "Touched 1", "Moved 2", "Detouched 3" }, events);
	}
}
