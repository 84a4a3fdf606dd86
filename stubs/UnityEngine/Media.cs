// Stand-in for UnityEngine.Animator and AudioSource: nothing plays; they record what they are told.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        // As in Unity, an Animator that is disabled or inactive ignores parameters and loses them when disabled.
        public void SetBool(string name, bool value)
        {
            if (enabled && gameObject.activeInHierarchy) m_bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return m_bools.TryGetValue(name, out value) && value;
        }

        public void Rebind() { m_bools.Clear(); }

        void OnDisable() { m_bools.Clear(); }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_audioClip;

        public AudioClip clip { get { return m_audioClip; } set { m_audioClip = value; } }

        // The clip the last Play started, kept after Stop (not a Unity member).
        public AudioClip lastPlayedClip { get; private set; }

        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy) lastPlayedClip = clip;
        }

        public void Stop() { }
    }
}
