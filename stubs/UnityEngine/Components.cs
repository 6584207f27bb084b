// Stand-in for the engine's built-in components and assets: Camera, SpriteRenderer, Sprite,
// Texture2D, ParticleSystem and AudioSource. Nothing is drawn or heard: they keep their state.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public int width { get; }
        public int height { get; }

        /// <summary>The size read from a PNG's header; null for other data.</summary>
        internal static Texture2D FromPng(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
            int Read(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
            return new Texture2D(Read(16), Read(20));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
