/*
 * Static game-side helpers that find the scene's prefab parent and play a button's click or cursor
 * sound. The sound helpers look up the button's G_Uigis record by key, take its sound id, resolve
 * the matching System_SE file and play it on system SE channel 0.
 */
using CaltaDex.AdvSystem;
using CaltaDex.UI;

using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex
{
	public class SystemUtility_Game
	{
        public SystemUtility_Game()
        {
            
        }

        //オブジェクトとして扱う
        static public GameObject GetScenePrefabParent()
        {
            // GameObject.Find only sees active objects. If no active GameSceneParent exists, the
            // .gameObject access throws.
            return GameObject.Find("GameSceneParent").gameObject;
        }

        //ボタン選択時の音を鳴らす    b_
        public static void ButtonClick(string buttonUigisStr)
        {
            string key = buttonUigisStr;
            DataBaseHolder_Game dbGame = DataBaseHolder_Game.Instance;
            G_Uigis uigis = dbGame.GetG_Uigis(key);
            DataBaseHolder db = DataBaseHolder.Instance;
            System_SE sound = db.GetSysSEDB(uigis.snd_click);
            AudioManager.Instance.TestSysSeSetUp(sound.file_name, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        public static void NormalButtonSelect(string buttonUigisStr, bool flag = false)
        {
            // flag true skips the cursor sound altogether.
            if(flag)
            {
                return;
            }
            string key = buttonUigisStr;
            DataBaseHolder_Game dbGame = DataBaseHolder_Game.Instance;
            G_Uigis uigis = dbGame.GetG_Uigis(key);
            DataBaseHolder db = DataBaseHolder.Instance;
            System_SE sound = db.GetSysSEDB(uigis.snd_cursor);
            AudioManager.Instance.TestSysSeSetUp(sound.file_name, 0);
            AudioManager.Instance.PlaySysSE(0);
        }
    }
}
