/*
 * Applies battle effects and turn changes for the player and the current enemy, keeping every
 * value on the shared state in MapListManager.Instance. The three enemy-damage methods and
 * FoodHeal follow one pattern: work out an amount, write the new value back to the state, update
 * the number text and damage popup, then tween a fill gauge from the old ratio to the new one.
 * PlayerTurn and EnemyTurn show a turn banner. PlayerAction and EnemyAction choose the skill or
 * enemy action for the turn and start the coroutine that plays it out, or move the battle on to
 * the enemy turn.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;
using static Labyrinth.MapList;

namespace Labyrinth
{
    // バトルのキャラ状態を管理します
	public partial class BattleController : UIBaseObjectController
	{
        // 敵へのダメージ計算
		public void EHpDamege(float skilldamage, Skill skill ,float time = 0.5f)
		{
			float dam = 0;
            int totalBuffAndDeBuff = 0;
			int ep = 0;
			int poison = 0;
			int def = 0;

			// The physical path has two branches that differ only in the attack bonus:
			// GetBuffDeBuffAtk when GetBuffAtkTurn is 0, otherwise GetBuffAtk.
			if(skill.magicdamage == 0)
			{
				// 通常攻撃
				if(MapListManager.Instance.s_playerState.GetBuffAtkTurn == 0)
				{
					// A stored charge is spent on this hit. Example: AtkP 20, bonus 0, charge 150,
					// skilldamage 100 gives 20 * 1.5 * 1.0 = 30.
					if(MapListManager.Instance.s_playerState.GetChage != 0)
					{
						dam = (MapListManager.Instance.s_playerState.GetAtkP + MapListManager.Instance.s_playerState.GetBuffDeBuffAtk)* (MapListManager.Instance.s_playerState.GetChage / 100f) * (skilldamage / 100f);
						// The charge is zeroed and its icon (battleIconList[0]) hidden, so the
						// multiplier applies to a single hit only.
						MapListManager.Instance.s_playerState.SetChage(0);
						battleIconList[0].SetActive(false);
					}
					else
					{
						dam = (MapListManager.Instance.s_playerState.GetAtkP + MapListManager.Instance.s_playerState.GetBuffDeBuffAtk)* (skilldamage / 100f);
					}
					// When the enemy has both a defense buff and a defense debuff, the modifier
					// stays 0 and only base defense is used below. It is applied only when exactly
					// one of them is set.
					if(MapListManager.Instance.s_enemyData.GetDeBuffDef != 0 && MapListManager.Instance.s_enemyData.GetBuffDef != 0)
					{
					}
                 	else
                   	{
                       	if(MapListManager.Instance.s_enemyData.GetDeBuffDef != 0 || MapListManager.Instance.s_enemyData.GetBuffDef != 0)
                   		{
                       		// Net defense modifier is buff plus debuff (stored negative). Example:
                       		// buff 0, debuff -4 gives -4, so def 10 becomes 6.
                       		totalBuffAndDeBuff = MapListManager.Instance.s_enemyData.GetDeBuffDef + MapListManager.Instance.s_enemyData.GetBuffDef;
                    	}
					}

					if(ep != 0 && skill.enemypoison != 0)
					{
						poison += skill.enemypoison;
						poison += (int)dam;
					}
					else
					{
						poison = (int)dam;
					}

                    // Defense is skipped when the skill sets ignoredef; in that case the truncated
                    // raw damage is used.
                    if (skill.ignoredef == 0)
					{
						if(totalBuffAndDeBuff == 0)
						{
							def = MapListManager.Instance.s_enemyData.GetDef;
						}
						else
						{
							def = MapListManager.Instance.s_enemyData.GetDef + totalBuffAndDeBuff;
						}

						// A nonzero GetDefend doubles defense after the modifier is added.
						// Example: def 10 with modifier -4 gives 6, which doubles to 12.
						if(MapListManager.Instance.s_enemyData.GetDefend != 0)
						{
							def *=2;
						}
                        // Keeps a large negative modifier from raising damage above the raw value.
                        if(def < 0)
                        {
                            def = 0;
                        }

						// The float damage is truncated before defense is subtracted. Example:
						// 30.9 - 12 gives 18. A negative result is raised to 1 further down.
						poison = (int)dam - def;
					}
					else
					{
						poison = (int)dam;
					}
				}
				else
				{
					// This branch runs while the attack buff has turns left and adds GetBuffAtk.
					// As in the other branch, the charge is cleared and its icon hidden here.
					if(MapListManager.Instance.s_playerState.GetChage != 0)
					{
						dam = (MapListManager.Instance.s_playerState.GetAtkP + MapListManager.Instance.s_playerState.GetBuffAtk)* (MapListManager.Instance.s_playerState.GetChage / 100f) * (skilldamage / 100f);
						MapListManager.Instance.s_playerState.SetChage(0);
						battleIconList[0].SetActive(false);
					}
					else
					{
						dam = (MapListManager.Instance.s_playerState.GetAtkP + MapListManager.Instance.s_playerState.GetBuffAtk)* (skilldamage / 100f);
					}

					// Same defense-modifier rule as in the unbuffed branch.
					if(MapListManager.Instance.s_enemyData.GetDeBuffDef != 0 && MapListManager.Instance.s_enemyData.GetBuffDef != 0)
					{
					}
					else
					{
						if(MapListManager.Instance.s_enemyData.GetDeBuffDef != 0 || MapListManager.Instance.s_enemyData.GetBuffDef != 0)
						{
							totalBuffAndDeBuff = MapListManager.Instance.s_enemyData.GetDeBuffDef + MapListManager.Instance.s_enemyData.GetBuffDef;
						}
					}

					if(ep != 0 && skill.enemypoison != 0)
					{
						poison += skill.enemypoison;
						poison += (int)dam;
					}
					else
					{
						poison = (int)dam;
					}

					// In this branch defense is not clamped at 0 before it is subtracted.
					if (skill.ignoredef == 0)
					{
						if(totalBuffAndDeBuff == 0)
						{
							def = MapListManager.Instance.s_enemyData.GetDef;
						}
						else
						{
							def = MapListManager.Instance.s_enemyData.GetDef + totalBuffAndDeBuff;
						}

						if(MapListManager.Instance.s_enemyData.GetDefend != 0)
						{
							def *=2;
						}

						poison = (int)dam - def;
					}
					else
					{
						poison = (int)dam;
					}
				}

			}
			else
			{
				// The magic path ignores skilldamage and charge and uses the chaos gauge value as
				// raw damage.
				poison = MapListManager.Instance.s_playerState.GetChaosGauge;// キガワリ用　カオスゲージ＝教皇ゲージ
                // Here the player's GetIgnoreDef flag decides whether defense applies, not
                // skill.ignoredef. The defense buff/debuff modifier is not used.
                if (MapListManager.Instance.s_playerState.GetIgnoreDef == 0)
                {
                    def = MapListManager.Instance.s_enemyData.GetDef;
                    if (MapListManager.Instance.s_enemyData.GetDefend != 0)
                    {
                        def *= 2;
                    }
                    poison = poison - def;
                }
            }
            // Every hit does at least 1 damage. Example: gauge 5 against def 8 becomes 1.
            if(poison < 1)
			{
                poison = 1;
			}

			// The enemy's defense state is cleared after damage is computed, so it affects only
			// the hit that ends it. EbattleIconList[1] is hidden with it.
			if(MapListManager.Instance.s_enemyData.GetIsDefense == 1)
			{
				MapListManager.Instance.s_enemyData.SetIsDefense(0);
				MapListManager.Instance.s_enemyData.SetDefendValue(0);
				EbattleIconList[1].SetActive(false);
			}

			// ゲージ計算
			var hp = (float)MapListManager.Instance.s_enemyData.GetNowHp / (float)MapListManager.Instance.s_enemyData.GetMaxHp;
			// HP is lowered without a floor in this method. hp is the ratio before the hit and
			// value the ratio after it; these are the tween's start and end points.
			var b = MapListManager.Instance.s_enemyData.GetNowHp - poison;
			var value = (float)b / (float)MapListManager.Instance.s_enemyData.GetMaxHp;
			MapListManager.Instance.s_enemyData.SetNowHp(b);

			// ダメージテキストを表示
			enemyHpTextList[0].SetText(MapListManager.Instance.s_enemyData.GetNowHp.ToString());
			G_FontSetting fontSetting = DataBaseHolder_Game.Instance.GetG_FontSetting(damageTextList[0].name);
            // The orange number material is loaded and set on the popup each time, before its text
            // is set.
            Material fontMaterial = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_orange");
			damageTextList[0].fontMaterial = fontMaterial;
			damageTextList[0].SetText(poison.ToString());

			// The tween is kept in hpgauge and sets the enemy bar's Image.fillAmount on every
			// step. It starts from the pre-hit ratio even though HP has already been written.
			hpgauge = DOTween.To(()=> hp, (x) => enemyHpBer.gameObject.GetComponent<Image>().fillAmount = x, value, time);
		}

        // 敵へのダメージ計算(魔法用)
		public void EMagicHpDamege(int skilldamage, float time = 0.5f)
		{
			float dam = 0;
			int poison = 0;

			dam = MapListManager.Instance.s_playerState.GetChaosGauge;// キガワリ用　カオスゲージ＝教皇ゲージ
            // This reads the field def directly, not GetDef, so modifiers and doubling used by
            // EHpDamege do not apply here.
            var b = dam - MapListManager.Instance.s_enemyData.def;
            if (b < 1)
            {
                b = 1;
            }
            // The floor is applied before the cast, so a fractional gauge is truncated afterward.
            // Example: 11.7 becomes 11.
            poison = (int)b;

            // ゲージ計算
            var hp = (float)MapListManager.Instance.s_enemyData.GetNowHp / (float)MapListManager.Instance.s_enemyData.GetMaxHp;
            var c = MapListManager.Instance.s_enemyData.GetNowHp - poison;
            var value = (float)c / (float)MapListManager.Instance.s_enemyData.GetMaxHp;
            MapListManager.Instance.s_enemyData.SetNowHp(c);

            // ダメージテキストを表示
            enemyHpTextList[0].SetText(MapListManager.Instance.s_enemyData.GetNowHp.ToString());
            G_FontSetting fontSetting = DataBaseHolder_Game.Instance.GetG_FontSetting(damageTextList[0].name);
            Material fontMaterial = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_orange");
            damageTextList[0].fontMaterial = fontMaterial;
            damageTextList[0].SetText(poison.ToString());

            hpgauge = DOTween.To(() => hp, (x) => enemyHpBer.gameObject.GetComponent<Image>().fillAmount = x, value, time);
        }


		public void EHpAutoDamege(float autodamage, float time = 0.5f)
		{
			// The amount is truncated toward zero. Example: 7.9 deals 7, and 0.5 deals 0.
			int poison = (int)autodamage;

			// ゲージ計算
			var hp = (float)MapListManager.Instance.s_enemyData.GetNowHp / (float)MapListManager.Instance.s_enemyData.GetMaxHp;
			var b = MapListManager.Instance.s_enemyData.GetNowHp - poison;
			var value = (float)b / (float)MapListManager.Instance.s_enemyData.GetMaxHp;
			MapListManager.Instance.s_enemyData.SetNowHp(b);

			// ダメージテキストを表示
			enemyHpTextList[0].SetText(MapListManager.Instance.s_enemyData.GetNowHp.ToString());
			G_FontSetting fontSetting = DataBaseHolder_Game.Instance.GetG_FontSetting(damageTextList[0].name);
            Material fontMaterial = Resources.Load<Material>("FontAssets/TsukuMinPr5-R_number_orange");
			damageTextList[0].fontMaterial = fontMaterial;
			damageTextList[0].SetText(poison.ToString());

			hpgauge = DOTween.To(()=> hp, (x) => enemyHpBer.gameObject.GetComponent<Image>().fillAmount = x, value, time);
		}

		// プレイヤー回復
		public void FoodHeal(float a, float time = 0.5f)
		{
			// ゲージ計算
			var hp = (float)MapListManager.Instance.s_playerState.GetNowFood / (float)MapListManager.Instance.s_playerState.GetMaxFood;
			// The sum is not capped at GetMaxFood here, so the gauge target can go above 1.
			var b = MapListManager.Instance.s_playerState.GetNowFood + a;
			var value = b / (float)MapListManager.Instance.s_playerState.GetMaxFood;
			// The sum is truncated when stored, but the ratio uses the untruncated float.
			MapListManager.Instance.s_playerState.SetNowFood((int)b);

			foodTextList[0].SetText(MapListManager.Instance.s_playerState.GetNowFood.ToString());

			// The popup shows a itself, written by float.ToString, which can show a fraction.
			damageTextList[2].SetText(a.ToString());

			hpgauge = DOTween.To(()=> hp, (x) => infoFoodGaugeBar.gameObject.GetComponent<Image>().fillAmount = x, value, time);
		}


        /// <summary>
        /// Shows the player-turn banner: the prefab is copied into the scene under bannerarea, and
        /// its Animator is cached in bannerAnim for later use.
        /// </summary>
        public void PlayerTurn()
        {
            banner = PlayerTurnBanner;
            // banner now refers to the scene copy, not the prefab. This is why the prefab is read
            // again from PlayerTurnBanner on each call.
            banner = Instantiate(banner);
            banner.transform.SetParent(bannerarea.transform);
            bannerAnim = banner.GetComponent<Animator>();
            battleflag = false;
        }

        /// <summary>
        /// Same as PlayerTurn but uses EnemyTurnBanner. It also clears battleflag.
        /// </summary>
        public void EnemyTurn()
        {
            banner = EnemyTurnBanner;
            banner = Instantiate(banner);
            banner.transform.SetParent(bannerarea.transform);
            bannerAnim = banner.GetComponent<Animator>();
            battleflag = false;
        }

        /// <summary>
        /// Starts the player's chosen skill. With no selected skills it sets next_state to
        /// EnemyTurnStart and sets battleflag so the battle moves on.
        /// </summary>
        public void PlayerAction()
        {
            commndflag = false;
            battleflag = false;
            if(selectSkillList.Count != 0)
            {
                int selectNumber = selectSkillList.Count - 1; // リストの一番最後の技を取り出す
                // The position in selectSkillList comes from the player state's GetNowUseSkill. It
                // must be a valid index into that list, and the value found is an index into
                // s_haveSkillList.
                int selectSkillIndex = selectSkillList[MapListManager.Instance.s_playerState.GetNowUseSkill]; // プレイヤーの情報から何番目のスキルを使用するか取り出す

                // 技の情報を引っ張ってくる
                S_HaveSkillList haveskill = MapListManager.Instance.s_haveSkillList[selectSkillIndex];
                // The owned skill's id is looked up in the skill database. The first record whose
                // id matches is used.
                Skill skill = DataBaseHolder_Game.Instance.GetSkill().Find(x => x.id == haveskill.id);

                // The hit count is set from skill.numberatk only when it is 0, so a count already
                // in progress is not reset by a later call.
                if (MapListManager.Instance.s_playerState.GetNumberAtk == 0)
                {
                    MapListManager.Instance.s_playerState.SetNumberAtk(skill.numberatk);
                }

                // Wait receives the skill, its owned-list index and the selection position, and
                // runs the skill over later frames. This method returns at once.
                StartCoroutine(Wait(skill, selectSkillIndex, MapListManager.Instance.s_playerState.GetNowUseSkill));

                battleflag = false;
            }
            else
            {
                next_state = State.EnemyTurnStart;
                battleflag = true;
            }
        }

        /// <summary>
        /// Plays the enemy's current action. GetEnemyActionId (1 to 10) chooses which of the
        /// enemy's action1 to action10 fields to use.
        /// </summary>
        public void EnemyAction()
        {
            // 敵の情報を引っ張ってくる
            Enemy enemyData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy().Find(x => x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId);



            // 敵の時計による何番目の行動か
            if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 1)
            {
                // A nonzero slot is looked up in the action table and its id is passed on, which
                // is the slot value whenever the lookup matches.
                if (enemyData.action1 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action1);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    // An empty slot (0) still starts the coroutine, with id 0.
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 2)
            {
                if (enemyData.action2 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action2);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 3)
            {
                if (enemyData.action3 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action3);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 4)
            {
                if (enemyData.action4 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action4);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 5)
            {
                if (enemyData.action5 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action5);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 6)
            {
                if (enemyData.action6 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action6);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 7)
            {
                if (enemyData.action7 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action7);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 8)
            {
                if (enemyData.action8 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action8);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 9)
            {
                if (enemyData.action9 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action9);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
            else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 10)
            {
                if (enemyData.action10 != 0)
                {
                    EnemyAction enemyActionData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemyAction().Find(x => x.id == enemyData.action10);
                    StartCoroutine(EnemyActionCoroutine(enemyActionData.id));
                }
                else
                {
                    // For an action id outside 1 to 10, no branch matches and no enemy action
                    // coroutine is started.
                    StartCoroutine(EnemyActionCoroutine(0));
                }
            }
        }
    }
}
