/*
 * Selects one pre-assigned IntroloopAudio asset by name and configures it for the title, the music
 * gallery or an adventure scene. It then plays, stops or pauses that asset through the shared
 * IntroloopPlayer. Each setup sets the volume from the user config and the intro boundary from a
 * stored loop position, and makes the loop section run to the end of the clip. IntroloopPlay plays
 * whatever was selected last.
 */
using System;
using UnityEngine;
using CaltaDex;


using CALROVAN.Introloop;

public class IntroloopController : MonoBehaviour
{
    public IntroloopAudio introloopAudio;
    public IntroloopAudio[] allIntroloop;

    /// <summary>
    /// Only stored and read through ChangeBGMFlag.
    /// </summary>
    private bool changeFlag;

    public void SetTitleBGM()
    {
        DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;

        UiBgmSource titleBGM = dataBase.GetTitleBgm();

        UiMusicList musicData = dataBase.GetBgmMode(titleBGM.bgmfilename);

        //ブックが見れるようになっているかのフラグを設定
        dataBase.SetBgmRedingFlag(titleBGM.bgmfilename, true);

        // Substring match with no break: the last asset whose name contains the file name wins.
        // With no match, introloopAudio keeps its previous value.
        for (int i = 0;i < allIntroloop.Length;i++)
        {
            if(allIntroloop[i].name.Contains(titleBGM.bgmfilename)== true)
            {
                introloopAudio = allIntroloop[i];
            }
        }

        float Config = ConfigVolume();

        introloopAudio.Volume = Config;
        introloopAudio.nonLooping = false;
        introloopAudio.introBoundary = Calculator.GetCalcMillisecond(titleBGM.bgmloopposition);
        // The looping section ends at the end of the clip.
        introloopAudio.loopingBoundary = introloopAudio.ClipLength;
    }

    public void SetMusicGalleryBGM(string nextName)
    {
        DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;

        UiMusicList musicData = dataBase.GetBgmMode(nextName);

        for (int i = 0; i < allIntroloop.Length; i++)
        {
            if (allIntroloop[i].name.Contains(nextName) == true)
            {
                introloopAudio = allIntroloop[i];
            }
        }

        float Config = ConfigVolume();

        // The gallery setup leaves nonLooping as the previous setup left it.
        introloopAudio.Volume = Config;
        introloopAudio.introBoundary = Calculator.GetCalcMillisecond(musicData.bgmLoopPosition);
        introloopAudio.loopingBoundary = introloopAudio.ClipLength;
    }

    public void SetAdventureBGM(string _soundName, int _fadeTime, float _volumeValue, int _loopStartTime, bool _isLoop)
    {
        DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;

        UiMusicList musicData = dataBase.GetBgmMode(_soundName);
        

        for (int i = 0; i < allIntroloop.Length; i++)
        {
            if (allIntroloop[i].name.Contains(_soundName) == true)
            {
                introloopAudio = allIntroloop[i];
            }
        }

        // For example, _volumeValue 50 with master 100 and BGM 70 gives 0.5 × 0.7 = 0.35.
        float getVolumeValue = _volumeValue * 0.01f;

        //ボリュームはコンフィグ＋マスターボリューム＋BGMボリューム
        float Config = getVolumeValue * ConfigVolume();

        introloopAudio.Volume = Config;
        // nonLooping is the negation of _isLoop, so passing true keeps looping on.
        introloopAudio.nonLooping = !_isLoop;
        introloopAudio.introBoundary = Calculator.GetCalcMillisecond(_loopStartTime);
        introloopAudio.loopingBoundary = introloopAudio.ClipLength;
    }

    public void IntroloopPlay()
    {
        IntroloopPlayer.Instance.Play(introloopAudio);
    }

    public void IntroloopStop()
    {
        IntroloopPlayer.Instance.Stop();
    }

    public void IntroloopPause()
    {
        IntroloopPlayer.Instance.Pause();
    }

    public bool ChangeBGMFlag
    {
        get
        {
            return changeFlag;
        }
        set
        {
            changeFlag = value;
        }
    }

    public bool ChangeNonLoop
    {
        get
        {
            // Needs an IntroloopAudio that was selected by a setup or assigned beforehand.
            return introloopAudio.nonLooping;
        }
        set
        {
            introloopAudio.nonLooping = value;
        }
    }

    float ConfigVolume()
    {
        int masterVol = CaltaDex.System.UserSaveData.UserConfig.Sound.MasterVolValue;
        int bgmVol = CaltaDex.System.UserSaveData.UserConfig.Sound.BgmValue;

        // No mute flag is applied here, unlike the ambient controller. For example, master 80 and
        // BGM 50 give 0.8 × 0.5 = 0.4.
        float playVol = ((float)masterVol * 0.01f) * ((float)bgmVol * 0.01f);

        return playVol;
    }
}
