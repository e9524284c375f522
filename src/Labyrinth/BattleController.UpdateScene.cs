/*
 * Runs one frame of the battle as a state machine driven by flags. A requested transition is
 * written to next_state and only copied into state at the end of the frame, so its switch case
 * runs on a later call, and only while battleflag is true. Most cases clear battleflag, so their
 * action fires once until battleflag is set again. After the switch, a mouse press on a finished
 * battle picks the follow-up scenario or scene, and a banner is removed after a wait.
 */
using CaltaDex.UI;
using CaltaDex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CaltaDex.AdvSystem;

namespace Labyrinth
{
    public partial class BattleController : UIBaseObjectController
    {

        /// <summary>
        /// Battle phases read by the UpdateScene switch. None also means "no pending transition" in
        /// next_state. Combat_Start, Victory_Effect, Lose_Effect, BattleEnd and Loading have no
        /// case there, so while state holds one of them the switch does nothing.
        /// </summary>
        public enum State
        {
            None,
            BattleStart,
            PlayerTurn,
            Command,
            CommandEnd,
            Combat_Start,
            EnemyTurnStart,
            EnemyTurn,
            TurnEnd,
            Victory_Effect,
            Victory,
            Lose_Effect,
            Lose,
            Result,
            BattleEnd,
            Loading
        }

        private enum SystemButtonType
        {
            Save,
            Load,
            Menu,
            Config,
            QuickSave,
            QuickLoad,
        }
        private enum apText
        {
            currentAp,
            maxAp,
            perturnAp,
        }
        private enum battleUi
        {
            turn,
            enemyName
        }
        private enum damageText
        {
            edamegetext,
            damegetext,
            foodtext
        }

        private enum enemyUi
        {
            bgImage,
            actionBg,
            bgTurn
        }
        private enum foodText
        {
            currentFood,
            maxFood
        }
        private enum hpText
        {
            currentHp,
            maxHp
        }

        private enum infoText
        {
            playdata,
            difficulry,
        }
        private enum itemText
        {
            name,
            type,
            text
        }

        private enum skillText
        {
            name,
            level,
            text,
            ap
        }
        private enum stateText
        {
            atk,
            bonusAtk,
            def,
            bonusDef
        }

        public void UpdateScene()
        {
            // Debug-only keys: C, X, A and Z queue a state, Q sets battleflag so the current
            // state's case runs again, and E spawns a poison effect.
            if (StatusManager.gameMode == StatusManager.GameMode.Debug)
            {
                if (Input.GetKeyDown(KeyCode.C))
                {
                    next_state = State.PlayerTurn;

                }
                if (Input.GetKeyDown(KeyCode.X))
                {
                    next_state = State.EnemyTurnStart;

                }
                if (Input.GetKeyDown(KeyCode.A))
                {
                    next_state = State.CommandEnd;

                }
                if (Input.GetKeyDown(KeyCode.Q))
                {

                    battleflag = true;

                }

                if (Input.GetKeyDown(KeyCode.Z))
                {

                    next_state = State.EnemyTurn;
                }

                if (Input.GetKeyDown(KeyCode.E))
                {
                    // A copy of the PoisonEffect prefab is placed under the damage effect area at
                    // anchored position (0, 0, -1000); the PlayerTurn case later destroys it
                    // through effectobj.
                    effectobj = PoisonEffect;
                    effectobj = GameObject.Instantiate(effectobj);
                    effectobj.transform.SetParent(battleDamegeEffectArea.transform);
                    Vector3 vector3 = new Vector3(0, 0);
                    effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vector3.x, vector3.y, -1000);
                    StartCoroutine(HealWait());

                }
            }
            // The panel stays hidden from the Command state until CommandEnd, because those two
            // cases set and clear commndflag.
            if (commndflag == true)
            {
                panel.SetActive(false);
            }
            else
            {
                panel.SetActive(true);
            }
            // startflag is one-shot: BattleStart is queued here but only becomes state at the end
            // of this call, so its case runs on the next frame.
            if (startflag == true)
            {
                battleflag = true;
                next_state = State.BattleStart;
                startflag = false;
            }
            if (battleflag == true)
            {
                switch (state)
                {
                    case State.BattleStart:
                        battleflag = false;

                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_start");
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE();

                        StartCoroutine(PLayerTurnC());
                        break;
                    case State.PlayerTurn:
                        battleflag = false;

                        // Removes an effect spawned earlier, such as the debug poison effect,
                        // before the new turn.
                        if (effectobj != null)
                        {
                            Destroy(effectobj);
                        }
                        // Only the first two damage texts are cleared; the third entry is left as
                        // is.
                        damageTextList[0].SetText(string.Empty);
                        damageTextList[1].SetText(string.Empty);

                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_battle_turn");
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE();
                        StartCoroutine(PLayerTurnC());
                        break;
                    case State.Command:
                        battleflag = false;
                        commndflag = true;
                        break;
                    case State.CommandEnd:
                        battleflag = false;
 
                        commndflag = false;
                        // A stun value of 0 lets the player act. Any other value skips the
                        // player's action and goes straight to the enemy turn coroutine.
                        if (MapListManager.Instance.s_playerState.GetIsStunned == 0)
                        {
 
                            PlayerAction();
                        }
                        else
                        {

                            StartCoroutine(EnemyTurnC());
                        }

                        break;
                    case State.EnemyTurnStart:
                        battleflag = false;

                        MapListManager.Instance.s_playerState.SetNowUseSkill(0);
                        StartCoroutine(EnemyTurnC());
                        break;
                    case State.EnemyTurn:

                        battleflag = false;
                        EnemyAction();
                        break;
                    case State.TurnEnd:

                        StartCoroutine(TurnEnd());

                        break;
                    case State.Victory:
                        battleflag = false;

                        Init();
                        StartCoroutine(Victory());
                        break;
                    // Result leaves battleflag set and does nothing here.
                    case State.Result:
                        break;
                    case State.Lose:
                        battleflag = false;

                        Init();
                        StartCoroutine(Lose());
                        break;

                }
            }

