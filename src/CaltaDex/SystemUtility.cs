/*
 * Shared helpers held by one static instance: UI sizing from sprites, colour parsing, the
 * touch-handling control panel, percentage maths, screen mode and resolution, file deletion, alpha
 * tweens, and title, back and exit button handlers. The instance is built when the type
 * initializes, and its constructor looks up a ControlPanel under the canvas from GameManager, so
 * GameManager and its canvas must exist by then. The control-panel methods share one stored panel,
 * and whichever panel a method adopts stays in use for later Show, LastShow and Close calls.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;
using DG.Tweening;

namespace CaltaDex
{
    /// <summary>
    /// ゲーム内で使われるコードの纏め、大元のゲーム内クラスが入っている所
    /// 各シーン単位で使われるコードをここに入れない事!
    /// 各シーン単位の場合はSystemUtilityを継承したクラスを作成し、
    /// public class EventSystemUtility_xxx : SystemUtility までしてからEventSystemUtility_xxxに追加で書く事。
    /// </summary>
    ///
    public class SystemUtility
    {
        public SystemUtility()
        {
            // GetComponentInChildren returns null when the canvas has no ControlPanel. In that
            // case setup is skipped, and a panel can be supplied later through
            // ResettingControlPanel or a Show call.
            controlpanel = GameManager.Instance.CanvasManager.GetCanvasObject().GetComponentInChildren<ControlPanel>();
            if (controlpanel != null)
            {
                controlpanel.SetupComponent(String.Empty);
            }
        }

        /// <summary>
        /// GetInstance always returns this one object.
        /// </summary>
        static SystemUtility utilityInstance = new SystemUtility();

        //システムユーティリティのインスタンス情報を返却する
        public static SystemUtility GetInstance()
        {
            return utilityInstance;
        }

        private ControlPanel controlpanel = null; //タッチ管理用下地パネル

        #region UtilityToolバックアップ b_
        //専用の機能はここに記載していくこと。

        //オブジェクトを画像のサイズと同じにする    b_
        public void ObjectSizeToSprite(GameObject obj, Sprite sprite)
        {
            Vector2 size = new Vector2();
            size.x = sprite.rect.width;
            size.y = sprite.rect.height;
            // The size equals the sprite's rect in pixels, so a 256x128 sprite gives sizeDelta
            // (256, 128). obj needs a RectTransform or this line throws.
            obj.GetComponent<RectTransform>().sizeDelta = size;
            return;
        }

        //オブジェクトを画像のサイズにストレッチする
        public void ObjectStretchToSprite(GameObject obj, Sprite sprite)
        {
            Vector2 size = new Vector2();
            size.x = sprite.rect.width;
            size.y = -sprite.rect.height;
            // Same as ObjectSizeToSprite except the height goes in negated: a 256x128 sprite gives
            // sizeDelta (256, -128).
            obj.GetComponent<RectTransform>().sizeDelta = size;
            return;
        }

        //16進カラーを色情報に変換    b_
        public Color GetColorData(string hexColor)
        {
            Color color = new Color(0, 0, 0);
            // color is an out argument, so the starting black is always replaced by what
            // TryParseHtmlString writes, whether or not parsing succeeds. For example, "#FF0000"
            // yields opaque red.
            if (ColorUtility.TryParseHtmlString(hexColor, out color) == true)
            {
                return color;
            }
            return color;
        }

        //コントロールパネル再設定 b_
        public void ResettingControlPanel(GameObject canvas, bool flag = false)
        {
            ControlPanel panel = canvas.GetComponentInChildren<ControlPanel>();

            //nullチェック
            if (panel != null && controlpanel == null)
            {
                controlpanel = panel;
            }

            // flag true re-runs setup, with an empty image name, on whichever panel is now stored.
            if (flag == true && controlpanel != null)
            {
                controlpanel.SetupComponent(String.Empty);
            }
        }

        //コントロールパネル表示切替 b_
        public void ShowControlPanel(int siblingindex, ControlPanel panel = null, float alpha = 0.6f)
        {
            //パネルがnullじゃない場合はこのパネルを表示
            if (panel != null)
            {
                // A panel passed in replaces the stored one for good, so later Close calls act on
                // it as well.
                controlpanel = panel;
            }

            if (controlpanel != null)
            {
                controlpanel.Show(siblingindex, alpha);
            }
        }

        //コントロールパネル最後の要素として表示 b_
        public void LastShowControlPanel(ControlPanel panel = null, float alpha = 0.6f)
        {
            //パネルがnullじゃない場合はこのパネルを表示
            if (panel != null)
            {
                controlpanel = panel;
            }

            if (controlpanel != null)
            {
                controlpanel.LastShow(alpha);
            }
        }

        //コントロールパネル非表示 b_
        public void CloseControlPanel(float waittime)
        {
            if (controlpanel != null)
            {
                controlpanel.Close(waittime);
            }
        }

        //パーセント計算 b_
        public float PercentageCalc(int value, int percent)
        {
            // value * percent is multiplied as int before the float division: (250, 30) gives 7500
            // / 100f = 75.
            float res = value * percent / 100f;
            return res; 
        }

        //パーセント計算その２ b_
        public float PercentageCalc2(float value, int percent)
        {
            // All the maths is in float: (12.5f, 40) gives 500 / 100f = 5.
            float res = value * (float)percent / 100f;
            return res;
        }

        //フルスクリーン切替
        public void ChangeScreenMode(bool isFullScreen)
        {
            Screen.fullScreen = isFullScreen;
        }

        /// <summary>
        /// モニター解像度を変更する
        /// </summary>
        /// <param name="Resolution">解像度のフラグ</param>
        public void ChangeResolutionSize(int Resolution)
        {
            int workWidth = Screen.width;
            int workHeight = Screen.height;

            int workCurWidth = Screen.currentResolution.width;
            int workCurHeight = Screen.currentResolution.height;

            // Values above 2 are treated as 0. Negative values match none of the branches below
            // and change nothing.
            if (Resolution > 2)
            {
                Resolution = 0;
            }

            if (Resolution == 0)
            {
                // Option 0 needs both the window and the monitor to be at least 1920x1080;
                // otherwise it drops to option 1, which needs 1600x900, and then to option 2,
                // which always applies. For example, a request for 0 on a 1600x900 screen fails
                // this test, passes the next one and saves 1.
                if (workWidth < 1920 || workHeight < 1080 ||
                   workCurWidth < 1920 || workCurHeight < 1080)
                {
                    Resolution = 1;
                }
                else
                {
                    UserSaveData.UserConfig.System.Resolution = 0;
                    DataBaseHolder db = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                    // Width comes from the entry's uigismaxvalue and height from its
                    // uigisminvalue. The chosen index is saved before SetResolution, which reuses
                    // the stored full-screen setting.
                    int maxScreenWidth = db.GetUigis("config_btn_resolutionsize_1").uigismaxvalue;
                    int maxScreenHeight = db.GetUigis("config_btn_resolutionsize_1").uigisminvalue;

                    Screen.SetResolution(maxScreenWidth, maxScreenHeight, UserSaveData.UserConfig.System.isFullScreen);
                }
            }

            if (Resolution == 1)
            {
                if (workWidth < 1600 || workHeight < 900 ||
                   workCurWidth < 1600 || workCurHeight < 900)
                {
                    Resolution = 2;
                }
                else
                {
                    UserSaveData.UserConfig.System.Resolution = 1;
                    DataBaseHolder db = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                    int maxScreenWidth = db.GetUigis("config_btn_resolutionsize_2").uigismaxvalue;
                    int maxScreenHeight = db.GetUigis("config_btn_resolutionsize_2").uigisminvalue;
                    Screen.SetResolution(maxScreenWidth, maxScreenHeight, UserSaveData.UserConfig.System.isFullScreen);
                }
            }

            if (Resolution == 2)
            {
                UserSaveData.UserConfig.System.Resolution = 2;
                DataBaseHolder db = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                int maxScreenWidth = db.GetUigis("config_btn_resolutionsize_3").uigismaxvalue;
                int maxScreenHeight = db.GetUigis("config_btn_resolutionsize_3").uigisminvalue;
                Screen.SetResolution(maxScreenWidth, maxScreenHeight, UserSaveData.UserConfig.System.isFullScreen);
            }

        }

        //ファイルを削除する(指定のディレクトリ)
        public bool DeleteFile(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            if (fi.Exists)
            {
                // The read-only attribute is cleared first because FileInfo.Delete refuses
                // read-only files. The method returns false only when nothing exists at filePath.
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    fi.Attributes = FileAttributes.Normal;
                fi.Delete();
                return true;
            }
            return false;
        }

        //アルファを徐々に上げる
        public void SetAlpha(Image obj, float alpha, float time)
        {
            // Starts a DOTween tween of obj.color's alpha to the target over time seconds and
            // returns at once. The fade itself runs over later frames.
            DOTween.ToAlpha(() => obj.color, color => obj.color = color, alpha, time);
        }
        #endregion

        #region バリスタの機能 b_
        public void TitleButton_Click()
        {
            GameManager.Instance.SystemCore.Check_TitleBack();
        }

        public void BackButton_Click(SceneManager.FadeType fadetype)
        {
            // With more than two scenes loaded, the sub scene is removed and OldScene is added
            // again; otherwise the sub scene is only removed. Both removals pass an empty
            // callback.
            if (SceneManager.Instance.sceneCount > 2)
            {
                SceneManager.Instance.SubSceneDelete(()=>{ }, fadetype);
                SceneManager.Instance.AddScene(SceneManager.Instance.OldScene, true, false);
            }
            else
            {
                SceneManager.Instance.SubSceneDelete(() => { }, fadetype);
            }
        }

        public void CGBackButton_Click(SceneManager.FadeType fadetype)
        {
            // Always goes to a new TitleSceneController with the given fade.
            SceneManager.Instance.SetScene(new TitleSceneController(), fadetype);
        }

        public void ExitButton_Click()
        {
            GameManager.Instance.SystemCore.Check_Exit();
        }

        #endregion
    }
}
