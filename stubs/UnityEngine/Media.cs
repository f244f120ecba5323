// Stand-in for the Unity engine's sound and animation: the speaker prints what it plays, placeholder clips last one second.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        private void Print(string p_action, AudioClip p_clip)
        {
            Console.WriteLine("audio " + p_action + " " + (p_clip ? p_clip.name : "none") + " volume " + volume.ToString(CultureInfo.InvariantCulture));
        }

        public void Play()
        {
            isPlaying = true;
            Print("Play", clip);
        }

        public void PlayOneShot(AudioClip p_clip)
        {
            Print("PlayOneShot", p_clip);
        }

        public void Stop()
        {
            isPlaying = false;
            Print("Stop", clip);
        }

        public void Pause()
        {
            isPlaying = false;
            Print("Pause", clip);
        }
    }

    /// <summary>Plays one-second placeholder clips of game time.</summary>
    public class Animation : Behaviour
    {
        public const float CLIP_LENGTH = 1f;
        private float m_startTime = float.MinValue;

        public bool isPlaying
        {
            get { return Time.time - m_startTime < CLIP_LENGTH; }
        }

        public bool Play()
        {
            m_startTime = Time.time;
            return true;
        }

        public void CrossFade(string p_clip)
        {
            Play();
        }

        public void Stop()
        {
            m_startTime = float.MinValue;
        }

        public void Rewind()
        {
            if (isPlaying)
                Play();
        }
    }
}
