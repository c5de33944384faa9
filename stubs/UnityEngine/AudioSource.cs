// Stand-in for Unity's UnityEngine.AudioSource (plain C# replacement, not Unity; plays no sound).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    /// <summary>
    /// Keeps the playback state: Play starts the clip (a non-looping clip ends after its length in real time), Stop ends it;
    /// one-shots are recorded in order.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Mute;
        [SerializeField] private bool m_Loop;

        private bool m_Playing;
        private float m_StartTime;

        internal readonly List<AudioClip> playedOneShots = new List<AudioClip>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        public bool isPlaying
        {
            get
            {
                return m_Playing && m_Clip != null
                    && (m_Loop || Time.realtimeSinceStartup - m_StartTime < m_Clip.length);
            }
        }

        public void Play()
        {
            m_Playing = m_Clip != null;
            m_StartTime = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                playedOneShots.Add(clip);
            }
        }
    }
}