            // GetMouseButton is true while the button is held, not only on the press, so loseflag
            // is cleared to run this branch only once.
            if (loseflag == true && Input.GetMouseButton(0))
            {
                loseflag = false;

                StatusManager.isSceneFromGame = true;

                // A loseLabel of "0" loads the fixed gameover.snr file. Otherwise loseLabel itself
                // is used as the scenario file name. In both cases isSceneFromGame is set first
                // and the adventure scene is entered with a black fade.
                if (MapListManager.Instance.s_enemyData.loseLabel == "0")
                {
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile("gameover.snr", "", "", -1, false);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new CaltaDex.AdvSystem.AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);

                }
                else
                {
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile(MapListManager.Instance.s_enemyData.loseLabel, "", "", -1, false);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new CaltaDex.AdvSystem.AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                }
            }

            if (victoryflg == true && Input.GetMouseButton(0))
            {
                victoryflg = false;
                // The defeated enemy's record is looked up by the battle's enemy id to decide what
                // follows the win.
                Enemy enemy = DataBaseHolder_Game.Instance.GetEnemy().Find(x => x.id == MapListManager.Instance.s_enemyData.battleEnemyId);

                // A rewardskillid1 of 0 means no skill reward: the player returns to the map when
                // label_win is "0", or else plays the win scenario. Any other value stops the BGM
                // and opens the skill-get screen instead.
                if (enemy.rewardskillid1 == 0)
                {
                    if (enemy.label_win == "0")
                    {

                        SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new MapSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                    }
                    else
                    {
                        StatusManager.isSceneFromGame = true;
                        // Colons are stripped from the win label. GlobalManager then resolves the
                        // stripped label to a path, and that path's file name is the scenario
                        // file, with the stripped label passed as the start label. For example
                        // ":win_a" becomes "win_a", and a resolved path ending in "ch1.snr" loads
                        // "ch1.snr" at label "win_a".
                        string takuseulabel = enemy.label_win;
                        takuseulabel = takuseulabel.Replace(":", "");
                        string Filename = "";
                        string fullpath = GlobalManager.Instance.returnGlobalLabel(takuseulabel);
                        Filename = System.IO.Path.GetFileName(fullpath);
                        GameManager.Instance.AdvSystemCore.LoadScenarioFile(Filename, takuseulabel, "", -1, false);
                        SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new CaltaDex.AdvSystem.AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                    }
                }
                else
                {

					AudioManager.Instance.StopBGM(50);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new SkillGetScrrenSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                }
            }
            // The loop body runs at most once per call, since it sets next_state to None. Whatever
            // was queued this frame becomes state for the next call's switch.
            while (next_state != State.None)
            {
                state = next_state;
                next_state = State.None;
            }

            // Once waitTime reaches 2.0, the banner is destroyed and the timer is reset. waitTime
            // is not advanced in this method.
            if (waitTime >= 2.0f)
            {
                Destroy(banner);
                waitTime = 0;
            }
        }
    }
}
