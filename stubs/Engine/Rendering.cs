// Stand-in for the Unity engine's rendering objects: Renderer, SpriteRenderer, MeshRenderer, Material,
// Shader, Sprite, Texture/Texture2D (real minimal PNG encoding and PNG header reading), Font and
// TextMesh. They keep their state for the player and the tests to read; nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool ownsMaterial;
        public bool enabled = true;

        public Material sharedMaterial
        {
            get => shared;
            set { shared = value; ownsMaterial = false; }
        }

        // The renderer's own copy of its material, made on first use (as Unity does).
        public Material material
        {
            get
            {
                if (!ownsMaterial) shared = shared == null ? new Material((Shader)null) : new Material(shared);
                ownsMaterial = true;
                return shared;
            }
            set { shared = value; ownsMaterial = true; }
        }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // The sprite's box scaled and placed by the transform.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(sprite.bounds.center),
                    Vector3.Scale(sprite.bounds.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
            }
        }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public sealed class Material : Object
    {
        public Color color = Color.white;

        Material() { }

        public Material(Shader shader)
        {
            name = shader == null ? "Material" : shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // A real PNG of this size (8-bit RGBA, all pixels transparent): the stand-in keeps no pixels.
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row);
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Takes the size from a PNG header; false (and nothing changed) for anything else.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71) return false;
            int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            if (w <= 0 || h <= 0) return false;
            width = w;
            height = h;
            return true;
        }

        static void WriteInt(byte[] buffer, int offset, int value)
        {
            for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
            s.Write(tail);
        }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }

        // pivot is given relative to the rect (0..1), as in Unity; Sprite.pivot reads back in pixels.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite
        {
            texture = texture,
            rect = rect,
            pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
            pixelsPerUnit = pixelsPerUnit,
            name = texture != null ? texture.name : ""
        };

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // Local-space box: the rect in units, shifted so the pivot is at the origin.
        public Bounds bounds => new Bounds(
            new Vector2(rect.width / 2f - pivot.x, rect.height / 2f - pivot.y) / pixelsPerUnit,
            new Vector2(rect.width, rect.height) / pixelsPerUnit);
    }

    public sealed class Font : Object
    {
        public Material material;
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public float characterSize = 1f;
    }
}
