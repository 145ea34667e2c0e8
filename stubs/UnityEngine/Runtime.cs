// Plain stand-in for the Unity engine's static services and attributes: only what src/ and example/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float value => (float)generator.NextDouble();

        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>An int from min up to but not including max.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static readonly float fixedDeltaTime = 0.02f;
        public static readonly float deltaTime = fixedDeltaTime;
    }

    public enum KeyCode
    {
        A, D, Q, S, W, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        /// <summary>The keys held in this frame; the host fills it.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>"Horizontal": A or ← gives -1, D or → +1; "Vertical": S or ↓ gives -1, W or ↑ +1.</summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow)
            : Axis(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow);

        static float Axis(KeyCode negative, KeyCode negativeArrow, KeyCode positive, KeyCode positiveArrow) =>
            (GetKey(positive) || GetKey(positiveArrow) ? 1f : 0f) - (GetKey(negative) || GetKey(negativeArrow) ? 1f : 0f);
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class SerializeFieldAttribute : Attribute
    {
    }
}
