/*
 * Builds the slot lock flags for the save/load screen. The ref array is replaced by a new one
 * whose length comes from the sl_area_saveloadvalue UI entry.
 */
using UnityEngine;

namespace CaltaDex.System
{
    public class LoadUtility
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoadUtility() { }
        /// <summary>
        /// ロード　今のロード画面をもとにする(必須)
        /// </summary>
        public static void Load_UserSaveDataLock(int loadPage, ref bool[] lockflag)
        {
            LoadDatabase loadDataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;
            UiDataSourse _UigisQSaveLoadValue = loadDataBase.GetUigis("sl_area_saveloadvalue");

            // The slot count is the product of the entry's two values. For example, 6 and 3 give
            // 18 flags.
            int maximum = _UigisQSaveLoadValue.uigismaxvalue * _UigisQSaveLoadValue.uigisminvalue;
            lockflag = new bool[maximum];

            // ユーザーデータ参照用のフラグ(すべて使用中として判定し、ロック機能を使わない)
            for (int j = 0; j < maximum; j++)
            {
                lockflag[j] = false;
            }
        }

    }
}
