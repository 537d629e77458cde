// The host's side of the Unity stand-in, which Unity's API doesn't have: Frame() runs one frame
// of Unity's player loop; the host taps the screen and reads what OnGUI drew.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static int frame;
		internal static Vector3? tap;
		public static List<(string what, Rect rect)> screen = new List<(string, Rect)>();

		// The first GUI.Button that holds this point returns true in the next frame.
		public static void Tap(float x, float y) { tap = new Vector3(x, y, 0); }

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) RunFrame();
		}

		private static void RunFrame()
		{
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in live.Where(b => !b.started && Runs(b)))
			{
				b.started = true;
				b.Message("Start");
			}
			Send(live, "FixedUpdate");
			Send(live, "Update");
			foreach (Coroutine c in Coroutine.waiting.Where(c => c.wakeFrame <= frame).ToArray())
			{
				Coroutine.waiting.Remove(c);
				if (c.owner) c.Step();
			}
			screen.Clear();
			Send(live, "OnGUI");
			tap = null;
			frame++;
		}

		private static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		private static void Send(MonoBehaviour[] live, string message)
		{
			foreach (MonoBehaviour b in live.Where(b => b.started))
				if (Runs(b)) b.Message(message);
		}

		// Ends every object, kept ones too, and starts time again: a new run of the game.
		public static void Clear()
		{
			foreach (GameObject g in GameObject.all.ToArray()) Object.Destroy(g);
			Coroutine.waiting.Clear();
			frame = 0;
			tap = null;
			screen.Clear();
		}
	}
}
