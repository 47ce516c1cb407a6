// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent): plain listener lists, invoked in order.
// A cloned object's events keep only the listeners on objects, as the inspector wires them (see CopyListeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners;

        public void AddListener(UnityAction call)
        {
            if (listeners == null) listeners = new List<UnityAction>();
            listeners.Add(call);
        }

        public void Invoke()
        {
            if (listeners == null) return;
            // A copy, so a listener may add or remove listeners while the event runs.
            foreach (UnityAction call in listeners.ToArray()) call?.Invoke();
        }

        // Instantiate's part: a listener on an object of the cloned hierarchy moves to that object's copy.
        internal void CopyListeners(UnityEvent to, IDictionary<Object, Object> map)
        {
            if (listeners == null) return;
            foreach (var call in listeners)
                if (call.Target is Object target)
                    to.AddListener(map.TryGetValue(target, out var copy)
                        ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), copy, call.Method) : call);
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> listeners;

        public void AddListener(UnityAction<T0> call)
        {
            if (listeners == null) listeners = new List<UnityAction<T0>>();
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (listeners == null) return;
            foreach (UnityAction<T0> call in listeners.ToArray()) call?.Invoke(arg0);
        }
    }
}
