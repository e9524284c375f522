/*
 * Sets up the battle enemy and keeps HP figures and gauges in step for both sides. EnemyData finds
 * the current battle enemy in the game database and copies its stats into the shared
 * MapListManager enemy state. It then starts the enemy's music, sets images and stat texts, and
 * calls Tex to show two enemy action names. The heal and damage methods share one sequence: read
 * the old HP ratio, compute and store the new HP, write the HP text, set the damage text's
 * material and number, then tween the gauge from the old ratio to the new one over `time` seconds,
 * keeping the tween in hpgauge. Player-side methods use hpTextList, damageTextList[1] and
 * infoHpBer; enemy-side ones use enemyHpTextList, damageTextList[0] and enemyHpBer.
 */
using System.Collections.Generic;
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using TMPro;
using DG.Tweening;

namespace Labyrinth
{
	public partial class BattleController : UIBaseObjectController
	{

		public void PlayerMove()
		{
            if(selectSkillList.Count ==0 || selectSkillList.Count >= 6)
            {
                return;
            }

            int x = selectSkillList.Count-1;

            int id = selectSkillList[x] - 1;
		}

        /// <summary>
        /// Takes back the most recent skill selection. It looks up the skill through its stored id,
        /// passes the negated AP cost to SetConsumptionNowAp and shows the resulting nowAp. It then
        /// re-enables that skill's button and puts the matching action slot back to the empty icon.
        /// Stored ids are 1-based against skillAreaList, hence the -1 below.
        /// </summary>
        public void CommndCansel()
        {
            // Returns at once when nothing is selected or when six or more entries are selected.
            if (selectSkillList.Count == 0 || selectSkillList.Count >= 6)
            {
                return;
            }

            // x is both the position of the last selection and its action slot; with three skills
            // selected x = 2, so battleActionAreaList[2] is the slot reset below.
            int x = selectSkillList.Count - 1;
            // s_haveSkillList is indexed by the stored id itself, while skillAreaList below is
            // indexed by id - 1.
            var ap = MapListManager.Instance.s_haveSkillList[selectSkillList[x]];

            MapListManager.Instance.s_playerState.SetConsumptionNowAp(-ap.ap);
            // Shows the AP value as it stands after the call above.
            apTextList[0].SetText(MapListManager.Instance.s_playerState.nowAp.ToString());

            int id = selectSkillList[x] - 1;
            // Makes the skill's button selectable again.
            skillAreaList[id].SetInteractive(true);
            // Comes after every read of selectSkillList[x] above, because those reads need the
            // entry still present.
            selectSkillList.Remove(x);

            // The slot reverts to the empty skill icon.
            battleActionAreaList[x].SetupComponent("battle/icon_skill_null");

        }

        /// <summary>
        /// Loads the enemy record whose id equals s_enemyData.GetBattleEnemyId and copies its atk,
        /// def and hp into s_enemyData. It refreshes the action preview through Tex and starts the
        /// enemy's BGM loop. It then points the enemy image and background at battledirectoryName
        /// plus the record's file names. The damage and heal methods below read the stats set here.
        /// </summary>
        public void EnemyData()
        {
            // Find returns the first record with a matching id.
            var enemyData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy().Find(x => x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId);

            MapListManager.Instance.s_enemyData.SetAtk(enemyData.atk);
            MapListManager.Instance.s_enemyData.SetDef(enemyData.def);
            // Max and current HP both take the table hp, so the enemy starts each battle at full
            // health; a record with hp 120 shows 120 / 120.
            MapListManager.Instance.s_enemyData.SetMaxHp(enemyData.hp);
            MapListManager.Instance.s_enemyData.SetNowHp(enemyData.hp);

            var textdata = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text().Find(x => x.id == enemyData.textid);
            Tex();

            // The BGM data is set first and then the loop plays it.
            SingletonMonoBehaviour<AudioManager>.Instance.SetBgmData_ForGame(enemyData.bgm, false);
            SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM_ForGame();

            //DB情報からUIの設定をする
            DBUtility_Labyrinth.Instance.UISetupFromDB(enemyImage, infodirectoryName, enemyImage.name, string.Empty);
            DBUtility_Labyrinth.Instance.UISetupFromDB(battleButtonCansell, infodirectoryName, battleButtonCansell.name, string.Empty, false, false);

            // The record's image and bg fields are file names appended to battledirectoryName.
            enemyImage.SetupComponent(battledirectoryName + enemyData.image);
            battleBgDungeonArea.SetupComponent(battledirectoryName + enemyData.bg);

            // Index 0 holds current HP and index 1 max HP; the enemy heal and damage methods later
            // update only index 0.
            enemyHpTextList[0].SetText(MapListManager.Instance.s_enemyData.GetNowHp.ToString());
            enemyHpTextList[1].SetText(MapListManager.Instance.s_enemyData.GetMaxHp.ToString());

            // Indexes 0 and 2 show ATK and DEF; indexes 1 and 3 are cleared.
            enemyStateTextList[0].SetText(MapListManager.Instance.s_enemyData.GetAtk.ToString());
            enemyStateTextList[1].SetText(string.Empty);
            enemyStateTextList[2].SetText(MapListManager.Instance.s_enemyData.GetDef.ToString());
            enemyStateTextList[3].SetText(string.Empty);
        }

