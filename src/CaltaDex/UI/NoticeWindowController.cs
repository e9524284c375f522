/*
 * Shows a short notice: a background or an icon image with tinted text that fades in with DOTween,
 * stays, then fades out and destroys itself. Callers run SetupComponent, then SetParam and
 * optionally SetEndEvent, then Show, because Show reads the stored ParamPack and the components
 * found at setup. Update waits until the background alpha reaches 1 (and optionally for a mouse
 * click), then starts Coroutine_Show, which waits and calls Close. Close fades out and, after
 * FadeTime, marks isClose, destroys the object, clears StatusManager.isNotice and runs the end
 * action. OnDestroy runs that action itself only when the object is destroyed before Close has
 * finished.
 */
using CaltaDex.System;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

using TMPro;

namespace CaltaDex.UI
{
    [SerializeField]
    public class NoticeWindowController : UIBaseObjectController
    {
        /// <summary>
        /// Set to true FadeTime seconds after Close. OnDestroy uses it to tell a normal close apart
        /// from any other destruction.
        /// </summary>
        public bool isClose
        {
            get;
            set;
        } = false;

        private ImageController  backgroundImage;
        private ImageController  iconImage;
        private TextMeshProUGUI  windowText;

        /// <summary>
        /// In seconds. It is shared by the fade-in, the fade-out and every delayed callback in
        /// Close.
        /// </summary>
        private const float FadeTime = 0.2f; //パラメータ

        public enum AnimationType
        {
            FadeInNormal,
            FadeInLeft,
            FadeInRight,
            FadeInUp,
            FadeInDown
        }

        public enum PositionType
        {
            IconCenter,
            IconLeft,
            IconTop,
        }

        /// <summary>
        /// Filled only by SetParam and read by Show. colorValue is an HTML colour string that Show
        /// parses.
        /// </summary>
        struct ParamPack
        {
            public string showText;

            //アイコンのファイル名(なければ空文字)
            public string iconImage;

            //テキスト
            public NoticeWindowController.PositionType positionType;   //位置

            public string colorValue;
        }

        private ParamPack param;
        /// <summary>
        /// In milliseconds. A value of 0 or less makes Coroutine_Show use the Sysconf default
        /// delay.
        /// </summary>
        private int waittime;
        /// <summary>
        /// Show only ever sets this to true, so once a notice needs a click, later Show calls on
        /// the same object also wait for one.
        /// </summary>
        private bool clickflag;
        /// <summary>
        /// The end callback. Both Close and OnDestroy null it after they invoke it, so it runs
        /// once.
        /// </summary>
        private UnityEngine.Events.UnityAction action;

        private const string LastDirectoryName = "common/";

        public override void SetupComponent(string imageUIName)
        {
            // Arguments are recycling off, safe mode on and error-only logging. Safe mode lets
            // tweens whose targets get destroyed by Close be dropped without throwing.
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

            base.SetupComponent(imageUIName);
            backgroundImage = transform.Find("BackGround").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(backgroundImage, LastDirectoryName, "common_notice_bg");

            //位置を0,0に直す
            SetPosition(Vector3.zero);

            backgroundImage.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            iconImage = transform.Find("Icon").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(iconImage, LastDirectoryName, "common_notice_icon");

            windowText = transform.Find("Text").GetComponent<TextMeshProUGUI>();
            DBUtility.GetInstance().UISetupFromDB(windowText, "common_notice_area_text");
        }

        /// <summary>
        /// Replaces the whole pack. The defaults give no icon, IconLeft and white text.
        /// </summary>
        public void SetParam(string showText = "", string iconImage = "", PositionType positionType = PositionType.IconLeft, string colorValue = "#FFFFFF")
        {
            param = new ParamPack();

            param.showText = showText;
            param.iconImage = iconImage;
            param.positionType = positionType;

            param.colorValue = colorValue;
        }

        public void ChangeMessageText(string beforeText, string afterText)
        {
            // Works on the text that is already displayed and replaces every match. A null or
            // empty beforeText makes string.Replace throw.
            string message = windowText.text.Replace(beforeText, afterText);
            windowText.text = message;
        }

