// Stand-in for the engine's UnityEngine.Texture2D: holds size, format and raw pixel bytes; decodes no image.
namespace UnityEngine {
    public class Texture2D : Texture {
        private byte[] _data;

        /// <summary>A blank 100x100 placeholder, as the resource loader gives for art.</summary>
        private Texture2D() : this(100, 100) {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) {
        }

        /// <summary>
        /// mipChain and linear are ignored, so the raw data holds one level only, while Unity's raw
        /// data also carries the mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        public void SetPixels(Color[] colors) {
            int bpp = BytesPerPixel(format);
            byte[] data = new byte[width * height * bpp];
            for (int i = 0; i < colors.Length && i < width * height; i++) {
                Color c = colors[i];
                byte r = (byte)(Mathf.Clamp01(c.r) * 255f), g = (byte)(Mathf.Clamp01(c.g) * 255f);
                byte b = (byte)(Mathf.Clamp01(c.b) * 255f), a = (byte)(Mathf.Clamp01(c.a) * 255f);
                int o = i * bpp;
                switch (format) {
                    case TextureFormat.ARGB4444:
                        data[o] = (byte)((a & 0xF0) | (r >> 4));
                        data[o + 1] = (byte)((g & 0xF0) | (b >> 4));
                        break;
                    case TextureFormat.RGB24:
                        data[o] = r; data[o + 1] = g; data[o + 2] = b;
                        break;
                    default:
                        data[o] = r; data[o + 1] = g; data[o + 2] = b; data[o + 3] = a;
                        break;
                }
            }
            _data = data;
        }

        /// <summary>The pixels, bottom row first; a texture never written is transparent black.</summary>
        public Color[] GetPixels() {
            int bpp = BytesPerPixel(format);
            byte[] data = GetRawTextureData();
            Color[] colors = new Color[width * height];
            for (int i = 0; i < colors.Length; i++) {
                int o = i * bpp;
                switch (format) {
                    case TextureFormat.ARGB4444:
                        colors[i] = new Color((data[o] & 0x0F) / 15f, (data[o + 1] >> 4) / 15f, (data[o + 1] & 0x0F) / 15f, (data[o] >> 4) / 15f);
                        break;
                    case TextureFormat.RGB24:
                        colors[i] = new Color(data[o] / 255f, data[o + 1] / 255f, data[o + 2] / 255f, 1f);
                        break;
                    default:
                        colors[i] = new Color(data[o] / 255f, data[o + 1] / 255f, data[o + 2] / 255f, data[o + 3] / 255f);
                        break;
                }
            }
            return colors;
        }

        /// <summary>Uploads to the GPU in the engine; nothing to do here.</summary>
        public void Apply() {
        }

        public void LoadRawTextureData(byte[] data) {
            _data = (byte[])data.Clone();
        }

        public byte[] GetRawTextureData() {
            if (_data == null) {
                _data = new byte[width * height * BytesPerPixel(format)];
            }
            return (byte[])_data.Clone();
        }

        /// <summary>
        /// Takes the size from a PNG or JPEG header and leaves the pixels blank (no decoder here);
        /// false for data that is neither, like the engine.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable) {
            // markNonReadable is ignored and pixels stay readable here, while in Unity it drops
            // the CPU copy so later pixel reads fail.
            int w, h;
            if (data == null) {
                return false;
            }
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                format = TextureFormat.RGBA32;
            } else if (!JpegSize(data, out w, out h)) {
                return false;
            } else {
                format = TextureFormat.RGB24;
            }
            width = w;
            height = h;
            _data = null;
            return true;
        }

        private static bool JpegSize(byte[] d, out int w, out int h) {
            w = h = 0;
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) {
                return false;
            }
            int i = 2;
            while (i + 9 < d.Length && d[i] == 0xFF) {
                byte marker = d[i + 1];
                int len = (d[i + 2] << 8) | d[i + 3];
                // SOF0..SOF15 carry the frame size, except DHT (C4), JPG (C8) and DAC (CC).
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
                    h = (d[i + 5] << 8) | d[i + 6];
                    w = (d[i + 7] << 8) | d[i + 8];
                    return true;
                }
                i += 2 + len;
            }
            return false;
        }

        private static int BytesPerPixel(TextureFormat f) {
            switch (f) {
                case TextureFormat.ARGB4444:
                    return 2;
                case TextureFormat.RGB24:
                    return 3;
                default:
                    return 4;
            }
        }
    }
}
