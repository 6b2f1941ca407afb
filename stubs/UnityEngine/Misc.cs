// Stand-in for the engine's input, animator, sprites, attributes and UI, written for this project
// from what its scripts and host call. It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The keyboard's buttons, which the host presses and releases.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, int> s_changed = new Dictionary<string, int>();
        static readonly HashSet<string> s_held = new HashSet<string>();

        /// <summary>
        /// Stand-in only: the host presses or releases a button before a frame.
        /// </summary>
        public static void SetButton(string buttonName, bool pressed)
        {
            if (pressed ? s_held.Add(buttonName) : s_held.Remove(buttonName))
                s_changed[buttonName] = Time.frameCount;
        }

        public static bool GetButton(string buttonName)
        {
            return s_held.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            int frame;
            return !s_held.Contains(buttonName) && s_changed.TryGetValue(buttonName, out frame) && frame == Time.frameCount;
        }
    }

    // Animates nothing here.
    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Slider : Component
    {
        float m_value;

        public float minValue;
        public float maxValue = 1;

        public float value
        {
            get { return m_value; }
            set { m_value = Math.Clamp(value, minValue, maxValue); }
        }
    }
}
