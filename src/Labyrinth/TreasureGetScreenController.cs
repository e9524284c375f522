/*
 * Drives the treasure screen. Initialize lays out every widget from the database, picks a treasure
 * if none is set, rolls one reward item from that treasure's ten weighted entries, and shows it in
 * the middle selection slot. Hovering a held-item area or the reward fills a shared info window.
 * Clicking the reward opens a confirm dialog whose accept path either adds the item or, when the
 * bag is full, lets the player choose a held slot to overwrite. Every exit runs SceneEnd, which
 * clears the treasure id and returns to the map, while selection state lives in MapListManager's
 * player state and held-item list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using CaltaDex;
using CaltaDex.AdvSystem;

namespace Labyrinth
{
    public class TreasureGetScreenController : UIBaseObjectController
    {
        [SerializeField] private ImageController SkillBg;
        
        [SerializeField] private ImageController infoItemWindowImage;
        [SerializeField] private TextMeshProUGUI SkillText;

        [SerializeField] private List<ImageController> skillImgSelList;
        [SerializeField] private List<ImageController> skillImgList;
        [SerializeField] private List<ButtonController> buttonList;
        [SerializeField] private List<ImageController> skillAreaList;
        [SerializeField] private List<TextMeshProUGUI> infoItemWindowList;
        [SerializeField] private GameObject cursorObj;
        [SerializeField] private GameObject canvas;

        /// <summary>
        /// Shared detail window, found by name during Initialize if not already set, and kept
        /// hidden until a hover shows it.
        /// </summary>
        GameObject itemWindow;
        
        
        /// <summary>
        /// Indexes skillImgSelList and skillImgList; the reward goes in slot two, the middle of
        /// three.
        /// </summary>
        private enum selImage
        {
            one,
            two,
            three
        }
        
        /// <summary>
        /// Indexes infoItemWindowList as name, type and description; type is always set to empty in
        /// this class.
        /// </summary>
        private enum itemText
        {
            name,
            type,
            text
        }

        /// <summary>
        /// Indexes buttonList, so the skip button must come first and the back button second.
        /// </summary>
        private enum button
        {
            skip,
            back
            
        }

        /// <summary>
        /// Folder prefixes placed in front of module names passed to SetupComponent.
        /// </summary>
        private const string infodirectoryName = "info/";
        private const string icondirectoryName = "icon/";
        private const string battledirectoryName = "battle/";
        private const string directoryName = "map/";

        public TreasureGetScreenController()
        {
        }

        public void Initialize()
        {
            // Renders the canvas in camera space through the ADV system's main camera.
            canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            canvas.GetComponent<Canvas>().worldCamera = GameManager.Instance.AdvSystemCore.mainCamera;
            
            
            DBUtility_Labyrinth.Instance.UISetupFromDB(SkillBg,battledirectoryName,SkillBg.name);
            // A shuffled list of 1 to the treasure count; only its first entry is read, as the
            // random treasure id.
            int[] numary = uniqRandAry(SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetTreasure().Count);
            
            DBUtility_Labyrinth.Instance.UISetupFromDB(infoItemWindowImage,infodirectoryName,infoItemWindowImage.name);
            // After the database setup loads the row's module, this swaps the image to the common
            // item window.
            infoItemWindowImage.SetupComponent(infodirectoryName + "common_window_item");
            foreach (var SkillImg in skillImgSelList)
            {
                DBUtility_Labyrinth.Instance.UISetupFromDB(SkillImg,icondirectoryName,SkillImg.name);
            }

            foreach (var SkillImg in skillImgList)
            {
                DBUtility_Labyrinth.Instance.UISetupFromDB(SkillImg,infodirectoryName,SkillImg.name);
            }

            foreach (var info in infoItemWindowList)
            {
                DBUtility_Labyrinth.Instance.UISetupFromDB(info,info.name);
            }

            foreach (var buttonController in buttonList)
            {
                DBUtility_Labyrinth.Instance.UISetupFromDB(buttonController,battledirectoryName,buttonController.name);
            }
            DBUtility_Labyrinth.Instance.UISetupFromDB(SkillText,SkillText.name);
            
            // Counts the areas visited so far. Area n, counting from 1, shows held item n (the
            // held items are keyed from 1), and areas past the held count are hidden.
            int endindex = 0;
            
            // Skip ends the screen without taking anything, and the back button is hidden here.
            buttonList[(int) button.skip].onClick.AddListener(() =>
            {
                StartCoroutine(SceneEnd());
            });
            
            buttonList[(int) button.back].SetActive(false);

            if (itemWindow == null)
            {
                itemWindow = GameObject.Find("InfoItemWindow");
            }

            itemWindow.SetActive(false);
            
            // A treasure id of 0 means none is chosen, so a random one is set; a non-zero id set
            // beforehand is kept.
            if (MapListManager.Instance.s_playerState.GetTreasureId == 0)
            {
                MapListManager.Instance.s_playerState.SetTreasureId(numary[0]);
            }
            

            foreach (var skillArea in skillAreaList)
            {
                G_Uigis uigis = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(skillArea.name);
                DBUtility_Labyrinth.Instance.UISetupFromDB(skillArea,infodirectoryName,skillArea.name);
                endindex++;
                // Each lambda captures its own haveItemKeyword, so every area shows its own item
                // on hover.
                if (MapListManager.Instance.s_haveItemList.Count >= endindex)
                {
                    MapList.S_HaveItemList haveItemKeyword = MapListManager.Instance.s_haveItemList[endindex];
                    skillArea.onEnter.AddListener(() =>
                    {
                        
                        // The text row is looked up on every hover rather than once.
                        G_Text text =
                            SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text().Find(x => x.id == haveItemKeyword.textid);
                        infoItemWindowList[(int)itemText.name].SetText(haveItemKeyword.name);
                        infoItemWindowList[(int)itemText.type].SetText(string.Empty);
                        infoItemWindowList[(int)itemText.text].SetText(text.message);
                        
                        itemWindow.SetActive(true);
                    });
                    
                    skillArea.onExit.AddListener(() =>
                    {
                        infoItemWindowList[(int)itemText.name].SetText(string.Empty);
                        infoItemWindowList[(int)itemText.type].SetText(string.Empty);
                        infoItemWindowList[(int)itemText.text].SetText(string.Empty);
                        
                        itemWindow.SetActive(false);
                    });
                    
                    MapList.S_HaveItemList skill = MapListManager.Instance.s_haveItemList[endindex];
                    skillArea.SetupComponent(icondirectoryName + skill.icon);
                }
                else
                {
                    skillArea.SetActive(false);
                }
                
            }
            // Clears all three reward slots so the roll loop below starts from 0 and stops at the
            // first success.
            MapListManager.Instance.s_playerState.SetRewardSkill1(0);
            MapListManager.Instance.s_playerState.SetRewardSkill2(0);
            MapListManager.Instance.s_playerState.SetRewardSkill3(0);
            
            cursorObj.SetActive(false);
            
            int renum = 0;
            
            // The chosen treasure's row; its ten itemidN and itemidNrate pairs feed the roll.
            Treasure treasureData =
                SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetTreasure().Find(x =>
                    x.id == MapListManager.Instance.s_playerState.GetTreasureId);
            
            DBUtility_Labyrinth.Instance.UISetupFromDB(SkillText,SkillText.name);
            SkillText.SetText("入手するアイテムを選択してください");
            
            
            //  レアリティ
            while (true)
            {
                // Tries entries 1 to 10 in turn, one roll per pass, and wraps back to entry 1
                // after entry 10 until a non-zero id is stored. For example, with rates 0, 50 and
                // 100, entry 1 never wins, entry 2 wins half the time, and otherwise entry 3 is
                // certain. An entry whose item id is 0 stores 0, so it counts as a miss.
                if (MapListManager.Instance.s_playerState.GetRewardSkill1 == 0)
                {
                    if (renum == 0)
                    {
                        Probability(treasureData.itemid1rate,treasureData.itemid1);
                        renum++;
                    }
                    else if (renum == 1)
                    {
                        Probability(treasureData.itemid2rate,treasureData.itemid2);
                        renum++;
                    }

                    else if (renum == 2)
                    {
                        Probability(treasureData.itemid3rate,treasureData.itemid3);
                        renum++;
                    }

                    else if (renum == 3)
                    {
                        Probability(treasureData.itemid4rate,treasureData.itemid4);
                        renum++;
                    }

                    else if (renum == 4)
                    {
                        Probability(treasureData.itemid5rate,treasureData.itemid5);
                        renum++;
                    }

                    else if (renum == 5)
                    {
                        Probability(treasureData.itemid6rate,treasureData.itemid6);
                        renum++;
                    }

                    else if (renum == 6)
                    {
                        Probability(treasureData.itemid7rate,treasureData.itemid7);
                        renum++;
                    }

                    else if (renum == 7)
                    {
                        Probability(treasureData.itemid8rate,treasureData.itemid8);
                        renum++;
                    }

                    else if (renum == 8)
                    {
                        Probability(treasureData.itemid9rate,treasureData.itemid9);
                        renum++;
                    }
                    else if (renum == 9)
                    {
                        Probability(treasureData.itemid10rate,treasureData.itemid10);
                        renum = 0;
                    }
                }

                if (MapListManager.Instance.s_playerState.GetRewardSkill1 != 0)
                {
                    break;
                }
            }
            
            // Item row for the rolled id; its icon, text and display name fill the selection slot,
            // the info window and the dialogs.
            Item itemData1 =
                SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetItem().Find(x => 
                    x.id == MapListManager.Instance.s_playerState.GetRewardSkill1);
            
            skillImgSelList[(int) selImage.two].SetupComponent(icondirectoryName + itemData1.iconl);
            
            // Hover shows the item's details and moves the cursor to the layout-row position of
            // skillImgList's middle entry, not of the selection image itself.
            skillImgSelList[(int) selImage.two].onEnter.AddListener(() =>
                {
                    G_Text text =
                        SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Text().Find(x => x.id == itemData1.textid);
                    infoItemWindowList[(int)itemText.name].SetText(itemData1.name);
                    infoItemWindowList[(int)itemText.type].SetText(string.Empty);
                    infoItemWindowList[(int)itemText.text].SetText(text.message);
                    
                    itemWindow.SetActive(true);
                    cursorObj.SetActive(true);
                    G_Uigis uigis =
                        SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(skillImgList[(int) selImage.two].name);

                    cursorObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector2((float)uigis.disp_x,(float)uigis.disp_y);
                });
                    
            // Leaving clears and hides the info window but leaves the cursor shown where it is.
            skillImgSelList[(int) selImage.two].onExit.AddListener(() =>
                {
                    infoItemWindowList[(int)itemText.name].SetText(string.Empty);
                    infoItemWindowList[(int)itemText.type].SetText(string.Empty);
                    infoItemWindowList[(int)itemText.text].SetText(string.Empty);
                    
                    itemWindow.SetActive(false);
                    
                });

            // A click first opens a confirm dialog showing the item's display name; action runs
            // only through the dialog's fourth callback.
            skillImgSelList[(int) selImage.two].onClick.AddListener(() =>
            {
                var action = new UnityAction(() =>
                {
                    //  持ち物が上限に達している
                    if (MapListManager.Instance.s_haveItemList.Count == MapListManager.Instance.s_playerState.GetMaxItemSlot)
                    {
                        // Full bag: after the overwrite dialog opens, clicking a held area plays
                        // the get sound, shows the notice, replaces that slot and ends the scene.
                        DialogManager_Labyrinth.Instance.SkillSelectDialogCreate("mgs_item_overwrite");
                        // Sound and notice listeners go on each held area; the slot listeners
                        // below do the replacement.
                        for (int i = 0; i < MapListManager.Instance.s_haveItemList.Count; i++)
                        {
                            skillAreaList[i].onClick.AddListener(() =>
                            {
                                AudioManager.Instance.SeSetUp_ForGame("game_skill_get", 0);
                                AudioManager.Instance.PlaySE(0);
                                DialogManager_Labyrinth.Instance.NoticeCreate("msg_item_get");
                                DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", itemData1.dispname);
                            });
                        }

                        // Slot numbers are 1-based, so area n-1 replaces slot n. This block needs
                        // at least six entries in skillAreaList.
                        skillAreaList[0].onClick.AddListener(() =>
                        {
                            MapListManager.Instance.SetItemSelect(1, itemData1);
                            StartCoroutine(SceneEnd());
                        });
                        skillAreaList[1].onClick.AddListener(() =>
                        {
                            MapListManager.Instance.SetItemSelect(2, itemData1);
                            StartCoroutine(SceneEnd());
                        });
                        skillAreaList[2].onClick.AddListener(() =>
                        {
                            MapListManager.Instance.SetItemSelect(3, itemData1);
                            StartCoroutine(SceneEnd());
                        });
                        skillAreaList[3].onClick.AddListener(() =>
                        {
                            MapListManager.Instance.SetItemSelect(4, itemData1);
                            StartCoroutine(SceneEnd());
                        });
                        skillAreaList[4].onClick.AddListener(() =>
                        {
                            MapListManager.Instance.SetItemSelect(5, itemData1);
                            StartCoroutine(SceneEnd());
                        });
                        skillAreaList[5].onClick.AddListener(() =>
                        {
                            MapListManager.Instance.SetItemSelect(6, itemData1);
                            StartCoroutine(SceneEnd());
                        });
                    }
                    //  持ち物が上限未満
                    else
                    {
                        // Room left: plays the sound, shows the notice, appends the item and
                        // leaves at once.
                        AudioManager.Instance.SeSetUp_ForGame("game_skill_get", 0);
                        AudioManager.Instance.PlaySE(0);
                        DialogManager_Labyrinth.Instance.NoticeCreate("msg_item_get");
                        DialogManager_Labyrinth.Instance.ChangeNoticeMessageText("%c", itemData1.dispname);
                        
                        MapListManager.Instance.SetHaveItem(itemData1);
                        StartCoroutine(SceneEnd());
                    }
                });
                DialogManager_Labyrinth.Instance.DialogCreate("mgs_item_check", null, null, () => action(), null);
                DialogManager_Labyrinth.Instance.ChangeDialogMessageText("%c", itemData1.dispname);
            });
        }
        
        /// <summary>
        /// Clears the treasure id so the next Initialize picks a new treasure. After half a second
        /// it switches to a new map scene with a black fade. It is started as a coroutine on this
        /// component from every exit.
        /// </summary>
        IEnumerator SceneEnd()
        {
            //  マップに戻る
            MapListManager.Instance.s_playerState.SetTreasureId(0);
            yield return new WaitForSeconds(0.5f);
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new MapSceneController(),
                CaltaDex.AdvSystem.SceneManager.FadeType.Black);
        }

        /// <summary>
        /// Rolls from 0 to 100 and, on success, stores skillId in reward slot 1. A rate of 100
        /// always wins; this explicit check matters because Random.value can return 1, giving a
        /// roll of exactly 100. Otherwise the roll must be below the rate: rate 30 wins on a roll
        /// of 25 but not on 30, and rate 0 never wins.
        /// </summary>
        public static bool Probability(float fPercent, int skillId)
        {
            float cal = UnityEngine.Random.value * 100;
            
            if (fPercent == 100)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill1(skillId);
                return true;
            }
            
            if (cal < fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill1(skillId);
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Same roll for reward slot 2. A rate of 100 still always wins: the first branch takes a
        /// roll of exactly 100, and the below-rate test takes every other roll.
        /// </summary>
        public static bool Probability2(float fPercent, int skillId)
        {
            float cal2 = UnityEngine.Random.value * 100;
 
            if (fPercent == 100 && cal2 == fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill2(skillId);
                return true;
            }
            else if (cal2 < fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill2(skillId);
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Slot 3 version of Probability2, following the same rules.
        /// </summary>
        public static bool Probability3(float fPercent, int skillId)
        {
            float cal3 = UnityEngine.Random.value * 100;
 
            if (fPercent == 100 && cal3 == fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill3(skillId);
                return true;
            }
            else if (cal3 < fPercent)
            {
                MapListManager.Instance.s_playerState.SetRewardSkill3(skillId);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Shuffles 1 to max by sorting on a fresh Guid per element. Take(max) keeps every element,
        /// so max 4 might give [3, 1, 4, 2], and max 0 gives an empty array.
        /// </summary>
        public int[] uniqRandAry(int max)
        {
            return Enumerable.Range(1, max).OrderBy(n => Guid.NewGuid()).Take(max).ToArray();
        }
        
        /// <summary>
        /// Forwarded from the scene's UpdateScene; no per-frame work is done.
        /// </summary>
        public void UpdateScene()
        {
            
        }
    }
}
