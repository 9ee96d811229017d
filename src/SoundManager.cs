/*
 * Names the sounds by enum and plays music and effects through two AudioSources, each added on its
 * first play. The "Sound/" prefix plus the enum name is the asset path loaded on every play. Both
 * switches are read from PlayerPrefs on each call, and switching music on replays the last track
 * asked for.
 */
using SoundClassify;
using UnityEngine;

namespace SoundClassify
{
    public enum SeType
    {
        Click1,
        Attack,
        Combine,
        OpenEgg,
        GetItem,
        GetBuffNew,
        Slider,
        Win,
        Fail,
    }

    public enum BGMType
    {
        BGM1,
    }
}

/// <summary>
/// Plays the background music and the sound effects, each while switched on; both switches are
/// kept in PlayerPrefs.
/// </summary>
public class SoundManager : SingerMonoObject<SoundManager>
{
    private const string BgmKey = "_SoundManager_Bgm";
    private const string SeKey = "_SoundManager_Se";
    private AudioSource bgm;
    private AudioSource se;
    public BGMType curBgm;

    public bool IsOpenBGM
    {
        // Keys start with the product name. With no saved value, the default 1 counts as switched
        // on.
        get { return PlayerPrefs.GetInt(Application.productName + BgmKey, 1) == 1; }
        set
        {
            PlayerPrefs.SetInt(Application.productName + BgmKey, value ? 1 : 0);
            if (value)
            {
                PlayBgm(curBgm);
            }
            else if (bgm != null)
            {
                bgm.Stop();
            }
        }
    }

    public bool IsOpenSe
    {
        get { return PlayerPrefs.GetInt(Application.productName + SeKey, 1) == 1; }
        set { PlayerPrefs.SetInt(Application.productName + SeKey, value ? 1 : 0); }
    }

    public void PlayBgm(BGMType type)
    {
        curBgm = type;
        // curBgm is stored before this check, so a track asked for while music is off starts once
        // IsOpenBGM is set true.
        if (!IsOpenBGM)
        {
            return;
        }
        if (bgm == null)
        {
            bgm = gameObject.AddComponent<AudioSource>();
        }
        bgm.clip = SingerObject<AssetsManager>.inst.Load<AudioClip>("Sound/" + type, false);
        bgm.Play();
    }

    public void PlaySe(SeType type)
    {
        if (!IsOpenSe)
        {
            return;
        }
        if (se == null)
        {
            se = gameObject.AddComponent<AudioSource>();
        }
        // With a single effect source, a new effect cuts off one still playing, because Play
        // restarts the source with the new clip.
        se.clip = SingerObject<AssetsManager>.inst.Load<AudioClip>("Sound/" + type, false);
        se.Play();
    }
}
