/*
 * Runs the timed battle sequences for this controller as Unity coroutines. EnemyAction looks up an
 * enemy action record by id and plays each part it defines in a fixed order: enemy attack and
 * defence buffs, player attack and defence debuffs, a direct attack with optional drain, poison,
 * stun, enemy heal, charge and defend. It writes the results into the shared enemy and player
 * state held by MapListManager and updates the status texts and icons. The turn-banner, victory
 * and lose coroutines lower battleflag while they play and set the next state or a result flag.
 * EnemyAction, PLayerTurnC and EnemyTurnC raise battleflag again when they finish.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;
using TMPro;

namespace Labyrinth
{
    public partial class BattleController : UIBaseObjectController
    {
        /// <summary>
        /// Each field of the action record that is non-zero triggers its part, so one action can
        /// combine several effects. They run in the order written here. When an earlier part left
        /// an effect object behind, the next part waits 0.5 s, clears the top damage text, destroys
        /// the old effect and waits 0.5 s more before spawning its own, so stacked effects play one
        /// after another. Every branch ends by setting battleflag so the caller can advance the
        /// state machine.
        /// </summary>
        public IEnumerator EnemyAction(int id)
        {
            //敵の行動を検索
            var enemyAction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find((x) => x.id == id);
            //攻撃アップバフ
            if (enemyAction.atkbuff != 0)
            {
                // Every sound in this coroutine is loaded into slot 0 and played at once, so each
                // new sound takes over that slot.
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_buff", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);

                // Unity's overloaded null check is also true for an object that has already been
                // destroyed, for example by HealWait. In that case the effect spawns at once with
                // no wait.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    effectobj = BuffEffect;
                    // The prefab reference is only passed through. After this line the field holds
                    // the new instance, which later steps destroy.
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                else
                {
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }

                //数字挿入計算

                float atk = 0;
                // The buff value is a percentage of the current stat. For example, atkbuff 150
                // gives a multiplier of 1.5.
                atk = enemyAction.atkbuff / 100f;

                var atknow = MapListManager.Instance.s_enemyData.GetAtk * atk;
                // This stores the gain over the base stat rather than the new total. With attack
                // 20 and multiplier 1.5, 30 - 20 gives 10. The int cast truncates, so 1.25 x 7 =
                // 8.75 becomes 8 and gives a gain of 1.
                var atksss = (int)atknow - MapListManager.Instance.s_enemyData.GetAtk;
                // A multiplier of 1.0 or less would give zero or a loss. The result is raised to
                // at least 1 so an attack buff always adds something.
                if (atksss <= 0)
                {
                    atksss = 1;
                }
                MapListManager.Instance.s_enemyData.SetBuffAtkMagnification(atk);
                MapListManager.Instance.s_enemyData.SetBuffAtk(atksss);
                MapListManager.Instance.s_enemyData.SetBuffAtkTurn(enemyAction.turn);
                // SetBuffDeBuffAtk is called after the magnification, amount and turn count are
                // stored. The combined modifier it exposes is then read back for display.
                MapListManager.Instance.s_enemyData.SetBuffDeBuffAtk();
                // A negative combined modifier is shown in the debuff colour with its own minus
                // sign. Zero or a positive value gets a leading "+" and white. The colour is only
                // applied when the string parses.
                if (MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk < 0)
                {
                    enemyStateTextList[1].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                    Color orgColor;
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out orgColor))
                    {
                        enemyStateTextList[1].color = orgColor;
                    }
                }
                else
                {
                    enemyStateTextList[1].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk.ToString());
                    string orgColorCode = "#ffffff";
                    Color orgColor;
                    if (ColorUtility.TryParseHtmlString(orgColorCode, out orgColor))
                    {
                        enemyStateTextList[1].color = orgColor;
                    }
                }
            }

            //防御アップバフ
            if (enemyAction.defbuff != 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_buff", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);

                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                else
                {
                    effectobj = BuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }

                //数字挿入計算
                float def = 0;
                // Same percentage rule as the attack buff. For example, defbuff 120 on defence 15
                // gives 18, a gain of 3.
                def = enemyAction.defbuff / 100f;

                var defnow = MapListManager.Instance.s_enemyData.GetDef * def;
                // This gain is not raised to at least 1. A multiplier of 1.0 or less stores zero
                // or a negative amount, and the enemy defence text then shows it in the debuff
                // colour.
                var defsss = (int)defnow - MapListManager.Instance.s_enemyData.GetDef;
                MapListManager.Instance.s_enemyData.SetBuffDefMagnification(def);
                MapListManager.Instance.s_enemyData.SetBuffDef(defsss);
                MapListManager.Instance.s_enemyData.SetBuffDefTurn(enemyAction.turn);
                MapListManager.Instance.s_enemyData.SetBuffDeBuffDef();
                if (MapListManager.Instance.s_enemyData.GetBuffDeBuffDef < 0)
                {
                    enemyStateTextList[3].SetText(MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                    Color orgColor;
                    if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out orgColor))
                    {
                        enemyStateTextList[3].color = orgColor;
                    }
                }
                else
                {
                    // Index 3 of the enemy status texts holds defence, while index 1 holds attack.
                    enemyStateTextList[3].SetText("+" + MapListManager.Instance.s_enemyData.GetBuffDeBuffDef.ToString());
                    string orgColorCode = "#ffffff";
                    Color orgColor;
                    if (ColorUtility.TryParseHtmlString(orgColorCode, out orgColor))
                    {
                        enemyStateTextList[3].color = orgColor;
                    }
                }

            }

            //攻撃デバフ
            if (enemyAction.atkdebuff != 0)
            {
                // Unlike the buffs, the debuff sound is played after the old effect is cleared, so
                // it lines up with the new effect.
                if (effectobj != null)
                {
                    yield return new WaitForSeconds(0.5f);
                    damageTextList[0].SetText(string.Empty);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_debuff", 0);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                    Vector2 posit = new Vector2(0, 0);
                    // The effect is placed at the origin of its anchor with a z offset of -1000.
                    // The buff, poison, stun and heal effects keep whatever position SetParent
                    // leaves them.
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(posit.x, posit.y, -1000);
                }
                else
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_debuff", 0);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                    Vector2 posit = new Vector2(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(posit.x, posit.y, -1000);
                }
                //敵データを検索
                var enemyData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy().Find((x) => x.id == MapListManager.Instance.s_enemyData.battleEnemyId);
                // Probability(0) runs right before GetDeBuffFlg is read. That flag then decides
                // whether the debuff lands or "miss" is shown.
                Probability(0);
                // デバフを与える
                if (MapListManager.Instance.s_date.GetDeBuffFlg)
                {
                    float atkdebuff = 0;

                    atkdebuff = enemyAction.atkdebuff / 100f;

                    // The debuff percentage shrinks the player's stat. For example, atkdebuff 80
                    // on attack 25 gives 20, so the stored debuff amount is 20 - 25 = -5.
                    var atkdeb = MapListManager.Instance.s_playerState.GetAtkP * atkdebuff;
                    var atkdebss = (int)atkdeb - MapListManager.Instance.s_playerState.GetAtkP;
                    // The player state has no separate debuff multiplier setter here, so the
                    // debuff multiplier goes into the same buff magnification slot. The turn count
                    // and the negative amount are then stored before the combined modifier is
                    // recomputed.
                    MapListManager.Instance.s_playerState.SetBuffAtkMagnification(atkdebuff);
                    MapListManager.Instance.s_playerState.SetDeBuffatk(atkdebss);
                    MapListManager.Instance.s_playerState.SetDeBuffAtkTurn(enemyAction.turn);
                    MapListManager.Instance.s_playerState.SetBuffDeBuffAtk();
                    if (MapListManager.Instance.s_playerState.GetBuffDeBuffAtk < 0)
                    {
                        stateTextList[1].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                        Color orgColor;
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out orgColor))
                        {
                            stateTextList[1].color = orgColor;
                        }
                    }
                    else
                    {
                        // The player's texts get no "+" prefix for non-negative values, unlike the
                        // enemy's.
                        stateTextList[1].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffAtk.ToString());
                        string orgColorCode = "#ffffff";
                        Color orgColor;
                        if (ColorUtility.TryParseHtmlString(orgColorCode, out orgColor))
                        {
                            stateTextList[1].color = orgColor;
                        }
                    }
                }
                else
                {
                    // The miss text switches its font material to a preset looked up by the text
                    // object's name and loaded from Resources under FontAssets. If no asset exists
                    // at that path, Resources.Load returns null.
                    G_FontSetting gFontSetting = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[1].name);
                    Material mate = Resources.Load<Material>("FontAssets/" + gFontSetting.materialpreset);
                    damageTextList[1].fontMaterial = mate;
                    damageTextList[1].SetText("miss");
                }
            }

            //防御デバフ
            if (enemyAction.defdebuff != 0)
            {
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
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                }
                //敵データを検索
                var enemyData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy().Find((x) => x.id == MapListManager.Instance.s_enemyData.battleEnemyId);
                Probability(0);
                // デバフを与える
                if (MapListManager.Instance.s_date.GetDeBuffFlg)
                {
                    // In this branch the debuff sound plays only when the debuff lands. A miss is
                    // silent.
                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_debuff", 0);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);

                    float defdebuff = 0;

                    defdebuff = enemyAction.defdebuff / 100f;

                    // Same rule as the attack debuff. defdebuff 50 on defence 10 stores 5 - 10 =
                    // -5.
                    var defdeb = MapListManager.Instance.s_playerState.GetDefP * defdebuff;
                    var defdebss = (int)defdeb - MapListManager.Instance.s_playerState.GetDefP;
                    MapListManager.Instance.s_playerState.SetBuffDefMagnification(defdebuff);
                    MapListManager.Instance.s_playerState.SetDeBuffdef(defdebss);
                    MapListManager.Instance.s_playerState.SetDeBuffDefTurn(enemyAction.turn);
                    MapListManager.Instance.s_playerState.SetBuffDeBuffDef();
                    if (MapListManager.Instance.s_playerState.GetBuffDeBuffDef < 0)
                    {
                        stateTextList[3].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                        Color orgColor;
                        if (ColorUtility.TryParseHtmlString(perturnDeBuffColor, out orgColor))
                        {
                            stateTextList[3].color = orgColor;
                        }
                    }
                    else
                    {
                        stateTextList[3].SetText(MapListManager.Instance.s_playerState.GetBuffDeBuffDef.ToString());
                        string orgColorCode = "#ffffff";
                        Color orgColor;
                        if (ColorUtility.TryParseHtmlString(orgColorCode, out orgColor))
                        {
                            stateTextList[3].color = orgColor;
                        }
                    }
                }
                else
                {
                    G_FontSetting gFontSetting = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[1].name);
                    Material mate = Resources.Load<Material>("FontAssets/" + gFontSetting.materialpreset);
                    damageTextList[1].fontMaterial = mate;
                    damageTextList[1].SetText("miss");
                }

            }

            //攻撃行動
            if (enemyAction.damage != 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_hit", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                // The attack effect always spawns at once. Any effect left by an earlier part is
                // not waited for or destroyed, and only the new instance is kept in the field.
                effectobj = EnemyAttackEffect;
                effectobj = Instantiate(effectobj);
                effectobj.transform.SetParent(battleDamegeEffectArea.transform);
                Vector2 posit = new Vector2(0, 0);
                effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(posit.x, posit.y, -1000);
                // GetAvo counts stored dodges. While it is zero the hit lands. Otherwise one dodge
                // is used up and the dodge icon is hidden, even if dodges remain.
                if (MapListManager.Instance.s_playerState.GetAvo == 0)
                {
                    // HpDamage receives the whole action record and a delay of 0.5, so damage is
                    // resolved there rather than in this coroutine.
                    HpDamage(enemyAction.damage, enemyAction, 0.5f);
                    if (enemyAction.drainhp != 0)
                    {

                        // Drain waits for the hit to show, clears the lower damage text, destroys
                        // the attack effect and then heals the enemy by drainhp. It reuses posit
                        // for the heal effect's placement.
                        yield return new WaitForSeconds(0.5f);
                        damageTextList[1].SetText(string.Empty);
                        Destroy(effectobj);
                        yield return new WaitForSeconds(0.5f);
                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_heal", 0);
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                        effectobj = HealEffect;
                        effectobj = Instantiate(effectobj);
                        effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                        effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(posit.x, posit.y, -1000);
                        EHpHeal(enemyAction.drainhp, 0.5f);
                    }
                }
                else
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_miss", 0);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                    G_FontSetting gFontSetting = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[1].name);
                    Material mate = Resources.Load<Material>("FontAssets/" + gFontSetting.materialpreset);
                    damageTextList[1].fontMaterial = mate;
                    damageTextList[1].SetText("miss");
                    MapListManager.Instance.s_playerState.SetMinusAvo();
                    battleIconList[2].SetActive(false);
                }
            }

            //毒行動
            if (enemyAction.poison != 0)
            {
                // Poison is applied only while GetAntiPoison is zero (no held item guards against
                // it). Otherwise the attempt shows "miss".
                if (MapListManager.Instance.s_playerState.GetAntiPoison == 0)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_poisoned", 0);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                    // Poison is first set with its turn count at zero. The real turn count from
                    // the action is stored only after the effect and its waits.
                    MapListManager.Instance.s_playerState.SetIsPoison(1);
                    MapListManager.Instance.s_playerState.SetPoisonTurn(0);
                    if (effectobj != null)
                    {
                        yield return new WaitForSeconds(0.5f);
                        damageTextList[0].SetText(string.Empty);
                        Destroy(effectobj);
                        yield return new WaitForSeconds(0.5f);
                        effectobj = PoisonEffect;
                        effectobj = Instantiate(effectobj);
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
                    // Icon 5 marks poison. It is switched on only when poison is applied, not on a
                    // miss.
                    battleIconList[5].SetActive(true);
                    MapListManager.Instance.s_playerState.SetPoisonTurn(enemyAction.poison);
                }
                else
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_miss", 0);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                    damageTextList[0].SetText("miss");
                }
            }

            // Stun has no resistance check. The value is stored on the player as given, and icon 6
            // is shown in both branches.
            if (enemyAction.stun != 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_debuff", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);

                if (effectobj != null)
                {
                    // This is the only waiting branch that does not clear the top damage text
                    // before destroying the old effect.
                    yield return new WaitForSeconds(0.5f);
                    Destroy(effectobj);
                    yield return new WaitForSeconds(0.5f);
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                    MapListManager.Instance.s_playerState.SetIsStunned(enemyAction.stun);
                    battleIconList[6].SetActive(true);
                }
                else
                {
                    effectobj = DeBuffEffect;
                    effectobj = Instantiate(effectobj);
                    effectobj.transform.SetParent(battleBuffEffectArea.transform);
                    effectAnim = effectobj.GetComponent<Animator>();
                    MapListManager.Instance.s_playerState.SetIsStunned(enemyAction.stun);
                    battleIconList[6].SetActive(true);
                }
            }
            //回復
            if (enemyAction.healnumber != 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_heal", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                // The heal spawns without waiting for or destroying an earlier effect, and EHpHeal
                // applies healnumber after a 0.5 delay.
                effectobj = HealEffect;
                effectobj = Instantiate(effectobj);
                effectobj.transform.SetParent(battleBuffEffectArea.transform);
                effectAnim = effectobj.GetComponent<Animator>();
                EHpHeal(enemyAction.healnumber, 0.5f);
            }

            if (enemyAction.chargemultiplier != 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_buff", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                effectobj = BuffEffect;
                effectobj = Instantiate(effectobj);
                effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                effectAnim = effectobj.GetComponent<Animator>();
                // The charge multiplier is stored on the enemy and flagged by enemy icon 0, and
                // this part plays no damage. The name SetChage is used as declared.
                MapListManager.Instance.s_enemyData.SetChage(enemyAction.chargemultiplier);
                EbattleIconList[0].SetActive(true);
            }

            if (enemyAction.defend != 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_buff", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                effectobj = BuffEffect;
                effectobj = Instantiate(effectobj);
                effectobj.transform.SetParent(battleEbuffEffectArea.transform);
                effectAnim = effectobj.GetComponent<Animator>();

                // Defend stores three values together: the defend amount, a flag set to 1 and the
                // separate defendvalue. Enemy icon 1 shows while they apply.
                MapListManager.Instance.s_enemyData.SetDefend(enemyAction.defend);
                MapListManager.Instance.s_enemyData.SetIsDefense(1);
                MapListManager.Instance.s_enemyData.SetDefendValue(enemyAction.defendvalue);
                EbattleIconList[1].SetActive(true);
            }


            //ここで行動回数チェック
            //もうこれ以上戦えない時
            if (MapListManager.Instance.s_playerState.GetNowHp <= 0)
            {
                next_state = State.Lose;
                battleflag = true;
            }
            else if (MapListManager.Instance.s_enemyData.GetNumberAtk < 2)
            {
                // With fewer than two actions left this turn, the enemy turn ends. After a 1 s
                // pause, the count resets to 0, the battle turn counter goes up and the turn text
                // is refreshed.
                next_state = State.TurnEnd;
                yield return new WaitForSeconds(1.0f);
                damageTextList[1].SetText(string.Empty);
                MapListManager.Instance.s_enemyData.SetNumberAtk(0);
                MapListManager.Instance.s_enemyData.SetPulsBattleTurn();
                battleUiTextList[0].SetText(MapListManager.Instance.s_enemyData.GetBattleTurn.ToString());
                battleflag = true;
            }
            else
            {
                // With two or more actions left, next_state is left unchanged and the count drops
                // by one, so the enemy acts again. A count of 2 gives two actions: the first call
                // lowers it to 1, and the second sees 1 < 2 and ends the turn.
                yield return new WaitForSeconds(0.5f);
                damageTextList[1].SetText(string.Empty);
                battleUiTextList[0].SetText(MapListManager.Instance.s_enemyData.GetBattleTurn.ToString());
                MapListManager.Instance.s_enemyData.SetMinusNumberAtk();
                battleflag = true;
            }
        }

        /// <summary>
        /// Shows the player-turn banner and lowers battleflag while it plays. It selects the
        /// Command state, and after 2 s it removes the banner, sets commndflag and raises
        /// battleflag so the state machine can continue.
        /// </summary>
        private IEnumerator PLayerTurnC()
        {
            banner = PlayerTurnBanner;
            banner = Instantiate(banner);
            banner.transform.SetParent(bannerarea.transform);
            bannerAnim = banner.GetComponent<Animator>();
            battleflag = false;
            next_state = State.Command;
            yield return new WaitForSeconds(2.0f);
            Destroy(banner);
            //ターン移行したら状態異常を表示する
            commndflag = true;
            battleflag = true;

        }

        /// <summary>
        /// Works like the player banner for the enemy turn, selecting State.EnemyTurn. It sets no
        /// command flag.
        /// </summary>
        private IEnumerator EnemyTurnC()
        {
            banner = EnemyTurnBanner;
            banner = Instantiate(banner);
            banner.transform.SetParent(bannerarea.transform);
            bannerAnim = banner.GetComponent<Animator>();
            battleflag = false;
            next_state = State.EnemyTurn;
            yield return new WaitForSeconds(2.0f);
            Destroy(banner);
            battleflag = true;
        }

        /// <summary>
        /// Destroys whatever effect the field holds after 2 s. If another step has replaced the
        /// effect in the meantime, the newer one is destroyed and the earlier one stays.
        /// </summary>
        private IEnumerator HealWait()
        {
            yield return new WaitForSeconds(2.0f);
            Destroy(effectobj);
        }

        /// <summary>
        /// Plays the victory sound and banner and lowers battleflag. After 2 s it sets victoryflg.
        /// The banner is not destroyed and battleflag stays lowered, so control moves on through
        /// victoryflg.
        /// </summary>
        private IEnumerator Victory()
        {
            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_victory", 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
            banner = PlayerVictoryBanner;
            banner = Instantiate(banner);
            banner.transform.SetParent(bannerarea.transform);
            battleflag = false;
            yield return new WaitForSeconds(2.0f);
            victoryflg = true;
        }

        /// <summary>
        /// Mirrors Victory for defeat. It signals through loseflag after 2 s and leaves the banner
        /// in place and battleflag lowered.
        /// </summary>
        private IEnumerator Lose()
        {
            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_lose", 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
            banner = PlayerLoseBanner;
            banner = Instantiate(banner);
            banner.transform.SetParent(bannerarea.transform);
            battleflag = false;

            yield return new WaitForSeconds(2.0f);
            loseflag = true;
        }


        /// <summary>
        /// Resets both the player and enemy state objects held by MapListManager. Buffs, debuffs,
        /// action counts and flags set during a battle stay until this runs.
        /// </summary>
        public void Init()
        {
            MapListManager.Instance.s_playerState.SetInitState();
            MapListManager.Instance.s_enemyData.SetInitState();
        }
    }
}
