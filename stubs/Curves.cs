// Stand-in for the Unity engine: animation curves (Hermite between keys, with wrap modes) and gradients.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0, 0) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] keyframes;

        public AnimationCurve() : this(new Keyframe[0]) { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])keyframes.Clone(); }
            set { keyframes = value.OrderBy(k => k.time).ToArray(); }
        }

        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public float Evaluate(float time)
        {
            if (keyframes.Length == 0) return 0;
            float first = keyframes[0].time, last = keyframes[keyframes.Length - 1].time, length = last - first;
            if (length > 0 && (time < first || time > last))
            {
                WrapMode mode = time < first ? preWrapMode : postWrapMode;
                float cycles = (time - first) / length, phase = cycles - Mathf.Floor(cycles);
                if (mode == WrapMode.Loop) time = first + phase * length;
                else if (mode == WrapMode.PingPong) time = first + (((int)Mathf.Floor(cycles) & 1) == 0 ? phase : 1 - phase) * length;
            }
            if (time <= first) return keyframes[0].value;
            if (time >= last) return keyframes[keyframes.Length - 1].value;
            int i = 1;
            while (keyframes[i].time < time) i++;
            Keyframe a = keyframes[i - 1], b = keyframes[i];
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        /// <summary>
        /// In this stub, colorKeys and alphaKeys are plain fields, and SetKeys keeps the arrays it
        /// is given rather than copies, so later changes to those arrays show in Evaluate. Unity's
        /// Gradient copies the keys it is given.
        /// </summary>
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        /// <summary>Blends linearly between the keys on each side of time.</summary>
        public Color Evaluate(float time)
        {
            float r = Blend(colorKeys.Select(k => (k.time, k.color.r)).ToArray(), time);
            float g = Blend(colorKeys.Select(k => (k.time, k.color.g)).ToArray(), time);
            float b = Blend(colorKeys.Select(k => (k.time, k.color.b)).ToArray(), time);
            return new Color(r, g, b, Blend(alphaKeys.Select(k => (k.time, k.alpha)).ToArray(), time));
        }

        static float Blend((float time, float value)[] keys, float time)
        {
            keys = keys.OrderBy(k => k.time).ToArray();
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys[keys.Length - 1].value;
        }
    }
}
