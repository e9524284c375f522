/*
 * Routes one script line's game-play commands to GameOrderAnalysis.Instance and exposes the
 * resulting jump and scene-change state. CheckGameOrder tests a line for an exact match against
 * GameOrderList. ScriptSetGameList clears the jump flag, strips carriage returns and calls one
 * handler for each command substring it finds, so a single line can trigger several handlers in
 * the fixed order below. The jump values live in GameOrderAnalysis; this class clears the jump
 * flag at the start of each call and otherwise only reads them. SceneChangeFlag is set here for
 * map and battle commands, and nothing here sets it back to false.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using TMPro;
using CaltaDex.UI;

namespace CaltaDex.System
{
    /// <summary>
    /// ゲームプレイに直接影響を与えるスクリプトを読み取る
    /// </summary>
    public class ScriptGameOrder
    {
        #region プロパティ
        /// <summary>
        /// Because this field is static, the same object and its SceneChangeFlag survive scene
        /// reloads.
        /// </summary>
        private static ScriptGameOrder scriptGameOrder;         //シーンを作り直した時にtextオブジェクトが無くなるので追加
        /// <summary>
        /// シーンを飛ばすときに必要！
        /// </summary>
        public bool SceneChangeFlag { get; set; }

        /// <summary>
        /// ジャンプするか
        /// </summary>
        public bool JumpLabelFlag { get { return GameOrderAnalysis.Instance.scriptJumpFlag; } }

        /// <summary>
        /// ジャンプ先のスクリプト名
        /// </summary>
        public string JumpScriptName { get { return GameOrderAnalysis.Instance.jumpScriptFileName; } }

        /// <summary>
        /// ジャンプ先のラベル名
        /// </summary>
        public string JumpLabelName { get { return GameOrderAnalysis.Instance.jumpScriptLabelName; } }

        public static ScriptGameOrder Instance
        {
            get
            {
                // The instance is created on the first read and reused afterwards; nothing in this
                // class replaces or clears it.
                if (scriptGameOrder == null)
                {
                    scriptGameOrder = new ScriptGameOrder();
                }
                return scriptGameOrder;
            }
        }

        #endregion

        #region 命令System

        // ゲームプレイに関わる命令群
        private string[] GameOrderList = new string[]
        {
            "\\HOME",                                     // ホームへ戻る
            "\\GAMEDIFFICULTY",                           // 難易度
            "\\BATTLE",                                   // 戦闘へ
            "\\BATTLERETURN",                             // 外からロード
            "\\POWER",                                    // 初期値
            "\\TURNCOUNT",                                // ターン経過させる
            "\\CHARASELECT",                              // スターティングキャラを選択させる
            "\\CLEARCHARA",                               // キャラクターの情報を全破棄
            "\\FLOORSET",                                 // フロア位置
            "\\STATUS_WIN",                               // ステータスウィンドウ
            "\\ADD_WIN",                                  // 追加ステータスウィンドウ
            "\\MAP",                                      // マップイベント
            "\\LOSTITEM",                                 // ランダムアイテム喪失
            "\\LOSTSKILL",                                // ランダムスキル喪失
            "\\maxHp",                                    // 体力最大値
            "\\currentHp",                                // 体力差分
            "\\maxAp",                                    // 気力利用最大値
            "\\currentAp",                                // 気力
            "\\earnperturnAp",                            // MAP滞在でのApゲイン
            "\\maxFood",                                  // 満腹度最大値
            "\\currentFood",                              // 満腹度差分
            "\\chaosGauge",                               // カオスゲージ
            "\\maxSkillslot",                             // スキルスロット最大値
            "\\maxItemslot",                              // アイテムスロット最大値
            "\\getItem",                                  // アイテム獲得
            "\\getSkill",                                 // スキル獲得
            "\\lostItem",                                 // アイテム喪失
            "\\lostTargetSkill",                          // スキル喪失
            "\\lostTargetItem",                           // アイテム削除
            "\\atk",                                      // 攻撃力ステータス
            "\\def",                                      // 防御力ステータス
            "\\cri",                                      // クリティカルステータス
            "\\avo"                                       // 回避力ステータス
        };

        // 上記の命令に干渉する命令群(接頭辞が違うものだけを入れてる)
        private string[] GameOrderMethodList = new string[]
        {
        };

        /// <summary>
        /// ゲームプレイの命令があったか
        /// </summary>
        /// <returns>命令があればtrue</returns>
        public bool CheckGameOrder(string nowViewLine)
        {
            // A line with anything after the command fails the equality test, including a trailing
            // '\r' or an argument, even though ScriptSetGameList would still find the command in
            // it by substring.
            for (int i = 0; i < GameOrderList.Length; i++)
            {
                // Requires an exact match with the whole line.
                if (nowViewLine == GameOrderList[i])
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckGameMethod(string nowViewLine)
        {
            // The result is true if any entry occurs anywhere in the line. With the list empty as
            // declared, the loop body never runs and the result is false.
            for (int i = 0; i < GameOrderMethodList.Length; i++)
            {
                if(nowViewLine.Contains(GameOrderMethodList[i]))
                {
                    return true;
                }
            }
            return false;
    }
        #endregion

        #region シーンチャンジ
        /// <summary>
        /// シーンチェンジフラグをオンにする
        /// </summary>
        private void SceneChange()
        {
            SceneChangeFlag = true;
            StatusManager.isSceneFromGame = true;
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                AdventureController.GetMessageText().SkipStop();
            }
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                AdventureController.GetMessageText().StopAutoMessage();
            }
        }
        #endregion

        #region ゲームプレイ関わる命令群呼び出しSystem
        /// <summary>
        /// ゲームプレイへ影響を与える命令を取得しているのリストを呼び出す
        /// </summary>
        public void ScriptSetGameList(string nowViewLine, bool debug)
        {
            // Clearing the flag first keeps a jump requested by an earlier line from carrying into
            // this one, so JumpLabelFlag reflects only what the handlers called for this line set.
            GameOrderAnalysis.Instance.scriptJumpFlag = false;
            // Every '\r' is removed, so a line ending in a carriage return still matches. This
            // stripped copy, not nowViewLine, is what each handler receives.
            string nowReadLine = nowViewLine.Replace(splitLinefeedr, string.Empty);
            #region シーン飛ばす前にやること
            // Each test is an independent substring check, not a whole-line match, so one line
            // holding several commands calls every matching handler in order: map and battle
            // first, then the rest below.
            if (nowReadLine.Contains("\\MAP"))
            {
                SceneChangeFlag = true;
                GameOrderAnalysis.Instance.SetMap();

            }
            // A line containing \BATTLERETURN also contains \BATTLE, so it sets SceneChangeFlag
            // and calls SetBattle here as well.
            if (nowReadLine.Contains("\\BATTLE"))
            {
                SceneChangeFlag = true;
                GameOrderAnalysis.Instance.SetBattle(nowReadLine);
            }
            #endregion

            #region それ以外
            if (nowReadLine.Contains("\\FLOORSET"))
            {
                //フロアネーム設定
                GameOrderAnalysis.Instance.SetFloor(nowReadLine);
            }
            if (nowReadLine.Contains("\\GAMEDIFFICULTY"))
            {
                //ゲームの難易度調整
                GameOrderAnalysis.Instance.SetGameDifficulty(nowReadLine);
            }

            if (nowReadLine.Contains("\\currentHp"))
            {
                //体力の変化を取得
                GameOrderAnalysis.Instance.CurrentHp(nowReadLine);
            }

            if (nowReadLine.Contains("\\maxHp"))
            {
                //体力の最大値を取得
                GameOrderAnalysis.Instance.MaxHp(nowReadLine);
            }

            if (nowReadLine.Contains("\\maxAp"))
            {
                //気力の最大値を取得
                GameOrderAnalysis.Instance.MaxAp(nowReadLine);
            }

            if (nowReadLine.Contains("\\currentAp"))
            {
                //気力の変化を取得
                GameOrderAnalysis.Instance.CurrentAp(nowReadLine);
            }

            if (nowReadLine.Contains("\\maxFood"))
            {
                //満腹度の最大値を取得
                GameOrderAnalysis.Instance.MaxFood(nowReadLine);
            }

            if (nowReadLine.Contains("\\currentFood"))
            {
                //満腹度の変化を取得
                GameOrderAnalysis.Instance.CurrentFood(nowReadLine);
            }

            if (nowReadLine.Contains("\\chaosGauge"))
            {
                //カオスゲージを取得
                GameOrderAnalysis.Instance.ChaosGauge(nowReadLine);
            }

            if (nowReadLine.Contains("\\maxSkillslot"))
            {
                //スキルスロットの最大値を取得
                GameOrderAnalysis.Instance.SkillSlot(nowReadLine);
            }

            if(nowReadLine.Contains("\\maxItemslot"))
            {
                GameOrderAnalysis.Instance.ItemSlot(nowReadLine);
            }

            if(nowReadLine.Contains("\\atk"))
            {
                //攻撃力変動値
                GameOrderAnalysis.Instance.Atk(nowReadLine);
            }

            if (nowReadLine.Contains("\\def"))
            {
                //防御力変動値
                GameOrderAnalysis.Instance.Def(nowReadLine);
            }

            if (nowReadLine.Contains("\\cri"))
            {
                //クリティカル変動値
                GameOrderAnalysis.Instance.Cri(nowReadLine);
            }

            if (nowReadLine.Contains("\\avo"))
            {
                //回避力変動値
                GameOrderAnalysis.Instance.Avo(nowReadLine);
            }

            if(nowReadLine.Contains("\\getItem"))
            {
                GameOrderAnalysis.Instance.GetItem(nowReadLine);
            }

            // String.Contains is case-sensitive, so both spellings are listed. Either spelling
            // calls the same argument-less ItemLost, and a line holding both still calls it only
            // once.
            if (nowReadLine.Contains("\\lostItem") || nowReadLine.Contains("\\LOSTITEM"))
            {
                GameOrderAnalysis.Instance.ItemLost();
            }

            // \lostTargetItem does not contain \lostItem, because the letters after 'lost' differ,
            // so such a line reaches only LostTargetItem and not ItemLost above.
            if (nowReadLine.Contains("\\lostTargetItem"))
            {
                GameOrderAnalysis.Instance.LostTargetItem(nowReadLine);
            }

            if (nowReadLine.Contains("\\getSkill"))
            {
                GameOrderAnalysis.Instance.GetSkill(nowReadLine);
            }

            // The lower-case \lostTargetSkill passes the line on for a targeted removal. The
            // upper-case \LOSTSKILL below calls SkillLost with no arguments; case alone keeps the
            // two apart.
            if (nowReadLine.Contains("\\lostTargetSkill"))
            {
                GameOrderAnalysis.Instance.LostTargetSkill(nowReadLine);
            }
            if (nowReadLine.Contains("\\LOSTSKILL"))
            {
                GameOrderAnalysis.Instance.SkillLost();
            }
            // This is tested last, so on a line that also carries stat or item commands, those
            // handlers run before SetCharaSelect.
            if (nowReadLine.Contains("\\CHARASELECT"))
            {
                GameOrderAnalysis.Instance.SetCharaSelect();
            }

            #endregion
        }

        public int ScriptGetMethodList(string nowViewLine)
        {
            
            return 0;
        }
        #endregion
        /// <summary>
        /// This is the only character removed from a line before the substring tests in
        /// ScriptSetGameList.
        /// </summary>
        private static string splitLinefeedr = "\r";
    }
}
