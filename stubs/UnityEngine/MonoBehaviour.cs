// Stand-in for UnityEngine.MonoBehaviour: messages by name as the engine sends them, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// The host treats it like a null yield, resuming the coroutine the next frame; Unity resumes
    /// it after the next physics step.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>
    /// Not an IEnumerator in this stub, unlike Unity's.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waitingFor;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            Host.Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Host.coroutines)
                if (coroutine.owner == this) coroutine.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, time = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Host.invokes.Exists(i => i.target == this && i.method == methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
