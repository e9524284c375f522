/*
 * Reads thirteen tables from the gamedata folder into typed lists and keeps them for later
 * lookups. SetUp calls one reader per table. Each reader first calls the inherited CreateDBFolder
 * with the folder and table name, then walks the inherited dataTable row by row, unboxing every
 * column by name and building one record object per row. Once all reads are done, SetUp calls
 * DeleteFile on the folder. The getters hand back the stored lists, so they return something only
 * after SetUp. The record classes defined here (CharaEvent, Floor, Enemy, EnemyAction and Event)
 * are plain mutable holders filled by their constructors.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Relies on LoadDBBase for CreateDBFolder, the shared dataTable that every reader iterates,
    /// and DeleteFile; apart from that table, each reader works only on its own locals.
    /// </summary>
    public class LoadDatabase_Game : LoadDBBase
    {
        
        /// <summary>
        /// Each list field stays null until SetUp assigns it, and afterwards holds the list built
        /// by the most recent SetUp call.
        /// </summary>
        private List<CharaEvent> charaevent;
        private List<Enemy> enemy;
        private List<EnemyAction> enemyaction;
        private List<Event> devent;
        private List<Floor> floor;
        private List<Item> item;
        private List<RewardSkill> rewardskill;
        private List<Room> room;
        private List<Skill> skill;
        private List<G_Text> g_text;
        private List<Treasure> treasure;
        private List<G_FontSetting> g_fontsetting;
        private List<G_Uigis> g_uigis;

        /// <summary>
        /// SetUp passes this folder to every reader and to DeleteFile; inside the readers, their
        /// own foldername parameter hides this field.
        /// </summary>
        private string foldername = "gamedata";

        /// <summary>
        /// Loads nothing; an instance stays empty until SetUp runs.
        /// </summary>
        public LoadDatabase_Game()
		{
            
        }
        
        /// <summary>
        /// Runs the readers strictly one after another. Each one reads the shared dataTable right
        /// after its own CreateDBFolder call, so a reader's loop must finish before the next reader
        /// starts. If any cast throws, the exception leaves SetUp at that point: fields already
        /// assigned keep their lists, later ones keep their old value (null on a first call), and
        /// DeleteFile is not reached.
        /// </summary>
        public void SetUp() {
            charaevent = GetCharaEventDB(foldername, "db_charaevent");
            enemy = GetEnemyDB(foldername, "db_enemy");
            enemyaction = GetEnemyActionDB(foldername, "db_enemy_action");
            devent = GetEventDB(foldername, "db_event");
            floor = GetFloorDB(foldername, "db_floor");
            item = GetItemDB(foldername, "db_item");
            rewardskill = GetRewardSkillDB(foldername, "db_rewardskill");
            room = GetRoomDB(foldername, "db_room");
            skill = GetSkillDB(foldername, "db_skill");
            g_text = GetG_TextDB(foldername, "db_text");
            treasure = GetTreasureDB(foldername, "db_treasure");
            // The last two table names do not carry the db_ prefix of the others; each string goes
            // to CreateDBFolder exactly as written, so renaming a table means changing the string
            // here.
            g_fontsetting = GetG_FontSettingDB(foldername, "gd_fontsetting");
            g_uigis = GetG_UigisDB(foldername, "guigis");

            // Runs only after all thirteen lists are held in fields, so the loaded data stays
            // reachable through the getters whatever this call does to the folder.
            DeleteFile(foldername);
        }
        /// <summary>
        /// Each getter returns the field itself rather than a copy, so any change a caller makes to
        /// the list is seen by every later caller; before SetUp each one returns null.
        /// </summary>
        public List<CharaEvent> Getcharaevent()
        {
            return charaevent;
        }
        public List<Enemy> Getenemy()
        {
            return enemy;
        }
        public List<EnemyAction> Getenemyaction()
        {
            return enemyaction;
        }
        public List<Event> Getevent()
        {
            return devent;
        }
        public List<Floor> Getfloor()
        {
            return floor;
        }
        public List<Item> Getitem()
        {
            return item;
        }
        public List<RewardSkill> Getrewardskill()
        {
            return rewardskill;
        }
        public List<Room> Getroom()
        {
            return room;
        }
        public List<Skill> Getskill()
        {
            return skill;
        }
        public List<G_Text> Getg_text()
        {
            return g_text;
        }
        public List<Treasure> Gettreasure()
        {
            return treasure;
        }
        public List<G_FontSetting> Getg_fontsetting()
        {
            return g_fontsetting;
        }
        public List<G_Uigis> Getg_uigis()
        {
            return g_uigis;
        }

        // DB Method
        
        public List<CharaEvent> GetCharaEventDB(string foldername, string tablename)
        {
            // Must run before the loop, which reads the inherited dataTable; every reader below
            // follows this same two-step order.
            CreateDBFolder(foldername, tablename);

            int id;
            int charaId;
            string displayName;
            string icon;
            int adult;
            string dispvariable1;
            string dispvariable2;
            string label;
            string clearvariable;
            // This local list hides the field of the same name. A fresh list is built on each
            // call, and only SetUp stores it in the field.
            List<CharaEvent> charaevent = new List<CharaEvent>();
            CharaEvent data = null;

            // An empty table gives an empty list, not null. Rows are added in the order dataTable
            // enumerates them, and rows with duplicate ids are kept as separate entries.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // Each column is unboxed by name. A missing column throws from the DataRow
                // indexer. A stored value that is not exactly the cast type, such as a long, or a
                // DBNull in an empty cell, throws InvalidCastException and stops the whole load.
                id = (int)dataRow["id"];
                charaId = (int)dataRow["charaId"];
                displayName = (string)dataRow["displayName"];
                icon = (string)dataRow["icon"];
                adult = (int)dataRow["adult"];
                dispvariable1 = (string)dataRow["dispvariable1"];
                dispvariable2 = (string)dataRow["dispvariable2"];
                label = (string)dataRow["label"];
                clearvariable = (string)dataRow["clearvariable"];

                // The constructor takes icon before displayName, the reverse of the reading order
                // above. Both are strings, so swapping them here would compile and silently
                // exchange the two values.
                data = new CharaEvent(
                    id, 
                    charaId, 
                    icon, displayName, 
                    adult, dispvariable1, dispvariable2, 
                    label, 
                    clearvariable
                    );
                charaevent.Add(data);
            }

            return charaevent;
        }

        public List<Floor> GetFloorDB(string foldername, string tablename)
        {
            // Reads six columns per row. The five string columns must hold a string in every row,
            // since a DBNull cell throws on the cast.
            CreateDBFolder(foldername, tablename);

            int id;
            string name;
            string dispname;
            string nameimage;
            string image;
            string bgm;
            List<Floor> floor = new List<Floor>();
            Floor data = null;

            foreach (DataRow dataRow in dataTable.Rows)
            {
                id = (int)dataRow["id"];
                name = (string)dataRow["name"];
                dispname = (string)dataRow["dispname"];
                nameimage = (string)dataRow["nameimage"];
                image = (string)dataRow["image"];
                bgm = (string)dataRow["bgm"];

                data = new Floor(id, name, dispname, nameimage, image, bgm);
                floor.Add(data);
            }

            return floor;
        }

        public List<Enemy> GetEnemyDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
			
			int id;
			string name;
			string dispname;
			string bgm;
			string bg;
			string image;
			int type;
			int hp;
			int atk;
			int def;
			int cri;
			int avo;
			int resistpoison;
			int resistdebuff;
			int autoheal;
			int autodamage;
			int autoatkup;
			int autoatkdown;
			int autodefup;
			int autodefdown;
			int action1;
			int action2;
			int action3;
			int action4;
			int action5;
			int action6;
			int action7;
			int action8;
			int action9;
			int action10;
			int rewardskillid1;
			int rewardskillid2;
			int rewardskillid3;
			int textid;
			string label_win;
			string label_lose;
			List<Enemy> enemy = new List<Enemy> ();
			Enemy data = null;

			// Every one of the thirty-six columns must exist and hold exactly the type cast below;
			// one bad cell in any row aborts the whole enemy table.
			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow ["id"];
				name = (string)dataRow ["name"];
				dispname = (string)dataRow ["dispname"];
				bgm = (string)dataRow ["bgm"];
				bg = (string)dataRow ["bg"];
				image = (string)dataRow ["image"];
				type = (int)dataRow ["type"];
				hp = (int)dataRow ["hp"];
				atk = (int)dataRow ["atk"];
				def = (int)dataRow ["def"];
				cri = (int)dataRow ["cri"];
				avo = (int)dataRow ["avo"];
				resistpoison = (int)dataRow ["resistpoison"];
				resistdebuff = (int)dataRow ["resistdebuff"];
				autoheal = (int)dataRow ["autoheal"];
				autodamage = (int)dataRow ["autodamage"];
				autoatkup = (int)dataRow ["autoatkup"];
				autoatkdown = (int)dataRow ["autoatkdown"];
				autodefup = (int)dataRow ["autodefup"];
				autodefdown = (int)dataRow ["autodefdown"];
				action1 = (int)dataRow ["action1"];
				action2 = (int)dataRow ["action2"];
				action3 = (int)dataRow ["action3"];
				action4 = (int)dataRow ["action4"];
				action5 = (int)dataRow ["action5"];
				action6 = (int)dataRow ["action6"];
				action7 = (int)dataRow ["action7"];
				action8 = (int)dataRow ["action8"];
				action9 = (int)dataRow ["action9"];
				action10 = (int)dataRow ["action10"];
				rewardskillid1 = (int)dataRow ["rewardskillid1"];
				rewardskillid2 = (int)dataRow ["rewardskillid2"];
				rewardskillid3 = (int)dataRow ["rewardskillid3"];
				textid = (int)dataRow ["textid"];
				label_win = (string)dataRow ["label_win"];
				label_lose = (string)dataRow ["label_lose"];

				// The thirty-six arguments are positional and twenty-nine of them are ints, so
				// their order must match the Enemy constructor exactly; a swapped pair of int
				// stats would compile and load wrong values.
				data = new Enemy(id, name, dispname, bgm, bg, image, type, hp, atk, def, cri, avo, resistpoison, resistdebuff, autoheal, autodamage, autoatkup, autoatkdown, autodefup, autodefdown, action1, action2, action3, action4, action5, action6, action7, action8, action9, action10, rewardskillid1, rewardskillid2, rewardskillid3, textid, label_win, label_lose);
				
				enemy.Add(data);
            }

            return enemy;
        }

        public List<EnemyAction> GetEnemyActionDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			string name;
			string dispname;
			int numberatk;
			int damage;
			int ignoredef;
			int drainhp;
			int poison;
			int stun;
			int damagehunger;
			int defend;
			int defendvalue;
			int chargemultiplier;
			int healnumber;
			int turn;
			int atkbuff;
			int defbuff;
			int atkdebuff;
			int defdebuff;
			int textid;
			
			// A fresh list is made per call; an empty enemy action table gives an empty list,
			// which SetUp still stores.
			List<EnemyAction> enemyaction = new List<EnemyAction>();
			EnemyAction data = null;

			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow ["id"];
				name = (string)dataRow ["name"];
				dispname = (string)dataRow ["dispname"];
				numberatk = (int)dataRow["numberatk"];
				damage = (int)dataRow["damage"];
				ignoredef = (int)dataRow["ignoredef"];
				drainhp = (int)dataRow["drainhp"];
				poison = (int)dataRow["poison"];
				stun = (int)dataRow["stun"];
				damagehunger = (int)dataRow["damagehunger"];
				defend = (int)dataRow["defend"];
				defendvalue = (int)dataRow["defendvalue"];
				chargemultiplier = (int)dataRow["chargemultiplier"];
				healnumber = (int)dataRow["healnumber"];
				turn = (int)dataRow["turn"];
				atkbuff = (int)dataRow["atkbuff"];
				defbuff = (int)dataRow["defbuff"];
				atkdebuff = (int)dataRow["atkdebuff"];
				defdebuff = (int)dataRow["defdebuff"];
				textid = (int)dataRow["textid"];
				
				// The order must match the EnemyAction constructor. All arguments but name and
				// dispname are ints, so the compiler will not catch a misplaced one.
				data = new EnemyAction(id, name, dispname, numberatk, damage, ignoredef, drainhp, poison, stun, damagehunger, defend, defendvalue, chargemultiplier, healnumber, turn, atkbuff, defbuff, atkdebuff, defdebuff, textid);
				
				enemyaction.Add(data);
            }

            return enemyaction;
        }

        public List<Event> GetEventDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			string name;
			string dispname;
			string icon;
			string infoimage;
			int infotexid;
			int type;
			int enemy;
			string scriptname;
			int charaid;
			string image;
			int textid;
			int sel1id;
			int sel2id;
			int sel3id;
			int sel1textid;
			int sel2textid;
			int sel3textid;
			int treasureid;
			List<Event> devent = new List<Event>();
			Event data = null;

			// Event rows carry an enemy number, a character number and a treasure number as plain
			// ints; nothing here checks that they refer to rows of the other tables SetUp loads.
			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				name = (string)dataRow["name"];
				dispname = (string)dataRow["dispname"];
				icon = (string)dataRow["icon"];
				infoimage = (string)dataRow["infoimage"];
				// The column is named infotextid while the variable and the Event property are
				// infotexid. The lookup uses the column name, so renaming the variable has no
				// effect on what is read.
				infotexid = (int)dataRow["infotextid"];
				type = (int)dataRow["type"];
				enemy = (int)dataRow["enemy"];
				scriptname = (string)dataRow["scriptname"];
				charaid = (int)dataRow["charaid"];
				image = (string)dataRow["image"];
				textid = (int)dataRow["textid"];
				sel1id = (int)dataRow["sel1id"];
				sel2id = (int)dataRow["sel2id"];
				sel3id = (int)dataRow["sel3id"];
				sel1textid = (int)dataRow["sel1textid"];
				sel2textid = (int)dataRow["sel2textid"];
				sel3textid = (int)dataRow["sel3textid"];
				treasureid = (int)dataRow["treasureid"];

				// Nineteen positional arguments: the three selection ids come before the three
				// selection text ids, and treasureid is last, matching the Event constructor.
				data = new Event(id, name, dispname, icon, infoimage, infotexid, type, enemy, scriptname, charaid, image, textid, sel1id, sel2id, sel3id, 
                                        sel1textid, sel2textid, sel3textid, treasureid);

                devent.Add(data);
            }

            return devent;
        }

        public List<Item> GetItemDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			string name;
			string dispname;
			string icon;
			string iconl;
			string se;
			int consumable;
			int value1;
			int value2;
			int value3;
			int heal;
			int food;
			int atk;
			int def;
			int buffturn;
			int debuffturn;
			int antichaos;
			int antifood;
			int antipoison;
			int atkcounttoap;
			int textid;
			int lock_i;

			List<Item> item = new List<Item>();
			Item data = null;

			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				name = (string)dataRow["name"];
				dispname = (string)dataRow["dispname"];
				icon = (string)dataRow["icon"];
				iconl = (string)dataRow["iconl"];
				se = (string)dataRow["se"];
				consumable = (int)dataRow["consumable"];
				value1 = (int)dataRow["value1"];
				value2 = (int)dataRow["value2"];
				value3 = (int)dataRow["value3"];
				heal = (int)dataRow["heal"];
				food = (int)dataRow["food"];
				atk = (int)dataRow["atk"];
				def = (int)dataRow["def"];
				buffturn = (int)dataRow["buffturn"];
				debuffturn = (int)dataRow["debuffturn"];
				antichaos = (int)dataRow["antichaos"];
				antifood = (int)dataRow["antifood"];
				antipoison = (int)dataRow["antipoison"];
				atkcounttoap = (int)dataRow["atkcounttoap"];
				// The column is named lock, a C# keyword, so its value is held in lock_i; it is
				// read just before textid.
				lock_i = (int)dataRow["lock"];
				textid = (int)dataRow["textid"];

				// lock_i is passed just before textid, the last argument; both are ints, so
				// exchanging them would still compile.
				data = new Item(id, name, dispname, icon, iconl, se, consumable, value1, value2, value3, heal, food, 
				                atk, def, buffturn, debuffturn, antichaos, antifood, antipoison, atkcounttoap, lock_i, textid);
				
				item.Add(data);
            }

            return item;
        }

        public List<RewardSkill> GetRewardSkillDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			string name;
			int skillid1;
			int skillid2;
			int skillid3;
			int skillid4;
			int skillid5;
			int skillid6;
			int skillid7;
			int skillid8;
			int skillid9;
			int skillid10;
			int skillid1rate;
			int skillid2rate;
			int skillid3rate;
			int skillid4rate;
			int skillid5rate;
			int skillid6rate;
			int skillid7rate;
			int skillid8rate;
			int skillid9rate;
			int skillid10rate;
						
			List<RewardSkill> rewardskill = new List<RewardSkill>();
			RewardSkill data = null;

			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				name = (string)dataRow["name"];
				skillid1 = (int)dataRow["skillid1"];
				skillid2 = (int)dataRow["skillid2"];
				skillid3 = (int)dataRow["skillid3"];
				skillid4 = (int)dataRow["skillid4"];
				skillid5 = (int)dataRow["skillid5"];
				skillid6 = (int)dataRow["skillid6"];
				skillid7 = (int)dataRow["skillid7"];
				skillid8 = (int)dataRow["skillid8"];
				skillid9 = (int)dataRow["skillid9"];
				skillid10 = (int)dataRow["skillid10"];
				skillid1rate = (int)dataRow["skillid1rate"];
				skillid2rate = (int)dataRow["skillid2rate"];
				skillid3rate = (int)dataRow["skillid3rate"];
				skillid4rate = (int)dataRow["skillid4rate"];
				skillid5rate = (int)dataRow["skillid5rate"];
				skillid6rate = (int)dataRow["skillid6rate"];
				skillid7rate = (int)dataRow["skillid7rate"];
				skillid8rate = (int)dataRow["skillid8rate"];
				skillid9rate = (int)dataRow["skillid9rate"];
				skillid10rate = (int)dataRow["skillid10rate"];
				
				// The ten skill ids are passed first and the ten rates after them, not
				// interleaved. The nth rate lines up with the nth id only by position, so both
				// groups must keep the same order.
				data = new RewardSkill(id, name, skillid1, skillid2, skillid3, skillid4, skillid5, skillid6, skillid7, skillid8, skillid9, skillid10,
				                       skillid1rate, skillid2rate, skillid3rate, skillid4rate, skillid5rate,
				                       skillid6rate, skillid7rate, skillid8rate, skillid9rate, skillid10rate);
				
				rewardskill.Add(data);
            }

            return rewardskill;
        }

        public List<Room> GetRoomDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			int floorid;
			string name;
			string dispname;
			int start;
			int pos_x;
			int pos_y;
			int eventid1;
			int eventid2;
			int eventid3;
			int eventid4;
			int eventid5;
			int nextroom1;
			int nextroom2;
			int nextroom3;
			string nextroom1flg;
			string nextroom2flg;
			string nextroom3flg;
			List<Room> room = new List<Room>();
			Room data = null;

			// Room rows refer to a floor, to events and to next rooms by int only; the reader does
			// not check those numbers against the floor or event lists.
			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				floorid = (int)dataRow["floorid"];
				name = (string)dataRow["name"];
				dispname = (string)dataRow["dispname"];
				start = (int)dataRow["start"];
				pos_x = (int)dataRow["pos_x"];
				pos_y = (int)dataRow["pos_y"];
				eventid1 = (int)dataRow["eventid1"];
				eventid2 = (int)dataRow["eventid2"];
				eventid3 = (int)dataRow["eventid3"];
				eventid4 = (int)dataRow["eventid4"];
				eventid5 = (int)dataRow["eventid5"];
				nextroom1 = (int)dataRow["nextroom1"];
				nextroom2 = (int)dataRow["nextroom2"];
				nextroom3 = (int)dataRow["nextroom3"];
				// The three next-room flag columns are strings while the next-room ids are ints.
				// Each flag must hold a string in every row, since a DBNull cell fails the cast.
				nextroom1flg = (string)dataRow["nextroom1flg"];
				nextroom2flg = (string)dataRow["nextroom2flg"];
				nextroom3flg = (string)dataRow["nextroom3flg"];
				
				// Eighteen positional arguments: the five event ids, then the three next-room ids,
				// then their three flags, in the order read above.
				data = new Room(id, floorid, name, dispname, start, pos_x, pos_y, eventid1, eventid2,
				                eventid3, eventid4, eventid5, nextroom1, nextroom2, nextroom3, nextroom1flg, nextroom2flg, nextroom3flg);
				
				room.Add(data);
            }

            return room;
        }

        public List<Skill> GetSkillDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			int typeid;
			string name;
			string dispname;
			int level;
			string icon;
			string iconl;
			int type;
			int ap;
			int numberatk;
			int damage;
			int ignoredef;
			int drainhp;
			int poison;
			int defend;
			int avo;
			int defendvalue;
			int chargemultiplier;
			int healnumber;
			int turn;
			int atkbuff;
			int defbuff;
			int atkdebuff;
			int defdebuff;
			int resistdebuff;
			int nextturnapgain;
			int magicdamage;
			int skillusecount;
			int attackcount;
			int enemydebuff;
			int enemypoison;
			int textid;

			List<Skill> skill = new List<Skill>();
			Skill data = null;

			// Each skill row is read in full, all thirty-two columns, with the same exact-type
			// unboxing as the other readers.
			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				typeid = (int)dataRow["typeid"];
				name = (string)dataRow["name"];
				dispname = (string)dataRow["dispname"];
				level = (int)dataRow["level"];
				icon = (string)dataRow["icon"];
				iconl = (string)dataRow["iconl"];
				type = (int)dataRow["type"];
				ap = (int)dataRow["ap"];
				numberatk = (int)dataRow["numberatk"];
				damage = (int)dataRow["damage"];
				ignoredef = (int)dataRow["ignoredef"];
				drainhp = (int)dataRow["drainhp"];
				poison = (int)dataRow["poison"];
				defend = (int)dataRow["defend"];
				avo = (int)dataRow["avo"];
				defendvalue = (int)dataRow["defendvalue"];
				chargemultiplier = (int)dataRow["chargemultiplier"];
				healnumber = (int)dataRow["healnumber"];
				turn = (int)dataRow["turn"];
				atkbuff = (int)dataRow["atkbuff"];
				defbuff = (int)dataRow["defbuff"];
				atkdebuff = (int)dataRow["atkdebuff"];
				defdebuff = (int)dataRow["defdebuff"];
				resistdebuff = (int)dataRow["resistdebuff"];
				nextturnapgain = (int)dataRow["nextturnapgain"];
				magicdamage = (int)dataRow["magicdamage"];
				skillusecount = (int)dataRow["skillusecount"];
				attackcount = (int)dataRow["attackcount"];
				enemydebuff = (int)dataRow["enemydebuff"];
				enemypoison = (int)dataRow["enemypoison"];
				textid = (int)dataRow["textid"];
				
				// Thirty-two positional arguments, twenty-eight of them ints, so the order must
				// match the Skill constructor exactly; a misplaced int compiles without complaint.
				data = new Skill(id, typeid, name, dispname, level, icon, iconl, type, ap, numberatk, damage, ignoredef,
				                 drainhp, poison, defend, avo, defendvalue, chargemultiplier, healnumber, turn, atkbuff, defbuff,
				                 atkdebuff, defdebuff, resistdebuff, nextturnapgain, magicdamage, skillusecount, attackcount, enemydebuff, enemypoison, textid);
				
				skill.Add(data);
            }

            return skill;
        }

        public List<G_Text> GetG_TextDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			string define;
			string message;
			List<G_Text> g_text = new List<G_Text>();
			G_Text data = null;

			// A text row needs only three columns, but define and message must each hold a string
			// in every row, or the cast throws.
			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				define = (string)dataRow["define"];
				message = (string)dataRow["message"];
				

				// The list keeps table order and is not keyed by id or define.
				data = new G_Text(id, define, message);
				
				g_text.Add(data);
            }

            return g_text;
        }

        public List<Treasure> GetTreasureDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			string name;
			int itemid1;
			int itemid2;
			int itemid3;
			int itemid4;
			int itemid5;
			int itemid6;
			int itemid7;
			int itemid8;
			int itemid9;
			int itemid10;
			int itemid1rate;
			int itemid2rate;
			int itemid3rate;
			int itemid4rate;
			int itemid5rate;
			int itemid6rate;
			int itemid7rate;
			int itemid8rate;
			int itemid9rate;
			int itemid10rate;
			
			List<Treasure> treasure = new List<Treasure>();
			Treasure data = null;

			// Treasure rows list ten item ids with a rate each; all twenty int columns must be
			// present in every row.
			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				name = (string)dataRow["name"];
				itemid1 = (int)dataRow["itemid1"];
				itemid2 = (int)dataRow["itemid2"];
				itemid3 = (int)dataRow["itemid3"];
				itemid4 = (int)dataRow["itemid4"];
				itemid5 = (int)dataRow["itemid5"];
				itemid6 = (int)dataRow["itemid6"];
				itemid7 = (int)dataRow["itemid7"];
				itemid8 = (int)dataRow["itemid8"];
				itemid9 = (int)dataRow["itemid9"];
				itemid10 = (int)dataRow["itemid10"];
				itemid1rate = (int)dataRow["itemid1rate"];
				itemid2rate = (int)dataRow["itemid2rate"];
				itemid3rate = (int)dataRow["itemid3rate"];
				itemid4rate = (int)dataRow["itemid4rate"];
				itemid5rate = (int)dataRow["itemid5rate"];
				itemid6rate = (int)dataRow["itemid6rate"];
				itemid7rate = (int)dataRow["itemid7rate"];
				itemid8rate = (int)dataRow["itemid8rate"];
				itemid9rate = (int)dataRow["itemid9rate"];
				itemid10rate = (int)dataRow["itemid10rate"];

				// As in the reward skill reader, all ten item ids come before all ten rates, so
				// the nth rate belongs to the nth id by position alone.
				data = new Treasure(id, name, 
				                    itemid1, itemid2, itemid3, itemid4, itemid5, itemid6, itemid7, itemid8, itemid9, itemid10,
				                    itemid1rate, itemid2rate, itemid3rate, itemid4rate, itemid5rate,
				                    itemid6rate, itemid7rate, itemid8rate, itemid9rate, itemid10rate);
				
				treasure.Add(data);
            }

            return treasure;
        }

        public List<G_FontSetting> GetG_FontSettingDB(string foldername, string tablename)
        {
            // Reads fifteen columns, of which two are doubles and two are int flags turned into
            // bools.
            CreateDBFolder(foldername, tablename);

            int id;
			string taskname;
			string fontaset;
			string materialpreset;
			string fontcolor;
			string fontcolor_off;
			string fontcolor_over;
			string fontcolor_on;
			int fontsize;
			double space_char;
			double space_par;
			string alignment_side;
			string alignment_length;
			bool fontbold;
			bool fontitalic;
			List<G_FontSetting> g_fontsetting = new List<G_FontSetting>();
			G_FontSetting data = null;

			// Colors and alignments are kept as the strings stored in the table; no parsing
			// happens here.
			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				taskname = (string)dataRow["taskname"];
				fontaset = (string)dataRow["fontaset"];
				materialpreset = (string)dataRow["materialpreset"];
				fontcolor = (string)dataRow["fontcolor"];
				fontcolor_off = (string)dataRow["fontcolor_off"];
				fontcolor_over = (string)dataRow["fontcolor_over"];
				fontcolor_on = (string)dataRow["fontcolor_on"];
				fontsize = (int)dataRow["fontsize"];
				// These two columns are unboxed as double, so the table must store them as double;
				// a float or decimal value would throw InvalidCastException even though it
				// converts numerically.
				space_char = (double)dataRow["space_char"];
				space_par = (double)dataRow["space_par"];
				alignment_side = (string)dataRow["alignment_side"];
				alignment_length = (string)dataRow["alignment_length"];
				// Stored as ints and turned into bools by comparing with 1: a cell holding 1 gives
				// true, while 0, 2 or -1 all give false.
				fontbold = ((int)dataRow["fontbold"] == 1);
				fontitalic = ((int)dataRow["fontitalic"] == 1);
				
				data = new G_FontSetting(id, taskname, fontaset, materialpreset, fontcolor, fontcolor_off, fontcolor_over, fontcolor_on, 
				                         fontsize, space_char, space_par, alignment_side, alignment_length, fontbold, fontitalic);
				
				g_fontsetting.Add(data);
            }

            return g_fontsetting;
        }

        public List<G_Uigis> GetG_UigisDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            int id;
			string page;
			string modulename;
			string taskname;
			bool visible;
			int enabled;
			double initial_x;
			double initial_y;
			double initial_z;
			double disp_x;
			double disp_y;
			string animation;
			int animation_time;
			int animation_wait;
			int animation_loop;
			int group_id;
			string snd_click;
			string snd_cursor;
			int areawidth;
			int areaheight;
			int initial_value;
			int max_value;
			int min_value;
			int help_time;
			string help_text;
			string hpaddress;
			// The list is named guigis here rather than g_uigis, so unlike the other readers it
			// does not hide the field; the result is still stored only by SetUp.
			List<G_Uigis> guigis = new List<G_Uigis>();
			G_Uigis data = null;

			foreach (DataRow dataRow in dataTable.Rows) {
				id = (int)dataRow["id"];
				page = (string)dataRow["page"];
				modulename = (string)dataRow["modulename"];
				taskname = (string)dataRow["taskname"];
				// visible becomes a bool by the same == 1 test (1 gives true, 2 gives false).
				// enabled is kept as the raw int, so any value passes through to G_Uigis
				// unchanged.
				visible = ((int)dataRow["visible"] == 1);
				enabled = (int)dataRow["enabled"];
				// The three initial coordinates and the two display coordinates are unboxed as
				// double, under the same exact-type rule as the font spacing columns.
				initial_x = (double)dataRow["initial_x"];
				initial_y = (double)dataRow["initial_y"];
				initial_z = (double)dataRow["initial_z"];
				disp_x = (double)dataRow["disp_x"];
				disp_y = (double)dataRow["disp_y"];
				animation = (string)dataRow["animation"];
				animation_time = (int)dataRow["animation_time"];
				animation_wait = (int)dataRow["animation_wait"];
				animation_loop = (int)dataRow["animation_loop"];
				group_id = (int)dataRow["group_id"];
				snd_click = (string)dataRow["snd_click"];
				snd_cursor = (string)dataRow["snd_cursor"];
				areawidth = (int)dataRow["areawidth"];
				areaheight = (int)dataRow["areaheight"];
				initial_value = (int)dataRow["initial_value"];
				max_value = (int)dataRow["max_value"];
				min_value = (int)dataRow["min_value"];
				help_time = (int)dataRow["help_time"];
				help_text = (string)dataRow["help_text"];
				hpaddress = (string)dataRow["hpaddress"];
				
				// Twenty-six positional arguments mixing bool, int, double and string; the
				// compiler catches a misplaced argument only when its type differs from the
				// expected one.
				data = new G_Uigis(id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y,
				                   animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight,
				                   initial_value, max_value, min_value, help_time, help_text, hpaddress);
				
				guigis.Add(data);
            }

            return guigis;
        }
    }
    
    /// <summary>
    /// Holds one character-event row. All properties are public auto-properties with setters, so
    /// values set by the constructor can be changed by any holder of the object, including through
    /// the list Getcharaevent returns.
    /// </summary>
    public class CharaEvent
	{
        /// <summary>
        /// Takes icon before displayName, while the properties below declare displayName before
        /// icon; callers must follow this parameter order, not the property order.
        /// </summary>
        public CharaEvent(int _id, int _charaId, string _icon, string _displayName, int _adult, string _dispvariable1, string _dispvariable2, string _label, string _clearvariable)
		{
            id = _id;
            charaId = _charaId;
            icon = _icon;
            displayName = _displayName;
            adult = _adult;
            dispvariable1 = _dispvariable1;
            dispvariable2 = _dispvariable2;
            label = _label;
            clearvariable = _clearvariable;
        }

		/// <summary>
		/// Plain get/set auto-properties; in this file the constructor is the only code that
		/// assigns them.
		/// </summary>
		public int id {
			get;
			set;
		}
		public int charaId {
			get;
			set;
		}
		public string displayName {
			get;
			set;
		}
		public string icon {
			get;
			set;
		}
		public int adult {
			get;
			set;
		}
		public string dispvariable1 {
			get;
			set;
		}
		public string dispvariable2 {
			get;
			set;
		}
		public string label {
			get;
			set;
		}
		public string clearvariable {
			get;
			set;
		}
	}
	
	/// <summary>
	/// Holds one floor row: an int id and five strings, each copied unchanged by the constructor
	/// with no checks.
	/// </summary>
	public class Floor
	{
		public Floor(int _id, string _name, string _dispname, string _nameimage, string _image, string _bgm)
		{
			id = _id;
			name = _name;
			dispname = _dispname;
			nameimage = _nameimage;
			image = _image;
			bgm = _bgm;
		}

		public int id {
			get;
			set;
		}
		public string name {
			get;
			set;
		}
		public string dispname {
			get;
			set;
		}
		public string nameimage {
			get;
			set;
		}
		public string image {
			get;
			set;
		}
		public string bgm {
			get;
			set;
		}
	}

    /// <summary>
    /// Holds one enemy row as thirty-six settable auto-properties. The ten action numbers and three
    /// reward skill numbers are separate properties, not arrays, so code that loops over them has
    /// to name each one.
    /// </summary>
    public class Enemy
	{
        /// <summary>
        /// Copies each argument into the property of the same name in declaration order. Nothing is
        /// validated, so zero or negative stats are stored as read.
        /// </summary>
        public Enemy(int _id, string _name, string _dispname, string _bgm, string _bg, string _image, int _type, int _hp, int _atk, int _def, int _cri, int _avo, int _resistpoison, int _resistdebuff, int _autoheal, int _autodamage, int _autoatkup, int _autoatkdown, int _autodefup, int _autodefdown, int _action1, int _action2, int _action3, int _action4, int _action5, int _action6, int _action7, int _action8, int _action9, int _action10, int _rewardskillid1, int _rewardskillid2, int _rewardskillid3, int _textid, string _label_win, string _label_lose)
		{
            id = _id;
            name = _name;
            dispname = _dispname;
            bgm = _bgm;
            bg = _bg;
            image = _image;
            type = _type;
            hp = _hp;
            atk = _atk;
            def = _def;
            cri = _cri;
            avo = _avo;
            resistpoison = _resistpoison;
            resistdebuff = _resistdebuff;
            autoheal = _autoheal;
            autodamage = _autodamage;
            autoatkup = _autoatkup;
            autoatkdown = _autoatkdown;
            autodefup = _autodefup;
            autodefdown = _autodefdown;
            // action1 to action10 are stored exactly as read; no ordering or uniqueness is
            // enforced, so the same action number may appear in several slots.
            action1 = _action1;
            action2 = _action2;
            action3 = _action3;
            action4 = _action4;
            action5 = _action5;
            action6 = _action6;
            action7 = _action7;
            action8 = _action8;
            action9 = _action9;
            action10 = _action10;
            rewardskillid1 = _rewardskillid1;
            rewardskillid2 = _rewardskillid2;
            rewardskillid3 = _rewardskillid3;
            textid = _textid;
            label_win = _label_win;
            label_lose = _label_lose;
        }

        /// <summary>
        /// One-line auto-properties, all public and settable, in the same order the constructor
        /// assigns them.
        /// </summary>
        public int id{get; set;}
        public string name{get; set;}
        public string dispname{get; set;}
        public string bgm{get; set;}
        public string bg{get; set;}
        public string image{get; set;}
        public int type{get; set;}
        public int hp{get; set;}
        public int atk{get; set;}
        public int def{get; set;}
        public int cri{get; set;}
        public int avo{get; set;}
        public int resistpoison{get; set;}
        public int resistdebuff{get; set;}
        public int autoheal{get; set;}
        public int autodamage{get; set;}
        public int autoatkup{get; set;}
        public int autoatkdown{get; set;}
        public int autodefup{get; set;}
        public int autodefdown{get; set;}
        public int action1{get; set;}
        public int action2{get; set;}
        public int action3{get; set;}
        public int action4{get; set;}
        public int action5{get; set;}
        public int action6{get; set;}
        public int action7{get; set;}
        public int action8{get; set;}
        public int action9{get; set;}
        public int action10{get; set;}
        public int rewardskillid1{get; set;}
        public int rewardskillid2{get; set;}
        public int rewardskillid3{get; set;}
        public int textid{get; set;}
        public string label_win{get; set;}
        public string label_lose{get; set;}
    }
    
    /// <summary>
    /// Holds one enemy action row; the constructor copies all twenty values unchanged, and every
    /// property stays settable afterwards.
    /// </summary>
    public class EnemyAction
	{
        public EnemyAction(int _id, string _name, string _dispname, int _numberatk, int _damage, int _ignoredef, int _drainhp, int _poison, int _stun, int _damagehunger, int _defend, int _defendvalue, int _chargemultiplier, int _healnumber, int _turn, int _atkbuff, int _defbuff, int _atkdebuff, int _defdebuff, int _textid)
		{
            id = _id;
            name = _name;
            dispname = _dispname;
            numberatk = _numberatk;
            damage = _damage;
            ignoredef = _ignoredef;
            drainhp = _drainhp;
            poison = _poison;
            stun = _stun;
            damagehunger = _damagehunger;
            defend = _defend;
            defendvalue = _defendvalue;
            chargemultiplier = _chargemultiplier;
            healnumber = _healnumber;
            turn = _turn;
            atkbuff = _atkbuff;
            defbuff = _defbuff;
            atkdebuff = _atkdebuff;
            defdebuff = _defdebuff;
            textid = _textid;
        }

		public int id {
			get;
			set;
		}
		public string name {
			get;
			set;
		}
		public string dispname {
			get;
			set;
		}
		public int numberatk {
			get;
			set;
		}
		public int damage {
			get;
			set;
		}
		public int ignoredef {
			get;
			set;
		}
		public int drainhp {
			get;
			set;
		}
		public int poison {
			get;
			set;
		}
		public int stun {
			get;
			set;
		}
		public int damagehunger {
			get;
			set;
		}
		public int defend {
			get;
			set;
		}
		public int defendvalue {
			get;
			set;
		}
		public int chargemultiplier {
			get;
			set;
		}
		public int healnumber {
			get;
			set;
		}
		public int turn {
			get;
			set;
		}
		public int atkbuff {
			get;
			set;
		}
		public int defbuff {
			get;
			set;
		}
		public int atkdebuff {
			get;
			set;
		}
		public int defdebuff {
			get;
			set;
		}
		public int textid {
			get;
			set;
		}
	}
	
	/// <summary>
	/// Holds one event row, with three selection ids and three matching selection text ids kept as
	/// separate properties.
	/// </summary>
	public class Event
	{
        public Event(int _id, string _name, string _dispname, string _icon, string _infoimage, int _infotexid, int _type, int _enemy, string _scriptname, int _charaid, string _image, int _textid, int _sel1id, int _sel2id, int _sel3id, int _sel1textid, int _sel2textid, int _sel3textid, int _treasureid)
		{
            id = _id;
            name = _name;
            dispname = _dispname;
            icon = _icon;
            infoimage = _infoimage;
            // Receives the value of the infotextid column; code that reads it must use the name
            // infotexid.
            infotexid = _infotexid;
            type = _type;
            enemy = _enemy;
            scriptname = _scriptname;
            charaid = _charaid;
            image = _image;
            textid = _textid;
            // sel1id to sel3id pair by number with sel1textid to sel3textid, and the constructor
            // keeps each pair in matching slots.
            sel1id = _sel1id;
            sel2id = _sel2id;
            sel3id = _sel3id;
            sel1textid = _sel1textid;
            sel2textid = _sel2textid;
            sel3textid = _sel3textid;
            treasureid = _treasureid;
        }

		/// <summary>
		/// Each property is filled once by the constructor and can be reset by any code holding the
		/// Event.
		/// </summary>
		public int id {
			get;
			set;
		}
		public string name {
			get;
			set;
		}
		public string dispname {
			get;
			set;
		}
		public string icon {
			get;
			set;
		}
		public string infoimage {
			get;
			set;
		}
		public int infotexid {
			get;
			set;
		}
		public int type {
			get;
			set;
		}
		public int enemy {
			get;
			set;
		}
		public string scriptname {
			get;
			set;
		}
		public int charaid {
			get;
			set;
		}
		public string image {
			get;
			set;
		}
		public int textid {
			get;
			set;
		}
		public int sel1id {
			get;
			set;
		}
		public int sel2id {
			get;
			set;
		}
		public int sel3id {
			get;
			set;
		}
		public int sel1textid {
			get;
			set;
		}
		public int sel2textid {
			get;
			set;
		}
		public int sel3textid {
			get;
			set;
		}
		public int treasureid {
			get;
			set;
		}
	}
}
