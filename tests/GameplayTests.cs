using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests {
	static Camera Camera() { return GameplayControllerBase.Instance.environment.cameraManager.cameraInfo.myCamera; }

	[Fact]
	public void TheEqualLayerRecyclesEachItemOneSpacingAfterTheLast() {
		Play.Boot();
		Play.Load("Gameplay");
		BackgroundEqualLayer trees = Play.Find<BackgroundEqualLayer>();
		for (int x = 0; x <= 60; x++) {
			Camera().transform.position = new Vector3(x, 0, -10);
			Play.Frames();
			float[] xs = trees.items.Select(t => t.position.x).OrderBy(v => v).ToArray();
			for (int i = 1; i < xs.Length; i++) Assert.Equal(10f, xs[i] - xs[i - 1]);
		}
		Assert.Equal(50f, trees.items[1].position.x);
	}
}