        /// <summary>
        /// viewTime is in milliseconds. isCompel ignores the user's notice setting, and click
        /// delays the countdown until a mouse press.
        /// </summary>
        public void Show( AnimationType animationType = AnimationType.FadeInNormal, int viewTime = 0 , bool isCompel = false , bool click = false )
        {
            // These flags are set before the config check, so a notice suppressed by
            // isShowReportMsg closes itself at once, which clears StatusManager.isNotice.
            isClose = false;
            StatusManager.isNotice = true;
            if ( !isCompel )            //isCompelがtrueの場合は、無条件でShowさせる
            {
                if ( UserSaveData.UserConfig.System.isShowReportMsg == false )   //ConfigファイルにあるisShowReportMsgのフラグを見る
                {
                    Close();
                    return;
                }
            }

            if (click)
            {
                clickflag = click;
            }

            //アイコンのファイル名(なければ空文字)
            if (param.iconImage == "")
            {
                // An empty icon name shows the background. Otherwise the icon sprite is swapped in
                // and the background is hidden.
                iconImage.gameObject.SetActive(false);
                backgroundImage.SetActive(true);
            }
            else
            {
                iconImage.ChangeSprite(param.iconImage);
                backgroundImage.SetActive(false);
            }

            //テキスト
            windowText.text = (param.showText);

            Color tmpcolor = windowText.color;
            // If parsing fails the text keeps its current colour. For example, "#FFFFFF" gives
            // opaque white.
            if (ColorUtility.TryParseHtmlString(param.colorValue, out tmpcolor))
            {
                windowText.color = tmpcolor;
            }

            //アニメーションパターン
            Color animColor = new Color();
            animColor = new Color();
            animColor = windowText.color;
            animColor.r = windowText.color.r;
            animColor.g = windowText.color.g;
            animColor.b = windowText.color.b;
            animColor.a = 0f;

            // animColor is the text colour with alpha 0, so the icon starts fully transparent with
            // the text's tint before FadeIn raises it.
            if (param.iconImage != "")
            {
                iconImage.ImageComponent.color = animColor;
            }

            //「パターン設定
            switch (animationType)
            {
                // Every case calls FadeIn with FadeTime, so the chosen type gives the same fade.
                case AnimationType.FadeInNormal:
                    FadeIn(FadeTime); ;
                    break;

                case AnimationType.FadeInLeft:
                    FadeIn(FadeTime); ;
                    break;

                case AnimationType.FadeInRight:
                    FadeIn(FadeTime); ;
                    break;

                case AnimationType.FadeInUp:
                    FadeIn(FadeTime); ;
                    break;

                case AnimationType.FadeInDown:
                    FadeIn(FadeTime); ;
                    break;
            }

            waittime = viewTime;
        }

        /// <summary>
        /// Set once and never reset, so Coroutine_Show starts at most once for each object.
        /// </summary>
        bool flag = false;
        void Update()
        {
            // Exact comparison. It becomes true when the fade-in tween lands on its end value, or
            // at once if the alpha is already 1.
            if (backgroundImage.ImageComponent.color.a == 1f)
            {
                if (flag == false)
                {
                    if (clickflag)
                    {
                        // Either the left or the right mouse button pressed this frame starts the
                        // countdown.
                        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                        {
                            flag = true;
                            StartCoroutine(Coroutine_Show(waittime));
                        }
                    }
                    else
                    {
                        flag = true;
                        StartCoroutine(Coroutine_Show(waittime));
                    }
                }
            }        
        }

        /// <summary>
        /// Reached when the object is destroyed without Close finishing. It closes the control
        /// panel with no delay and runs the end action, but it leaves StatusManager.isNotice as it
        /// is.
        /// </summary>
        protected override void OnDestroy()
        {
            if ( isClose == false )
            {
                // Closeボタンを押していない場合
                SystemUtility.GetInstance().CloseControlPanel(0f);

                if (action != null)
                {
                    action();
                    action = null;
                }
            }
        }

        private IEnumerator Coroutine_Show(int viewTime)
        {
            if (viewTime > 0)
            {
                // Converts milliseconds to seconds. For example, 1500 becomes 1.5 seconds.
                float tmpTime = (float)viewTime / 1000f;

                yield return new WaitForSeconds(tmpTime);
            }
            else
            {
                yield return new WaitForSeconds(Sysconf.Instance.DIALOG_AFTER_NOTICESHOW_TIME);
            }

            Close();
        }

        public void SetEndEvent( UnityEngine.Events.UnityAction method )
        {
            action = method;
        }

        public void Close()
        {
            // All three delayed calls use the same delay. Destroy only schedules the object's
            // removal, so by the time OnDestroy runs, isClose is already true and the action does
            // not run a second time.
            FadeOut(FadeTime);
            SystemUtility.GetInstance().CloseControlPanel(FadeTime);
            DOVirtual.DelayedCall(FadeTime, () => isClose = true);
            DOVirtual.DelayedCall(FadeTime, () => Destroy(gameObject));
            DOVirtual.DelayedCall(FadeTime, () => {
                StatusManager.isNotice = false;

                if (action != null)
                {
                    action();
                }
                action = null;
            });
        }

        public void AnimPos()
        {
            Vector3 pos = new Vector3(0, 0);
            float t = 2;
            // Tweens the window's local position to the origin over 2 seconds.
            gameObject.GetComponent<RectTransform>().DOLocalMove(pos, t);
        }

        public void SetIconImagePosition( Vector2 pos )
        {
            iconImage.SetPosition( pos );
        }

        public void FadeIn( float time )
        {
            SetAlpha(1, time);
        }

        public void FadeOut( float time )
        {
            SetAlpha(0, time);
        }

        private void SetAlpha( float alpha, float time )
        {
            // ToAlpha changes only the alpha channel, so each colour keeps its RGB values. The
            // background, text and icon fade over the same time.
            DOTween.ToAlpha(() => backgroundImage.ImageComponent.color, color => backgroundImage.ImageComponent.color = color, alpha, time);
            DOTween.ToAlpha(() => windowText.color, color => windowText.color = color, alpha, time);
            DOTween.ToAlpha(() => iconImage.ImageComponent.color, color => iconImage.ImageComponent.color = color, alpha, time);
        }
    }
}
