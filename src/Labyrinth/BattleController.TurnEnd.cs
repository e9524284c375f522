/*
 * Runs the end-of-turn phase of a battle as a Unity coroutine. It ticks down the player's and the
 * enemy's buff and debuff timers and refreshes their stat labels, applies poison damage to each
 * side, and advances the player's stun counter. It then applies the current enemy's automatic
 * heal, damage and stat effects, read from the game database. All battle numbers live in
 * MapListManager.Instance (s_playerState and s_enemyData), so the method only reads and writes
 * that shared state plus the controller's labels, icons and effect objects. battleflag is lowered
 * on entry and raised only after next_state has been set to Lose, Victory or PlayerTurn and a
 * one-second pause has run, so whatever watches battleflag always finds the next state already
 * chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using CaltaDex;
using CaltaDex.UI;

namespace Labyrinth
{/// <summary>
/// 戦闘画面（自機）
/// </summary>
	public partial class BattleController : UIBaseObjectController
	{
        //=================================================================================================================
        //					ターン終了後の処理
        //=================================================================================================================
        /// <summary>
        /// ターン終了時の処理
        /// </summary>
        public IEnumerator TurnEnd()
        {
            // Stays false for the whole phase; every exit path below sets next_state first and
            // only afterwards raises this flag again.
            battleflag = false;         //ターン中の判定

            // The enemy's action id is advanced before anything else, so the advance still happens
            // when a poison kill ends the phase early further down.
            MapListManager.Instance.s_enemyData.SetPulsEnemyActionId();

            // Tex and dat run before any timer in this method changes, so any state they read is
            // still the state of the turn that just ended.
            Tex();
            dat();
           

            // Player attack-buff timer. Only a running (non-zero) timer is advanced, so an idle
            // timer is left untouched.
            if (MapListManager.Instance.s_playerState.GetBuffAtkTurn != 0)
            {
                MapListManager.Instance.s_playerState.SetBuffAtkTurnTime();
                // The label is rebuilt only on the tick where this timer reaches zero; on every
                // other tick the value on screen stays as it was.
                if(MapListManager.Instance.s_playerState.GetBuffAtkTurn == 0)
                {
                    // The combined attack modifier is recomputed now that this buff has lapsed,
                    // and it must happen before the value is read for display just below.
                    MapListManager.Instance.s_playerState.SetBuffDeBuffAtk();
                    // Negative totals already carry their own minus sign, so they are shown as-is
                    // in perturnDeBuffColor. Zero or positive totals get a '+' and white. For
                    // example, -3 shows "-3", 2 shows "+2" and 0 shows "+0".
                    if (MapListManager.Instance.s_playerState.GetBuffDeBuffAtk < 0)
                    {
                        // In this method, index 1 of stateTextList is always written with the
                        // attack total and index 3 with the defense total; enemyStateTextList uses
                        // the same indices.
                        stateTextList[1].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                        // If perturnDeBuffColor does not parse as an HTML color, the text still
                        // changes but keeps whatever color it had before.
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                        {
                            stateTextList[1].color = setcolor;
                        }
                    }
                    else
                    {
                        stateTextList[1].SetText("+" + MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                        // Resetting to white here matters: a label that was once shown in the
                        // debuff color goes back to white when the total is no longer negative.
                        string adarr = "#ffffff";
                        if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                        {
                            stateTextList[1].color = setcolor;
                        }
                    }
                }
            }
            // Defense buff timer, with the same pattern: on expiry the defense total is recomputed
            // and written to label 3.
            if (MapListManager.Instance.s_playerState.GetBuffDefTurn != 0)
            {
                MapListManager.Instance.s_playerState.SetBuffDefTurnTime();
                if (MapListManager.Instance.s_playerState.GetBuffDefTurn == 0)
                {
                    MapListManager.Instance.s_playerState.SetBuffDeBuffDef();
                    if (MapListManager.Instance.s_playerState.GetBuffDeBuffDef < 0)
                    {
                        stateTextList[3].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                        {
                            stateTextList[3].color = setcolor;
                        }
                    }
                    else
                    {
                        stateTextList[3].SetText("+" + MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                        string adarr = "#ffffff";
                        if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                        {
                            stateTextList[3].color = setcolor;
                        }
                    }
                }
            }
            // The attack debuff has its own timer but shares the combined attack total and label 1
            // with the attack buff. Whichever of the two expires, the label shows the recomputed
            // total of both.
            if (MapListManager.Instance.s_playerState.GetDeBuffAtkTurn != 0)
            {
                MapListManager.Instance.s_playerState.SetDeBuffAtkTurnTime();
                if (MapListManager.Instance.s_playerState.GetDeBuffAtkTurn == 0)
                {
                    MapListManager.Instance.s_playerState.SetBuffDeBuffAtk();
                    if (MapListManager.Instance.s_playerState.GetBuffDeBuffAtk < 0)
                    {
                        stateTextList[1].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                        {
                            stateTextList[1].color = setcolor;
                        }
                    }
                    else
                    {
                        stateTextList[1].SetText("+" + MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                        string adarr = "#ffffff";
                        if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                        {
                            stateTextList[1].color = setcolor;
                        }
                    }
                }
            }
            if (MapListManager.Instance.s_playerState.GetDeBuffDefTurn != 0)
            {
                {
                    // Defense debuff, sharing the defense total and label 3 with the defense buff
                    // in the same way.
                    MapListManager.Instance.s_playerState.SetDeBuffDefTurnTime();
                    if (MapListManager.Instance.s_playerState.GetDeBuffDefTurn == 0)
                    {
                        MapListManager.Instance.s_playerState.SetBuffDeBuffDef();
                        if (MapListManager.Instance.s_playerState.GetBuffDeBuffDef < 0)
                        {
                            stateTextList[3].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                            if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                            {
                                stateTextList[3].color = setcolor;
                            }
                        }
                        else
                        {
                            stateTextList[3].SetText("+" + MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                            string adarr = "#ffffff";
                            if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                            {
                                stateTextList[3].color = setcolor;
                            }
                        }
                    }
                }
            }

            //1ターン毎の状態異常と回復プラス
            if (MapListManager.Instance.s_enemyData.GetBuffAtkTurn != 0)
            {
                // The enemy's timers repeat the four player steps in the same order (attack buff,
                // defense buff, attack debuff, defense debuff), writing to enemyStateTextList
                // instead.
                MapListManager.Instance.s_enemyData.SetBuffAtkTurnTime();
                if (MapListManager.Instance.s_enemyData.GetBuffAtkTurn == 0)
                {
                    MapListManager.Instance.s_enemyData.SetBuffDeBuffAtk();
                    if (MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk < 0)
                    {
                        enemyStateTextList[1].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                        {
                            enemyStateTextList[1].color = setcolor;
                        }
                    }
                    else
                    {
                        enemyStateTextList[1].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                        string adarr = "#ffffff";
                        if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                        {
                            enemyStateTextList[1].color = setcolor;
                        }
                    }
                }
            }
            if (MapListManager.Instance.s_enemyData.GetBuffDefTurn != 0)
            {
                // Enemy defense buff; on expiry the enemy's defense total goes to enemy label 3.
                MapListManager.Instance.s_enemyData.SetBuffDefTurnTime();
                if (MapListManager.Instance.s_enemyData.GetBuffDefTurn == 0)
                {
                    MapListManager.Instance.s_enemyData.SetBuffDeBuffDef();
                    if (MapListManager.Instance.s_enemyData.GetBuffDeBuffDef < 0)
                    {
                        enemyStateTextList[3].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                        {
                            enemyStateTextList[3].color = setcolor;
                        }
                    }
                    else
                    {
                        enemyStateTextList[3].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                        string adarr = "#ffffff";
                        if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                        {
                            enemyStateTextList[3].color = setcolor;
                        }
                    }
                }
            }
            if (MapListManager.Instance.s_enemyData.GetDeBuffAtkTurn != 0)
            {
                // Enemy attack debuff, sharing the enemy's attack total and label 1 with the enemy
                // attack buff.
                MapListManager.Instance.s_enemyData.SetDeBuffAtkTurnTime();
                if (MapListManager.Instance.s_enemyData.GetDeBuffAtkTurn == 0)
                {
                    MapListManager.Instance.s_enemyData.SetBuffDeBuffAtk();
                    if (MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk < 0)
                    {
                        enemyStateTextList[1].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                        {
                            enemyStateTextList[1].color = setcolor;
                        }
                    }
                    else
                    {
                        enemyStateTextList[1].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                        string adarr = "#ffffff";
                        if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                        {
                            enemyStateTextList[1].color = setcolor;
                        }
                    }
                }
            }
            if (MapListManager.Instance.s_enemyData.GetDeBuffDefTurn != 0)
            {
                // Enemy defense debuff, sharing the enemy defense total and label 3.
                MapListManager.Instance.s_enemyData.SetDeBuffDefTurnTime();
                if (MapListManager.Instance.s_enemyData.GetDeBuffDefTurn == 0)
                {
                    MapListManager.Instance.s_enemyData.SetBuffDeBuffDef();
                    if (MapListManager.Instance.s_enemyData.GetBuffDeBuffDef < 0)
                    {
                        enemyStateTextList[3].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                        {
                            enemyStateTextList[3].color = setcolor;
                        }
                    }
                    else
                    {
                        enemyStateTextList[3].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                        string adarr = "#ffffff";
                        if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                        {
                            enemyStateTextList[3].color = setcolor;
                        }
                    }
                }
            }

            // The enemy's resist-debuff timer is only advanced; nothing on screen changes here
            // when it runs out.
            if (MapListManager.Instance.s_enemyData.GetResistDeBuffTurn != 0)
            {
                MapListManager.Instance.s_enemyData.SetResistDeBuffTurnTime();
            }

            //毒
            if (MapListManager.Instance.s_playerState.GetIsPoison ==1)
            {
                // Poison is tracked by a counter. Starting from 0, damage is dealt at counts 0, 1
                // and 2. The turn end that finds 3 clears the flag, resets the count to 0 and
                // hides icon 5 without dealing damage.
                if(MapListManager.Instance.s_playerState.GetPoisonTurn == 3)
                {
                    MapListManager.Instance.s_playerState.SetIsPoison(0);
                    MapListManager.Instance.s_playerState.SetPoisonTurn(0);
                    battleIconList[5].SetActive(false);
                }
                else
                {
                    MapListManager.Instance.s_playerState.SetPoisonTurnPuls();
                    // Damage is a twentieth of max HP, using integer division. For example, 150
                    // max HP gives 7, and any max HP under 20 gives 0.
                    int poisondamage = MapListManager.Instance.s_playerState.GetMaxHp / 20;
                    // If an effect object is still around, it is given half a second, then removed
                    // together with the damage text, and a second half-second pause follows before
                    // the poison effect appears, so the two never overlap on screen.
                    if (effectobj != null)
                    {
                        yield return new WaitForSeconds(0.5f);
                        // Clearing damageTextList[0] removes any number left over from an earlier
                        // hit before the new effect starts.
                        damageTextList[0].SetText(string.Empty);
                        Destroy(effectobj);
                        yield return new WaitForSeconds(0.5f);

                        effectobj = PoisonEffect;
                        // effectobj first holds the prefab and then the spawned copy. From here on
                        // it refers to the live instance, which later steps check and destroy.
                        effectobj = Instantiate(effectobj);

                        // Parented under the player's buff area so the effect plays over the
                        // player's side; effectAnim is refreshed to this new instance's Animator.
                        effectobj.transform.SetParent(battleBuffEffectArea.transform);
                        effectAnim = effectobj.GetComponent<Animator>();
                    }
                    else
                    {
                        effectobj = PoisonEffect;
                        effectobj = Instantiate(effectobj);

                        effectobj.transform.SetParent(battleBuffEffectArea.transform);
                        effectAnim = effectobj.GetComponent<Animator>();
                    }

                    // The HP test below reads NowHp straight after this call, with no pause in
                    // between.
                    HpDamagepoison(poisondamage, 0.5F);

                    // Only exactly zero counts as defeat. The yield break skips enemy poison,
                    // stun, the enemy's automatic effects and HealAp for this turn.
                    if(MapListManager.Instance.s_playerState.GetNowHp == 0)
                    {
                        next_state = State.Lose;

                        // The flag goes up between two one-second pauses, so the coroutine itself
                        // finishes a second after battleflag is raised.
                        yield return new WaitForSeconds(1f);
                        battleflag = true;
                        yield return new WaitForSeconds(1f);
                        yield break;
                    }
                }
               
            }
            if (MapListManager.Instance.s_enemyData.GetIsPoison == 1)
            {
                // Enemy poison follows the same count-to-3 rule, using the enemy icon list and the
                // enemy buff area.
                if (MapListManager.Instance.s_enemyData.GetPoisonTurn == 3)
                {
                    MapListManager.Instance.s_enemyData.SetIsPoison(0);
                    MapListManager.Instance.s_enemyData.SetPoisonTurn(0);                 
                    // EbattleIconList is the enemy counterpart of battleIconList; in both lists,
                    // index 5 is the icon hidden when poison ends.
                    EbattleIconList[5].SetActive(false);
                }
                else
                {
                    MapListManager.Instance.s_enemyData.SetPoisonTurnPuls();
                    // Same integer division as the player's poison: 300 max HP gives 15 damage per
                    // tick.
                    int poisondamage = MapListManager.Instance.s_enemyData.GetMaxHp / 20;

                    // Same handover as for the player: any existing effect is paused on, cleared
                    // with the damage text, and destroyed before the poison effect spawns.
                    if (effectobj != null)
                    {
                        yield return new WaitForSeconds(0.5f);
                        damageTextList[0].SetText(string.Empty);
                        Destroy(effectobj);
                        yield return new WaitForSeconds(0.5f);

                        effectobj = PoisonEffect;
                        effectobj = Instantiate(effectobj);

                        effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                        effectAnim = effectobj.GetComponent<Animator>();
                    }
                    else
                    {
                        effectobj = PoisonEffect;
                        effectobj = Instantiate(effectobj);

                        effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                        effectAnim = effectobj.GetComponent<Animator>();
                    }
                    // As on the player's side, NowHp is tested right after this call with no
                    // pause.
                    EHpDamegePoison(poisondamage, 0.5F);

                    // An enemy killed by poison gives Victory at once, skipping the stun step and
                    // the enemy's automatic effects.
                    if (MapListManager.Instance.s_enemyData.GetNowHp == 0)
                    {
                        next_state = State.Victory;

                        yield return new WaitForSeconds(1f);
                        battleflag = true;
                        yield return new WaitForSeconds(1f);
                        yield break;
                    }
                }
            }

            //マヒ
            if (MapListManager.Instance.s_playerState.GetIsStunned == 1)
            {
                // Only the player's stun is handled here. The counter alternates: a value of 1 is
                // reset to 0 and icon 6 is hidden, and any other value becomes 1. For example, 0
                // becomes 1 at this turn end, then 1 becomes 0 with the icon hidden at the next.
                // GetIsStunned itself is not changed here.
                if(MapListManager.Instance.s_playerState.GetIsStunnTurn == 1)
                {
                    MapListManager.Instance.s_playerState.SetIsStunnTurn(0);
                    battleIconList[6].SetActive(false);
                }
                else
                {
                    MapListManager.Instance.s_playerState.SetIsStunnTurn(1);
                }
            }

            //エネミーデータを反映
            Enemy EnemyData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy().Find(x => x.id == MapListManager.Instance.s_enemyData.battleEnemyId);


            //オートヒールがあればヒールする数値を反映
            if (EnemyData.autoheal != 0)
            {
                // EnemyData is the database entry whose id equals battleEnemyId. Its auto fields
                // are read fresh at every turn end, so each non-zero field takes effect again on
                // every turn, not just once.
                effectobj = HealEffect;
                effectobj = Instantiate(effectobj);

                effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                Vector3 vector3 = new Vector3(0, 0);
                // The effect is placed at its parent's anchor point with z set to -1000.
                effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x ,vector3.y, -1000);

                // The heal is applied first; the one-second pause then lets the effect play before
                // it is destroyed.
                EHpHeal(EnemyData.autoheal, 0.5F);
                yield return new WaitForSeconds(1f);
                Destroy(effectobj);
            }

            //オートダメージ（被ダメ増加）があればダメージ状態を反映
            if (EnemyData.autodamage != 0)
            {
                // Automatic damage plays in the enemy damage area rather than the buff area.
                effectobj = Effect01;
                effectobj = Instantiate(effectobj);

                effectobj.transform.SetParent(battleEdamegeEffectArea.transform);
                Vector3 vector3 = new Vector3(0, 0);
                effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x , vector3.y, -1000);

                // Enemy HP is not checked here. A kill caused by this damage is caught by the
                // final check after HealAp.
                EHpAutoDamege(EnemyData.autodamage, 0.5f);
                yield return new WaitForSeconds(1f);
                Destroy(effectobj);
            }

            //オート攻撃力アップがあれば攻撃力アップを反映
            if (EnemyData.autoatkup != 0)
            {
                // Before the buff effect spawns, any effect object still referenced is paused on,
                // cleared together with the damage text, and destroyed.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);

                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x , vector3.y, -1000);
                }
                else
                {
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x , vector3.y, -1000);
                }
                // The database amount is stored first, then applied as a buff, and only then is
                // the combined attack total recomputed. Unlike the timed buffs, this runs on every
                // turn end while autoatkup is non-zero.
                MapListManager.Instance.s_enemyData.SetAutoAtk(EnemyData.autoatkup);
                MapListManager.Instance.s_enemyData.SetAutoBuffAtk();
                MapListManager.Instance.s_enemyData.SetBuffDeBuffAtk();
                // The same label rule as the timer steps applies: a negative total in
                // perturnDeBuffColor, otherwise '+' and white on enemy label 1.
                if (MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk < 0)
                {
                    enemyStateTextList[1].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                    {
                        enemyStateTextList[1].color = setcolor;
                    }
                }
                else
                {
                    enemyStateTextList[1].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                    string adarr = "#ffffff";
                    if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                    {
                        enemyStateTextList[1].color = setcolor;
                    }
                }
            }
            //オート防御力アップがあれば防御力アップを反映
            if (EnemyData.autodefup != 0)
            {
                // Same effect handover as the attack-up step, using the buff effect in the enemy
                // buff area.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);

                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x, vector3.y, -1000);
                }
                else
                {
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x, vector3.y, -1000);
                }
                // Defense-up follows the attack-up order: store the amount, apply it as a buff,
                // recompute the defense total, then refresh enemy label 3.
                MapListManager.Instance.s_enemyData.SetAutoDef(EnemyData.autodefup);
                MapListManager.Instance.s_enemyData.SetAutoBuffDef();
                MapListManager.Instance.s_enemyData.SetBuffDeBuffDef();
                if (MapListManager.Instance.s_enemyData.GetBuffDeBuffDef < 0)
                {
                    enemyStateTextList[3].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                    {
                        enemyStateTextList[3].color = setcolor;
                    }
                }
                else
                {
                    enemyStateTextList[3].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                    string adarr = "#ffffff";
                    if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                    {
                        enemyStateTextList[3].color = setcolor;
                    }
                }
            }
            //オート攻撃力ダウンがあればオート攻撃力ダウンを反映
            if (EnemyData.autoatkdown != 0)
            {
                // Attack-down shows the debuff effect instead of the buff effect, with the same
                // handover of any effect still present.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);

                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x , vector3.y, -1000);
                }
                else
                {
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x , vector3.y, -1000);
                }
                // The amount is stored through SetAutoAtk, the same setter attack-up uses, but it
                // is applied through SetAutoDeBuffAtk before the attack total is recomputed.
                MapListManager.Instance.s_enemyData.SetAutoAtk(EnemyData.autoatkdown);
                MapListManager.Instance.s_enemyData.SetAutoDeBuffAtk();
                MapListManager.Instance.s_enemyData.SetBuffDeBuffAtk();
                if (MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk < 0)
                {
                    enemyStateTextList[1].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                    {
                        enemyStateTextList[1].color = setcolor;
                    }
                }
                else
                {
                    enemyStateTextList[1].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                    string adarr = "#ffffff";
                    if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                    {
                        enemyStateTextList[1].color = setcolor;
                    }
                }
            }
            //オート防御力ダウンがあればオート防御力ダウンを反映
            if (EnemyData.autodefdown != 0)
            {
                // Defense-down mirrors attack-down, with the debuff effect in the enemy buff area.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);

                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x , vector3.y, -1000);
                }
                else
                {
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);

                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x, vector3.y, -1000);
                }
                // The amount goes through SetAutoDef and is applied by SetAutoDeBuffDef, then the
                // defense total is recomputed for enemy label 3.
                MapListManager.Instance.s_enemyData.SetAutoDef(EnemyData.autodefdown);
                MapListManager.Instance.s_enemyData.SetAutoDeBuffDef();
                MapListManager.Instance.s_enemyData.SetBuffDeBuffDef();
                if (MapListManager.Instance.s_enemyData.GetBuffDeBuffDef < 0)
                {
                    enemyStateTextList[3].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out Color setcolor))
                    {
                        enemyStateTextList[3].color = setcolor;
                    }
                }
                else
                {
                    enemyStateTextList[3].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                    string adarr = "#ffffff";
                    if (ColorUtility.TryParseHtmlString(adarr, out Color setcolor))
                    {
                        enemyStateTextList[3].color = setcolor;
                    }
                }
            }

            //MPが回復するなら回復
            HealAp();

            //エネミーのHPが0ならエネミーの負けに遷移
            if (MapListManager.Instance.s_enemyData.GetNowHp == 0)
            {
                // Enemy HP is checked again here because the automatic damage above may have
                // brought it to zero.
                next_state = State.Victory;

                yield return new WaitForSeconds(1f);

                battleflag = true;
            }
            else
            {
                // Player HP is tested only after poison, so every other path that reaches this
                // point hands the next turn to the player.
                next_state = State.PlayerTurn;

                yield return new WaitForSeconds(1f);
                // As on every other exit, battleflag goes up one second after next_state is set.
                battleflag = true;
            }
        }
    }
}
