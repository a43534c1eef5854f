// Stand-in for the Unity engine (headless): Behaviour, MonoBehaviour (invokes, coroutines) and yield instructions.
using System;
using System.Collections;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour b) HeadlessPlayer.EnabledChanged(b);
            }
        }
        public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return HeadlessPlayer.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            foreach (var r in HeadlessPlayer.routines.Where(r => r.owner == this)) r.done = true;
        }

        public void Invoke(string methodName, float time) => HeadlessPlayer.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => HeadlessPlayer.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => HeadlessPlayer.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => HeadlessPlayer.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking() => HeadlessPlayer.invokes.Any(i => i.owner == this);
        public bool IsInvoking(string methodName) => HeadlessPlayer.invokes.Any(i => i.owner == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int lastFrame;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
