// Stand-in for Unity's transforms, math, time, prefs, level loading and asset components.
// No renderer, physics or sound device: what would reach one is printed or kept as a value.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		// Set by the host; it only decides what is active (no parent-relative positions).
		public Transform parent;

		public Quaternion localRotation
		{
			get => rotation;
			set => rotation = value;
		}

		// Both in self space.
		public void Translate(Vector3 translation)
		{
			position = (N.Vector3)position + N.Vector3.Transform(translation, rotation.q);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			rotation.q *= N.Quaternion.CreateFromAxisAngle(axis, angle * Mathf.Deg2Rad);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 down = new Vector3(0, -1, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator *(Vector3 v, float f) => (N.Vector3)v * f;
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)) };

		// In degrees from -180 to 180.
		public Vector3 eulerAngles => new Vector3(
			MathF.Asin(Mathf.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1)),
			MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y)),
			MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z))) * (1 / Mathf.Deg2Rad);
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		// Never throws: below min gives min, else above max gives max.
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		// Frames a load takes, counted unscaled, so a load also ends at timeScale 0.
		public const int LoadFrames = 30;
		public static bool isLoadingLevel;
		static AsyncOperation loading;
		static string loadingName;
		static int framesLeft;

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			loading = new AsyncOperation();
			loadingName = levelName;
			framesLeft = LoadFrames;
			isLoadingLevel = true;
			return loading;
		}

		// Destroys every object not kept by DontDestroyOnLoad and builds the level the host registered.
		public static void LoadLevel(string levelName)
		{
			Engine.objects.ForEach(o => o.destroyed |= !o.Kept);
			Engine.objects.RemoveAll(o => o.Gone);
			Engine.Levels[levelName]();
		}

		internal static void NextFrame()
		{
			if (loading != null && --framesLeft == 0)
			{
				LoadLevel(loadingName);
				isLoadingLevel = false;
				loading.isDone = true;
				loading = null;
			}
		}

		internal static void Reset()
		{
			loading = null;
			isLoadingLevel = false;
		}

		// The platform's handler is not rebuilt: the address is printed.
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object
	{
	}

	// No sound device: a clip played is printed.
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Behaviour
	{
	}

	public class Collider : Behaviour
	{
	}

	public class Animator : Behaviour
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
