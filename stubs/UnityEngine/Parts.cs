// Stand-in for the engine: not the engine. Components and assets with no drawing and no real
// sound: art and clips are named placeholders, and sound is only timed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public sealed class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // Time here is real time: a paused game does not stop a sound.
    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        AudioClip m_clip;
        bool m_bPlaying;
        float m_fFrom, m_fStartedAt;
        KeyValuePair<AudioClip, float>[] m_oneShots = new KeyValuePair<AudioClip, float>[0];

        float Elapsed { get { return m_fFrom + Engine.s_fRealTime - m_fStartedAt; } }

        public AudioClip clip { get { return m_clip; } set { m_clip = value; Stop(); } }
        public bool isPlaying { get { return m_bPlaying && m_clip != null && (loop || Elapsed < m_clip.length); } }
        public float time
        {
            get { return !m_bPlaying || m_clip == null ? m_fFrom : loop && m_clip.length > 0 ? Elapsed % m_clip.length : Elapsed; }
            set { m_fFrom = value; m_fStartedAt = Engine.s_fRealTime; }
        }

        // Plays from the time set, or from the start when it was already playing.
        public void Play()
        {
            if (m_bPlaying)
                m_fFrom = 0;
            m_bPlaying = true;
            m_fStartedAt = Engine.s_fRealTime;
        }

        public void Stop()
        {
            m_bPlaying = false;
            m_fFrom = 0;
        }

        public void PlayOneShot(AudioClip clip)
        {
            m_oneShots = m_oneShots.Append(new KeyValuePair<AudioClip, float>(clip, Engine.s_fRealTime + clip.length)).ToArray();
        }

        // For the host: the clips heard now.
        public IEnumerable<AudioClip> Sounding
        {
            get
            {
                var clips = m_oneShots.Where(s => s.Value > Engine.s_fRealTime).Select(s => s.Key);
                return isPlaying ? new[] { m_clip }.Concat(clips) : clips;
            }
        }
    }

    public sealed class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class Renderer : Component
    {
        // Inside the camera's orthographic view.
        public bool isVisible
        {
            get { return gameObject.activeInHierarchy && Math.Abs(transform.position.x) <= 8.9f && Math.Abs(transform.position.y) <= 5; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public sealed class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct AnimatorStateInfo
    {
        internal string m_sName;
        public bool IsName(string name) { return name == m_sName; }
    }

    // Steps at its speed through the states the host gives it, each for its length, and stays in
    // the last.
    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        string[] m_asStates = new string[0];
        float[] m_afLengths = new float[0];
        int m_nState;
        string m_sState;
        float m_fInState;

        public void AddState(string name, float length)
        {
            m_asStates = m_asStates.Append(name).ToArray();
            m_afLengths = m_afLengths.Append(length).ToArray();
            m_sState = m_sState ?? name;
        }

        public void Play(string state)
        {
            m_sState = state;
            m_nState = Array.IndexOf(m_asStates, state);
            m_fInState = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { m_sName = m_sState }; }

        void Update()
        {
            m_fInState += Time.deltaTime * speed;
            while (m_nState >= 0 && m_nState < m_asStates.Length - 1 && m_fInState >= m_afLengths[m_nState])
            {
                m_fInState -= m_afLengths[m_nState];
                m_sState = m_asStates[++m_nState];
            }
        }
    }
}
