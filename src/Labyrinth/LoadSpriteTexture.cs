/*
 * Loads the UI sprite images for the map, advance menu, icon, info and battle screens. It reads
 * them from a packed bin archive when ResourceManager reports one is present, and otherwise from
 * loose png and xml files under StreamingAssets. Each screen method builds a dictionary that maps
 * a sprite name to a relative png path, using the key to skip duplicates, then passes every path
 * to LoadBinFile_UseTexture with priority 0. That method asks ResourceManager to set up the sprite
 * data for the folder and picks the entry whose name matches. It passes that entry through
 * GetGameUiSprite to BinLoad, then removes the folder entry again.
 */
namespace Labyrinth
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using CaltaDex;
    using UnityEngine;
    using System;

    public class LoadSpriteTexture
    {
        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the run.
        /// </summary>
        private static LoadSpriteTexture instance;

        /// <summary>
        /// Default archive for the gameui folders; the advance menu buttons are read from uigis.bin
        /// instead.
        /// </summary>
        private const string BinFileName = "gameui.bin";

        /// <summary>
        /// Records which file of which archive and folder was queued, and at what priority; only
        /// the path-based GetGameUiSprite fills these.
        /// </summary>
        private class LoadArgs
        {
            public LoadArgs(string _pngName, string _binfileName, string _filePath, int _priority)
            {
                pngName = _pngName;
                binfileName = _binfileName;
                filePath = _filePath;
                priority = _priority;
            }

            public string pngName { get; private set; }

            public string binfileName { get; private set; }

            public string filePath { get; private set; }

            public int priority { get; private set; }
        }

        /// <summary>
        /// Grows by one LoadArgs per sprite entry each time the path-based GetGameUiSprite runs;
        /// nothing in this class clears it.
        /// </summary>
        private List<LoadArgs> loadFileList = new List<LoadArgs>();
        /// <summary>
        /// Scratch maps for the single-entry GetGameUiSprite: png bytes keyed by full
        /// StreamingAssets path, and xml text keyed by archive file name.
        /// </summary>
        private Dictionary<string, byte[]> fileNameDataList = new Dictionary<string, byte[]>();
        private Dictionary<string, string> xmlFileNameDataList = new Dictionary<string, string>();

        /// <summary>
        /// Resolves the ResourceManager singleton on every access rather than caching it.
        /// </summary>
        private ResourceManager mgr
        {
            get { return SingletonMonoBehaviour<ResourceManager>.Instance; }
        }

        /// <summary>
        /// The first read builds the object, and later reads return that same object.
        /// </summary>
        public static LoadSpriteTexture Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LoadSpriteTexture();
                }

                return instance;
            }
        }

        /// <summary>
        /// Loads every entry of one folder in the gameui archive with a single BinLoad call. The
        /// spriteDataDic indexer throws if SetupSpriteData added no entry for path, and Add throws
        /// if two entries share a file name. With isload false, the entries are only sorted and
        /// queued in loadFileList, and the folder entry stays in spriteDataDic.
        /// </summary>
        private void GetGameUiSprite(string path, int priority, bool isload = true)
        {
            mgr.SetupSpriteData(BinFileName, path, string.Empty, null);

            // These locals shadow the shared fields, so this overload never touches the scratch
            // maps used by the single-entry overload.
            Dictionary<string, byte[]> fileNameDataList = new Dictionary<string, byte[]>();
            Dictionary<string, string> xmlFileNameDataList = new Dictionary<string, string>();
            SpriteData[] spriteData = mgr.spriteDataDic[path];

            foreach (var data in spriteData)
            {
                // Any name containing xml anywhere is treated as text: its bytes are decoded as
                // UTF-8 and stored as a string.
                if (data.fileName.Contains("xml"))
                {
                    var str = System.Text.Encoding.UTF8.GetString(data.fileData);
                    xmlFileNameDataList.Add(data.fileName, str);
                }
                else
                {
                    fileNameDataList.Add(data.fileName, data.fileData);
                }

                // Queued for png and xml entries alike.
                loadFileList.Add(new LoadArgs(data.fileName, BinFileName, path, priority));
            }
            if (isload)
            {
                mgr.BinLoad(fileNameDataList, xmlFileNameDataList, priority);

                // Dropping the folder entry after loading means a later call must run
                // SetupSpriteData again to rebuild it.
                mgr.spriteDataDic.Remove(path);
            }
        }

        /// <summary>
        /// Loads one sprite entry. A null entry, which LoadBinFile_UseTexture passes when no file
        /// name matched, returns before any state changes.
        /// </summary>
        private void GetGameUiSprite(SpriteData spriteData, int priority)
        {
            if (spriteData == null) return;

            // Both maps are fields shared across calls, so clearing them first keeps each BinLoad
            // call to the one entry handled here.
            fileNameDataList.Clear();
            xmlFileNameDataList.Clear();
            

            if (spriteData.fileName.Contains("xml"))
            {
                var str = System.Text.Encoding.UTF8.GetString(spriteData.fileData);
                xmlFileNameDataList.Add(spriteData.fileName, str);
            }
            else
            {
                // Png keys get the StreamingAssets prefix, while xml keys stay as stored. For
                // example, the entry /gameui/map/map_player.png is keyed as streamingAssetsPath +
                // /gameui/map/map_player.png.
                fileNameDataList.Add(Application.streamingAssetsPath + spriteData.fileName, spriteData.fileData);
            }

            mgr.BinLoad(fileNameDataList, xmlFileNameDataList, priority);
        }

        /// <summary>
        /// Loads a single png from binfileName. pngName may be relative or already carry the
        /// StreamingAssets prefix. The prefix is removed so the name has the same form as the names
        /// stored in the archive. Each screen method below calls this once per image, with priority
        /// 0.
        /// </summary>
        public void LoadBinFile_UseTexture(string pngName, string binfileName, string filePath, int priority)
        {
            string fileName = pngName;

            // Example: streamingAssetsPath + /gameui/icon/icon_item_null.png becomes
            // /gameui/icon/icon_item_null.png. A name without the prefix passes through unchanged.
            if (fileName.Contains(Application.streamingAssetsPath))
                fileName = fileName.Replace(Application.streamingAssetsPath, string.Empty);

            mgr.SetupSpriteData(binfileName, filePath, fileName);

            // If SetupSpriteData added nothing for this folder, this check fails and nothing is
            // loaded.
            if (mgr.spriteDataDic.ContainsKey(filePath))
            {
                SpriteData[] spriteData = mgr.spriteDataDic[filePath];

                // Matches the whole name exactly and case-sensitively. List.Find returns null when
                // no entry matches, and the overload then does nothing.
                SpriteData resultData = spriteData.ToList().Find(x =>
                {
                    return x.fileName == fileName;
                });
                GetGameUiSprite(resultData, priority);
            }

            // Runs whether or not a match was found; Remove on an absent key just returns false,
            // so the next image starts from a fresh SetupSpriteData call.
            mgr.spriteDataDic.Remove(filePath);
        }

        /// <summary>
        /// Loads the map screen sprites: the player marker, the current floor's name and floor
        /// images, and each event's image and info image. It also loads the four state images of
        /// the map_bg_select module and the base image of map_text_frame.
        /// </summary>
        public void MapSprite()
        {
            // Without the archive, the else branch loads every png and xml under
            // StreamingAssets/gameui/map/, subfolders included.
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/map/";
                // The key is the sprite name and the value is its archive path. Checking the key
                // before each Add stops a name shared by several records from being loaded twice.
                Dictionary<string, string> pngSetList = new Dictionary<string, string>();
                
                //map
                pngSetList.Add("map_player", path + "map_player.png");

                //Floor
                
                List<string> rectArray = new List<string>();
                    // A floor record whose id equals the current floor id must exist, since its
                    // fields are read directly. Its two images are added without a key check, so
                    // they must differ from each other and from map_player.
                    var floor = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetFloor().Find(x => { return x.id == MapListManager.Instance.s_date.GetNowFloorId; });
                pngSetList.Add(floor.nameimage, path + floor.nameimage + ".png");
                pngSetList.Add(floor.image, path + floor.image + ".png");

                //event
                var eventArray = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent();
                foreach (var _event in eventArray)
                {
                    // An image of 0 marks an event with no map image; that event's info image is
                    // still added.
                    if (_event.image != "0")
                    {
                        if (!pngSetList.ContainsKey(_event.image))
                        {
                            pngSetList.Add(_event.image, path + _event.image + ".png");
                        }
                    }

                    if (!(pngSetList.ContainsKey(_event.infoimage)))
                    {
                        pngSetList.Add(_event.infoimage, path + _event.infoimage + ".png");
                    }
                }

                //uigis
                rectArray.Add("map_bg_select");
                // Each module named here expands to four state images. For a modulename X these
                // are X_na, X_off, X_on and X_over, for example /gameui/map/X_on.png.
                foreach (var rect in rectArray)
                {
                    var rectList = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(rect);

                    var btn_na = rectList.modulename + "_na";
                    if (!pngSetList.ContainsKey(btn_na))
                    {
                        pngSetList.Add(btn_na, path + btn_na + ".png");
                    }

                    var btn_off = rectList.modulename + "_off";
                    if (!pngSetList.ContainsKey(btn_off))
                    {
                        pngSetList.Add(btn_off, path + btn_off + ".png");
                    }

                    var btn_on = rectList.modulename + "_on";
                    if (!pngSetList.ContainsKey(btn_on))
                    {
                        pngSetList.Add(btn_on, path + btn_on + ".png");
                    }

                    var btn_over = rectList.modulename + "_over";
                    if (!pngSetList.ContainsKey(btn_over))
                    {
                        pngSetList.Add(btn_over, path + btn_over + ".png");
                    }
                }

                            // The list is reused for modules that need only their base image, with
                            // no state suffixes.
                            rectArray.Clear();
                rectArray.Add("map_text_frame");
                foreach (var rect in rectArray)
                {
                    var rectList = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(rect);

                    if (!pngSetList.ContainsKey(rectList.modulename))
                    {
                        pngSetList.Add(rectList.modulename, path + rectList.modulename + ".png");
                    }
                }

                // Only the paths are loaded; the keys served just to drop duplicates.
                foreach (var filename in pngSetList.Values)
                {
                    LoadBinFile_UseTexture(filename, BinFileName, path, 0);
                }
            }
            else
            {
                // The patterns have no dot, so they match any file name that ends in png or xml.
                var fileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/map/", "*png", SearchOption.AllDirectories);
                var xmlfileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/map/", "*xml", SearchOption.AllDirectories);
                mgr.Load(fileName, xmlfileName);
            }
        }

        /// <summary>
        /// Loads the advance menu buttons from uigis.bin under /uigis/sys/adv/menu/. It is gated on
        /// the same archive check as the gameui screens.
        /// </summary>
        public void coomdokoyahageSprite()
        {
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/uigis/sys/adv/menu/";
                Dictionary<string, string> pngSetList = new Dictionary<string, string>();
                Dictionary<string, string> btnSet = new Dictionary<string, string>();
                List<string> rectArray = new List<string>();

                //uigis

                rectArray.Clear();
                // Only the keys of btnSet are used. Each key expands to four states, giving 24
                // images such as /uigis/sys/adv/menu/btn_save_na.png.
                btnSet.Add("btn_save", path + "btn_save.png");
                btnSet.Add("btn_load", path + "btn_load.png");
                btnSet.Add("btn_menu", path + "btn_menu.png");
                btnSet.Add("btn_config", path + "btn_config.png");
                btnSet.Add("btn_qsave", path + "btn_qsave.png");
                btnSet.Add("btn_qload", path + "btn_qload.png");
                foreach (var rect in btnSet)
                {
                    var btn_na = rect.Key + "_na";
                    if (!pngSetList.ContainsKey(btn_na))
                    {
                        pngSetList.Add(btn_na, path + btn_na + ".png");
                    }

                    var btn_off = rect.Key + "_off";
                    if (!pngSetList.ContainsKey(btn_off))
                    {
                        pngSetList.Add(btn_off, path + btn_off + ".png");
                    }

                    var btn_on = rect.Key + "_on";
                    if (!pngSetList.ContainsKey(btn_on))
                    {
                        pngSetList.Add(btn_on, path + btn_on + ".png");
                    }

                    var btn_over = rect.Key + "_over";
                    if (!pngSetList.ContainsKey(btn_over))
                    {
                        pngSetList.Add(btn_over, path + btn_over + ".png");
                    }
                }
                foreach (var filename in pngSetList.Values)
                {
                    // Passes uigis.bin rather than BinFileName, so these images come from the
                    // other archive.
                    LoadBinFile_UseTexture(filename, "uigis.bin", path, 0);
                }
            }
            else
            {
                // The fallback reads the same menu folder from StreamingAssets, subfolders
                // included.
                var fileName = Directory.GetFiles(Application.streamingAssetsPath + "/uigis/sys/adv/menu/", "*png", SearchOption.AllDirectories);
                var xmlfileName = Directory.GetFiles(Application.streamingAssetsPath + "/uigis/sys/adv/menu/", "*xml", SearchOption.AllDirectories);
                mgr.Load(fileName, xmlfileName);
            }
        }

        /// <summary>
        /// Loads the icons: the empty item and skill placeholders, both sizes named by icon and
        /// iconl for every skill and item, and the icon of every character event and event. All of
        /// these share one key set, so an icon name used in several tables is loaded only once.
        /// </summary>
        public void IconSprite()
        {
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/icon/";
                Dictionary<string, string> pngSetList = new Dictionary<string, string>();
                List<string> rectArray = new List<string>();

                rectArray.Clear();
                pngSetList.Add("icon_item_null", path + "icon_item_null.png");
                pngSetList.Add("icon_skill_null", path + "icon_skill_null.png");

                //skill
                var skillArray = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetSkill();
                foreach (var skill in skillArray)
                {
                    if (!pngSetList.ContainsKey(skill.icon))
                        pngSetList.Add(skill.icon, path + skill.icon + ".png");
                    if (!pngSetList.ContainsKey(skill.iconl))
                        pngSetList.Add(skill.iconl, path + skill.iconl + ".png");
                }

                //item
                var itemArray = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetItem();
                foreach (var item in itemArray)
                {
                    if (!pngSetList.ContainsKey(item.icon))
                        pngSetList.Add(item.icon, path + item.icon + ".png");
                    if (!pngSetList.ContainsKey(item.iconl))
                        pngSetList.Add(item.iconl, path + item.iconl + ".png");
                }

                //chara event
                var charaEvent = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent();
                foreach (var char_event in charaEvent)
                {
                    if (!pngSetList.ContainsKey(char_event.icon))
                    {
                        pngSetList.Add(char_event.icon, path + char_event.icon + ".png");
                    }
                }

                //event
                var eventArray = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent();
                foreach (var _event in eventArray)
                {
                    if (!pngSetList.ContainsKey(_event.icon))
                    {
                        pngSetList.Add(_event.icon, path + _event.icon + ".png");
                    }
                }

                //uigis
                rectArray.Clear();
                foreach (var rect in rectArray)
                {
                    var rectList = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(rect);

                    var btn_na = rectList.modulename + "_na";
                    if (!pngSetList.ContainsKey(btn_na))
                    {
                        pngSetList.Add(btn_na, path + btn_na + ".png");
                    }

                    var btn_off = rectList.modulename + "_off";
                    if (!pngSetList.ContainsKey(btn_off))
                    {
                        pngSetList.Add(btn_off, path + btn_off + ".png");
                    }

                    var btn_on = rectList.modulename + "_on";
                    if (!pngSetList.ContainsKey(btn_on))
                    {
                        pngSetList.Add(btn_on, path + btn_on + ".png");
                    }

                    var btn_over = rectList.modulename + "_over";
                    if (!pngSetList.ContainsKey(btn_over))
                    {
                        pngSetList.Add(btn_over, path + btn_over + ".png");
                    }
                }
                // Each collected path is loaded from gameui.bin under /gameui/icon/.
                foreach (var filename in pngSetList.Values)
                {
                    LoadBinFile_UseTexture(filename, BinFileName, path, 0);
                }
            }
            else
            {
                // The fallback loads every png and xml under StreamingAssets/gameui/icon/.
                var fileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/icon/", "*png", SearchOption.AllDirectories);
                var xmlfileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/icon/", "*xml", SearchOption.AllDirectories);
                mgr.Load(fileName, xmlfileName);
            }
        }
        
        public void InfoSprite()
        {
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/info/";
                // Starts empty. The eleven names added next are distinct literals, so their
                // unchecked Adds cannot collide.
                Dictionary<string, string> pngSetList = new Dictionary<string, string>();
                List<string> rectArray = new List<string>();

                //gameui/info
                pngSetList.Add("common_window_item", path + "common_window_item.png");
                pngSetList.Add("common_window_skill", path + "common_window_skill.png");
                pngSetList.Add("info_bg", path + "info_bg.png");
                pngSetList.Add("info_food_slash", path + "info_food_slash.png");
                pngSetList.Add("info_foodgauge_bar", path + "info_foodgauge_bar.png");
                pngSetList.Add("info_hp_slash", path + "info_hp_slash.png");
                pngSetList.Add("info_hpgauge_bar", path + "info_hpgauge_bar.png");
                pngSetList.Add("info_window_enemy", path + "info_window_enemy.png");
                pngSetList.Add("info_window_enemyaction", path + "info_window_enemyaction.png");
                pngSetList.Add("map_chaosgauge_bar", path + "map_chaosgauge_bar.png");
                pngSetList.Add("map_chaosgauge_bg", path + "map_chaosgauge_bg.png");
                foreach (var rect in rectArray)
                {
                    var rectList = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(rect);

                    if (!pngSetList.ContainsKey(rectList.modulename))
                    {
                        pngSetList.Add(rectList.modulename, path + rectList.modulename + ".png");
                    }
                }

                //uigis
                rectArray.Clear();
                foreach (var rect in rectArray)
                {
                    var rectList = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(rect);

                    var btn_na = rectList.modulename + "_na";
                    if (!pngSetList.ContainsKey(btn_na))
                    {
                        pngSetList.Add(btn_na, path + btn_na + ".png");
                    }

                    var btn_off = rectList.modulename + "_off";
                    if (!pngSetList.ContainsKey(btn_off))
                    {
                        pngSetList.Add(btn_off, path + btn_off + ".png");
                    }

                    var btn_on = rectList.modulename + "_on";
                    if (!pngSetList.ContainsKey(btn_on))
                    {
                        pngSetList.Add(btn_on, path + btn_on + ".png");
                    }

                    var btn_over = rectList.modulename + "_over";
                    if (!pngSetList.ContainsKey(btn_over))
                    {
                        pngSetList.Add(btn_over, path + btn_over + ".png");
                    }
                }
                // Loaded with priority 0, like the other screens.
                foreach (var filename in pngSetList.Values)
                {
                    LoadBinFile_UseTexture(filename, BinFileName, path, 0);
                }
            }
            else
            {
                // The fallback loads every png and xml under StreamingAssets/gameui/info/.
                var fileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/info/", "*png", SearchOption.AllDirectories);
                var xmlfileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/info/", "*xml", SearchOption.AllDirectories);
                mgr.Load(fileName, xmlfileName);
            }
        }
        /// <summary>
        /// Loads the battle screen images. These are the four state images of the cancel and
        /// decision buttons and of the skill_btn_skip module, plus the current enemy's background
        /// and image when a battle enemy is set. It also loads fixed background and gauge images,
        /// and the base images of skill_bg and seven battle_icon modules.
        /// </summary>
        public void BattleSprite()
        {
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/battle/";
                // Starts from a new empty dictionary, so nothing carries over from an earlier
                // call.
                Dictionary<string, string> pngSetList = NewMethod();
                var ingameList = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
                var enemy = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy();

                //skip_button
                var btnList = new Dictionary<string, string>();
                btnList.Add("battle_btn_cancel", path + "battle_btn_cancel.png");
                btnList.Add("battle_btn_decision", path + "battle_btn_decision.png");
                // Only the button names are used; each gives four images, such as
                // /gameui/battle/battle_btn_cancel_over.png.
                foreach (var ing in btnList)
                {
                    var btn_na = ing.Key + "_na";
                    if (!pngSetList.ContainsKey(btn_na))
                    {
                        pngSetList.Add(btn_na, path + btn_na + ".png");
                    }

                    var btn_off = ing.Key + "_off";
                    if (!pngSetList.ContainsKey(btn_off))
                    {
                        pngSetList.Add(btn_off, path + btn_off + ".png");
                    }

                    var btn_on = ing.Key + "_on";
                    if (!pngSetList.ContainsKey(btn_on))
                    {
                        pngSetList.Add(btn_on, path + btn_on + ".png");
                    }

                    var btn_over = ing.Key + "_over";
                    if (!pngSetList.ContainsKey(btn_over))
                    {
                        pngSetList.Add(btn_over, path + btn_over + ".png");
                    }
                }

                // An enemy id of 0 means there is no battle enemy, so no enemy images are added.
                if (MapListManager.Instance.s_enemyData.GetBattleEnemyId != 0)
                {
                    // A record with that id must exist. Its bg and image are added without a key
                    // check, so they must differ from each other and from the button state names
                    // above.
                    var _enemy = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEnemy().Find(x =>
                    {
                        return x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId;
                    });
                    pngSetList.Add(_enemy.bg, path + _enemy.bg + ".png");

                    pngSetList.Add(_enemy.image, path + _enemy.image + ".png"); 
                }

                // These Adds are also unchecked, so none of these names may equal the enemy's bg
                // or image.
                pngSetList.Add("battle_bg_action", path + "battle_bg_action.png"); 
                pngSetList.Add("battle_bg_E", path + "battle_bg_E.png");
                pngSetList.Add("battle_bg_turn", path + "battle_bg_turn.png"); 
                pngSetList.Add("battle_Ehpgauge_bar", path + "battle_Ehpgauge_bar.png"); 
                pngSetList.Add("battle_Ehp_slash", path + "battle_Ehp_slash.png"); 


                //skill
                var rectArray = new List<string>();
                rectArray.Add("skill_btn_skip");
                foreach (var rect in rectArray)
                {
                    var rectList = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(rect);

                    var btn_na = rectList.modulename + "_na";
                    if (!pngSetList.ContainsKey(btn_na))
                    {
                        pngSetList.Add(btn_na, path + btn_na + ".png");
                    }

                    var btn_off = rectList.modulename + "_off";
                    if (!pngSetList.ContainsKey(btn_off))
                    {
                        pngSetList.Add(btn_off, path + btn_off + ".png");
                    }

                    var btn_on = rectList.modulename + "_on";
                    if (!pngSetList.ContainsKey(btn_on))
                    {
                        pngSetList.Add(btn_on, path + btn_on + ".png");
                    }

                    var btn_over = rectList.modulename + "_over";
                    if (!pngSetList.ContainsKey(btn_over))
                    {
                        pngSetList.Add(btn_over, path + btn_over + ".png");
                    }
                }

                // These modules need only their base image, taken from each one's modulename.
                rectArray.Clear();
                rectArray.Add("skill_bg");
                rectArray.Add("battle_icon_1");
                rectArray.Add("battle_icon_2");
                rectArray.Add("battle_icon_3");
                rectArray.Add("battle_icon_4");
                rectArray.Add("battle_icon_5");
                rectArray.Add("battle_icon_6");
                rectArray.Add("battle_icon_7");
                foreach (var rect in rectArray)
                {
                    var rectList = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(rect);

                    if (!pngSetList.ContainsKey(rectList.modulename))
                    {
                        pngSetList.Add(rectList.modulename, path + rectList.modulename + ".png");
                    }
                }

                foreach (var filename in pngSetList.Values)
                {
                    LoadBinFile_UseTexture(filename, BinFileName, path, 0);
                }
            }
            else
            {
                // The fallback loads every png and xml under StreamingAssets/gameui/battle/.
                var fileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/battle/", "*png", SearchOption.AllDirectories);
                var xmlfileName = Directory.GetFiles(Application.streamingAssetsPath + "/gameui/battle/", "*xml", SearchOption.AllDirectories);
                mgr.Load(fileName, xmlfileName);
            }
        }

        /// <summary>
        /// Returns a new empty dictionary on every call, which seeds BattleSprite's image set.
        /// </summary>
        private static Dictionary<string, string> NewMethod()
        {
            return new Dictionary<string, string>();
        }
    }
}
