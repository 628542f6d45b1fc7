// Stand-in for Unity's Texture and Texture2D (UnityEngine): a size, no pixels.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w;
		internal int h;

		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
		}

		// Reads the size from PNG or JPEG data; other data gives Unity's 8x8 placeholder size.
		internal bool LoadImage(byte[] data)
		{
			int iw, ih;
			bool ok = PngSize(data, out iw, out ih) || JpegSize(data, out iw, out ih);
			w = ok ? iw : 8;
			h = ok ? ih : 8;
			return ok;
		}

		// No pixels are kept: the texture encodes as a flat mid-grey baseline JPEG of its size.
		public byte[] EncodeToJPG()
		{
			List<byte> j = new List<byte> { 0xFF, 0xD8, 0xFF, 0xDB, 0, 67, 0 };
			for (int i = 0; i < 64; i++) j.Add(1);
			j.AddRange(new byte[] { 0xFF, 0xC0, 0, 11, 8, (byte)(h >> 8), (byte)h, (byte)(w >> 8), (byte)w, 1, 1, 0x11, 0 });
			for (int table = 0; table < 2; table++)
			{
				// one Huffman code, "0": DC difference 0 in the DC table, end-of-block in the AC table
				j.AddRange(new byte[] { 0xFF, 0xC4, 0, 20, (byte)(table << 4), 1 });
				j.AddRange(new byte[15]);
				j.Add(0);
			}
			j.AddRange(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0, 0, 63, 0 });
			int bits = ((w + 7) / 8) * ((h + 7) / 8) * 2;
			j.AddRange(new byte[bits / 8]);
			if (bits % 8 != 0) j.Add((byte)(0xFF >> (bits % 8)));
			j.Add(0xFF);
			j.Add(0xD9);
			return j.ToArray();
		}

		static int BE16(byte[] d, int i) { return d[i] << 8 | d[i + 1]; }

		static bool PngSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (d == null || d.Length < 24) return false;
			for (int i = 0; i < 8; i++) if (d[i] != sig[i]) return false;
			width = BE16(d, 16) << 16 | BE16(d, 18);
			height = BE16(d, 20) << 16 | BE16(d, 22);
			return width > 0 && height > 0;
		}

		static bool JpegSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d == null || d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			int i = 2;
			while (i + 9 < d.Length)
			{
				if (d[i] != 0xFF) return false;
				byte m = d[i + 1];
				if (m == 0xFF) { i++; continue; }
				bool sof = m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC;
				if (sof)
				{
					height = BE16(d, i + 5);
					width = BE16(d, i + 7);
					return width > 0 && height > 0;
				}
				i += 2 + BE16(d, i + 2);
			}
			return false;
		}
	}
}
