/*
 * Fills a battle screen's enemy-action info window when the pointer enters either of two
 * enemy-action objects, and rolls random chances that also set a shared debuff flag. dat registers
 * one handler on each object's onEnter event. When a handler fires, it reads an action slot number
 * (1 to 10) from MapListManager's enemy state. It maps that slot to the battle enemy's action
 * field, resolves the action record and then its text record, and writes both into the window.
 * Probability is static and independent of dat, but writes its result into MapListManager's shared
 * state.
 */
using CaltaDex;
using CaltaDex.UI;
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Labyrinth
{
    public partial class BattleController : UIBaseObjectController
    {
        /// <summary>
        /// Call this again whenever the battle enemy changes, because the enemy record is looked up
        /// once here and captured by both handlers. The slot numbers, by contrast, are read fresh
        /// each time a handler fires.
        /// </summary>
        public void dat()
        {
            // Clearing first means repeated calls replace the handlers rather than stacking them;
            // otherwise one pointer entry would run every handler registered so far.
            Eaction1Obj.onEnter.RemoveAllListeners();
            Eaction2Obj.onEnter.RemoveAllListeners();

            // The enemy is matched on the id stored as the current battle enemy. This lookup
            // happens once per dat call, so later changes to that id are not seen until dat runs
            // again.
            Enemy enemyData = DataBaseHolder_Game.Instance.GetEnemy().Find(x => x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId);

            // The first object shows the action chosen by GetNextActionId. The window is activated
            // before the slot is checked. A slot outside 1 to 10 therefore shows the window with
            // whatever text it held before.
            Eaction1Obj.onEnter.AddListener(() =>
            {
                //インフォメーションをアクティブ化
                infoEnemyActionWindowImage.SetActive(true);

                // The slot number selects the enemy field of the same number. For example, a slot
                // value of 3 reads enemyData.action3, and the value found there is used as the id
                // of an EnemyAction.
                if (MapListManager.Instance.s_enemyData.GetNextActionId == 1)
                {
                    // Two-step lookup: the enemy's action field gives an EnemyAction id, and that
                    // action's textid gives the G_Text whose message is the description.
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action1);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    // Index 0 of the window list receives the action name and index 1 the
                    // description. Both branches and both handlers keep this order.
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 2)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action2);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 3)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action3);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 4)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action4);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 5)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action5);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 6)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action6);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 7)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action7);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 8)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action8);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 9)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action9);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }
                else if (MapListManager.Instance.s_enemyData.GetNextActionId == 10)
                {
                    // Ten is the highest slot handled; no branch exists past action10, so larger
                    // values change nothing but the window's visibility.
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action10);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

            });

            // The second object follows the same mapping as the first but keys on GetEnemyActionId
            // instead of GetNextActionId. The two objects can therefore describe two different
            // actions of the same enemy.
            Eaction2Obj.onEnter.AddListener(() =>
            {
                //インフォメーションをアクティブ化
                infoEnemyActionWindowImage.SetActive(true);

                // As in the first handler, a slot value of 7 would read enemyData.action7 and then
                // its text. Any value outside 1 to 10 leaves the previous text in place.
                if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 1)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action1);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 2)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action2);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 3)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action3);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 4)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action4);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 5)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action5);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 6)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action6);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 7)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action7);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 8)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action8);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 9)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action9);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

                else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 10)
                {
                    EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == enemyData.action10);
                    G_Text g_Text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.id == enemyAction.textid);
                    infoEnemyActionWindowList[0].SetText(enemyAction.name);
                    infoEnemyActionWindowList[1].SetText(g_Text.message);
                }

            });
        }

        //実行確率
        public static bool Probability(float fPercent)
        {
            // Random.value lies in 0 to 1 inclusive, so Pct is a roll from 0 to 100 inclusive.
            float Pct = Random.value * 100.0f;
            // The argument is turned into the threshold 100 minus fPercent. The method thus
            // returns true with a chance of about 100 minus fPercent percent, and fPercent is
            // roughly the chance of false. With fPercent 0 the threshold is 100 and the result is
            // always true. Any value above 100 gives a negative threshold, so the result is always
            // false.
            fPercent = 100f - fPercent;
            // Worked example: fPercent 30 gives threshold 70. A roll of 55.2 passes and returns
            // true, while a roll of 82.9 fails and returns false. With fPercent 100 the threshold
            // is 0, so only a roll of exactly 0 passes.
            if (Pct <= fPercent)
            {
                // Besides returning the result, the roll stores it in the shared debuff flag. Code
                // that reads the flag sees the outcome of whichever Probability call ran last,
                // from any caller.
                MapListManager.Instance.s_date.SetDeBuffFlg(true);
                return true;
            }
            // The false path also writes the flag, so a failed roll resets a flag left true by an
            // earlier call.
            MapListManager.Instance.s_date.SetDeBuffFlg(false);
            return false;
        }
    }

}
