// A plain stand-in of the Unity engine, written from its callers here: renderers, colliders,
// sound (no sound device: Play logs the clip's name), UI, text and tilemaps.
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour { }
    public class Collider2D : Behaviour { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume, pitch;
        public bool loop, isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"[sound] {clip.name}");
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Behaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
