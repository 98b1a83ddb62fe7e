/*
 * Keeps one persistent audio object that creates an AudioSource for each configured Sound and lets
 * other scripts play or stop sounds by name. Awake sets the static instance or destroys any later
 * copy, then builds the sources. Play and Stop therefore work only after Awake has run.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public static AudioManager instance;

    private string currentSceneName;

    void Awake()
    {
        // The object is marked to survive scene loads before the duplicate check, and a later copy
        // is destroyed right after.
        DontDestroyOnLoad(gameObject);

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    void Update()
    {
        currentSceneName = SceneManager.GetActiveScene().name;

        if (currentSceneName == "Menu")
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    void Start()
    {
        Play("Menu");
    }

    public void Play(string name)
    {
        // Array.Find returns the first Sound whose name matches, or null, and on null the call
        // does nothing.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            return;
        }
        s.source.Play();
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            return;
        }
        s.source.Stop();
    }

}
