// Stand-in for the engine (UnityEngine): rendering as data. Renderers, sprites, cameras, text meshes
// and particle systems keep what the scripts set and draw nothing; Camera.Render does nothing and
// ReadPixels leaves the pixels blank. Texture2D holds real pixels, encodes real PNG files (EncodeToPNG)
// and decodes 8-bit RGB/RGBA ones (LoadImage, used by Resources.Load<Texture2D>).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_enabled = true;
		string m_sortingLayerName = "Default";
		int m_sortingOrder;

		/// <summary>
		/// Not a Behaviour: switching it fires nothing.
		/// </summary>
		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public string sortingLayerName
		{
			get { return m_sortingLayerName; }
			set { m_sortingLayerName = value; }
		}

		public int sortingOrder
		{
			get { return m_sortingOrder; }
			set { m_sortingOrder = value; }
		}

		/// <summary>
		/// World box of what it draws; a point at its position when it draws nothing.
		/// </summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		Sprite m_sprite;
		Color m_color = Color.white;

		public Sprite sprite
		{
			get { return m_sprite; }
			set { m_sprite = value; }
		}

		public Color color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		/// <summary>
		/// The sprite's box, scaled and placed by the transform (rotation moves the centre only).
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				if ((object)m_sprite == null)
				{
					return new Bounds(t.position, Vector3.zero);
				}
				Bounds local = m_sprite.bounds;
				Vector3 s = t.lossyScale;
				Vector3 c = Vector3.Scale(local.center, s);
				double a = t.eulerAngles.z * Math.PI / 180.0, cos = Math.Cos(a), sin = Math.Sin(a);
				Vector3 p = t.position;
				Vector3 center = new Vector3((float)(p.x + cos * c.x - sin * c.y), (float)(p.y + sin * c.x + cos * c.y), p.z);
				Vector3 size = local.size;
				return new Bounds(center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}
	}

	public sealed class Sprite : Object
	{
		Rect m_rect;
		Vector2 m_pivot;            // normalized
		float m_pixelsPerUnit = 100f;

		Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		/// <summary>
		/// pivot is normalized (0..1) within rect; pixelsPerUnit pixels make one world unit.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			sprite.m_rect = rect;
			sprite.m_pivot = pivot;
			sprite.m_pixelsPerUnit = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
			if ((object)texture != null)
			{
				sprite.name = texture.name;
			}
			return sprite;
		}

		/// <summary>
		/// In world units about the pivot.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				float w = m_rect.width / m_pixelsPerUnit, h = m_rect.height / m_pixelsPerUnit;
				return new Bounds(new Vector3(w * (0.5f - m_pivot.x), h * (0.5f - m_pivot.y), 0f), new Vector3(w, h, 0.2f));
			}
		}
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}

	public class Texture : Object
	{
		internal int m_width;
		internal int m_height;
		TextureWrapMode m_wrapMode;

		protected Texture()
		{
		}

		public int width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		public int height
		{
			get { return m_height; }
			set { m_height = value; }
		}

		public TextureWrapMode wrapMode
		{
			get { return m_wrapMode; }
			set { m_wrapMode = value; }
		}
	}

	/// <summary>
	/// Pixels row by row from the bottom; a new texture is transparent black.
	/// </summary>
	public sealed class Texture2D : Texture
	{
		TextureFormat m_format;
		Color32[] m_pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		/// <summary>
		/// The mipmap argument is ignored and no mip levels exist, unlike Unity, which builds a mip
		/// chain when it is true. Every format is also stored as full 8-bit RGBA, so an Alpha8 or
		/// ARGB4444 texture keeps colour and precision that Unity would drop.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			if (width <= 0 || height <= 0)
			{
				throw new ArgumentException("Texture2D: width and height must be positive, not " + width + "x" + height);
			}
			m_width = width;
			m_height = height;
			m_format = format;
			m_pixels = new Color32[width * height];
		}

		public TextureFormat format { get { return m_format; } }

		#region Pixels

		public void SetPixel(int x, int y, Color color)
		{
			m_pixels[Index(x, y)] = color;
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])m_pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != m_pixels.Length)
			{
				throw new ArgumentException("SetPixels32: " + (colors == null ? 0 : colors.Length) + " colors for a " + m_width + "x" + m_height + " texture");
			}
			Array.Copy(colors, m_pixels, colors.Length);
		}

		/// <summary>
		/// Nothing is drawn, so nothing is read: the pixels stay as they are.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		/// <summary>
		/// Does nothing because the pixel array is the only copy. Unlike Unity,
		/// makeNoLongerReadable leaves the texture readable, so GetPixels32 and SetPixel still work
		/// afterwards.
		/// </summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
		{
		}

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % m_width) + m_width) % m_width;
				y = ((y % m_height) + m_height) % m_height;
			}
			else
			{
				x = Math.Max(0, Math.Min(m_width - 1, x));
				y = Math.Max(0, Math.Min(m_height - 1, y));
			}
			return y * m_width + x;
		}
		#endregion

		#region PNG
		static readonly byte[] s_signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		static uint[] s_crcTable;

		/// <summary>
		/// An 8-bit PNG: RGB for an RGB24 texture, RGBA otherwise.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			int channels = m_format == TextureFormat.RGB24 ? 3 : 4;
			int stride = m_width * channels;
			byte[] raw = new byte[(stride + 1) * m_height];
			int o = 0;
			for (int row = 0; row < m_height; row++)
			{
				raw[o++] = 0;   // filter: none
				int start = (m_height - 1 - row) * m_width;
				for (int x = 0; x < m_width; x++)
				{
					Color32 c = m_pixels[start + x];
					raw[o++] = c.r;
					raw[o++] = c.g;
					raw[o++] = c.b;
					if (channels == 4)
					{
						raw[o++] = c.a;
					}
				}
			}

			MemoryStream zipped = new MemoryStream();
			using (ZLibStream z = new ZLibStream(zipped, CompressionLevel.Optimal, true))
			{
				z.Write(raw, 0, raw.Length);
			}

			byte[] header = new byte[13];
			WriteUInt(header, 0, (uint)m_width);
			WriteUInt(header, 4, (uint)m_height);
			header[8] = 8;
			header[9] = (byte)(channels == 4 ? 6 : 2);

			MemoryStream png = new MemoryStream();
			png.Write(s_signature, 0, s_signature.Length);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", zipped.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>
		/// Replaces size and pixels with those of a PNG (8-bit grey, grey-alpha, RGB or RGBA, not
		/// interlaced). False, leaving the texture as it was, for anything else.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			// JPG data gives false here, unlike Unity, which decodes it into the texture.
			try
			{
				return DecodePng(data);
			}
			catch (Exception e) when (e is InvalidDataException || e is IndexOutOfRangeException || e is ArgumentException || e is EndOfStreamException)
			{
				return false;
			}
		}

		bool DecodePng(byte[] data)
		{
			if (data == null || data.Length < 8)
			{
				return false;
			}
			for (int i = 0; i < 8; i++)
			{
				if (data[i] != s_signature[i])
				{
					return false;
				}
			}
			int w = 0, h = 0, colorType = -1;
			MemoryStream idat = new MemoryStream();
			int p = 8;
			while (p + 8 <= data.Length)
			{
				int length = (int)ReadUInt(data, p);
				string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
				int body = p + 8;
				if (length < 0 || body + length + 4 > data.Length)
				{
					return false;
				}
				if (type == "IHDR")
				{
					w = (int)ReadUInt(data, body);
					h = (int)ReadUInt(data, body + 4);
					int bitDepth = data[body + 8];
					colorType = data[body + 9];
					int interlace = data[body + 12];
					if (bitDepth != 8 || interlace != 0 || (colorType != 0 && colorType != 2 && colorType != 4 && colorType != 6))
					{
						return false;
					}
				}
				else if (type == "IDAT")
				{
					idat.Write(data, body, length);
				}
				else if (type == "IEND")
				{
					break;
				}
				p = body + length + 4;
			}
			if (w <= 0 || h <= 0 || colorType < 0)
			{
				return false;
			}

			int channels = colorType == 0 ? 1 : colorType == 4 ? 2 : colorType == 2 ? 3 : 4;
			int stride = w * channels;
			byte[] raw = new byte[(stride + 1) * h];
			idat.Position = 0;
			using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
			{
				int read = 0;
				while (read < raw.Length)
				{
					int n = z.Read(raw, read, raw.Length - read);
					if (n <= 0)
					{
						return false;
					}
					read += n;
				}
			}

			Color32[] pixels = new Color32[w * h];
			byte[] prev = new byte[stride];
			byte[] line = new byte[stride];
			for (int row = 0; row < h; row++)
			{
				int o = row * (stride + 1);
				int filter = raw[o];
				for (int i = 0; i < stride; i++)
				{
					int x = raw[o + 1 + i];
					int a = i >= channels ? line[i - channels] : 0;
					int b = prev[i];
					int c = i >= channels ? prev[i - channels] : 0;
					switch (filter)
					{
					case 0:
						break;
					case 1:
						x += a;
						break;
					case 2:
						x += b;
						break;
					case 3:
						x += (a + b) / 2;
						break;
					case 4:
						x += Paeth(a, b, c);
						break;
					default:
						return false;
					}
					line[i] = (byte)x;
				}
				int start = (h - 1 - row) * w;
				for (int x = 0; x < w; x++)
				{
					int i = x * channels;
					switch (channels)
					{
					case 1:
						pixels[start + x] = new Color32(line[i], line[i], line[i], 255);
						break;
					case 2:
						pixels[start + x] = new Color32(line[i], line[i], line[i], line[i + 1]);
						break;
					case 3:
						pixels[start + x] = new Color32(line[i], line[i + 1], line[i + 2], 255);
						break;
					default:
						pixels[start + x] = new Color32(line[i], line[i + 1], line[i + 2], line[i + 3]);
						break;
					}
				}
				byte[] t = prev;
				prev = line;
				line = t;
			}

			m_width = w;
			m_height = h;
			m_pixels = pixels;
			m_format = colorType == 4 || colorType == 6 ? TextureFormat.ARGB32 : TextureFormat.RGB24;
			return true;
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c;
			int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			if (pa <= pb && pa <= pc)
			{
				return a;
			}
			return pb <= pc ? b : c;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteUInt(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			WriteUInt(tail, 0, crc);
			s.Write(tail, 0, 4);
		}

		static uint Crc(uint crc, byte[] data, int offset, int count)
		{
			if (s_crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				s_crcTable = table;
			}
			for (int i = offset; i < offset + count; i++)
			{
				crc = s_crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc;
		}

		static void WriteUInt(byte[] b, int o, uint v)
		{
			b[o] = (byte)(v >> 24);
			b[o + 1] = (byte)(v >> 16);
			b[o + 2] = (byte)(v >> 8);
			b[o + 3] = (byte)v;
		}

		static uint ReadUInt(byte[] b, int o)
		{
			return ((uint)b[o] << 24) | ((uint)b[o + 1] << 16) | ((uint)b[o + 2] << 8) | b[o + 3];
		}
		#endregion
	}

	/// <summary>
	/// A camera's target: only a size.
	/// </summary>
	public sealed class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored, unlike Unity, where it sets the depth buffer's bits; with
		/// no pixels, a camera rendering into it leaves nothing to read.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			m_width = width;
			m_height = height;
		}

		public static RenderTexture active { get; set; }
	}

	/// <summary>
	/// Orthographic, looking down +z, not rotated; draws nothing.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		float m_orthographicSize = 5f;
		bool m_orthographic = true;
		Color m_backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		float m_aspect = -1f;      // below zero: the target's width over height
		RenderTexture m_targetTexture;

		/// <summary>
		/// The first enabled camera on an active object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.s_all)
				{
					if (go.m_tag != "MainCamera" || !go.activeInHierarchy)
					{
						continue;
					}
					foreach (Camera cam in go.GetComponents<Camera>())
					{
						if (cam.m_enabled)
						{
							return cam;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Half the view's height in world units.
		/// </summary>
		public float orthographicSize
		{
			get { return m_orthographicSize; }
			set { m_orthographicSize = value; }
		}

		/// <summary>
		/// Turning this off changes nothing else here: ScreenToWorldPoint keeps its orthographic
		/// mapping, where Unity would switch to a perspective projection.
		/// </summary>
		public bool orthographic
		{
			get { return m_orthographic; }
			set { m_orthographic = value; }
		}

		public Color backgroundColor
		{
			get { return m_backgroundColor; }
			set { m_backgroundColor = value; }
		}

		/// <summary>
		/// Width over height: the target texture's (or the screen's) until set.
		/// </summary>
		public float aspect
		{
			get { return m_aspect > 0f ? m_aspect : (float)pixelWidth / Math.Max(1, pixelHeight); }
			set { m_aspect = value; }
		}

		public RenderTexture targetTexture
		{
			get { return m_targetTexture; }
			set { m_targetTexture = value; }
		}

		public int pixelWidth
		{
			get { return (object)m_targetTexture != null ? m_targetTexture.width : Screen.width; }
		}

		public int pixelHeight
		{
			get { return (object)m_targetTexture != null ? m_targetTexture.height : Screen.height; }
		}

		/// <summary>
		/// Nothing is drawn.
		/// </summary>
		public void Render()
		{
		}

		/// <summary>
		/// Pixels from the bottom left to world; z is the distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float halfH = m_orthographicSize, halfW = halfH * aspect;
			float x = cam.x + (position.x / Math.Max(1, pixelWidth) * 2f - 1f) * halfW;
			float y = cam.y + (position.y / Math.Max(1, pixelHeight) * 2f - 1f) * halfH;
			return new Vector3(x, y, cam.z + position.z);
		}
	}

	public sealed class TextMesh : Component
	{
		string m_text = "";
		Color m_color = Color.white;
		float m_offsetZ;

		public string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public Color color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public float offsetZ
		{
			get { return m_offsetZ; }
			set { m_offsetZ = value; }
		}
	}

	/// <summary>
	/// Plays nothing.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		public void Play()
		{
		}
	}
}
