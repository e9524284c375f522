/*
 * Runs the screen shown after a battle, where the player picks one of three reward skills.
 * Initialize lays out every element from the database and fills the held-skill slots with hover
 * info. It then draws one candidate from each of the defeated enemy's three reward pools, using
 * Probability, Probability2 and Probability3. The draws are stored in, and read back from, the
 * reward fields of MapListManager's player state. A confirmed choice goes back through
 * SetHaveSkill or SetSkillSelect, and each finishing path, like the skip button, starts SceneEnd,
 * which leaves for the map or the battle's win scenario.
 */
using CaltaDex;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Labyrinth
{
    /// <summary>
    /// Initialize must run before the screen is used. It adds listeners and never removes any, so
    /// calling it a second time on the same objects would register every handler twice.
    /// </summary>
    public class SkillGetScreenController : UIBaseObjectController
    {
        //--シリアライズ--//
        [SerializeField]
        CaltaDex.UI.ImageController SkillBg;

        /// <summary>
        /// Prompt text. Initialize styles it from the database row named after the object, then
        /// replaces its text with the selection prompt.
        /// </summary>
        [SerializeField]
        TextMeshProUGUI SkillText;

        /// <summary>
        /// The three candidate icons, indexed through selImage. Each one gets the drawn skill's
        /// sprite and the hover, exit and click handlers that drive the choice.
        /// </summary>
        [SerializeField]
        List<CaltaDex.UI.ImageController> skillImgSelList;

        /// <summary>
        /// Parallel to skillImgSelList by selImage index. Their object names key the G_Uigis rows
        /// whose disp_x and disp_y give the cursor position for each candidate.
        /// </summary>
        [SerializeField]
        List<CaltaDex.UI.ImageController> skillImgList;

        /// <summary>
        /// Indexed through the button enum. Only the skip entry receives a listener in the code
        /// shown.
        /// </summary>
        [SerializeField]
        List<CaltaDex.UI.ButtonController> buttonList;

        /// <summary>
        /// Slots for skills already held. Slot n, counting from 1, shows the held entry keyed n.
        /// When the slot limit is full and a new skill is confirmed, these slots also get the
        /// handlers that choose which held skill to replace. Indexes 0 to 5 are addressed directly
        /// there, so the list needs at least six entries.
        /// </summary>
        [SerializeField]
        List<CaltaDex.UI.ImageController> skillAreaList;

        /// <summary>
        /// Background of the hover info panel. It is set up from the info directory first and then
        /// given a fixed sprite path.
        /// </summary>
        [SerializeField]
        ImageController infoSkillWindowImage;

        [SerializeField]
        ImageController SkillWindowImage;

        /// <summary>
        /// Fields of the info panel, addressed through the skillText enum as name 0, level 1, text
        /// 2 and ap 3. The inspector order must follow that enum.
        /// </summary>
        [SerializeField]
        List<TextMeshProUGUI> infoSkillWindowList;

        [SerializeField]
        List<TextMeshProUGUI> SkillWindowList;
        

        /// <summary>
        /// Highlight placed over whichever candidate is hovered. It stays hidden until the first
        /// hover, and exit handlers do not hide it again.
        /// </summary>
        [SerializeField]
        GameObject cursorObj;

        /// <summary>
        /// Root object whose Canvas component Initialize switches to camera space.
        /// </summary>
        [SerializeField]
        GameObject canvas;

        //--テーブル取得ディレクトリ--//
        const string infodirectoryName = "info/";
        /// <summary>
        /// Folder prefixes, either passed to the database setup or prepended to icon names. For
        /// example, icondirectoryName followed by an iconl value of "abc" forms "icon/abc".
        /// </summary>
        const string icondirectoryName = "icon/";
        const string battledirectoryName = "battle/";
        const string directoryName = "map/";
        
        public SkillGetScreenController()
        {
        }
        
        
        /// <summary>
        /// Builds the whole screen in one pass: canvas and camera, database layout of each element,
        /// held-skill slots, the random draw of three candidates, and finally the candidate
        /// handlers. The handlers capture skillData1 to skillData3 and infoskillWindow by closure,
        /// so those locals outlive this call and any reassignment inside a handler is seen by the
        /// other handlers.
        /// </summary>
        public void Initialize()
        {
            //画面描写
            canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            //スクリプト管理からカメラを取得して描写
            canvas.GetComponent<Canvas>().worldCamera =
                GameManager.Instance.AdvSystemCore.mainCamera;

            //背景セット
            DBUtility_Labyrinth.Instance.UISetupFromDB(SkillBg,battledirectoryName, SkillBg.name,string.Empty);

            //スキル枠セット
            foreach (var item in skillImgSelList)
            {
                // Candidate frames start with the sprite named by their own object; later in this
                // method they are switched to the drawn skills' icons.
                DBUtility_Labyrinth.Instance.UISetupFromDB(item,icondirectoryName, item.name,string.Empty);
            }

            //スキル枠セット
            foreach (var item in skillImgList)
            {
                DBUtility_Labyrinth.Instance.UISetupFromDB(item,infodirectoryName, item.name,string.Empty);
            }

            //スキップボタンセット
            foreach (var item in buttonList)
            {
                // Buttons take the overload with two extra flags, both passed as false here.
                DBUtility_Labyrinth.Instance.UISetupFromDB(item, battledirectoryName, item.name,string.Empty,false,false);
            }

            foreach (var item in infoSkillWindowList)
            {
                DBUtility_Labyrinth.Instance.UISetupFromDB(item, item.name);
            }

            // Skip requires no choice. It goes straight to SceneEnd, so the screen can close
            // without any skill being stored.
            buttonList[(int)button.skip].onClick.AddListener( () => StartCoroutine(SceneEnd()));
            
            //スキルウインドウセット
            GameObject infoskillWindow = GameObject.Find("InfoSkillWindow");
            // GameObject.Find only returns active objects, so the panel is looked up while it is
            // still visible and hidden immediately after. The captured reference is the one every
            // hover handler shows and hides.
            infoskillWindow.SetActive(false);
            
            
            //テキストセット
            DBUtility_Labyrinth.Instance.UISetupFromDB(SkillText, SkillText.name);
            SkillText.SetText("取得するスキルを選択してください");

            // count is the 1-based slot number. It is raised before the test, so the first slot
            // checks Count >= 1 and reads the entry keyed 1.
            var count = 0;
            //スキル枠数セット
            foreach (var item in skillAreaList)
            {
                var data = DataBaseHolder_Game.Instance.GetG_Uigis(item.name);
                
                DBUtility_Labyrinth.Instance.UISetupFromDB(item,infodirectoryName, item.name,string.Empty);
                count++;
                // Example: with three held skills, slots 1 to 3 show the entries keyed 1, 2 and 3,
                // and slot 4 onward takes the else branch.
                if (MapListManager.Instance.s_haveSkillList.Count >= count)
                {
                    // skilllist is declared inside the loop body, so each slot's handlers keep
                    // their own entry rather than sharing the last one.
                    var skilllist = MapListManager.Instance.s_haveSkillList[count];
                    item.SetupComponent(icondirectoryName + skilllist.icon);
                    // Hovering a held slot fills the panel from that entry. Its message is looked
                    // up in G_Text by textid at hover time, not here.
                    item.onEnter.AddListener(
                        () => {
                        var textData = DataBaseHolder_Game.Instance.GetG_Text().Find(
                            x => x.id == skilllist.textid);
                        infoSkillWindowList[(int)skillText.name].SetText(skilllist.name);
                        infoSkillWindowList[(int)skillText.level].SetText(skilllist.level.ToString());
                        infoSkillWindowList[(int)skillText.ap].SetText(skilllist.ap.ToString());
                        infoSkillWindowList[(int)skillText.text].SetText(textData.message);
                        
                        infoskillWindow.SetActive(true);
                    });
                    // Leaving the slot blanks all four fields and hides the panel, so the next
                    // hover starts from an empty panel.
                    item.onExit.AddListener(() => {
                        infoSkillWindowList[(int)skillText.name].SetText(string.Empty);
                        infoSkillWindowList[(int)skillText.level].SetText(string.Empty);
                        infoSkillWindowList[(int)skillText.ap].SetText(string.Empty);
                        infoSkillWindowList[(int)skillText.text].SetText(string.Empty);
                        infoskillWindow.SetActive(false);
                        
                    });
                }
                else
                {
                    // Slots past the number held are deactivated, not just left without an icon.
                    item.SetActive(false);
                }
            }
            
            // The defeated enemy's row names three reward pools through rewardskillid1 to
            // rewardskillid3, and each pool supplies one candidate. Each id has to match a row,
            // because the draw below reads the rate and skill fields of all three pools.
            var enemyData = DataBaseHolder_Game.Instance.GetEnemy().Find(
                x => x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId);
            var skillpool1 = DataBaseHolder_Game.Instance.GetRewardSkill().Find(
                x => x.id == enemyData.rewardskillid1);
            var skillpool2 = DataBaseHolder_Game.Instance.GetRewardSkill().Find(
                x => x.id == enemyData.rewardskillid2);
            var skillpool3 = DataBaseHolder_Game.Instance.GetRewardSkill().Find(
                x => x.id == enemyData.rewardskillid3);
            
            
            
            
            //インフォスキル情報
            DBUtility_Labyrinth.Instance.UISetupFromDB(infoSkillWindowImage,infodirectoryName, infoSkillWindowImage.name,string.Empty);
            // The generic setup is followed by a fixed sprite path, so this path is what the panel
            // ends up showing.
            infoSkillWindowImage.SetupComponent("info/common_window_skill");
            
            // Hidden until a candidate is hovered; the candidate hover handlers show it and move
            // it.
            cursorObj.SetActive(false);

            
            
            //取得スキルをランダムで当てる
            int  skillid1count = 0;
            int  skillid2count = 0;
            int  skillid3count = 0;
            // Zero marks a reward slot as not yet drawn, so all three are cleared first. Without
            // this reset, nonzero values left from an earlier screen would skip their draws and
            // end the loop at once.
            MapListManager.Instance.s_playerState.SetRewardSkill1(0);
            MapListManager.Instance.s_playerState.SetRewardSkill2(0);
            MapListManager.Instance.s_playerState.SetRewardSkill3(0);
            
            // Each pass gives every still-empty slot one draw from its own pool. The draws walk
            // candidates 1 to 10 in order and wrap back to 1 after the tenth. The slots advance
            // independently: once slot 1 is set its branch is skipped, while slots 2 and 3 keep
            // drawing. The loop ends only when all three slots are nonzero, so each pool needs a
            // candidate with a positive rate and a nonzero id.
            while (true)
            {
                if (MapListManager.Instance.s_playerState.GetRewardSkill1 == 0)
                {
                    if (skillid1count == 0)
                    {
                        // Example: if skillid1rate is 100, the first pass sets reward 1 to
                        // skillid1. If the rate is 25, this attempt succeeds about one time in
                        // four; on a miss, the next pass tries skillid2 with its own rate.
                        Probability(skillpool1.skillid1rate, skillpool1.skillid1);
                        skillid1count++;
                    }
                    else if(skillid1count == 1)
                    {
                        Probability(skillpool1.skillid2rate, skillpool1.skillid2);
                        skillid1count++;
                    }
                    else if(skillid1count == 2)
                    {
                        Probability(skillpool1.skillid3rate, skillpool1.skillid3);
                        skillid1count++;
                    }
                    else if(skillid1count == 3)
                    {

                        Probability(skillpool1.skillid4rate, skillpool1.skillid4);
                        skillid1count++;
                    }
                    else if(skillid1count == 4)
                    {
                        Probability(skillpool1.skillid5rate, skillpool1.skillid5);
                        skillid1count++;
                    }
                    else if(skillid1count == 5)
                    {
                        Probability(skillpool1.skillid6rate, skillpool1.skillid6);
                        skillid1count++;
                    }
                    else if(skillid1count == 6)
                    {

                        Probability(skillpool1.skillid7rate, skillpool1.skillid7);
                        skillid1count++;
                    }
                    else if(skillid1count == 7)
                    {
                        Probability(skillpool1.skillid8rate, skillpool1.skillid8);
                        skillid1count++;
                    }
                    else if(skillid1count == 8)
                    {
                        Probability(skillpool1.skillid9rate, skillpool1.skillid9);
                        skillid1count++;
                    }
                    else if(skillid1count == 9)
                    {
                        Probability(skillpool1.skillid10rate, skillpool1.skillid10);
                        // After the tenth candidate the counter returns to 0, so the pool is
                        // cycled again in the same order and candidate 1 always gets the first
                        // attempt of each round.
                        skillid1count = 0;
                    }
                }
                
                if (MapListManager.Instance.s_playerState.GetRewardSkill2 == 0)
                {
                    if (skillid2count == 0)
                    {
                        // Same walk for the second pool, stored through Probability2 in reward
                        // slot 2.
                        Probability2(skillpool2.skillid1rate, skillpool2.skillid1);
                        skillid2count++;
                    }
                    else if(skillid2count == 1)
                    {
                        Probability2(skillpool2.skillid2rate, skillpool2.skillid2);
                        skillid2count++;
                    }
                    else if(skillid2count == 2)
                    {
                        Probability2(skillpool2.skillid3rate, skillpool2.skillid3);
                        skillid2count++;
                    }
                    else if(skillid2count == 3)
                    {

                        Probability2(skillpool2.skillid4rate, skillpool2.skillid4);
                        skillid2count++;
                    }
                    else if(skillid2count == 4)
                    {
                        Probability2(skillpool2.skillid5rate, skillpool2.skillid5);
                        skillid2count++;
                    }
                    else if(skillid2count == 5)
                    {
                        Probability2(skillpool2.skillid6rate, skillpool2.skillid6);
                        skillid2count++;
                    }
                    else if(skillid2count == 6)
                    {

                        Probability2(skillpool2.skillid7rate, skillpool2.skillid7);
                        skillid2count++;
                    }
                    else if(skillid2count == 7)
                    {
                        Probability2(skillpool2.skillid8rate, skillpool2.skillid8);
                        skillid2count++;
                    }
                    else if(skillid2count == 8)
                    {
                        Probability2(skillpool2.skillid9rate,skillpool2.skillid9);
                        skillid2count++;
                    }
                    else if(skillid2count == 9)
                    {
                        Probability2(skillpool2.skillid10rate, skillpool2.skillid10);
                        // Wraps to candidate 1 exactly as the first pool does.
                        skillid2count = 0;
                    }
                }
                
                if (MapListManager.Instance.s_playerState.GetRewardSkill3 == 0)
                {
                    if (skillid3count == 0)
                    {
                        // Same walk for the third pool, stored through Probability3 in reward slot
                        // 3.
                        Probability3(skillpool3.skillid1rate, skillpool3.skillid1);
                        skillid3count++;
                    }
                    else if(skillid3count == 1)
                    {
                        Probability3(skillpool3.skillid2rate, skillpool3.skillid2);
                        skillid3count++;
                    }
                    else if(skillid3count == 2)
                    {
                        Probability3(skillpool3.skillid3rate, skillpool3.skillid3);
                        skillid3count++;
                    }
                    else if(skillid3count == 3)
                    {

                        Probability3(skillpool3.skillid4rate, skillpool3.skillid4);
                        skillid3count++;
                    }
                    else if(skillid3count == 4)
                    {
                        Probability3(skillpool3.skillid5rate, skillpool3.skillid5);
                        skillid3count++;
                    }
                    else if(skillid3count == 5)
                    {
                        Probability3(skillpool3.skillid6rate, skillpool3.skillid6);
                        skillid3count++;
                    }
                    else if(skillid3count == 6)
                    {

                        Probability3(skillpool3.skillid7rate,  skillpool3.skillid7);
                        skillid3count++;
                    }
                    else if(skillid3count == 7)
                    {
                        Probability3(skillpool3.skillid8rate, skillpool3.skillid8);
                        skillid3count++;
                    }
                    else if(skillid3count == 8)
                    {
                            Probability3(skillpool3.skillid9rate, skillpool3.skillid9);
                        skillid3count++;
                    }
                    else if(skillid3count == 9)
                    {
                        Probability3(skillpool3.skillid10rate, skillpool3.skillid10);
                        skillid3count = 0;
                    }
                }
                // Checked after every pass, so a slot filled early waits while the others keep
                // drawing.
                if (MapListManager.Instance.s_playerState.GetRewardSkill1 != 0
                    && MapListManager.Instance.s_playerState.GetRewardSkill2 != 0
                    && MapListManager.Instance.s_playerState.GetRewardSkill3 != 0 )
                {
                    break;
                }
            }
            
            // The drawn ids are resolved to skill rows. These three variables are captured by the
            // handlers below, and a hover may replace each one with another row.
            var skillData1 = DataBaseHolder_Game.Instance.GetSkill().Find(
                x => x.id == MapListManager.Instance.s_playerState.GetRewardSkill1);
            var skillData2 = DataBaseHolder_Game.Instance.GetSkill().Find(
                x => x.id == MapListManager.Instance.s_playerState.GetRewardSkill2);
            var skillData3 = DataBaseHolder_Game.Instance.GetSkill().Find(
                x => x.id == MapListManager.Instance.s_playerState.GetRewardSkill3);
            // Candidate icons switch to each drawn skill's iconl sprite under the icon directory.
            skillImgSelList[(int)selImage.one].SetupComponent(icondirectoryName + skillData1.iconl);
            skillImgSelList[(int)selImage.two].SetupComponent(icondirectoryName + skillData2.iconl);
            skillImgSelList[(int)selImage.three].SetupComponent(icondirectoryName + skillData3.iconl);
            
            //取得スキル選択一つ目
            skillImgSelList[(int)selImage.one].onEnter.AddListener(() => {
                
                // If a held skill has the same typeid and its level is not 5, the candidate is
                // replaced by the row whose id is one past the held id. Example: a held id of 204
                // at level 3 makes skillData1 the row with id 205. The replacement is computed
                // from the held skill, so hovering again gives the same row while held skills are
                // unchanged.
                foreach (var haveskill in MapListManager.Instance.s_haveSkillList)
                {
                    if (haveskill.Value.typeid == skillData1.typeid)
                    {
                        // Only the first held skill with a matching typeid is examined; both
                        // branches break. At level 5 the candidate row stays as drawn.
                        if (haveskill.Value.level != 5)
                        {
                            skillData1 = DataBaseHolder_Game.Instance.GetSkill().Find(
                                x => x.id == (haveskill.Value.id + 1));
                            break;
                        }

                        break;
                    }
                }
                
                // The panel shows the possibly replaced row: its dispname, level and ap, plus the
                // G_Text message found by its textid.
                var textData = DataBaseHolder_Game.Instance.GetG_Text().Find(
                    x => x.id == skillData1.textid);
                infoSkillWindowList[(int)skillText.name].SetText(skillData1.dispname);
                infoSkillWindowList[(int)skillText.level].SetText(skillData1.level.ToString());
                infoSkillWindowList[(int)skillText.ap].SetText(skillData1.ap.ToString());
                infoSkillWindowList[(int)skillText.text].SetText(textData.message);
                infoskillWindow.SetActive(true);
                cursorObj.SetActive(true);
                var data = DataBaseHolder_Game.Instance.GetG_Uigis(skillImgList[(int)selImage.one].name);
                // The cursor goes to the disp_x and disp_y of the G_Uigis row named by the
                // matching skillImgList entry. The Vector2 becomes a Vector3 with z 0 when it is
                // assigned to anchoredPosition3D.
                cursorObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector2((float)data.disp_x, (float)data.disp_y);
            });
            // Exit clears and hides the panel but leaves the cursor over the last hovered
            // candidate.
            skillImgSelList[(int)selImage.one].onExit.AddListener(() =>
            {
                infoSkillWindowList[(int)skillText.name].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.level].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.ap].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.text].SetText(string.Empty);
                infoskillWindow.SetActive(false);
            });
            // A click only opens a confirmation dialog. The actual change is in action, which runs
            // from the dialog's callback, so nothing is stored until that callback fires.
            skillImgSelList[(int)selImage.one].onClick.AddListener( () => {

                //アクションをAdd
                UnityAction action = () => {


                    //すでに持っていればレベルアップして終了
                    var checknum = false;

                    // A held skill with the same typeid means this choice upgrades that skill
                    // instead of needing a new slot.
                    foreach (var haveskill in MapListManager.Instance.s_haveSkillList)
                    {
                        if (haveskill.Value.typeid == skillData1.typeid)
                        {
                            checknum = true;
                            break;
                        }
                    }

                    if (checknum)
                    {
                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                        DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_lvup", null, string.Empty);
                        DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData1.dispname);
                        // SetHaveSkill receives whatever skillData1 holds at this moment,
                        // including a row swapped in by the hover handler.
                        MapListManager.Instance.SetHaveSkill(skillData1); //データ更新
                        StartCoroutine(SceneEnd());
                    }
                    //新規に持つ場合持ち数を確認
                    else if (!checknum)
                    {

                        // When the held count equals the slot limit, a new skill needs a slot to
                        // overwrite. The dialog opens, and the held-skill slots become the way to
                        // pick which one is replaced.
                        if(MapListManager.Instance.s_haveSkillList.Count == 
                            MapListManager.Instance.s_playerState.GetMaxSkillSlot)
                        {
                            //持ち数がスロット数に達しているとき上書き
                            DialogManager_Labyrinth.Instance.SkillSelectDialogCreate("mgs_skill_overwrite");
                            
                            //スキルスロット
                            for (var i = 0;i < MapListManager.Instance.s_haveSkillList.Count; i++)
                            {
                                // Each held slot gets a listener that plays the sound and shows
                                // the acquired notice. The loop index is not used inside, so these
                                // listeners are identical.
                                skillAreaList[i].onClick.AddListener(()=>
                                {
                                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                                    DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_get", null, string.Empty);
                                    DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData1.dispname);                        
                                });
                            }
                            
                            // Slot indexes 0 to 5 map to SetSkillSelect positions 1 to 6; for
                            // example, clicking the third slot calls SetSkillSelect(3, skillData1)
                            // and ends the scene. Listeners run in the order they were added, so
                            // the notice from the loop above fires before the slot is written.
                            // These six are added whatever the held count is.
                            skillAreaList[0].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(1,skillData1);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[1].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(2,skillData1);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[2].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(3,skillData1);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[3].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(4,skillData1);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[4].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(5,skillData1);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[5].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(6,skillData1);
                                    StartCoroutine(SceneEnd()); 
                                });
                        }
                        else
                        {
                            // Room is left, so the skill is added directly with SetHaveSkill and
                            // the scene ends.
                            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                            DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_get", null, string.Empty);
                            DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData1.dispname);
                            MapListManager.Instance.SetHaveSkill(skillData1); //データ更新
                            StartCoroutine(SceneEnd());
                        }
                    }
                };

                //選択肢表示
                DialogManager_Labyrinth.Instance.DialogCreate("mgs_skill_check",null ,null,
                    () => {
                        // Runs the stored action only when the confirmation callback fires.
                        action?.Invoke();
                    });
                // The dialog text is filled in after creation with the candidate's display name,
                // so it reflects any replacement made on hover.
                DialogManager_Labyrinth.Instance.ChangeDialogMessageText("%c", skillData1.dispname);
            });

            //取得スキル選択2つ目
            skillImgSelList[(int)selImage.two].onEnter.AddListener(() => {
                // Same swap as for the first candidate: a held skill of the same typeid below
                // level 5 replaces skillData2 with the row one id past it.
                foreach (var haveskill in MapListManager.Instance.s_haveSkillList)
                {
                    if (haveskill.Value.typeid == skillData2.typeid)
                    {
                        if (haveskill.Value.level != 5)
                        {
                            skillData2 = DataBaseHolder_Game.Instance.GetSkill().Find(
                                x => x.id == (haveskill.Value.id + 1));
                            break;
                        }

                        break;
                    }
                }

                // The panel again shows the possibly replaced row together with its G_Text
                // message.
                var textData = DataBaseHolder_Game.Instance.GetG_Text().Find(
                    x => x.id == skillData2.textid);
                infoSkillWindowList[(int)skillText.name].SetText(skillData2.dispname);
                infoSkillWindowList[(int)skillText.level].SetText(skillData2.level.ToString());
                infoSkillWindowList[(int)skillText.ap].SetText(skillData2.ap.ToString());
                infoSkillWindowList[(int)skillText.text].SetText(textData.message);
                infoskillWindow.SetActive(true);
                cursorObj.SetActive(true);
                // Cursor position comes from the G_Uigis row of the second skillImgList entry.
                var data = DataBaseHolder_Game.Instance.GetG_Uigis(skillImgList[(int)selImage.two].name);
                cursorObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector2((float)data.disp_x, (float)data.disp_y);
            });
            // As for the first candidate, exit hides the panel but not the cursor.
            skillImgSelList[(int)selImage.two].onExit.AddListener(() =>
            {
                infoSkillWindowList[(int)skillText.name].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.level].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.ap].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.text].SetText(string.Empty);
                infoskillWindow.SetActive(false);
            });
            // Opens the same confirmation flow as the first candidate, acting on skillData2.
            skillImgSelList[(int)selImage.two].onClick.AddListener( () => {
                //アクションをAdd
                UnityAction action = () => {

                    //すでに持っていればレベルアップして終了
                    var checknum = false;
                    
                    // Matching typeid means an upgrade; otherwise the slot count decides between
                    // adding the skill and overwriting one.
                    foreach (var haveskill in MapListManager.Instance.s_haveSkillList)
                    {
                        if (haveskill.Value.typeid == skillData2.typeid)
                        {
                            checknum = true;
                            break;
                        }
                    }
                    
                    if (checknum)
                    {
                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                        DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_lvup", null, string.Empty);
                        DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData2.dispname);
                        MapListManager.Instance.SetHaveSkill(skillData2); //データ更新
                        StartCoroutine(SceneEnd());
                    }
                    //新規に持つ場合持ち数を確認
                    else if (!checknum)
                    {

                        // Full slots: the overwrite dialog opens and the held slots receive the
                        // replacement handlers.
                        if(MapListManager.Instance.s_haveSkillList.Count == 
                            MapListManager.Instance.s_playerState.GetMaxSkillSlot)
                        {
                            //持ち数がスロット数に達しているとき上書き
                            DialogManager_Labyrinth.Instance.SkillSelectDialogCreate("mgs_skill_overwrite");
                            
                            //スキルスロット
                            for (var i = 0;i < MapListManager.Instance.s_haveSkillList.Count; i++)
                            {                                
                                // Identical notice listener on every held slot, added before the
                                // slot-writing listeners so it runs first.
                                skillAreaList[i].onClick.AddListener(()=>
                                {
                                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                                    DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_get", null, string.Empty);
                                    DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData2.dispname);                        
                                });
                            }
                                
                            
                            // Slot indexes 0 to 5 write skillData2 at positions 1 to 6 and then
                            // end the scene.
                            skillAreaList[0].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(1,skillData2);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[1].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(2,skillData2);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[2].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(3,skillData2);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[3].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(4,skillData2);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[4].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(5,skillData2);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[5].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(6,skillData2);
                                    StartCoroutine(SceneEnd()); 
                                });
                        }
                        else
                        {
                            // A free slot is available, so skillData2 is added directly.
                            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                            DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_get", null, string.Empty);
                            DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData2.dispname);
                            MapListManager.Instance.SetHaveSkill(skillData2); //データ更新
                            StartCoroutine(SceneEnd());
                        }
                    }
                };

                //選択肢表示
                DialogManager_Labyrinth.Instance.DialogCreate("mgs_skill_check",null ,null,
                    () => {
                        // Runs the second candidate's action from the dialog callback.
                        action?.Invoke();
                });
                // Fills the dialog text with the second candidate's display name.
                DialogManager_Labyrinth.Instance.ChangeDialogMessageText("%c", skillData2.dispname);
                });

            //取得スキル選択3つ目
            skillImgSelList[(int)selImage.three].onEnter.AddListener(() => {
                // Same swap for the third candidate, applied to skillData3.
                foreach (var haveskill in MapListManager.Instance.s_haveSkillList)
                {
                    if (haveskill.Value.typeid == skillData3.typeid)
                    {
                        if (haveskill.Value.level != 5)
                        {
                            skillData3 = DataBaseHolder_Game.Instance.GetSkill().Find(
                                x => x.id == (haveskill.Value.id + 1));
                            break;
                        }

                        break;
                    }
                }

                // Panel fields come from the possibly replaced third row.
                var textData = DataBaseHolder_Game.Instance.GetG_Text().Find(
                    x => x.id == skillData3.textid);
                infoSkillWindowList[(int)skillText.name].SetText(skillData3.dispname);
                infoSkillWindowList[(int)skillText.level].SetText(skillData3.level.ToString());
                infoSkillWindowList[(int)skillText.ap].SetText(skillData3.ap.ToString());
                infoSkillWindowList[(int)skillText.text].SetText(textData.message);
                infoskillWindow.SetActive(true);
                cursorObj.SetActive(true);
                // Cursor position comes from the G_Uigis row of the third skillImgList entry.
                var data = DataBaseHolder_Game.Instance.GetG_Uigis(skillImgList[(int)selImage.three].name);
                cursorObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector2((float)data.disp_x, (float)data.disp_y);
            });
            // Exit clears and hides the panel and leaves the cursor in place.
            skillImgSelList[(int)selImage.three].onExit.AddListener(() =>
            {
                infoSkillWindowList[(int)skillText.name].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.level].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.ap].SetText(string.Empty);
                infoSkillWindowList[(int)skillText.text].SetText(string.Empty);
                infoskillWindow.SetActive(false);
            });
            // Same confirmation flow, acting on skillData3.
            skillImgSelList[(int)selImage.three].onClick.AddListener( () => {
                //アクションをAdd
                UnityAction action = () => {

                    //すでに持っていればレベルアップして終了
                    var checknum = false;
                    
                    // A held skill of the same typeid leads to the level-up branch.
                    foreach (var haveskill in MapListManager.Instance.s_haveSkillList)
                    {
                        if (haveskill.Value.typeid == skillData3.typeid)
                        {
                            checknum = true;
                            break;
                        }
                    }
                    
                    if (checknum)
                    {
                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                        DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_lvup", null, string.Empty);
                        DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData3.dispname);
                        MapListManager.Instance.SetHaveSkill(skillData3); //データ更新
                        StartCoroutine(SceneEnd());
                    }
                    //新規に持つ場合持ち数を確認
                    else if (!checknum)
                    {

                        // At the slot limit, the overwrite dialog and slot handlers are used
                        // instead of adding the skill.
                        if(MapListManager.Instance.s_haveSkillList.Count ==
                            MapListManager.Instance.s_playerState.GetMaxSkillSlot)
                        {
                            //持ち数がスロット数に達しているとき上書き
                            DialogManager_Labyrinth.Instance.SkillSelectDialogCreate("mgs_skill_overwrite");
                            
                            //スキルスロット
                            for (var i = 0;i < MapListManager.Instance.s_haveSkillList.Count; i++)
                            {
                                // Same notice listener on each held slot, running before the
                                // slot-writing listener on that slot.
                                skillAreaList[i].onClick.AddListener(()=>
                                {
                                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                                    DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_get", null, string.Empty);
                                    DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData3.dispname);                        
                                });
                            }
                            
                            // Slot indexes 0 to 5 write skillData3 at positions 1 to 6 and then
                            // end the scene.
                            skillAreaList[0].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(1,skillData3);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[1].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(2,skillData3);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[2].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(3,skillData3);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[3].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(4,skillData3);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[4].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(5,skillData3);
                                    StartCoroutine(SceneEnd()); 
                                });
                            skillAreaList[5].onClick.AddListener(()=>
                                {
                                    MapListManager.Instance.SetSkillSelect(6,skillData3);
                                    StartCoroutine(SceneEnd()); 
                                });
                        }
                        else
                        {
                            // A free slot is available, so skillData3 is added directly.
                            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_skill_get", 0);
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                            DialogManager_Labyrinth.Instance.NoticeCreate("mgs_skill_get", null, string.Empty);
                            DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", skillData3.dispname);
                            MapListManager.Instance.SetHaveSkill(skillData3); //データ更新
                            StartCoroutine(SceneEnd());
                        }
                    }
                };

                //選択肢表示
                DialogManager_Labyrinth.Instance.DialogCreate("mgs_skill_check",null ,null,
                    () => {
                        // Runs the third candidate's action from the dialog callback.
                        action?.Invoke();
                });
                // Fills the dialog text with the third candidate's display name.
                DialogManager_Labyrinth.Instance.ChangeDialogMessageText("%c", skillData3.dispname);
                });

            
        }

        /// <summary>
        /// Closes the screen after a short wait: it stops the music and picks the next scene from
        /// the defeated enemy's label_win. The enemy is looked up again through the same battle
        /// enemy id that Initialize used.
        /// </summary>
        IEnumerator SceneEnd()
        {
            // WaitForSeconds uses scaled time, so this half second stretches if Time.timeScale is
            // lowered.
            yield return new WaitForSeconds(0.5f);

            SingletonMonoBehaviour<AudioManager>.Instance.StopBGM();

            var enemyData = DataBaseHolder_Game.Instance.GetEnemy().Find(
                x => x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId);

            // This is a string comparison: exactly "0" returns to the map scene, and any other
            // value is treated as a scenario label.
            if (enemyData.label_win == "0")
            {
                SceneManager.Instance.SetScene(new MapSceneController(), SceneManager.FadeType.Black);
            }
            else
            {
              StatusManager.isSceneFromGame = true;        //ゲーム画面からの遷移フラグ
              string label = enemyData.label_win;
              // Example: ":win01" becomes "win01" before it is resolved through returnGlobalLabel.
              label = label.Replace(":", string.Empty);        //':'を取り除く
              string path = string.Empty;
              string absolute_path = SingletonMonoBehaviour<GlobalManager>.Instance.returnGlobalLabel(label);
              // Only the file name part of the resolved path is passed on; for example,
              // "a/b/c.txt" gives "c.txt".
              path = System.IO.Path.GetFileName(absolute_path);         //名前だけを残す
              // The scenario file and label are loaded before the adventure scene is set, so the
              // adventure scene starts with them in place.
              GameManager.Instance.AdvSystemCore.LoadScenarioFile(path, label);
              SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
            }
        }

        /// <summary>
        /// Makes one weighted draw for reward slot 1. Random.value times 100 lies in 0 to 100
        /// inclusive, and the skill is stored when the draw is below fPercent. Example: with
        /// fPercent 30, a draw of 12.5 stores skillId and returns true, while a draw of 45 returns
        /// false and stores nothing. A rate of 0 or less never succeeds.
        /// </summary>
        public static bool Probability(float fPercent, int skillId)
        {
            float randomvalue = UnityEngine.Random.value * 100;

            // A rate of exactly 100 succeeds outright, covering the single draw of 100 that the
            // comparison below would reject.
            if (fPercent == 100f)
                 {
                    MapListManager.Instance.s_playerState.SetRewardSkill1(skillId);
                    return true;
                 }
            
            if (randomvalue < fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill1(skillId);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same weighted draw, stored in reward slot 2.
        /// </summary>
        public static bool Probability2(float fPercent, int skillId)
        {
            float randomvalue = UnityEngine.Random.value * 100;

            // This branch needs both a rate of 100 and a draw of exactly 100. Any other draw at
            // rate 100 passes the comparison below, so together the two checks make a rate of 100
            // always succeed.
            if (fPercent == 100f && randomvalue == fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill2(skillId);
                return true;
            }
            
            if (randomvalue < fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill2(skillId);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same weighted draw as Probability2, stored in reward slot 3.
        /// </summary>
        public static bool Probability3(float fPercent, int skillId)
        {
            float randomvalue = UnityEngine.Random.value * 100;

            // Same two-step check as in Probability2, so a rate of 100 always succeeds here as
            // well.
            if (fPercent == 100f && randomvalue == fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill3(skillId);
                return true;
            }
            
            if (randomvalue < fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill3(skillId);
                return true;
            }
            return false;
        }
        
        //1～maxまでの数値をランダムに返す
        public int[] uniqRandAry(int max)
        {
            // Sorts 1 to max by a fresh Guid per element, and Take(max) keeps all of them.
            // Example: max 4 may give {3, 1, 4, 2}. A max of 0 gives an empty array, and a
            // negative max makes Enumerable.Range throw ArgumentOutOfRangeException.
            return Enumerable.Range(1, max).
                OrderBy(n => Guid.NewGuid()). //マルチスレッドであっても一意になることが保証された値
                Take(max).
                ToArray();
        }


        /// <summary>
        /// 更新処理
        /// </summary>
        public void UpdateScene()
        {

        }
        
        //enum//
        enum button
        {
            /// <summary>
            /// skip is index 0 of buttonList and back is index 1.
            /// </summary>
            skip,
            back
        }
        /// <summary>
        /// one, two and three are indexes 0, 1 and 2 into both skillImgSelList and skillImgList,
        /// which keeps each candidate icon paired with its cursor position.
        /// </summary>
        enum selImage
        {
            one,
            two,
            three
        }
        /// <summary>
        /// Indexes into infoSkillWindowList in the order name, level, text, ap, so text is 2 and ap
        /// is 3, whatever order the handlers fill them in.
        /// </summary>
        enum skillText
        {
            name,
            level,
            text,
            ap
        }
    }
}
