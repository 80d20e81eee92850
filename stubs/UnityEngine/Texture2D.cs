// Stand-in for the Unity engine's textures, materials and shaders; PNG encode and decode are real,
// handed on to the BigGustave package.
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		private Color[] _pixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		private void Resize(int w, int h)
		{
			width = w;
			height = h;
			_pixels = new Color[w * h];
		}

		public Color GetPixel(int x, int y)
		{
			return _pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color c)
		{
			_pixels[y * width + x] = c;
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder builder = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = GetPixel(x, y);
					builder.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, y);
				}
			return builder.Save();
		}

		/// <summary>Decodes PNG bytes into this texture; false when they are not a PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			Png png;
			try
			{
				png = Png.Open(new MemoryStream(data));
			}
			catch (System.Exception)
			{
				return false;
			}
			Resize(png.Width, png.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Pixel p = png.GetPixel(x, y);
					SetPixel(x, y, new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
				}
			return true;
		}

		private static byte Byte(float f)
		{
			return (byte)System.Math.Clamp((int)System.Math.Round(f * 255f), 0, 255);
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader, even for a name that no shader has; Unity returns null in
		/// that case.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;

		/// <summary>
		/// The shader argument is dropped; Unity's material keeps it.
		/// </summary>
		public Material(Shader shader)
		{
		}
	}

	public class Camera : Behaviour
	{
	}

	public class ParticleEmitter : Component
	{
		public float minEmission;
		public float maxEmission;
	}
}
