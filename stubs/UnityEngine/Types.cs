// Stand-in for Unity: the value types, enums and small classes that the scripts in src/ use.
// It draws and plays nothing; see README.md.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Prints each coordinate in full, whereas Unity rounds each one to a fixed number of
		/// decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		static Quaternion Axis(float deg, float ax, float ay, float az)
		{
			double h = deg * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}
		// Turns about z, then x, then y, as Unity does.
		public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		/// <summary>
		/// Writes rounded whole numbers with short labels. Unity writes x:, y:, width: and height:
		/// with two decimals. The tests compare against this stub's form.
		/// </summary>
		public override string ToString() { return "(x " + Math.Round(x) + ", y " + Math.Round(y) + ", w " + Math.Round(width) + ", h " + Math.Round(height) + ")"; }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, UpArrow }
	public enum ForceMode { Force, VelocityChange }
	public enum PrimitiveType { Plane }
	public enum FontStyle { Normal, Bold }
	public enum SystemLanguage { English, Spanish }

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Log(float f) { return (float)Math.Log(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		// The upper bound is left out.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard error, where Unity writes to its console and log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class Font : Object { }
	public class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Plays nothing and writes the clip name to standard error instead. The tests read these
		/// lines from Game.Log.
		/// </summary>
		public void Play() { Console.Error.WriteLine("sound: " + (clip != null ? clip.name : "none")); }
		public void PlayOneShot(AudioClip clip) { Console.Error.WriteLine("sound: " + (clip != null ? clip.name : "none")); }
	}

	public class Renderer : Component { public bool enabled = true; }
	public class ParticleEmitter : Component { public bool emit; }
	public sealed class ParticleAnimator : Component { public bool autodestruct; }
}
