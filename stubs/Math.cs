// Stand-in of the Unity engine's scripting API, not the engine: vectors, rotations kept as euler
// angles, transforms with no parent-child composition, and the math that the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float magnitude => (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    /// <summary>A rotation that simply holds its euler angles, read back within 0 to 360.</summary>
    public struct Quaternion
    {
        private Vector3 angles;

        public static Quaternion identity => new Quaternion();

        public Vector3 eulerAngles
        {
            get => new Vector3(Mathf.Repeat360(this.angles.x), Mathf.Repeat360(this.angles.y), Mathf.Repeat360(this.angles.z));
            set => this.angles = value;
        }
    }

    public enum Space
    {
        World
    }

    public class Transform : Component
    {
        public Transform parent;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;

        public Quaternion localRotation
        {
            get => this.rotation;
            set => this.rotation = value;
        }

        public Vector3 eulerAngles
        {
            get => this.rotation.eulerAngles;
            set => this.rotation.eulerAngles = value;
        }

        public Vector3 localEulerAngles
        {
            get => this.eulerAngles;
            set => this.eulerAngles = value;
        }

        public Vector3 up => Vector3.up;

        public void Rotate(Vector3 eulers) => this.Rotate(eulers.x, eulers.y, eulers.z, Space.World);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Vector3 e = this.eulerAngles;
            this.eulerAngles = new Vector3(e.x + xAngle, e.y + yAngle, e.z + zAngle);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

        public static int Max(params int[] values) => values.Max();

        internal static float Repeat360(float angle) => angle - 360f * (float)Math.Floor(angle / 360f);

        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, float.PositiveInfinity, Time.deltaTime);
        }

        /// <summary>Moves current towards target as a critically damped spring whose half-life is
        /// about smoothTime / 3: with w = 2 / smoothTime, an offset d and a velocity v become
        /// (d + (v + w d) t) e^(-w t) and (v - w (v + w d) t) e^(-w t) after t seconds.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            float w = 2f / smoothTime;
            float offset = Math.Clamp(current - target, -maxSpeed * smoothTime, maxSpeed * smoothTime);
            float b = currentVelocity + w * offset;
            float decay = (float)Math.Exp(-w * deltaTime);
            currentVelocity = (currentVelocity - w * b * deltaTime) * decay;
            return target + (offset + b * deltaTime) * decay;
        }

        /// <summary>SmoothDamp towards the nearest turn of target, so that it never goes the long way
        /// round.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float delta = Repeat360(target - current + 180f) - 180f;
            return SmoothDamp(current, current + delta, ref currentVelocity, smoothTime);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>An int from min to max, max excluded.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);

        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }
}
