/*
 * Tests a mesh base class's lock and unlock batching, the RotateTo and ScaleTo tweens, and editor
 * context-menu commands. TestMesh overrides the abstract members, and only the _impl hooks and
 * lock hooks record anything. This lets the order in which the base class applies deferred updates
 * be checked. Tween resets Host and returns a fresh component on an object with a given z
 * rotation. Menu finds a non-public instance method by its ContextMenu item text and invokes it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ToolTests {
	/// <summary>
	/// Only the update, lock and unlock hooks record calls; the other overrides are minimal so the
	/// class can be added as a component.
	/// </summary>
	class TestMesh : GalvelioMeshCare {
		public readonly List<string> calls = new List<string>();
		public override void _implUpdateColors() { calls.Add("colors"); }
		public override void _implUpdateVertices() { calls.Add("vertices"); }
		public override void _implUpdateCoords() { calls.Add("coords"); }
		public override void _implUpdateAnchor() { calls.Add("anchor"); }
		public override void _implLockMesh() { calls.Add("lock"); }
		public override void _implUnlockMesh() { calls.Add("unlock"); }
		public override bool NeedRecreation() { return false; }
		public override void Initialize() { }
		public override void Free() { }
		public override bool Visible { get; set; }
		public override void SetCoords(int index, Rect texture_rect, float rotation) { }
		public override void SetVertexColors(Color[] colors) { }
		public override Bounds2D MeshLocalBounds { get { return new Bounds2D(); } }
		public override Vector2 MeshScale { get; set; }
		public override int VertexCount { get { return 0; } }
		public override Vector2 Offset { get; set; }
		public override AnchorPoint Anchor { get; set; }
		public override void SetUVCoordsSoft(int index, Rect texture_rect, float rotation) { }
		public override void SetVertexColorSoft(Color[] colors) { }
		public override void SetAlpha(float alpha) { }
		public override Color SolidColor { get; set; }
	}

	[Fact]
	public void ALockedMeshCollectsItsChangesAndAppliesEachOnceOnUnlock() {
		Host.Reset();
		TestMesh mesh = new GameObject("Mesh").AddComponent<TestMesh>();
		// While unlocked, an update runs its hook at once.
		mesh.UpdateColors();
		Assert.Equal(new[] { "colors" }, mesh.calls);

		mesh.calls.Clear();
		// While locked, updates record nothing beyond the lock hook, and the repeated UpdateColors
		// is not queued twice.
		mesh.LockMesh();
		mesh.UpdateCoords();
		mesh.UpdateColors();
		mesh.UpdateColors();
		mesh.UpdateVertices();
		Assert.Equal(new[] { "lock" }, mesh.calls);
		mesh.UnlockMesh();
		// On unlock, the queued work runs in a fixed order rather than call order: anchor, colors,
		// coords, then the unlock hook. No separate vertices call appears, and an anchor pass runs
		// even though UpdateAnchor was never called.
		Assert.Equal(new[] { "lock", "anchor", "colors", "coords", "unlock" }, mesh.calls);

		mesh.calls.Clear();
		// Unlocking a mesh that is not locked only calls the unlock hook.
		mesh.UnlockMesh();
		Assert.Equal(new[] { "unlock" }, mesh.calls);
		mesh.SolidColor = new Color(1, 1, 1, 0.25f);
		// GetAlpha reads the alpha of SolidColor.
		Assert.Equal(0.25f, mesh.GetAlpha());
	}

	static T Tween<T>(float z) where T : Component, new() {
		Host.Reset();
		var go = new GameObject("Tweened");
		go.transform.localRotation = Quaternion.Euler(0, 0, z);
		return go.AddComponent<T>();
	}

	[Fact]
	public void RotateToTurnsTheShortestWay() {
		RotateTo rotate = Tween<RotateTo>(350);
		Host.Frame(0.5f);
		// Before Play is called, half a second leaves the rotation at 350.
		Assert.Equal(350, rotate.transform.localRotation.eulerAngles.z, 3);
		rotate.Play(new Hashtable { { RotateTo.KeyTargetAngle, 10f } });
		Host.Frame(0.5f);
		// Going from 350 to 10 passes through 0, a 20 degree turn, rather than going back through
		// 340. Halfway, at 0.5 s, it is at 0, and it finishes at 1 s and disables itself.
		Assert.Equal(0, rotate.transform.localRotation.eulerAngles.z, 3);
		Host.Frame(0.5f);
		Assert.Equal(10, rotate.transform.localRotation.eulerAngles.z, 3);
		Assert.False(rotate.enabled);

		rotate.transform.localRotation = Quaternion.Euler(0, 0, 0);
		// From 0 to 270 the short way is -90 degrees, so at half time the angle reads 315.
		rotate.TargetAngle = 270;
		rotate.Play();
		Host.Frame(0.5f);
		Assert.Equal(315, rotate.transform.localRotation.eulerAngles.z, 3);
	}

	[Fact]
	public void ScaleToEasesTowardAFlatTarget() {
		ScaleTo scale = Tween<ScaleTo>(0);
		scale.EaseMode = GalvelioEaseMode.CubicOut;
		scale.Play(new Hashtable { { ScaleTo.KeyMeshScale, new Vector2(2, 3) } });
		Host.Frame(0.5f);
		// With CubicOut at t = 0.5, the ease is 1 - 0.5^3 = 0.875. x goes from 1 toward 2 and
		// reaches 1.875; z goes from 1 toward the flat 0 and reaches 0.125.
		Assert.Equal(1.875f, scale.transform.localScale.x, 4);
		Assert.Equal(0.125f, scale.transform.localScale.z, 4);
		Host.Frame(0.5f);
		// At one second the scale lands exactly on the target, with z set to 0.
		Assert.Equal(new Vector3(2, 3, 0), scale.transform.localScale);
	}

	/// <summary>
	/// First throws if no method carries that menu item, so a renamed menu fails loudly.
	/// </summary>
	static void Menu(Component target, string item) {
		target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
			.First(m => m.GetCustomAttribute<ContextMenuAttribute>()?.menuItem == item).Invoke(target, null);
	}

	[Fact]
	public void TheEditorMenusSetTheRendererCollectThePartImagesAndArrangeTheLayer() {
		Play.Boot();
		var go = new GameObject("Shop");
		Renderer renderer = go.AddComponent<Renderer>();
		ChangeSortLayer sort = go.AddComponent<ChangeSortLayer>();
		sort.layerName = "Shops";
		sort.order = 3;
		// The set renderer command copies layerName and order onto the object's Renderer.
		Menu(sort, "set renderer");
		Assert.Equal("Shops", renderer.sortingLayerName);
		Assert.Equal(3, renderer.sortingOrder);

		Play.Load("Avatar");
		FacePartController part = Play.Find<FacePartController>();
		UnityEngine.UI.Image[] images = part.images;
		// Collect info refills the emptied array with the same images in the same order. It
		// reactivates the hidden one and leaves exactly one image enabled.
		images[2].gameObject.SetActive(false);
		part.images = new UnityEngine.UI.Image[0];
		Menu(part, "Collect info");
		Assert.Equal(images, part.images);
		Assert.All(images, i => Assert.True(i.gameObject.activeSelf));
		Assert.Single(images, i => i.enabled);

		Play.Load("Gameplay");
		BackgroundEqualLayer trees = Play.Find<BackgroundEqualLayer>();
		// Arrange repeats the step between items 0 and 1. The results (8, 4) and (12, 5) give a
		// step of (4, 1), so item 0 must sit at (0, 2).
		trees.items[1].localPosition = new Vector3(4, 3, 0);
		trees.items[3].localPosition = Vector3.zero;
		Menu(trees, "Arrange All of them with space between first two");
		Assert.Equal(new Vector3(8, 4, 0), trees.items[2].localPosition);
		Assert.Equal(new Vector3(12, 5, 0), trees.items[3].localPosition);
	}
}
