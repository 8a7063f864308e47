// Stand-in for the Google Play Games plug-in's cloud save, which can't be had here. The service is
// not rebuilt: each slot's cloud copy and device copy are kept in memory, put there by the host or a
// test.
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi {

	public interface OnStateLoadedListener {
		void OnStateLoaded (bool success, int slot, byte[] data);
		void OnStateSaved (bool success, int slot);
		byte[] OnStateConflict (int slot, byte[] localData, byte[] serverData);
	}
}

namespace GooglePlayGames {

	public class PlayGamesPlatform {
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public readonly Dictionary<int, byte[]> CloudCopies = new Dictionary<int, byte[]> ();
		public readonly Dictionary<int, byte[]> DeviceCopies = new Dictionary<int, byte[]> ();

		/// <summary>
		/// Fails where the slot has no cloud copy. A device copy that differs from the cloud copy
		/// is a conflict: the listener's answer becomes the device copy and is delivered.
		/// </summary>
		public void LoadState (int slot, OnStateLoadedListener listener) {
			byte[] cloud, device;
			if (!CloudCopies.TryGetValue (slot, out cloud)) {
				listener.OnStateLoaded (false, slot, null);
				return;
			}
			if (DeviceCopies.TryGetValue (slot, out device) && !device.SequenceEqual (cloud))
				cloud = DeviceCopies[slot] = listener.OnStateConflict (slot, device, cloud);
			listener.OnStateLoaded (true, slot, cloud);
		}
	}
}
