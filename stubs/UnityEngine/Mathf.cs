// Stand-in for Unity's UnityEngine.Mathf and UnityEngine.Random.
using System;

namespace UnityEngine;

public static class Mathf
{
    public const float PI = (float)Math.PI, Deg2Rad = PI / 180f;

    /// <summary>
    /// Uses a fixed absolute tolerance of 1e-5 in this stub, while Unity scales its tolerance with
    /// the larger magnitude of a and b.
    /// </summary>
    public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-5f;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Abs(float f) => Math.Abs(f);
    public static float Sign(float f) => f >= 0f ? 1f : -1f;
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Tan(float f) => (float)Math.Tan(f);
    public static int RoundToInt(float f) => (int)Math.Round(f);

    // Climbs from 0 to length and comes back down, again and again.
    public static float PingPong(float t, float length)
    {
        float m = t % (2f * length);
        if (m < 0f) m += 2f * length;
        return m > length ? 2f * length - m : m;
    }
}

public static class Random
{
    /// <summary>
    /// Seeded with 0 here, so each run repeats the same sequence until InitState is called; Unity
    /// seeds its generator differently at startup.
    /// </summary>
    static System.Random rng = new System.Random(0);
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static float value => rng.Next(16777217) / 16777216f;
    // The float range includes max; the int range excludes it.
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min == max ? min : rng.Next(max + 1, min + 1);
}
