/*
 * Plays clips loaded from Resources at soundPath plus the enum name. bgmusic goes to bgmSource,
 * and every other sound plays one-shot on soundSource. Each kind is gated by its own switch, which
 * Init reads from local storage, where only the text 1 means on.
 */
using UnityEngine;

/// <summary>
/// 声音：背景音乐单独一个AudioSource，音效用另一个；开关从本地数据读取
/// </summary>
public class SoundControl : MonoBehaviour
{
    private static SoundControl instance;
    public static SoundControl Instance
    {
        get
        {
            return instance;
        }
    }

    public AudioSource bgmSource;
    public AudioSource soundSource;

    /// <summary>
    /// 音效文件在Resources下的路径
    /// </summary>
    public string soundPath = "Sound/";

    private bool isSound = true;
    private bool isBgm = true;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void Init()
    {
        isSound = CCLocalData.Instance.GetLocalData(LocalDataName.isSound.ToString(), "1") == "1";
        isBgm = CCLocalData.Instance.GetLocalData(LocalDataName.isBgm.ToString(), "1") == "1";
    }

    public void Play(SoundName name, bool loop = false)
    {
        AudioClip clip = (AudioClip)CCResources.Instance.LoadResource(soundPath + name.ToString());
        if (name == SoundName.bgmusic)
        {
            // The music clip and loop flag are set even while music is off, so SetIsBgm(true)
            // later plays this clip.
            bgmSource.clip = clip;
            bgmSource.loop = loop;
            if (isBgm)
            {
                bgmSource.Play();
            }
        }
        else if (isSound)
        {
            soundSource.PlayOneShot(clip);
        }
    }

    public bool IsSound()
    {
        return isSound;
    }

    public bool IsBgm()
    {
        return isBgm;
    }

    public void SetIsSound(bool open)
    {
        // The switches change only in memory; nothing here writes them back to storage.
        isSound = open;
    }

    public void SetIsBgm(bool open)
    {
        isBgm = open;
        if (isBgm)
        {
            bgmSource.Play();
        }
        else
        {
            bgmSource.Stop();
        }
    }
}