        /// <summary>
        /// Shows two enemy action names chosen by GetEnemyActionId n from 1 to 10. Slot 1 gets
        /// action n and slot 0 gets action n+1, with 10 wrapping to action1. For example, id 3
        /// shows action3 in slot 1 and action4 in slot 0, and id 10 shows action10 and action1. A
        /// zero action field blanks its slot instead of being looked up, and an id outside 1 to 10
        /// leaves both texts unchanged.
        /// </summary>
        public void Tex()
        {
            // Tex does its own lookup and does not depend on the local record in EnemyData.
            var enemyData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy().Find(x => x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId);
            if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 1)
            {
                if (enemyData.action1 != 0)
                {
                    // Action fields hold ids into the enemy-action table; the text shows that
                    // record's name.
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action1);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action2 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action2);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 2)
            {
                if (enemyData.action2 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action2);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action3 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action3);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 3)
            {
                if (enemyData.action3 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action3);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action4 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action4);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 4)
            {
                if (enemyData.action4 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action4);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action5 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action5);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 5)
            {
                if (enemyData.action5 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action5);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action6 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action6);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 6)
            {
                if (enemyData.action6 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action6);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action7 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action7);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 7)
            {
                if (enemyData.action7 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action7);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action8 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action8);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 8)
            {
                if (enemyData.action8 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action8);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action9 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action9);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 9)
            {
                if (enemyData.action9 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action9);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                if (enemyData.action10 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action10);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 10)
            {
                if (enemyData.action10 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action10);

                    battleEnemyActionTextList[1].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[1].SetText(string.Empty);
                }

                // After action10 the preview wraps back to action1.
                if (enemyData.action1 != 0)
                {
                    var enemyaction = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action1);

                    battleEnemyActionTextList[0].SetText(enemyaction.name);
                }
                else
                {
                    battleEnemyActionTextList[0].SetText(string.Empty);
                }
            }
        }

        /// <summary>
        /// Sets the player HP bar fill directly with no tween; current is a float, so the division
        /// is floating point, for example 30 of 120 gives 0.25.
        /// </summary>
        public void HPDown(float current,int max)
        {
            infoHpBer.GetComponent<UnityEngine.UI.Image>().fillAmount = current / max;
        }

        /// <summary>
        /// Enemy HP bar counterpart of HPDown, also immediate.
        /// </summary>
        public void EHPDown(float current, int max)
        {
            enemyHpBer.GetComponent<UnityEngine.UI.Image>().fillAmount = current / max;
        }

        /// <summary>
        /// Same immediate fill for the food gauge.
        /// </summary>
        public void FoodDown(float current, int max)
        {
            infoFoodGaugeBar.GetComponent<UnityEngine.UI.Image>().fillAmount = current / max;
        }

        /// <summary>
        /// Same immediate fill for the chaos gauge.
        /// </summary>
        public void ChaosDown(float current, int max)
        {
            chaosGaugeBar.GetComponent<UnityEngine.UI.Image>().fillAmount = current / max;
        }

        /// <summary>
        /// Adds a to the player's current HP, shows a as green text and tweens infoHpBer. next is
        /// computed from the untruncated sum, so 100 of 120 HP plus 50 gives a target of 150 / 120
        /// = 1.25, which the Image fill clamps to a full bar.
        /// </summary>
        public void HpHeal(float a, float time = 0.5f)
        {
            // Read before SetNowHp so that the tween starts from the old fill.
            float hp = (float)MapListManager.Instance.s_playerState.GetNowHp / MapListManager.Instance.s_playerState.GetMaxHp;

            float HealValue = MapListManager.Instance.s_playerState.GetNowHp + a;

            float next = HealValue / MapListManager.Instance.s_playerState.GetMaxHp;

            // The cast drops fractions: a heal of 10.7 on 100 HP stores 110 while the text shows
            // 10.7.
            MapListManager.Instance.s_playerState.SetNowHp((int)HealValue);

            hpTextList[0].SetText(MapListManager.Instance.s_playerState.GetNowHp.ToString());

            var settings = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[1].name);

            Material material = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_green");
            // If the material is not found, the text keeps its previous material.
            if (material != null)
            {
                damageTextList[1].fontMaterial = material;
            }

            damageTextList[1].SetText(a.ToString());

            // The getter always returns the fixed start ratio, and the setter writes each step's
            // value into the bar fill. The tween is stored in hpgauge, which every heal and damage
            // method here overwrites, so it refers only to the latest gauge tween.
            hpgauge = DOTween.To(()
                => hp,
                x => infoHpBer.GetComponent<UnityEngine.UI.Image>().fillAmount = x
                , next
                , time
                );
        }

        /// <summary>
        /// Enemy counterpart of HpHeal. It writes enemy HP, enemyHpTextList[0], damageTextList[0]
        /// and enemyHpBer, with the same truncation and the same unclamped gauge target.
        /// </summary>
        public void EHpHeal(float a, float time = 0.5f)
        {
            // Old enemy ratio, captured before the HP change.
            float hp = (float)MapListManager.Instance.s_enemyData.GetNowHp / MapListManager.Instance.s_enemyData.GetMaxHp;

            float HealValue = MapListManager.Instance.s_enemyData.GetNowHp + a;

            float next = HealValue / MapListManager.Instance.s_enemyData.GetMaxHp;

            MapListManager.Instance.s_enemyData.SetNowHp((int)HealValue);

            enemyHpTextList[0].SetText(MapListManager.Instance.s_enemyData.GetNowHp.ToString());

            var settings = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[0].name);

            Material material = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_green");
            if (material != null)
            {
                damageTextList[0].fontMaterial = material;
            }

            damageTextList[0].SetText(a.ToString());

            hpgauge = DOTween.To(()
                => hp,
                x => enemyHpBer.GetComponent<UnityEngine.UI.Image>().fillAmount = x
                , next
                , time
                );
        }

        /// <summary>
        /// Computes the enemy's hit on the player. Raw damage is (atk + atk buff) × skilldamage /
        /// 100, further scaled by GetChage / 100 when a charge is set. Unless enemyAction.ignoredef
        /// is nonzero, player defense is subtracted with a minimum result of 1. That defense is
        /// DefP plus its buff, plus DefendValue while defending, floored at 0. Example: atk 20,
        /// buff 5, skill 120, charge 150 gives 25 × 1.5 × 1.2 = 45, and defense 10 leaves 35.
        /// </summary>
        public void HpDamage(float skilldamage,EnemyAction enemyAction, float time = 0.5f)
        {
            float Damage = 0;
            int defPer = 0;
            int defoutDamage = 0;
            int deftotal = 0;
            int difDamage = 0;





            //特殊攻撃をもっていた場合
            if (MapListManager.Instance.s_enemyData.GetChage != 0)
            {
                // The charge acts as a percentage multiplier on top of the skill percentage.
                Damage = (MapListManager.Instance.s_enemyData.GetAtk + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk) * (MapListManager.Instance.s_enemyData.GetChage / 100f) * (skilldamage / 100f);

                // Cleared here so the charge boosts only this one hit; its icon is hidden with it.
                MapListManager.Instance.s_enemyData.SetChage(0);

                EbattleIconList[0].SetActive(false);

            }
            else
            {
                Damage = (MapListManager.Instance.s_enemyData.GetAtk + MapListManager.Instance.s_enemyData.GetBuffDeBuffAtk) * (skilldamage / 100f);
            }

            // Truncation: 44.9 becomes 44. When ignoredef is set this is the final damage, and no
            // minimum of 1 is applied.
            defoutDamage = (int)Damage;

            //防御無視があるか

            if (enemyAction.ignoredef == 0)
            {
                //防御しているか
                if (MapListManager.Instance.s_playerState.GetDefend == 0)
                {
                    //防御していないとき
                    deftotal = MapListManager.Instance.s_playerState.GetDefP + MapListManager.Instance.s_playerState.GetBuffDeBuffDef;
                }
                else
                {
                    //防御しているとき防具の防御値とバフの防御力が入る
                    deftotal = MapListManager.Instance.s_playerState.GetDefP + MapListManager.Instance.s_playerState.GetBuffDeBuffDef + MapListManager.Instance.s_playerState.GetDefendValue;
                }

                //防御値が負なら０にする
                if(deftotal < 0)
                {
                    // Without this, a defense debuff bigger than the base defense would add to the
                    // damage.
                    deftotal = 0;
                }

                defoutDamage = defoutDamage - deftotal;

                // Keeps every defended hit at 1 or more: 10 damage against defense 30 gives -20,
                // which is raised to 1.
                if (defoutDamage < 1)
                {
                    defoutDamage = 1;
                }
                
            }

            //防御の解除
            if (MapListManager.Instance.s_playerState.GetIsDefense == 1)
            {
                // Runs after any hit, including one that skipped the defense step. It reads
                // GetIsDefense, a separate getter from the GetDefend used in the calculation
                // above.
                MapListManager.Instance.s_playerState.SetIsDefense(0);
                MapListManager.Instance.s_playerState.SetDefendValue(0);
                battleIconList[1].SetActive(false);
            }

            float hp = (float)MapListManager.Instance.s_playerState.GetNowHp / MapListManager.Instance.s_playerState.GetMaxHp;

            // Not floored at zero here: 5 HP taking 8 damage stores -3.
            int totalDamage = MapListManager.Instance.s_playerState.GetNowHp - defoutDamage;

            float next = (float)totalDamage / MapListManager.Instance.s_playerState.GetMaxHp;

            MapListManager.Instance.s_playerState.SetNowHp(totalDamage);

            hpTextList[0].SetText(MapListManager.Instance.s_playerState.GetNowHp.ToString());

            var settings = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[1].name);

            // Orange text marks damage; the heal methods use green.
            Material material = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_orange");

            damageTextList[1].fontMaterial = material;

            damageTextList[1].SetText(defoutDamage.ToString());

            hpgauge = DOTween.To(()
                => hp,
                x => infoHpBer.GetComponent<UnityEngine.UI.Image>().fillAmount = x
                , next
                , time
                );
        }

        /// <summary>
        /// Subtracts skilldamage straight from player HP with no attack scaling, defense or
        /// minimum. For example, 7.5 on 40 HP stores (int)32.5 = 32 while the text shows 7.5.
        /// </summary>
        public void HpDamagepoison(float skilldamage, float time = 0.5f)
        {
            // Start ratio for the gauge, read before the HP change.
            float hp = (float)MapListManager.Instance.s_playerState.GetNowHp / MapListManager.Instance.s_playerState.GetMaxHp;

            float totalDamage = MapListManager.Instance.s_playerState.GetNowHp - skilldamage;

            float next = totalDamage / MapListManager.Instance.s_playerState.GetMaxHp;

            MapListManager.Instance.s_playerState.SetNowHp((int)totalDamage);

            hpTextList[0].SetText(MapListManager.Instance.s_playerState.GetNowHp.ToString());

            var settings = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[1].name);

            Material material = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_orange");

            damageTextList[1].fontMaterial = material;

            damageTextList[1].SetText(skilldamage.ToString());

            hpgauge = DOTween.To(()
                => hp,
                x => infoHpBer.GetComponent<UnityEngine.UI.Image>().fillAmount = x
                , next
                , time
                );
        }

        /// <summary>
        /// Enemy counterpart of HpDamagepoison. It writes enemy HP, enemyHpTextList[0],
        /// damageTextList[0] and enemyHpBer, with the same truncation of the stored value.
        /// </summary>
        public void EHpDamegePoison(float skilldamage, float time = 0.5f)
        {
            float hp = (float)MapListManager.Instance.s_enemyData.GetNowHp / MapListManager.Instance.s_enemyData.GetMaxHp;

            float totalDamage = MapListManager.Instance.s_enemyData.GetNowHp - skilldamage;

            float next = totalDamage / MapListManager.Instance.s_enemyData.GetMaxHp;

            MapListManager.Instance.s_enemyData.SetNowHp((int)totalDamage);

            enemyHpTextList[0].SetText(MapListManager.Instance.s_enemyData.GetNowHp.ToString());

            var settings = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(damageTextList[0].name);

            Material material = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_orange");

            damageTextList[0].fontMaterial = material;

            damageTextList[0].SetText(skilldamage.ToString());

            hpgauge = DOTween.To(()
                => hp,
                x => enemyHpBer.GetComponent<UnityEngine.UI.Image>().fillAmount = x
                , next
                , time
                );
        }
    }
}
