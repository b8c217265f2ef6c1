// Stand-in for the Unity engine, not Unity's own code: sprites, the canvas, animators and the UI components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// This stub builds a sprite straight from a name, unlike Unity, where Sprite has no public
        /// constructor and sprites come from assets or Sprite.Create.
        /// </summary>
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>What the scene's OnClick list calls.</summary>
        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }

    /// <summary>Kept within 0..1, as the default slider.</summary>
    public class Slider : Behaviour
    {
        float current;

        public float value { get => current; set => current = Math.Clamp(value, 0, 1); }
    }
}
