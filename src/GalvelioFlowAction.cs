using UnityEngine;
using System.Collections;

namespace Galvelio.Tween {
	/// <summary>
	/// A tween: once played, _Flow runs from 0 to 1 over Duration, and each Update hands it to
	/// _implUpdate. Until then, and after it ends, it leaves its transform alone.
	/// </summary>
	public abstract class GalvelioFlowAction : MonoBehaviour {
		public float Duration = 1;
		public GalvelioEaseMode EaseMode;

		protected float _Flow;
		private float time;
		private bool isPlaying;

		protected abstract void _implUpdate();
		protected abstract void _implResetParams();
		protected abstract void _implResetParams(Hashtable data);

		/// <summary>
		/// From the current transform toward the target already set on the tween.
		/// </summary>
		public void Play() {
			_implResetParams();
			_Restart();
		}

		public void Play(Hashtable data) {
			_implResetParams(data);
			_Restart();
		}
		private void _Restart() {
			time = 0;
			_Flow = 0;
			isPlaying = enabled = true;
		}

		private void Update () {
			if (!isPlaying) { return; }
			time += Time.deltaTime;
			_Flow = Mathf.Clamp01(time / Duration);
			_implUpdate();
			if (_Flow >= 1) { isPlaying = enabled = false; }
		}
	}
}
