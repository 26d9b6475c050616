/*
 * Plays sounds through two AudioSource components on this object, the first for music and the
 * second for UI, plus any caller-supplied source for characters. Clips come from
 * ResSrc.LoadAudioClip, so ResSrc must be set up before Init, and Init must run before any play
 * call.
 */
using UnityEngine;

public class AudioSrc : MonoBehaviour
{
    /// <summary>
    /// BGM音频组件
    /// </summary>
    public AudioSource BGMAudio;
    /// <summary>
    /// UI音频组件
    /// </summary>
    public AudioSource UIAudio;
    public static AudioSrc Instance;
    public void AwakeInstance()
    {
        Instance = this;
    }
    public void Init()
    {
        //GetComponents,获取到该对象组件的组件数(,)数组；
        AudioSource[] audioSources = GetComponents<AudioSource>();
        //数组中第一个元素
        BGMAudio = audioSources[0];
        //数组中第二个元素
        UIAudio = audioSources[1];
        // Index 1 above needs at least two AudioSource components on the object. Boss is only
        // loaded into ResSrc's clip cache here, so a later switch to it skips Resources.Load.
        BGMPlayAudio("MainCity");
        //预加载Boss战的音乐；
        ResSrc.Instance.LoadAudioClip("Boss");
    }
    //播放BGM的方法，传入audioClip名字
    public void BGMPlayAudio(string clip)
    {
        //音频的剪辑赋值等于资源服务器的加载音频剪辑并播放；
        BGMAudio.clip = ResSrc.Instance.LoadAudioClip(clip);
        //播放
        BGMAudio.Play();
    }
    /// <summary>
    /// 播放UIaudio音频的通用方法，传入clip参数
    /// </summary>
    public void UIPlayAudio(string clip)
    {
        //audioclip等于加载音频（clip）
        UIAudio.clip = ResSrc.Instance.LoadAudioClip(clip);
        //播放
        UIAudio.Play();
    }
    /// <summary>
    /// 播放角色音频的方法
    /// </summary>
    /// <param name="Audio"></param>
    /// <param name="clip"></param>
    public void RoleClip(AudioSource Audio, string clip)
    {
        // A failed load is swallowed, so the source then plays whatever clip it already held.
        try
        {
            //audioclip等于加载音频（clip）
            Audio.clip = ResSrc.Instance.LoadAudioClip(clip);
        }
        catch
        {
            // ignored
        }
        //播放
        Audio.Play();
    }
}
