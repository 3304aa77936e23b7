// Stands in for Unity's player loop: the host's part calls Frame to run frames (Start before a
// behaviour's first Update, then Update, the coroutine steps and OnGUI on active objects; a
// coroutine started during this frame resumes on the next), and Clear to unload the scene.
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++)
			{
				Time.time += Time.deltaTime;
				var due = Behaviours().Select(b => new { b, routines = b.coroutines.ToArray() }).ToArray();
				foreach (var b in Running().Where(b => !b.started).ToArray())
				{
					b.started = true;
					var routine = b.Invoke("Start", null) as System.Collections.IEnumerator;
					if (routine != null) b.StartCoroutine(routine);
				}
				foreach (var b in Running().Where(b => b.started)) b.Invoke("Update", null);
				foreach (var d in due.Where(d => d.b.gameObject.active))
				{
					foreach (var c in d.routines) c.Step();
					d.b.coroutines.RemoveAll(c => c.done);
				}
				GUI.drawn.Clear();
				foreach (var b in Running().Where(b => b.started)) b.Invoke("OnGUI", null);
			}
		}

		static MonoBehaviour[] Behaviours() { return Object.live.OfType<MonoBehaviour>().ToArray(); }

		static MonoBehaviour[] Running() { return Behaviours().Where(b => b.enabled && b.gameObject.active && Object.live.Contains(b)).ToArray(); }

		/// <summary>Unloads every object and forgets the prefs, as a fresh start of the player.</summary>
		public static void Clear()
		{
			Object.live.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0;
			GUI.drawn.Clear();
			GUI.typedText.Clear();
			GUI.pressedButton = null;
			Input.touches = new Touch[0];
		}
	}
}
