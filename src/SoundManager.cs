/*
 * Plays sounds by name through child objects that each hold an AudioSource. Start goes through the
 * configured Sound entries and reuses or creates a child named after each one, then copies in its
 * clip, loop flag and volume. The play, stop and volume methods look up that child by name, under
 * this object or under a given transform, and act on its AudioSource. They log a warning when no
 * such child exists. Instance searches the scene on first use and caches the result, so calls made
 * before Start runs only reach children that already exist.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    [SerializeField]
    private Sound[] clips;

    [Serializable]
    class Sound
    {
        public string name;
        public AudioClip clip;
        public bool loop = false;
        /// <summary>
        /// Given as a percentage; Start multiplies it by 0.01, so 100 becomes an AudioSource volume
        /// of 1.
        /// </summary>
        public float volume = 100;
    }

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundManager>();
            }

            return _instance;
        }
    }

    public void PlayRandomSound(string name)
    {
    }

    /// <summary>
    /// Searches only the direct children of tr. If several children share the name, the last match
    /// wins.
    /// </summary>
    public void PlaySoundAt(string name, Transform tr, bool value = true)
    {
        Transform t = null;
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).name == name)
            {
                t = tr.GetChild(i);
            }
        }

        if (t != null)
            PlaySound(name, t, value);
        else
            Debug.LogWarning("Cant find object");
    }


    public void PlaySound(string name, bool play = true)
    {
        // transform.Find matches a direct child's name or a slash-separated path below this
        // object.
        Transform t = transform.Find(name);

        if (t && t.GetComponent<AudioSource>())
        {
            PlaySound(name, t, play);
        }
        else
            Debug.LogWarning("Cant find object");

    }

    public void PlaySound(string name, Transform tr, bool play = true)
    {

        // Expects tr to carry an AudioSource; passing false stops it instead of playing it.
        if (play)
        {
            tr.GetComponent<AudioSource>().Play(); ;
        }
        else tr.GetComponent<AudioSource>().Stop();

    }

    public void SetVolume(string name, float value)
    {
        Transform t = transform.Find(name);

        if (t)
            t.GetComponent<AudioSource>().volume = value;
        else Debug.LogWarning("Cant find object");

    }


    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < clips.Length; i++)
        {
            GameObject soundObject;
            // Reuses an existing child with the same name and only sets the clip, volume and loop
            // on it.
            Transform tr = transform.Find(clips[i].name);
            if (tr)
                soundObject = tr.gameObject;
            else
            {
                soundObject = new GameObject(clips[i].name);
                soundObject.transform.SetParent(transform);
                soundObject.AddComponent<AudioSource>();
            }
            soundObject.GetComponent<AudioSource>().volume = clips[i].volume * 0.01f;
            soundObject.GetComponent<AudioSource>().clip = clips[i].clip;
            soundObject.GetComponent<AudioSource>().loop = clips[i].loop;
        }
    }

}
