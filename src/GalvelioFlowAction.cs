using UnityEngine;
using System.Collections;

namespace Galvelio.Tween {
	/// <summary>
	/// A tween: _Flow runs from 0 to 1 over Duration, and each Update hands it to _implUpdate.
	/// </summary>
	public abstract class GalvelioFlowAction : MonoBehaviour {
		public float Duration = 1;
		public GalvelioEaseMode EaseMode;

		protected float _Flow;
		private float time;

		protected abstract void _implUpdate();
		protected abstract void _implResetParams();
		protected abstract void _implResetParams(Hashtable data);

		private void Start () {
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
			enabled = true;
		}

		private void Update () {
			time += Time.deltaTime;
			_Flow = Mathf.Clamp01(time / Duration);
			_implUpdate();
			if (_Flow >= 1) { enabled = false; }
		}
	}
}
