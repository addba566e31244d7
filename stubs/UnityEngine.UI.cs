// Stand-in for Unity's UI (namespaces UnityEngine.UI and UnityEngine.Events) and TextMeshPro (namespace TMPro):
// only the members that src/ and the host call. Nothing is drawn; the host prints what these hold.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<(Object target, string method, object[] arguments)> persistentCalls = new List<(Object, string, object[])>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>An entry of the Inspector's list, as a scene sets it: a target, a method name and an optional argument.</summary>
        public void AddPersistentListener(Object target, string method, params object[] arguments) => persistentCalls.Add((target, method, arguments));

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var (target, method, arguments) in persistentCalls.ToList()) EngineLoop.Call(target, method, arguments);
            foreach (var call in listeners.ToList()) EngineLoop.Try(() => call());
        }

        /// <summary>A copy for Instantiate: the persistent calls retargeted, no runtime listeners.</summary>
        internal UnityEvent CopyFor(Func<Object, Object> remap)
        {
            var copy = new UnityEvent();
            copy.persistentCalls.AddRange(persistentCalls.Select(c => (remap(c.target), c.method, c.arguments)));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, selectedColor = Color.white };
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour { }

    public class LayoutElement : Behaviour { }

    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing;
    }

    public class GraphicRaycaster : Behaviour { }

    public class Scrollbar : Behaviour
    {
        float current;
        public UnityEvent onValueChanged = new UnityEvent();

        /// <summary>Kept from 0 to 1; a change raises onValueChanged.</summary>
        public float value
        {
            get => current;
            set { value = Math.Clamp(value, 0f, 1f); if (value != current) { current = value; onValueChanged.Invoke(); } }
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1f;
        public UnityEvent onValueChanged = new UnityEvent();

        /// <summary>Kept from minValue to maxValue; a change raises onValueChanged.</summary>
        public float value
        {
            get => current;
            set { value = Math.Clamp(value, minValue, maxValue); if (value != current) { current = value; onValueChanged.Invoke(); } }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float fontSize = 36f;
    }
}
