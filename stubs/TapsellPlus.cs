// A plain stand-in for the TapsellPlus ad network: once initialized, a request makes its zone
// available; showing an available zone opens, rewards and closes it, and uses it up.
using System;
using System.Collections.Generic;

namespace TapsellPlusSDK {
	public class TapsellError {
		public string message;
	}

	public static class TapsellPlus {
		private static bool initialized;
		private static readonly HashSet<string> available = new HashSet<string>();

		public static void initialize(string appKey) { initialized = true; }

		public static void requestRewardedVideo(string zoneId, Action<string> onAvailable, Action<TapsellError> onError) {
			if (!initialized) {
				onError(new TapsellError { message = "TapsellPlus is not initialized" });
				return;
			}
			available.Add(zoneId);
			onAvailable(zoneId);
		}

		public static void showAd(string zoneId, Action<string> onOpen, Action<string> onClose, Action<string> onReward, Action<TapsellError> onError) {
			if (!available.Remove(zoneId)) {
				onError(new TapsellError { message = "no ad is ready in zone " + zoneId });
				return;
			}
			onOpen(zoneId);
			onReward(zoneId);
			onClose(zoneId);
		}
	}
}
