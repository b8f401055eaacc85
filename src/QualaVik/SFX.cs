using UnityEngine;
using System.Collections.Generic;

using QualaVik;

namespace QualaVik
{
    public class SoundManagerInit : MonoBehaviour
    {
        [System.Serializable]
        public class Sound
        {
            public string name;
            public AudioClip clip;

            public Sound()
            {
                name = string.Empty;
                clip = null;
            }
        }

        public Sound[] SFXAudio;

        public AudioSource audioSourceSFX;
        public AudioSource BGM_airIndicator;

        void Awake()
        {

            //Attach SFX to the camera
            transform.parent = Camera.main.transform;
            transform.localPosition = Vector3.zero;

            SFX.instance.soundSource = audioSourceSFX;
            foreach (Sound sound in SFXAudio)
            {
                // A duplicate name replaces the earlier clip, so the last entry in the array wins.
                SFX.instance.Add(sound.name, sound.clip);
            }

            // Runs again after each level load because airIndicator has to point at the current
            // scene's source.
            InitializeAccessor();
        }

        void InitializeAccessor()
        {
            BGM.instance.airIndicator = BGM_airIndicator;

        }
        void OnLevelWasLoaded(int level)
        {
            InitializeAccessor();
        }
    }


    /// <summary>
    /// Lazily created singleton that holds the air indicator audio source.
    /// </summary>
    public class BGM
    { // Background music
        static BGM _bgm;
        public AudioSource airIndicator;

        //Empty Constructor
        BGM() { }

        public static BGM instance
        {	//Accesor for _bgm
            get
            {	//If null, create a new one
                if (_bgm == null)
                    _bgm = new BGM();
                return _bgm;
            }
        }
    }
    /// <summary>
    /// Lazily created singleton that maps sound names to clips; soundSource must be set before any
    /// playback.
    /// </summary>
    public class SFX
    { //Sound Effects
        public static readonly float _defaultVolume = 1f;
        public static readonly float _defaultPitch = 1f;
        public AudioSource soundSource;

        static SFX _sfx;
        //Library to keep track of the short sfx string name
        //and the actual audioclip
        static Dictionary<string, AudioClip>
        audioLibrary;
        SFX()
        { //Empty Constructor
            // The library is static but only created by the constructor, which runs once through
            // instance.
            audioLibrary = new Dictionary<string,
            AudioClip>();
        }
        public static SFX instance
        {	//Accesor for _sfx
            get
            {	//If null, create a new one
                if (_sfx == null)
                    _sfx = new SFX();
                return _sfx;
            }
        }
        public void Add(string key, AudioClip
        audioClip)
        {	//Adds an audio to the library,
            //replacing any entry with the same key
            if (audioLibrary.ContainsKey(key))
            {
                audioLibrary.Remove(key);
            }
            audioLibrary.Add(key, audioClip);
        }
        /// <summary>
        /// Loops the clip. An unknown key is ignored and leaves the current sound playing.
        /// </summary>
        public void Play(string key)
        {	//Plays an AudioClip through an
            //AudioSource if found
            if (audioLibrary.ContainsKey(key))
            {
                soundSource.clip = audioLibrary[key];
                soundSource.loop = true;
                soundSource.Play();
            }
        }
        public void Stop()
        {	//Stops playing the audio from this
            //AudioSource
            soundSource.Stop();
        }
        /// <summary>
        /// Swaps the clip on the shared source, so it cuts off whatever was playing, including a
        /// looped sound.
        /// </summary>
        public void PlayOneShot(string key)
        {	//Plays an AudioClip through an
            //AudioSource if found
            if (audioLibrary.ContainsKey(key))
            {
                soundSource.clip = audioLibrary[key];
                soundSource.loop = false;
                soundSource.Play();
            }
        }
    }
}
