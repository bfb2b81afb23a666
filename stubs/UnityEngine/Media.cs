// Stand-in for Unity's audio, animation, textures, sprites and IMGUI: state only, no sound device and no
// renderer. Texture2D keeps real pixels and writes real PNG files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		bool paused;
		public void Play() { isPlaying = clip != null; paused = false; }
		public void Stop() { isPlaying = paused = false; }
		public void Pause() { paused = isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying = paused; paused = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	public sealed class Animation : Behaviour
	{
		public string playing;
		public bool Play() { return true; }
		public bool Play(string name) { playing = name; return true; }
		public void Stop() { playing = null; }
		public bool isPlaying { get { return playing != null; } }
	}

	public sealed class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;
		public float speed = 1;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void Play(string stateName) { state = stateName; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		Color32[] pixels;
		public Texture2D(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = new Color32[width * height];
		}
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
		public void SetPixel(int x, int y, Color color) { pixels[x + y * width] = color; }
		public Color GetPixel(int x, int y) { return pixels[x + y * width]; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		/// <summary>A real PNG: 8-bit RGBA, rows top to bottom, zlib-compressed.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) { Color32 c = pixels[x + y * width]; raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4); }
			}
			var compressed = new MemoryStream();
			using (var zs = new ZLibStream(compressed, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			WriteInt(header, 0, width); WriteInt(header, 4, height);
			header[8] = 8; header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", compressed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Reads 8-bit RGB or RGBA PNGs without interlacing, enough for the game's placeholder images.</summary>
		internal static Texture2D FromPng(byte[] data)
		{
			int w = ReadInt(data, 16), h = ReadInt(data, 20), channels = data[25] == 6 ? 4 : 3;
			var compressed = new MemoryStream();
			for (int p = 8; p < data.Length;)
			{
				int len = ReadInt(data, p);
				if (System.Text.Encoding.ASCII.GetString(data, p + 4, 4) == "IDAT") compressed.Write(data, p + 8, len);
				p += 12 + len;
			}
			compressed.Position = 0;
			var raw = new MemoryStream();
			using (var zs = new ZLibStream(compressed, CompressionMode.Decompress)) zs.CopyTo(raw);
			byte[] bytes = raw.ToArray();
			int stride = w * channels;
			var prev = new byte[stride];
			var texture = new Texture2D(w, h);
			for (int row = 0; row < h; row++)
			{
				int filter = bytes[row * (stride + 1)];
				var line = new byte[stride];
				Array.Copy(bytes, row * (stride + 1) + 1, line, 0, stride);
				for (int i = 0; i < stride; i++)
				{
					int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
					int pred = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
					line[i] = (byte)(line[i] + pred);
				}
				for (int x = 0; x < w; x++)
					texture.pixels[x + (h - 1 - row) * w] = new Color32(line[x * channels], line[x * channels + 1], line[x * channels + 2], channels == 4 ? line[x * channels + 3] : (byte)255);
				prev = line;
			}
			return texture;
		}

		static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}
		static int ReadInt(byte[] d, int o) { return d[o] << 24 | d[o + 1] << 16 | d[o + 2] << 8 | d[o + 3]; }
		static void WriteInt(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] body)
		{
			var len = new byte[4]; WriteInt(len, 0, body.Length); s.Write(len, 0, 4);
			byte[] typeAndBody = new byte[4 + body.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(typeAndBody, 0);
			body.CopyTo(typeAndBody, 4);
			s.Write(typeAndBody, 0, typeAndBody.Length);
			var crc = new byte[4]; WriteInt(crc, 0, (int)Crc(typeAndBody)); s.Write(crc, 0, 4);
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
	}

	public class Collider : Component { }
	public class Rigidbody2D : Component { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize = 12;
		public FontStyle fontStyle;
		/// <summary>An estimate: the stand-in has no fonts.</summary>
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content.text ?? "").Length * fontSize * 0.6f, fontSize * 1.2f); }
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle GetStyle(string name) { return label; }
	}

	/// <summary>Immediate-mode GUI: what is drawn is recorded for the current frame, with the colour it was drawn in.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();
		public static readonly List<(Rect rect, object what, Color color)> drawn = new List<(Rect, object, Color)>();
		public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image, color)); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add((position, text, color)); }
	}
}
