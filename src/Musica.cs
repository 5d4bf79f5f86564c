/*
 * Plays background music from Clips: it picks a random starting clip, plays it, and once that
 * clip's length has passed, switches audioMusic to the next clip in the array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Musica : MonoBehaviour
{
    public AudioSource audioMusic;
    public AudioClip[] Clips;
    int numeroPista;

    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes its maximum, so the index falls in 0 to
        // Clips.Length - 1.
        numeroPista = Random.Range(0, Clips.Length);

        GetComponent<AudioSource>().loop = true;

        StartCoroutine(JugarMusica());
    }

    IEnumerator JugarMusica()
    { 
      audioMusic.clip = Clips[numeroPista];
      audioMusic.Play();

      yield return new WaitForSeconds(audioMusic.clip.length);
      numeroPista++;
      // With 3 clips, index 2 becomes 3 and wraps back to 0.
      if (numeroPista >= Clips.Length)
      {
          numeroPista = 0;
      }

      audioMusic.clip = Clips[numeroPista];
      audioMusic.Play();
    }

  }
