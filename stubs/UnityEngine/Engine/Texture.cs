// Stand-in for Unity's UnityEngine.Texture, Texture2D, RenderTexture and ImageConversion: textures
// hold their size and settings but no pixels (nothing is drawn here). LoadImage takes the size
// from a PNG's IHDR header; EncodeToPNG writes a real PNG of the texture's size, all pixels
// transparent black (the stand-in's picture of a screen that draws nothing).
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Texture : Object
    {
        /// <summary>
        /// Width and height can be set on any texture here. In Unity, setting them throws
        /// NotImplementedException except on a RenderTexture.
        /// </summary>
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

        /// <summary>
        /// textureFormat, mipChain and linear are dropped, so the texture keeps only its size.
        /// Unity stores the format and builds mip levels when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The body is empty. Unity uploads pixel changes to the GPU and, with
        /// makeNoLongerReadable, drops the readable copy; here there are no pixels, so nothing
        /// changes.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        /// <summary>Reads the screen into the texture; the screen draws nothing, so the texture stays blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
        }
    }

    public class RenderTexture : Texture
    {
    }

    public static class ImageConversion
    {
        private static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] crcTable;

        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            return LoadImage(tex, data, false);
        }

        /// <summary>Takes the image size from a PNG header; other data is not an image here and gives false.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            // Only a PNG is recognised, by the IHDR chunk at offset 12 and then the signature.
            // Unity's LoadImage also decodes JPG data, which gives false here.
            if (data == null || data.Length < 24 || data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            tex.width = ReadInt(data, 16);
            tex.height = ReadInt(data, 20);
            tex.Apply(false, markNonReadable);
            return true;
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            MemoryStream png = new MemoryStream();
            png.Write(signature, 0, signature.Length);
            byte[] header = new byte[13];
            WriteInt(header, 0, tex.width);
            WriteInt(header, 4, tex.height);
            header[8] = 8; // bit depth
            header[9] = 6; // colour type RGBA
            WriteChunk(png, "IHDR", header);

            // zlib stream: header, deflated rows (filter byte 0, then zero pixels), Adler-32.
            MemoryStream idat = new MemoryStream();
            idat.WriteByte(0x78);
            idat.WriteByte(0x9C);
            byte[] row = new byte[1 + tex.width * 4];
            uint a = 1, b = 0;
            using (DeflateStream deflate = new DeflateStream(idat, CompressionMode.Compress, true))
            {
                for (int y = 0; y < tex.height; y++)
                {
                    deflate.Write(row, 0, row.Length);
                    foreach (byte v in row)
                    {
                        a = (a + v) % 65521;
                        b = (b + a) % 65521;
                    }
                }
            }
            byte[] adler = new byte[4];
            WriteInt(adler, 0, (int)((b << 16) | a));
            idat.Write(adler, 0, 4);
            WriteChunk(png, "IDAT", idat.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static int ReadInt(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }

        private static void WriteInt(byte[] data, int at, int value)
        {
            data[at] = (byte)(value >> 24);
            data[at + 1] = (byte)(value >> 16);
            data[at + 2] = (byte)(value >> 8);
            data[at + 3] = (byte)value;
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                head[4 + i] = (byte)type[i];
            }
            uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)crc);
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            png.Write(tail, 0, 4);
        }

        private static uint Crc(uint crc, byte[] data, int start, int count)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    crcTable[n] = c;
                }
            }
            for (int i = start; i < start + count; i++)
            {
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
    }
}
