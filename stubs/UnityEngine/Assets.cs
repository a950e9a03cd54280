/*
 * Stand-in for the Unity engine's assets and audio: Sprite, AudioClip, AudioSource and the
 * inspector's HeaderAttribute. Nothing is drawn or played.
 */
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Rect rect = new Rect { size = new Vector2(100f, 100f) };

        /// <summary> A blank sprite with a name, as the host's placeholder art. </summary>
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() { }
        public void Stop() { }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
