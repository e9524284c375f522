/*
 * Sound controller that keeps the base reset and records a database file name and volume. Setup
 * must follow Initialize, because the base reset sets soundSource to null and would drop a source
 * added earlier.
 */
using UnityEngine;

namespace CaltaDex.UI
{
	public class SeController : AudioControllerBase
    {
        //　＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        //　*@brief :   各情報の情報をすべて空にする
        //＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        public override void Initialize()
        {
            base.Initialize();
            Debug.Log("SeControllerInit");
        }

        public override void Setup()
        {
            // Each call adds another AudioSource component to this GameObject and keeps only the
            // newest one in soundSource.
            soundSource = gameObject.AddComponent<AudioSource>();
        }

        // ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        //　*@brief :   データベース設定用のパラメーター
        //　*@param  :   ファイル名　　音量
        // ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        public void SetDataBasePram(string regFileName, int regVolumeValue)
        {
            this.regFileName = regFileName;
            this.regVolumeValue = regVolumeValue;
        }
    }
}
