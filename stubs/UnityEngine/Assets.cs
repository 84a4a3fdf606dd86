// Stand-in for UnityEngine.Sprite and AudioClip: blank placeholder assets that carry only a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
    }
}
