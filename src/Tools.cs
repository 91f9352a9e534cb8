/*
 * Sound helper. CreateAudioSource makes a named child object at this transform and gives it a
 * fully 3D AudioSource with the given distance, volume, clip and looping. It optionally plays the
 * source, optionally schedules its removal, and returns it.
 */
using UnityEngine;

public class Tools : MonoBehaviour
{
    //создает компонент аудиосурс для указанного обьекта
    public AudioSource CreateAudioSource(string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject emptyGameObject = new GameObject(audioName);
        emptyGameObject.transform.position = transform.position;
        emptyGameObject.transform.rotation = transform.rotation;
        emptyGameObject.transform.parent = transform;
        emptyGameObject.AddComponent<AudioSource>();
        emptyGameObject.GetComponent<AudioSource>().minDistance = minDistance;
        emptyGameObject.GetComponent<AudioSource>().volume = volume;
        emptyGameObject.GetComponent<AudioSource>().clip = audioClip;
        emptyGameObject.GetComponent<AudioSource>().loop = loop;
        emptyGameObject.GetComponent<AudioSource>().spatialBlend = 1f; // 3D audio spatial blend
        if (playNow)
        {
            emptyGameObject.GetComponent<AudioSource>().Play();
        }
        if (destroyAfterFinished)
        {
            // The timer starts now and lasts one clip length, whether or not playback started. It
            // reads audioClip.length, so a clip is required here.
            Destroy(emptyGameObject, audioClip.length);
        }
        return emptyGameObject.GetComponent<AudioSource>();
    }

}
