/*
 * Persistent singleton that plays clips from Resources/Audio, creating a child GameObject for each
 * request. Start reads the music, sound-effect and vibration flags from DataMgr; a stored 0 means
 * on. Each toggle flips its flag and writes it back. Background tracks (type 0) loop and are kept
 * in audioSourceList so they can be paused, resumed, given a new volume or destroyed. Effects
 * (type 1) are destroyed by a coroutine shortly after their clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioMgr : MonoSingleton<AudioMgr>
{
    public bool _music;
    public bool _audio;
    public bool _shock;
    private AudioSource audioSource;

    private List<AudioSource> audioSourceList = new List<AudioSource>();

    private void Test() 
    {
        PlayAudio("BGM");
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void Start() 
    {
        _music = NormalSingleton<DataMgr>.Instance.Get<int>("music") == 0;
        _audio = NormalSingleton<DataMgr>.Instance.Get<int>("audio") == 0;
        _shock = NormalSingleton<DataMgr>.Instance.Get<int>("shock") == 0;
    }
    public void onMusicStateChange()
    {
        _music = !_music;
        // Stored as 0 when enabled and 1 when disabled, the same encoding Start reads.
        NormalSingleton<DataMgr>.Instance.Set<int>("music", _music ? 0 : 1);
        // Turning music on resumes every listed background source; turning it off pauses them.
        if (_music)
        {
            StopAudio(false);
        }
        else
        {
            StopAudio(true);
        }
    }

    public void onAudioStateChange() 
    {
        _audio = !_audio;
        NormalSingleton<DataMgr>.Instance.Set<int>("audio", _audio ? 0 : 1);
    }

    public void onShockStateChange()
    {
        _shock = !_shock;
        NormalSingleton<DataMgr>.Instance.Set<int>("shock", _shock ? 0 : 1);
    }

    public void UpdateAudioVal() 
    {
        foreach (var item in audioSourceList)
        {
            if (item)
            {
                // Every tracked source gets the same PlayerPrefs "BgmVal" volume, replacing the
                // 0.5 set for BGM.
                item.volume = PlayerPrefs.GetFloat("BgmVal");
            }
        }
    }
    public void DeleteAudio(string audioName) 
    {
        foreach (var item in audioSourceList)
        {
            if (item && item.clip.name == audioName)
            {
                // Destroyed entries stay in the list; the bool checks in the other loops skip them
                // through Unity's object truthiness.
                Destroy(item.gameObject);
            }
        }
    }

    public void StopAudio(bool isStop) 
    {
        foreach (var item in audioSourceList)
        {
            if (isStop && item)
            {
                item.Pause();
            }
            else if(item)
            {
                item.Play();
            }
        }
    }

    public bool AudioIsTrue(string audioName) 
    {
        foreach (var item in audioSourceList)
        {
            if (item && item.clip.name == audioName)
            {
               return true;
            }
        }
        return false;
    }

    public void PlayAudioActive(string audioName)
    {
        if (transform.Find(audioName) != null)
        {
            // Plays the first direct child with that name, and only if it carries an AudioSource.
            transform.Find(audioName).GetComponent<AudioSource>().Play();
        }
    } 
    
    public void PlayAudio(string name, int type = 1, bool DontDestroy = false) 
    {
        // Type 1 is blocked when effects are off, type 0 when music is off; any other type plays
        // as an effect without a check.
        if ((type == 1 && !_audio) || (type == 0 && !_music))    
        {
            print("不播放");
            return;
        }

        GameObject audio = new GameObject();
        if (DontDestroy)
        {
            DontDestroyOnLoad(audio);
        }
        audio.transform.SetParent(this.transform);
        audio.name = name;
        audioSource = audio.AddComponent<AudioSource>();
        AudioClip audioClip = Resources.Load<AudioClip>("Audio/" + name);
        audioSource.clip = audioClip;
        if (type == 0)                  //背景音乐
        {
            audioSource.loop = true;

            if (name == "BGM")
            {
                audioSource.volume = 0.5f;
            }
            // Only type 0 sources are tracked, so StopAudio, UpdateAudioVal and DeleteAudio never
            // reach effects.
            audioSourceList.Add(audioSource);
            audioSource.Play();
        }
        else                            //音效
        {
            audioSource.Play();
            StartCoroutine(RemoAudio(audio, audioSource));
        }
    }

    IEnumerator RemoAudio(GameObject obj, AudioSource audioClip) 
    {
        if (audioClip && obj)
        {
            // Waits the clip length plus 0.3 s, so a 1.2 s clip is removed after 1.5 s.
            yield return new WaitForSeconds(audioClip.clip.length + 0.3f);
            
            Destroy(obj);
        }
    }


    IEnumerator LoadMusic(string filepath, int type, GameObject obj) 
    {
        yield return new WaitForSeconds(1f);
    }

}
