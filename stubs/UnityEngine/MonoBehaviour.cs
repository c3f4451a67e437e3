// Stand-in for Unity's engine: MonoBehaviour with its coroutines and invokes, which run in game
// time (Time.time), written from what the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Coroutine> routines = new List<Coroutine>();
		internal List<Invocation> invocations = new List<Invocation>();

		internal override Component Copy() {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			copy.routines = new List<Coroutine>();
			copy.invocations = new List<Invocation>();
			return copy;
		}

		/// <summary>
		/// The body runs at once up to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine };
			routines.Add(coroutine);
			Engine.Step(this, coroutine);
			return coroutine;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine coroutine in routines) {
				coroutine.stopped = true;
			}
			routines.Clear();
		}

		public void Invoke(string methodName, float time) {
			invocations.Add(new Invocation { method = methodName, due = Engine.clock + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			invocations.Add(new Invocation { method = methodName, due = Engine.clock + time, rate = repeatRate });
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal double wake;
		internal int frame;
		internal bool stopped;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	internal class Invocation {
		internal string method;
		internal double due;
		internal float rate;
	}
}
