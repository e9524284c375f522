/*
 * Holds the character id and volume for one in-scene object that plays a voice, both settable from
 * the Inspector. Setup adds the object's own AudioSource, and SetDataBasePram stores the file name
 * and database volume in fields the base class keeps.
 */
using CaltaDex.System;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// オブジェクト用VoiceController
    /// </summary>
    public class VoiceObjectController : AudioControllerBase
    {
        //キャラID
        [SerializeField]
        int charIdForObjet = 0;

        public int CharIDForObject
        {
            get { return charIdForObjet; }
            set { charIdForObjet = value; }
        }

        /// <summary>キャラVolumeValue 既読時のVolumeにも影響</summary>
        [SerializeField]
        float charVolumeValueForObj;

        /// <summary>キャラVolumeValue 既読時のVolumeにも影響</summary>
        public float CharVolumeValueForObj
        {
            get { return charVolumeValueForObj; }
            set { charVolumeValueForObj = value; }
        }

        /// <summary>
        /// Runs the base initialization first, then writes a log line.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Debug.Log("VoiceObjectInit");
        }

        /// <summary>
        /// Setup only adds a fresh AudioSource without routing it to a mixer group, so calling it
        /// twice adds a second source.
        /// </summary>
        public override void Setup()
        {
            //SoundSourceの作成
            soundSource = gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// VoiceObject用Volumeデータ設定
        /// </summary>
        public void SetDataBasePram(string regFileName, int regVolumeValue)
        {
            // ファイル名
            this.regFileName = regFileName;
            // データベースからの音量を設定。
            this.regVolumeValue = regVolumeValue;
        }
    }
}
