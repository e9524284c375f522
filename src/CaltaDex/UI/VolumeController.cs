/*
 * Lazily created singleton that owns one VolumeBase per channel and a CharVoiceVolumeManager.
 * Setup must run before GetVolume or Apply, because it builds VolumeBaseList, initializes each
 * channel and then sets every channel to 100. Apply copies uigisinitialvalue from UiDataSourseList
 * onto the channels by list position. For that, the data sources must be registered in channel
 * order, and there must be at least as many sources as channels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    public class VolumeController
    {
        private static VolumeController myInstence;
        private bool initFlag = false;

        public CharVoiceVolumeManager CharVoiceVolumeManager { get; set; }

        public List<VolumeBase> VolumeBaseList;
        
        /// <summary>
        /// Each level starts at 100, and Setup pushes it into its channel, overriding the 0 that
        /// Initialize leaves.
        /// </summary>
        float masterVolume      = 100.0f;
        float bgmMasterVolume   = 100.0f;
        float seMasterVolume    = 100.0f;
        float sysSeMasterVolume = 100.0f;
        float ambSeMasterVolume = 100.0f;
        float voiceMasterVolume = 100.0f;

        public List<UiDataSourse> UiDataSourseList = new List<UiDataSourse>();

        public static VolumeController Instance
        {
            get
            {
                if (myInstence == null)
                {
                    myInstence = new VolumeController();
                }
                return myInstence;
            }
        }


        public void Setup()
        {
            VolumeBaseList = new List<VolumeBase>()
            {
                new MasterVolume(),
                new BgmVolume(),
                new SeVolume(),
                new SysSeVolume(),
                new VoiceVolume(),
                new AmbSeVolume(),
            };

            // Initialize runs before Setup on each channel, so the reset to 0 and the type
            // assignment happen before any channel-specific setup.
            for (int i = 0; i < VolumeBaseList.Count; i++)
            {
                VolumeBaseList[i].Initialize();
                VolumeBaseList[i].Setup();
            }

            GetVolume(VolumeType.Master).SetSoundVolume(masterVolume);
            GetVolume(VolumeType.Bgm).SetSoundVolume(bgmMasterVolume);
            GetVolume(VolumeType.Se).SetSoundVolume(seMasterVolume);
            GetVolume(VolumeType.SysSe).SetSoundVolume(sysSeMasterVolume);
            GetVolume(VolumeType.AmbSe).SetSoundVolume(ambSeMasterVolume);
            GetVolume(VolumeType.Voice).SetSoundVolume(voiceMasterVolume);
            CharVoiceVolumeManager = new CharVoiceVolumeManager();
        }

        /// <summary>
        /// Returns the first channel whose type matches, or null. For example, VolumeType.CharVoice
        /// gives null because no CharVoiceVolume is in this list.
        /// </summary>
        public VolumeBase GetVolume(VolumeType type)
        {
            for (int i = 0; i < VolumeBaseList.Count; i++)
            {
                if (VolumeBaseList[i].GetVolumeType() != type)
                {
                    continue;
                }

                return VolumeBaseList[i];
            }

            return null;
        }

        public void Initialize()
        {
            SetupFromDB();
            SetupSoundConfigData();
        }

        public void SetupFromDB()
        {

            GameObject rootCanvas = GameManager.Instance.CanvasManager.GetCanvasObject();

            if (rootCanvas == null)
            {
                return;
            }

            DataBaseHolder DataBaseHolder = rootCanvas.GetComponent<DataBaseHolder>();
        }

        /// <summary>
        /// Adds the source unless one with the same uigistaskname is already listed; a duplicate is
        /// ignored and the first one is kept.
        /// </summary>
        public void TestSetupFromDB(UiDataSourse dataSourse)
        {
            UiDataSourse searchResult =
                UiDataSourseList.Find(item => item.uigistaskname == dataSourse.uigistaskname);

            if (searchResult != null) { return; }

            UiDataSourseList.Add(dataSourse);
        }

        /// <summary>
        /// 適用ボタン
        /// </summary>
        public void Apply()
        {
            // Pairs channel i with source i. For example, index 0 (Master) takes the first
            // registered source's uigisinitialvalue.
            for (int i = 0; i < VolumeBaseList.Count; i++)
            {
                VolumeBaseList[i].SetSoundVolume(UiDataSourseList[i].uigisinitialvalue);
            }
        }

        public void SetupSoundConfigData()
        {
        }

        /// <summary>
        /// つづきから、ボタンの音量を適用
        /// </summary>
        public void Continuation()
        {
        }
    }
}
