// Stand-in for the Unity engine's asset types: they keep the data they are made from.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Unity's Texture2D also allocates pixel storage, but this stub keeps only the width and
        /// height.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>A texture of the size a PNG header or a JPEG frame marker gives.</summary>
        internal static Texture2D FromImage(byte[] b, string name)
        {
            int w = 0, h = 0;
            if (b.Length > 24 && b[0] == 0x89 && b[1] == (byte)'P')
            {
                w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            }
            for (int i = 2; w == 0 && i + 9 < b.Length && b[i] == 0xFF;)
            {
                int marker = b[i + 1];
                if (marker >= 0xC0 && marker <= 0xC3)
                {
                    h = b[i + 5] << 8 | b[i + 6];
                    w = b[i + 7] << 8 | b[i + 8];
                    break;
                }
                i += 2 + (b[i + 2] << 8 | b[i + 3]);
            }
            return new Texture2D(w, h) { name = name };
        }
    }

    public class AssetBundle : Object
    {
    }
}
