/*
 * Plays out one player skill and one step of the enemy's turn inside the battle controller, and
 * refills action points between turns. Wait goes through the fields of a Skill in a fixed order:
 * attack and defence buffs, charge, guard, passive AP, enemy attack and defence debuffs, evasion,
 * resistance, damage with drain, then poison. Each nonzero field swaps the shared effect instance,
 * writes stat changes to the player or enemy state held by MapListManager and updates the status
 * texts. Wait and CommandEnd end by setting battleflag to true after their waits, and some
 * branches also choose next_state first. EnemyActionCoroutine either hands off to EnemyAction or
 * chooses between defeat, turn end and another enemy action. HealAp adds the per-turn AP gain plus
 * a one-shot passive bonus.
 */
using CaltaDex;
using CaltaDex.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Labyrinth
{
    public partial class BattleController : UIBaseObjectController
    {
        //<summary>待機コルーチン</summary>
        private IEnumerator Wait(Skill skill, int skillareanum, int selectskillnum)
        {
            //行動回数0まで辞める
            if (MapListManager.Instance.s_playerState.GetNumberAtk < 2)
            {
                // skillareanum counts from 1 while skillAreaList is indexed from 0, so skill area
                // 1 is entry 0. When fewer than two actions remain this is the last action, so the
                // used skill's area becomes selectable again, selectskillnum is dropped from
                // selectSkillList and its action slot gets the empty icon.
                var num = skillareanum - 1;
                skillAreaList[num].SetInteractive(true);
                selectSkillList.Remove(selectskillnum);
                battleActionAreaList[selectskillnum].SetupComponent("battle/icon_skill_null");
            }
            //バフ効果
            if (skill.atkbuff != 0)
            {
                AudioManager.Instance.SeSetUp_ForGame("game_battle_buff");
                AudioManager.Instance.PlaySE(0);
                // effectobj is a field shared by every effect branch. When an earlier effect still
                // exists, it stays on screen for 0.5 s, the damage text is cleared and it is
                // destroyed, and after another 0.5 s the new effect is spawned. Unity's null check
                // also reports an already destroyed object as null, so this path is skipped in
                // that case.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                damageTextList[0].SetText(string.Empty);
                Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    // effectobj first points at the BuffEffect prefab and is then overwritten by
                    // the Instantiate result, so later Destroy calls hit the spawned copy and not
                    // the prefab.
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                // effectAnim keeps the Animator of whichever effect was spawned last.
                effectAnim = effectobj.GetComponent<Animator>();
                }
                else
                {
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                // The half-second pause lets the buff effect play before the numbers change.
                yield return new WaitForSeconds(0.5f);
                float atk = default;
                // atkbuff is a percentage of base attack. With atkbuff 150 and GetAtkP 40, atk is
                // 1.5, atknow is 60.0 and atksss is 60 - 40 = 20. The int cast truncates, atkbuff
                // 100 gives a change of 0, and values under 100 give a negative change.
                atk = skill.atkbuff / 100f;
                var atknow = MapListManager.Instance.s_playerState.GetAtkP * atk;
                var atksss = (int)atknow - MapListManager.Instance.s_playerState.GetAtkP;
                MapListManager.Instance.s_playerState.SetBuffAtkMagnification(atk);
                MapListManager.Instance.s_playerState.SetBuffAtk(atksss);
                MapListManager.Instance.s_playerState.SetBuffAtkTurn(skill.turn);
                // The combined buff and debuff total read back by GetBuffDeBuffAtk after this call
                // is what the attack text shows.
                MapListManager.Instance.s_playerState.SetBuffDeBuffAtk();
                //バフカラーと有無
                if (MapListManager.Instance.s_playerState.GetBuffDeBuffAtk < 0)
                {
                    // A negative total already carries its minus sign and is tinted with
                    // perturnDeBuffColor. The colour only changes when that string parses as an
                    // HTML colour; otherwise the previous colour stays.
                    stateTextList[1].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                    Color targetColor;
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out targetColor))
                    {
                        stateTextList[1].color = targetColor;
                    }
                }
                else
                {
                    // Zero and positive totals get an explicit "+" prefix, so 0 shows as "+0", and
                    // the text is reset to white.
                    stateTextList[1].SetText("+" + MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                    string baffColorswitch = "#ffffff";
                    Color targetColor;
                    if (ColorUtility.TryParseHtmlString(baffColorswitch, out targetColor))
                    {
                        stateTextList[1].color = targetColor;
                    }
                }
            }
            //防御力バフ効果
            if (skill.defbuff != 0)
            {
                // Uses the same effect swap as the attack buff, except that the sound plays after
                // the old effect is removed and the new effect is parented to
                // battleEbuffEffectArea.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                damageTextList[0].SetText(string.Empty);
                Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    AudioManager.Instance.SeSetUp_ForGame("game_battle_buff");
                    AudioManager.Instance.PlaySE(0);
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                else
                {
                    AudioManager.Instance.SeSetUp_ForGame("game_battle_buff");
                    AudioManager.Instance.PlaySE(0);
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                yield return new WaitForSeconds(0.5f);
                float def = default;
                // Follows the same percentage rule on base defence: defbuff 50 with GetDefP 30
                // gives 15.0, so defsss is 15 - 30 = -15.
                def = skill.defbuff / 100f;
                   var defnow = MapListManager.Instance.s_playerState.GetDefP * def;
                var defsss = (int)defnow - MapListManager.Instance.s_playerState.GetDefP;
                MapListManager.Instance.s_playerState.SetBuffDefMagnification(def);
                MapListManager.Instance.s_playerState.SetBuffDef(defsss);
                MapListManager.Instance.s_playerState.SetBuffDefTurn(skill.turn);
                MapListManager.Instance.s_playerState.SetBuffDeBuffDef();
                //バフカラーと有無
                if (MapListManager.Instance.s_playerState.GetBuffDeBuffDef < 0)
                {
                    // Defence uses stateTextList[3], with the same sign and colour rules as the
                    // attack text in stateTextList[1].
                    stateTextList[3].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                    Color targetColor;
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out targetColor))
                    {
                        stateTextList[3].color = targetColor;
                    }
                }
                else
                {
                    stateTextList[3].SetText("+" + MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                    string baffColorswitch = "#ffffff";
                    Color targetColor;
                    if (ColorUtility.TryParseHtmlString(baffColorswitch, out targetColor))
                    {
                        stateTextList[3].color = targetColor;
                    }
                }
            }
            //チャージ効果
            if (skill.chargemultiplier != 0)
            {
                // Charge spawns its effect straight into effectobj with no pause; the multiplier
                // is stored on the player and battleIconList[0] marks it.
                AudioManager.Instance.SeSetUp_ForGame("game_battle_buff");
                AudioManager.Instance.PlaySE(0);
                effectobj = BuffEffect;
                effectobj = Instantiate(effectobj);
                effectobj.transform.SetParent(battleBuffEffectArea.transform);
                effectAnim = effectobj.GetComponent<Animator>();
                MapListManager.Instance.s_playerState.SetChage(skill.chargemultiplier);
                battleIconList[0].SetActive(true);
            }
            //防御効果
            if (skill.defend != 0)
            {
                // Guard stores the skill's defend and defendvalue, sets the defence flag to 1 and
                // shows battleIconList[1].
                AudioManager.Instance.SeSetUp_ForGame("game_battle_buff");
                AudioManager.Instance.PlaySE(0);
                effectobj = BuffEffect;
                effectobj = Instantiate(effectobj);
                effectobj.transform.SetParent(battleBuffEffectArea.transform);
                effectAnim = effectobj.GetComponent<Animator>();
                MapListManager.Instance.s_playerState.SetDefend(skill.defend);
                MapListManager.Instance.s_playerState.SetIsDefense(1);
                MapListManager.Instance.s_playerState.SetDefendValue(skill.defendvalue);
                battleIconList[1].SetActive(true);
            }
            //パッシブ効果
            if (skill.nextturnapgain != 0)
            {
                // The passive AP bonus is only stored here; HealAp adds it at the next AP refill
                // and then resets it to 0.
                MapListManager.Instance.s_playerState.SetatkcounttoAp(skill.nextturnapgain);
            }
            //攻撃力デバフ効果
            if (skill.atkdebuff != 0)
            {
                // Here the debuff sound plays before the effect swap and its pauses, not after
                // them.
                AudioManager.Instance.SeSetUp_ForGame("game_battle_debuff");
                AudioManager.Instance.PlaySE(0);
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    // x and y stay 0 so the effect sits on its parent's anchor, and z is set to
                    // -1000.
                    Vector3 effectPosision = new Vector3(0f,0f);
               　   effectobj.GetComponent<RectTransform>().anchoredPosition3D =
                        new Vector3(effectPosision.x, effectPosision.y, -1000f);
                }
                else
                {
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    Vector3 effectPosision = new Vector3(0f,0f);
               　   effectobj.GetComponent<RectTransform>().anchoredPosition3D =
                        new Vector3(effectPosision.x, effectPosision.y, -1000f);
                }
                //デバフ抵抗が抵抗バフより大きいかランダムで決める（抵抗バフが場合の値)
                Probability(MapListManager.Instance.s_enemyData.GetResistDeBuff);
                //ランダムで確率処理
                if (MapListManager.Instance.s_date.GetDeBuffFlg == true)
                {      
                    // Reached only when the debuff flag read after the Probability call is true.
                    // The factor is what remains after the percentage cut: atkdebuff 25 gives
                    // 0.75, so an enemy attack of 40 becomes 30 and atksss is -10. SetDeBuffatk
                    // stores that value and SetDeBuffAtkTurn stores the skill's turn count.
                    float atk = default;
                    atk = (100f - skill.atkdebuff) / 100f;
                    var atknow = MapListManager.Instance.s_enemyData.GetAtk * atk;
                    var atksss = (int)atknow - MapListManager.Instance.s_enemyData.GetAtk;
                    MapListManager.Instance.s_enemyData.SetBuffAtkMagnification(atk);
                    MapListManager.Instance.s_enemyData.SetDeBuffatk(atksss);
                    MapListManager.Instance.s_enemyData.SetDeBuffAtkTurn(skill.turn);
                    MapListManager.Instance.s_enemyData.SetBuffDeBuffAtk();
                    //バフカラーと有無
                    if (MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk < 0)
                    {
                        // enemyStateTextList follows the player's lists: index 1 shows attack and
                        // index 3 defence, with the same minus, plus and colour rules.
                        enemyStateTextList[1].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                        Color targetColor;
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out targetColor))
                        {
                            enemyStateTextList[1].color = targetColor;
                        }
                    }
                    else
                    {
                        enemyStateTextList[1].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                        string baffColorswitch = "#ffffff";
                        Color targetColor;
                        if (ColorUtility.TryParseHtmlString(baffColorswitch, out targetColor))
                        {
                            enemyStateTextList[1].color = targetColor;
                        }
                    }
                }
                else
                {
                    // A resisted debuff only shows "miss" in damageTextList[0]; no enemy stat
                    // changes.
                    damageTextList[0].SetText("miss");

                }
            }
            //防御力デバフ効果
            if (skill.defdebuff != 0)
            {
                AudioManager.Instance.SeSetUp_ForGame("game_battle_debuff");
                AudioManager.Instance.PlaySE(0);
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                else
                {
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEdamegeEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                // Each debuff calls Probability on its own, so the attack and defence debuffs of
                // one skill are rolled separately against the enemy's resistance.
                Probability(MapListManager.Instance.s_enemyData.GetResistDeBuff);
                if (MapListManager.Instance.s_date.GetDeBuffFlg == true)
                {
                    float def = default;
                    // defdebuff 20 gives a factor of 0.8, so an enemy defence of 25 becomes 20.0
                    // and defsss is -5.
                    def = (100f - skill.defdebuff) / 100f;
                    var defnow = MapListManager.Instance.s_enemyData.GetDef * def;
                    var defsss = (int)defnow - MapListManager.Instance.s_enemyData.GetDef;
                    MapListManager.Instance.s_enemyData.SetBuffDefMagnification(def);
                    MapListManager.Instance.s_enemyData.SetDeBuffdef(defsss);
                    MapListManager.Instance.s_enemyData.SetDeBuffDefTurn(skill.turn);
                    MapListManager.Instance.s_enemyData.SetBuffDeBuffDef();
                    //バフカラーと有無
                    if (MapListManager.Instance.s_enemyData.GetBuffDeBuffDef < 0)
                    {
                        enemyStateTextList[3].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                        Color targetColor;
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out targetColor))
                        {
                            enemyStateTextList[3].color = targetColor;
                        }
                    }
                    else
                    {
                        enemyStateTextList[3].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                        string baffColorswitch = "#ffffff";
                        Color targetColor;
                        if (ColorUtility.TryParseHtmlString(baffColorswitch, out targetColor))
                        {
                            enemyStateTextList[3].color = targetColor;
                        }
                    }
                }
                else
                {
                    damageTextList[0].SetText("miss");

                }
            }
            //回避力バフ効果
            if (skill.avo != 0)
            {
                AudioManager.Instance.SeSetUp_ForGame("game_battle_buff");
                AudioManager.Instance.PlaySE(0);
                effectobj = BuffEffect;
                effectobj = Instantiate(effectobj);
                effectobj.transform.SetParent(battleBuffEffectArea.transform);
                effectAnim = effectobj.GetComponent<Animator>();
                // Evasion stores skill.avo on the player and shows battleIconList[2].
                MapListManager.Instance.s_playerState.SetAvo(skill.avo);
                battleIconList[2].SetActive(true);
            }

            //デバフ抵抗
            if (skill.resistdebuff != 0)
            {
                AudioManager.Instance.SeSetUp_ForGame("game_battle_debuff");
                AudioManager.Instance.PlaySE(0);
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEdamegeEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                else
                {
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEdamegeEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                // The value is stored as the enemy's debuff resistance, the same value later
                // Probability calls receive, and it lasts skill.turn turns.
                MapListManager.Instance.s_enemyData.SetResistDeBuff(skill.resistdebuff);
                MapListManager.Instance.s_enemyData.SetResistDeBuffTurn(skill.turn);
            }
            //攻撃・回復処理
            //回避しているかどうか
            if (skill.damage != 0)
            {
                // The enemy's evade value acts as a single-use block. At 0 the hit lands.
                // Otherwise the attack misses, the value is reset to 0 and the enemy's evade icon
                // is hidden, so the next attack can hit.
                if (MapListManager.Instance.s_enemyData.GetAvo == 0)
                {
                    AudioManager.Instance.SeSetUp_ForGame("game_battle_hit");
                    AudioManager.Instance.PlaySE(0);
                    MapListManager.Instance.s_playerState.SetSkillAttackCountPuls();
                    effectobj = Effect01;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEdamegeEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                    MapListManager.Instance.s_playerState.SetSkillAttackCountPuls();
                    // EHpDamege receives the raw damage value, the whole skill and a 0.5 s delay.
                    EHpDamege(skill.damage,skill,0.5f);
                    if (skill.drainhp != 0)
                    {
                        // Drain only runs after a hit, once the hit effect has shown for 0.5 s and
                        // been removed.
                        yield return new WaitForSeconds(0.5f);
                        damageTextList[0].SetText(string.Empty);
                        Destroy(effectobj);
                        yield return new WaitForSeconds(0.5f);
                        AudioManager.Instance.SeSetUp_ForGame("game_battle_heal");
                        AudioManager.Instance.PlaySE(0);
                        effectobj = HealEffect;
                        effectobj = Instantiate(effectobj);
                        effectobj.transform.SetParent(battleBuffEffectArea.transform);
                        Vector3 effectPosision = new Vector3(0f,0f);
                              effectobj.GetComponent<RectTransform>().anchoredPosition3D =
                            new Vector3(effectPosision.x, effectPosision.y, -1000f);
                        // HpHeal restores drainhp with the same 0.5 s delay.
                        HpHeal(skill.drainhp,0.5f);
                    }
                }
                else
                {
                    AudioManager.Instance.SeSetUp_ForGame("game_battle_miss");
                    AudioManager.Instance.PlaySE(0);
                    // The font setting is looked up by the name of damageTextList[1]. Its material
                    // preset is loaded from Resources under "FontAssets/" and applied to
                    // damageTextList[0] before "miss" is shown.
                    G_FontSetting fontData = DataBaseHolder_Game.Instance.GetG_FontSetting(damageTextList[1].name);
                    Material fontSize = Resources.Load<Material>("FontAssets/" + fontData.materialpreset);
                    damageTextList[0].fontMaterial = fontSize;
                    damageTextList[0].SetText("miss");
                    MapListManager.Instance.s_enemyData.SetAvo(0);
                    EbattleIconList[2].SetActive(false);
                }
            }
            //デバフ毒効果
            if (skill.poison != 0)
            {
                // Poison also goes through the resistance roll. On success the poison flag is set
                // to 1 and its turn counter goes back to 0, so applying poison again restarts the
                // count.
                Probability(MapListManager.Instance.s_enemyData.GetResistDeBuff);
                if (MapListManager.Instance.s_date.GetDeBuffFlg == true)
                {
                    AudioManager.Instance.SeSetUp_ForGame("game_battle_poisoned");
                    AudioManager.Instance.PlaySE(0);
                    MapListManager.Instance.s_enemyData.SetIsPoison(1);
                    MapListManager.Instance.s_enemyData.SetPoisonTurn(0);
                    if (effectobj != null)
                    {
                        yield return new WaitForSeconds(0.5f);
                        damageTextList[0].SetText(string.Empty);
                        Destroy(effectobj);
                        yield return new WaitForSeconds(0.5f);
                        effectobj = PoisonEffect;
                        effectobj = Instantiate(effectobj);
                        effectobj.transform.SetParent(battleEdamegeEffectArea.transform);
                        effectAnim = effectobj.GetComponent<Animator>();
                        // EbattleIconList[5] marks the enemy as poisoned.
                        EbattleIconList[5].SetActive(true);
                    }
                    else
                    {
                        effectobj = PoisonEffect;
                        effectobj = Instantiate(effectobj);
                        effectobj.transform.SetParent(battleEdamegeEffectArea.transform);
                        effectAnim = effectobj.GetComponent<Animator>();
                        EbattleIconList[5].SetActive(true);
                    }
                }
                else
                {
                    AudioManager.Instance.SeSetUp_ForGame("game_battle_miss");
                    AudioManager.Instance.PlaySE(0);
                    damageTextList[0].SetText("miss");

                }
            }
                //終了条件
                if (MapListManager.Instance.s_enemyData.GetNowHp <= 0 )
                {
                    //勝利
                    next_state = State.Victory;
                    // Enemy defeat is checked before the action count, so a killing blow ends the
                    // command without touching the count. The enemy image fades from alpha 1 to 0
                    // during the 1 s wait that follows.
                    DoTweenOperator.Instance.SetFadeAlpha(enemyImage.ImageComponent, 1.0f, 0.0f);
                    yield return new WaitForSeconds(1.0f);
                    damageTextList[0].SetText(string.Empty);
                    // The last effect is destroyed only after that wait, so it stays visible while
                    // the enemy fades.
                    Destroy(effectobj);
                    battleflag = true;
                }
                else if (MapListManager.Instance.s_playerState.GetNumberAtk < 2)
                {
                    // This was the last action. The turn passes to the enemy only when no selected
                    // skills remain, but the use counter, the reset of the action count to 0, the
                    // 1 s pause and the cleanup run in either case.
                    if (selectSkillList.Count == 0)
                    {
                    //回数がなくなり、行動回数が０の時
                    next_state = State.EnemyTurnStart;
                }
                    MapListManager.Instance.s_playerState.SetNowUseSkillPlus();
                    yield return new WaitForSeconds(1f);
                    damageTextList[0].SetText(string.Empty);
                    MapListManager.Instance.s_playerState.SetNumberAtk(0);
                    Destroy(effectobj);
                    battleflag = true;
                }
                else
                {
                    // More actions remain, so one is used up and the player keeps the turn after a
                    // shorter 0.5 s pause; next_state is not changed here.
                    MapListManager.Instance.s_playerState.SetMinusNumberAtk(1);
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    battleflag = true;
                }
            }

        //継続コルーチン　処理が終了した後もう一度状態を遷移させるため
        private IEnumerator CommandEnd()
        {
            // next_state is set at once, but battleflag is raised only after the 0.5 s pause.
            next_state = State.CommandEnd;
            yield return new WaitForSeconds(0.5f);
            battleflag = true;
        }

        //エネミーの行動開始開始後続行動は挟まらないようにする
        private IEnumerator EnemyActionCoroutine(int id)
        {
            //もしももらった時
            if (id != 0)
            {
                // An id of 0 means no follow-up action. Find returns null when no entry has this
                // id, so the id must exist in the enemy action table whenever the counter is at 0.
                // The counter is only refilled from numberatk when it is 0, so a sequence already
                // under way keeps its remaining count.
                var enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(x => x.id == id);
                if (MapListManager.Instance.s_enemyData.GetNumberAtk == 0)
                {
                    MapListManager.Instance.s_enemyData.SetNumberAtk(enemyAction.numberatk);
                }
            }
           //敵回数処理
            //継続処理があれば
            if(id != 0)
            {
                // EnemyAction is started, not awaited, so this coroutine ends right away and none
                // of the branches below run for a nonzero id.
                StartCoroutine(EnemyAction(id));
            }
           //継続処理がなければ 
            else if(MapListManager.Instance.s_playerState.GetNowHp <= 0)
            {
                // With no follow-up action, player HP at or below 0 ends the battle as a loss
                // before any turn bookkeeping.
                next_state = State.Lose;
                battleflag = true;
            }
            else if (MapListManager.Instance.s_enemyData.GetNumberAtk < 2)
            {
                //回数がなくなり、行動回数が０の時
                next_state = State.TurnEnd;
                // Fewer than two enemy actions left ends the round. After 1 s damageTextList[1] is
                // cleared and the battle turn counter is incremented and redrawn.
                yield return new WaitForSeconds(1f);
                damageTextList[1].SetText(string.Empty);
                MapListManager.Instance.s_enemyData.SetPulsBattleTurn();
                battleUiTextList[0].SetText(MapListManager.Instance.s_enemyData.GetBattleTurn.ToString());
                battleflag = true;
            }
            else
            {
                // Otherwise one enemy action is used up, and the turn number is redrawn without
                // changing.
                yield return new WaitForSeconds(0.5f);
                damageTextList[1].SetText(string.Empty);
                battleUiTextList[0].SetText(MapListManager.Instance.s_enemyData.GetBattleTurn.ToString());
                MapListManager.Instance.s_enemyData.SetMinusNumberAtk();
                battleflag = true;

            }
        }

        /// <summary>
        /// Ap回復処理
        /// </summary>
        public void HealAp()
        {
            //パッシブ効果処理
            int passiveapup = 0;
            // The passive bonus stored from a skill's nextturnapgain is added on top of the normal
            // gain.
            if (MapListManager.Instance.s_playerState.GetatkcounttoAp != 0)
            {
                passiveapup += MapListManager.Instance.s_playerState.GetatkcounttoAp;
            }
            //ハードモード＆食料なしのとき
            if (MapListManager.Instance.s_playerState.GetNowFood <= 0 && MapListManager.Instance.s_date.GetGameDiffculty != 1)
            {
                // When food is at or below 0 and the difficulty is anything but 1, the gain drops
                // to a flat 1 plus the bonus: nowAp 2 with a bonus of 2 gives 5.
                var nowAp = MapListManager.Instance.s_playerState.GetNowAp;
                nowAp = nowAp + 1 + passiveapup;
                MapListManager.Instance.s_playerState.SetNowAp(nowAp);
                apTextList[0].SetText(MapListManager.Instance.s_playerState.nowAp.ToString());
            }
            else
            {
                var nowAp = MapListManager.Instance.s_playerState.GetNowAp;
                // Otherwise the per-turn gain applies: nowAp 2, GetearnperturnAp 3 and a bonus of
                // 2 give 7. No upper limit is applied here.
                nowAp = nowAp + MapListManager.Instance.s_playerState.GetearnperturnAp + passiveapup;
                MapListManager.Instance.s_playerState.SetNowAp(nowAp);
                apTextList[0].SetText(MapListManager.Instance.s_playerState.nowAp.ToString());
            
            }
            //初期値化
            if (MapListManager.Instance.s_playerState.GetatkcounttoAp != 0)
            {
                // The bonus is cleared after use so it applies to a single refill.
                MapListManager.Instance.s_playerState.SetatkcounttoAp(0);
            }
        }

        public void SetText()
        {

        }
    }
}
