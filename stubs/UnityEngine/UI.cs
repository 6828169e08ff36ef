// Stand-in for the Unity engine (not Unity itself): the UI, event and event-system types that the
// game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            foreach (var call in calls.ToList()) call();
        }

        /// <summary>For a copied object: each listener called on what its target maps to.</summary>
        internal UnityEvent Copy(Func<object, object> map)
        {
            var copy = new UnityEvent();
            foreach (var call in calls)
                copy.calls.Add(call.Target is Object ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(call.Target), call.Method) : call);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
