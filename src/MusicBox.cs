/*
 * Background music on a UI button. While playback is enabled, Update starts a random one of seven
 * inspector tracks whenever nothing is playing. The click handler toggles playback and swaps the
 * button sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicBox : MonoBehaviour
{
    private Image imgButton;
    private bool isPlay;

    private AudioSource sceneSound;
    private List<AudioClip> clipList;
    public AudioClip track_1, track_2, track_3, track_4, track_5, track_6, track_7;
    public Sprite spriteMusOn, spriteMusOff;
    // Start is called before the first frame update
    void Start()
    {
        imgButton = GetComponent<Image>();
        sceneSound = GetComponent<AudioSource>();

        clipList = new List<AudioClip>() { track_1, track_2, track_3, track_4, track_5, track_6, track_7 };

        sceneSound.ignoreListenerPause = true; //флаг игнорирования паузы

        isPlay = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlay)
        {
            // This runs every frame, so a new random clip starts on the first frame after the
            // previous one ends. The same track can be picked twice in a row.
            if (!sceneSound.isPlaying || sceneSound.clip == null)
            {
                sceneSound.clip = GetRandomClip();
                sceneSound.Play();
            }
        }
        else
        {
            sceneSound.Stop();
        }
    }

    private AudioClip GetRandomClip()
    {
        // Integer Random.Range excludes the upper bound, so with seven entries the index is 0 to
        // 6.
        int randomClipIndex = Random.Range(0, clipList.Count);
        return clipList[randomClipIndex];
    }

    public void MusicButtonClick()
    {
        // The toggle is decided by whether the source is actually playing, not by isPlay.
        if (sceneSound.isPlaying)
        {
            isPlay = false;
            imgButton.sprite = spriteMusOff;
        }
        else
        {
            isPlay = true;
            imgButton.sprite = spriteMusOn;
        }
        
    }
}
