/*
 * Plays named audio clips by spawning a throwaway GameObject with an AudioSource for each call.
 * Start calls Init, which builds the name lookup from the Audios list, so no Play call may run
 * before that. An unknown name throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioCenter : MonoBehaviour
{
    public bool isinit;
    public Dictionary<string,AudioClip> AudioClips=new Dictionary<string, AudioClip>();
    public List<AudioClip> Audios;
    public void Start()
    {
        Init();
    }
    /// <summary>
    /// Dictionary.Add throws on two clips with the same name, and on a second Init call, since the
    /// entries already exist.
    /// </summary>
    public void Init()
    {
        foreach(AudioClip clip in Audios)
        {
            AudioClips.Add(clip.name,clip);
        }
        isinit=true;
    }
    public AudioSource PlaySound(string name)
    {
        GameObject soundfx=new GameObject();
        soundfx.name="SoundFx";
        soundfx.AddComponent<AudioSource>();
        soundfx.GetComponent<AudioSource>().playOnAwake=false;
        soundfx.GetComponent<AudioSource>().clip=AudioClips[name];
        soundfx.GetComponent<AudioSource>().Play();
        // The object is destroyed after 5 s whatever the clip length, so longer clips are cut off
        // and the returned source stops working then.
        Destroy(soundfx,5f);
        return soundfx.GetComponent<AudioSource>();
    }
     /// <summary>
     /// Unlike PlaySound, the object is never destroyed here.
     /// </summary>
     public AudioSource PlayBackGround(string name)
    {
        GameObject soundfx=new GameObject();
        soundfx.name="BackGround";
        soundfx.AddComponent<AudioSource>();
        soundfx.GetComponent<AudioSource>().playOnAwake=false;
        soundfx.GetComponent<AudioSource>().clip=AudioClips[name];
        soundfx.GetComponent<AudioSource>().Play();
        return soundfx.GetComponent<AudioSource>();
    }
    public AudioSource PlaySound(string name,Vector3 pos)
    {
        GameObject soundfx=new GameObject();
        soundfx.transform.position=pos;
        soundfx.name="3DSoundFx";
        soundfx.AddComponent<AudioSource>();
        // Volume falls off as 10 divided by the distance to the player. At 20 units it is 0.5.
        // Unity clamps volume to 0..1, so anything within 10 units plays at full volume.
        soundfx.GetComponent<AudioSource>().volume=10/(Vector3.Distance(pos,DataBase.Player.transform.position));
        soundfx.GetComponent<AudioSource>().playOnAwake=false;
        soundfx.GetComponent<AudioSource>().clip=AudioClips[name];
        soundfx.GetComponent<AudioSource>().Play();
        Destroy(soundfx,5f);
        return soundfx.GetComponent<AudioSource>();
    }
}
