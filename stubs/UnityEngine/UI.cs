// Stand-in for Unity's UI system (UnityEngine.UI: Button, Toggle, Text, RawImage) and its
// events (UnityEngine.Events). Host.Press lets the host press a Button or flip a Toggle.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();
        public void RemoveAllListeners() { calls.Clear(); }

        /// <summary>A copy whose listeners on copied objects point at the copies.</summary>
        internal UnityEventBase CopyWith(Func<object, object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.calls = calls.Select(d => d.Target is Object && remap(d.Target) != d.Target
                ? Delegate.CreateDelegate(d.GetType(), remap(d.Target), d.Method) : d).ToList();
            return copy;
        }
        protected void InvokeAll(params object[] args)
        {
            foreach (Delegate d in calls.ToList()) Host.Call(d.Target, d.Method, args);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { InvokeAll(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { InvokeAll(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public bool interactable = true;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Nothing here is called; the namespace only needs to exist.</summary>
    internal static class SceneManager { }
}

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Presses a Button or flips a Toggle as a player's touch would; says why when it can't.</summary>
        public static string Press(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return "missing or inactive";
            UI.Button b = target.GetComponent<UI.Button>();
            if (b != null)
            {
                if (!b.interactable) return "disabled";
                b.onClick.Invoke();
                return "pressed";
            }
            UI.Toggle t = target.GetComponent<UI.Toggle>();
            if (t == null) return "no Button or Toggle";
            if (!t.interactable) return "disabled";
            t.isOn = !t.isOn;
            return "toggled " + (t.isOn ? "on" : "off");
        }
    }
}
