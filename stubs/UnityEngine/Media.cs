// Stand-in for Unity's assets and players of sound and images (the engine is not rebuilt): an
// AudioSource tells the trace which clip it plays and keeps playing for the clip's length; art is
// blank, but a Texture2D decodes PNG bytes so its pixels can be read.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float position;

        public bool isPlaying => playing;

        public void Play()
        {
            playing = true;
            position = 0;
            if (clip != null) Engine.Trace("[sound] " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }

        internal void Advance(float deltaTime)
        {
            if (!playing || clip == null) return;
            position += deltaTime;
            if (!loop && position >= clip.length) playing = false;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }

        public void Stop() { }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture2D : Object
    {
        Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Row 0 is the bottom of the image, as in Unity.</summary>
        public Color GetPixel(int x, int y)
        {
            x = Math.Clamp(x, 0, width - 1);
            y = Math.Clamp(y, 0, height - 1);
            return pixels[(height - 1 - y) * width + x];
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = new Color32[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = new Color32(image.Data[i * 4], image.Data[i * 4 + 1], image.Data[i * 4 + 2], image.Data[i * 4 + 3]);
            }
            return true;
        }
    }
}
