/*
 * Defines an exception type that carries only a text message, and a set of plain record classes in
 * the CaltaDex namespace. Each record class has one constructor that copies its arguments, in
 * order, into the public auto-property with the same name minus the leading underscore. The record
 * types hold no logic and never refer to one another. Because every setter is public, an object
 * can be changed after construction. Nothing here checks ranges, nulls or duplicates, so callers
 * get back exactly the values they passed in.
 */
using System;
using UnityEngine;

/// <summary>
/// This type is declared outside the CaltaDex namespace, so it is a global type. It carries only a
/// message, with no inner exception or error code.
/// </summary>
public class SqliteException : System.Exception {
	/// <summary>
	/// The text is handed to the System.Exception base, so it is what the Message property returns.
	/// Declaring this constructor means the compiler adds no parameterless one, so every
	/// construction must supply a string, though it may be null or empty.
	/// </summary>
	public SqliteException(string message) : base(message) {
	}
}

namespace CaltaDex {
    /// <summary>
    /// Holds an int key and two strings. The type does not enforce that id is unique or that either
    /// string is non-null.
    /// </summary>
    public class G_Text {
        public int id { get; set; }
        public string define { get; set; }
        public string message { get; set; }

        /// <summary>
        /// Stores all three values unchanged. There is no Equals or GetHashCode override, so two
        /// instances with the same id are still different objects to collections and comparisons.
        /// </summary>
        public G_Text (int _id, string _define, string _message) {
            this.id = _id;
            this.define = _define;
            this.message = _message;
        }
    }
    /// <summary>
    /// Record of eighteen values: two int keys, two names, a start value, a position, five event
    /// slots and three next-room slots. Each next-room slot has a matching string flag.
    /// </summary>
    public class Room {
        public int id { get; set; }
        public int floorid { get; set; }
        public string name { get; set; }
        public string dispname { get; set; }
        /// <summary>
        /// Typed as int, not bool, so any integer is accepted; the constructor attaches no meaning
        /// to particular values.
        /// </summary>
        public int start { get; set; }
        public int pos_x { get; set; }
        public int pos_y { get; set; }
        /// <summary>
        /// The five event ids are separate properties rather than a collection, so code that visits
        /// them all must read eventid1 through eventid5 one by one.
        /// </summary>
        public int eventid1 { get; set; }
        public int eventid2 { get; set; }
        public int eventid3 { get; set; }
        public int eventid4 { get; set; }
        public int eventid5 { get; set; }
        /// <summary>
        /// Each nextroomN int is tied to the nextroomNflg string with the same N only by name;
        /// nothing keeps the two in step if one is changed later.
        /// </summary>
        public int nextroom1 { get; set; }
        public int nextroom2 { get; set; }
        public int nextroom3 { get; set; }
        public string nextroom1flg { get; set; }
        public string nextroom2flg { get; set; }
        public string nextroom3flg { get; set; }

        /// <summary>
        /// Parameter order is id, floorid, the two names, start, pos_x, pos_y, the five events, the
        /// three next rooms, then the three flags. For example, nextroom2 is the 14th argument and
        /// nextroom2flg the 17th. Neighbouring int arguments swapped by mistake still compile.
        /// </summary>
        public Room (int _id, int _floorid, string _name, string _dispname,
            int _start, int _pos_x, int _pos_y,              
            int _eventid1, int _eventid2, int _eventid3, int _eventid4, int _eventid5,
            int _nextroom1, int _nextroom2, int _nextroom3, 
            string _nextroom1flg, string _nextroom2flg, string _nextroom3flg) {

            this.id = _id;
            this.floorid = _floorid;
            this.name = _name;
            this.dispname = _dispname;
            this.start = _start;
            this.pos_x = _pos_x;
            this.pos_y = _pos_y;
            this.eventid1 = _eventid1;
            this.eventid2 = _eventid2;
            this.eventid3 = _eventid3;
            this.eventid4 = _eventid4;
            this.eventid5 = _eventid5;
            this.nextroom1 = _nextroom1;
            this.nextroom2 = _nextroom2;
            this.nextroom3 = _nextroom3;
            this.nextroom1flg = _nextroom1flg;
            this.nextroom2flg = _nextroom2flg;
            this.nextroom3flg = _nextroom3flg;
        }
    }
    /// <summary>
    /// Record of twenty-six values, mixing strings, a bool, ints and doubles. The constructor takes
    /// them in the same order the properties are declared.
    /// </summary>
    public class G_Uigis {
        public int id { get; set; }
        public string page { get; set; }
        public string modulename { get; set; }
        public string taskname { get; set; }
        /// <summary>
        /// visible is a bool while enabled is an int, so the two are not interchangeable, and
        /// enabled accepts any integer.
        /// </summary>
        public bool visible { get; set; } 
        public int enabled { get; set; }
        /// <summary>
        /// The initial position has three double components while the disp values that follow have
        /// only x and y.
        /// </summary>
        public double initial_x { get; set; }
        public double initial_y { get; set; }
        public double initial_z { get; set; }
        public double disp_x  { get; set; }
        public double disp_y  { get; set; }
        public string animation { get; set; }
        public int animation_time  { get; set; }
        public int animation_wait  { get; set; }
        public int animation_loop  { get; set; }
        public int group_id  { get; set; }
        public string snd_click { get; set; }
        public string snd_cursor { get; set; }
        public int areawidth { get; set; }
        public int areaheight { get; set; }
        /// <summary>
        /// The constructor stores these three ints without comparing them, so initial_value may lie
        /// outside min_value..max_value and min_value may exceed max_value.
        /// </summary>
        public int initial_value { get; set; }
        public int max_value { get; set; }
        public int min_value { get; set; }
        public int help_time { get; set; }
        public string help_text { get; set; }
        public string hpaddress { get; set; }
        /// <summary>
        /// Twenty-six positional parameters. max_value comes before min_value, as the 22nd and 23rd
        /// arguments, so a caller thinking in min-then-max order swaps them with no compile error.
        /// help_text is the 25th argument, between the int help_time and the string hpaddress.
        /// </summary>
        public G_Uigis (int _id, string _page, string _modulename, string _taskname,
                        bool _visible, int _enabled, 
                        double _initial_x, double _initial_y, double _initial_z,
                        double _disp_x, double _disp_y,
                        string _animation, int _animation_time, int _animation_wait, int _animation_loop, int _group_id,
                        string _snd_click, string _snd_cursor,
                        int _areawidth, int _areaheight,
                        int _initial_value, int _max_value, int _min_value,
                        int _help_time, string _help_text, string _hpaddress) {
            this.id = _id;
            this.page = _page;
            this.modulename = _modulename;
            this.taskname = _taskname;
            this.visible = _visible;
            this.enabled = _enabled;
            this.initial_x = _initial_x;
            this.initial_y = _initial_y;
            this.initial_z = _initial_z;
            this.disp_x = _disp_x;
            this.disp_y = _disp_y;
            this.animation = _animation;
            this.animation_time = _animation_time;
            this.animation_wait = _animation_wait;
            this.animation_loop = _animation_loop;
            this.group_id = _group_id;
            this.snd_click = _snd_click;
            this.snd_cursor = _snd_cursor;
            this.areawidth = _areawidth;
            this.areaheight = _areaheight;
            this.initial_value = _initial_value;
            this.max_value = _max_value;
            this.min_value = _min_value;
            this.help_time = _help_time;
            this.help_text = _help_text;
            this.hpaddress = _hpaddress;
        }
    }

    /// <summary>
    /// Record of fifteen values: an int id, six strings for the asset, material and colours, an int
    /// size, two double spacings, two alignment strings and two bools.
    /// </summary>
    public class G_FontSetting {
        public int id { get; set; }
        public string taskname { get; set; }
        public string fontaset { get; set; }
        public string materialpreset { get; set; }
        /// <summary>
        /// The four colours are kept as raw strings; nothing here parses them, so a malformed value
        /// is stored as given and any failure surfaces only where it is read.
        /// </summary>
        public string fontcolor { get; set; }
        public string fontcolor_off { get; set; }
        public string fontcolor_over { get; set; }
        public string fontcolor_on { get; set; }
        public int fontsize { get; set; }
        public double space_char { get; set; }
        public double space_par { get; set; }
        public string alignment_side { get; set; }
        public string alignment_length { get; set; }
        public bool fontbold { get; set; }
        public bool fontitalic { get; set; }
        /// <summary>
        /// Arguments follow the declaration order. The 5th to 8th are the plain, off, over and on
        /// colour strings, and because they share a type, a misordering compiles silently.
        /// </summary>
        public G_FontSetting (int _id, string _taskname,string _fontaset,string _materialpreset,
                        string _fontcolor, string _fontcolor_off, string _fontcolor_over, string _fontcolor_on, 
                        int _fontsize, double _space_char, double _space_par,
                        string _alignment_side, string _alignment_length, 
                        bool _fontbold, bool _fontitalic) {
            this.id = _id;
            this.taskname = _taskname;
            this.fontaset = _fontaset;
            this.materialpreset = _materialpreset;
            this.fontcolor = _fontcolor;
            this.fontcolor_off = _fontcolor_off;
            this.fontcolor_over = _fontcolor_over;
            this.fontcolor_on = _fontcolor_on;
            this.fontsize = _fontsize;
            this.space_char = _space_char;
            this.space_par = _space_par;
            this.alignment_side = _alignment_side;
            this.alignment_length = _alignment_length;
            this.fontbold = _fontbold;
            this.fontitalic = _fontitalic;
        }
    }

    /// <summary>
    /// Holds ten item id slots and ten matching rate slots, paired only by the number in their
    /// names. The type does not relate the rates to each other, such as requiring them to total any
    /// amount.
    /// </summary>
    public class Treasure {
        public int id { get; set; }
        public string name { get; set; }
        public int itemid1 { get; set; }
        public int itemid2 { get; set; }
        public int itemid3 { get; set; }
        public int itemid4 { get; set; }
        public int itemid5 { get; set; }
        public int itemid6 { get; set; }
        public int itemid7 { get; set; }
        public int itemid8 { get; set; }
        public int itemid9 { get; set; }
        public int itemid10 { get; set; }
        /// <summary>
        /// The ten rate ints follow the ten item ids in the same 1-to-10 order, so itemidNrate
        /// belongs with itemidN.
        /// </summary>
        public int itemid1rate { get; set; }
        public int itemid2rate { get; set; }
        public int itemid3rate { get; set; }
        public int itemid4rate { get; set; }
        public int itemid5rate { get; set; }
        public int itemid6rate { get; set; }
        public int itemid7rate { get; set; }
        public int itemid8rate { get; set; }
        public int itemid9rate { get; set; }
        public int itemid10rate { get; set; }

        /// <summary>
        /// All ten item ids come before all ten rates rather than alternating. Tracing the count:
        /// id is 1st, name 2nd, itemid1 to itemid10 are 3rd to 12th, so itemid1rate is 13th and
        /// itemid3rate is 15th. Passing id, rate, id, rate pairs still compiles but stores rates as
        /// ids.
        /// </summary>
        public Treasure (int _id, string _name, int _itemid1, int _itemid2, int _itemid3, int _itemid4,
            int _itemid5, int _itemid6, int _itemid7, int _itemid8, int _itemid9, int _itemid10,
            int _itemid1rate, int _itemid2rate, int _itemid3rate, int _itemid4rate,
            int _itemid5rate, int _itemid6rate, int _itemid7rate, int _itemid8rate, int _itemid9rate, int _itemid10rate) {

            this.id = _id;
            this.name = _name;
            this.itemid1 = _itemid1;
            this.itemid2 = _itemid2;
            this.itemid3 = _itemid3;
            this.itemid4 = _itemid4;
            this.itemid5 = _itemid5;
            this.itemid6 = _itemid6;
            this.itemid7 = _itemid7;
            this.itemid8 = _itemid8;
            this.itemid9 = _itemid9;
            this.itemid10 = _itemid10;
            this.itemid1rate = _itemid1rate;
            this.itemid2rate = _itemid2rate;
            this.itemid3rate = _itemid3rate;
            this.itemid4rate = _itemid4rate;
            this.itemid5rate = _itemid5rate;
            this.itemid6rate = _itemid6rate;
            this.itemid7rate = _itemid7rate;
            this.itemid8rate = _itemid8rate;
            this.itemid9rate = _itemid9rate;
            this.itemid10rate = _itemid10rate;
        }
    }
    /// <summary>
    /// Same layout as Treasure, with skill ids in place of item ids: ten id slots, then ten rate
    /// slots paired by number.
    /// </summary>
    public class RewardSkill {
        public int id { get; set; }
        public string name { get; set; }
        public int skillid1 { get; set; }
        public int skillid2 { get; set; }
        public int skillid3 { get; set; }
        public int skillid4 { get; set; }
        public int skillid5 { get; set; }
        public int skillid6 { get; set; }
        public int skillid7 { get; set; }
        public int skillid8 { get; set; }
        public int skillid9 { get; set; }
        public int skillid10 { get; set; }
        public int skillid1rate { get; set; }
        public int skillid2rate { get; set; }
        public int skillid3rate { get; set; }
        public int skillid4rate { get; set; }
        public int skillid5rate { get; set; }
        public int skillid6rate { get; set; }
        public int skillid7rate { get; set; }
        public int skillid8rate { get; set; }
        public int skillid9rate { get; set; }
        public int skillid10rate { get; set; }

        /// <summary>
        /// Same argument order as the Treasure constructor: id, name, skillid1 to skillid10 as the
        /// 3rd to 12th arguments, then skillid1rate to skillid10rate as the 13th to 22nd.
        /// </summary>
        public RewardSkill (int _id, string _name, int _skillid1, int _skillid2, int _skillid3, int _skillid4,
            int _skillid5, int _skillid6, int _skillid7, int _skillid8, int _skillid9, int _skillid10,
            int _skillid1rate, int _skillid2rate, int _skillid3rate, int _skillid4rate,
            int _skillid5rate, int _skillid6rate, int _skillid7rate, int _skillid8rate, int _skillid9rate, int _skillid10rate) {

            this.id = _id;
            this.name = _name;
            this.skillid1 = _skillid1;
            this.skillid2 = _skillid2;
            this.skillid3 = _skillid3;
            this.skillid4 = _skillid4;
            this.skillid5 = _skillid5;
            this.skillid6 = _skillid6;
            this.skillid7 = _skillid7;
            this.skillid8 = _skillid8;
            this.skillid9 = _skillid9;
            this.skillid10 = _skillid10;
            this.skillid1rate = _skillid1rate;
            this.skillid2rate = _skillid2rate;
            this.skillid3rate = _skillid3rate;
            this.skillid4rate = _skillid4rate;
            this.skillid5rate = _skillid5rate;
            this.skillid6rate = _skillid6rate;
            this.skillid7rate = _skillid7rate;
            this.skillid8rate = _skillid8rate;
            this.skillid9rate = _skillid9rate;
            this.skillid10rate = _skillid10rate;
        }
    }
    /// <summary>
    /// Record of twenty-two values: four strings after id and name, then sixteen ints, ending with
    /// textid.
    /// </summary>
    public class Item {
        public int id { get; set; }
        public string name { get; set; }
        public string dispname { get; set; }
        public string icon { get; set; }
        public string iconl { get; set; }
        public string se { get; set; }
        /// <summary>
        /// Typed as int rather than bool, so the constructor accepts any integer here.
        /// </summary>
        public int consumable { get; set; }
        public int value1 { get; set; }
        public int value2 { get; set; }
        public int value3 { get; set; }
        public int heal { get; set; }
        public int food { get; set; }
        public int atk { get; set; }
        public int def { get; set; }
        public int buffturn { get; set; }
        public int debuffturn { get; set; }
        public int antichaos { get; set; }
        public int antifood { get; set; }
        public int antipoison { get; set; }
        public int atkcounttoap { get; set; }
        public int loock { get; set; }
        public int textid { get; set; }

        /// <summary>
        /// Twenty-two positional parameters in property order. After the six leading values, the
        /// 7th to 22nd arguments are all int, so any two can be swapped without a compile error.
        /// For example, heal is the 11th and food the 12th.
        /// </summary>
        public Item (int _id, string _name, string _dispname, string _icon, string _iconl,
                string _se, int _consumable, int _value1, int _value2, int _value3, int _heal, int _food, 
                int _atk, int _def, int _buffturn, int _debuffturn, int _antichaos, int _antifood, int _antipoison, 
                int _atkcounttoap, int _loock, int _textid) {
            this.id = _id;
            this.name = _name;
            this.dispname = _dispname;
            this.icon = _icon;
            this.iconl = _iconl;
            this.se = _se;
            this.consumable = _consumable;
            this.value1 = _value1;
            this.value2 = _value2;
            this.value3 = _value3;
            this.heal = _heal;
            this.food = _food;
            this.atk = _atk;
            this.def = _def;
            this.buffturn = _buffturn;
            this.debuffturn = _debuffturn;
            this.antichaos = _antichaos;
            this.antifood = _antifood;
            this.antipoison = _antipoison;
            this.atkcounttoap = _atkcounttoap;
            this.loock = _loock;
            this.textid = _textid;
        }
    }
    /// <summary>
    /// The largest record here, with thirty-two values: id, typeid, two names, level, two icon
    /// strings, type, then twenty-four ints from ap through textid.
    /// </summary>
    public class Skill {
        public int id { get; set; }
        public int typeid { get; set; }
        public string name { get; set; }
        public string dispname { get; set; }
        public int level { get; set; }
        public string icon { get; set; }
        public string iconl { get; set; }
        public int type { get; set; }
        public int ap { get; set; }
        public int numberatk { get; set; }
        public int damage { get; set; }
        public int ignoredef { get; set; }
        public int drainhp { get; set; }
        public int poison { get; set; }
        public int defend { get; set; }
        public int avo { get; set; }
        public int defendvalue { get; set; }
        public int chargemultiplier { get; set; }
        public int healnumber { get; set; }
        public int turn { get; set; }
        public int atkbuff { get; set; }
        public int defbuff { get; set; }
        public int atkdebuff { get; set; }
        public int defdebuff { get; set; }
        public int resistdebuff { get; set; }
        public int nextturnapgain { get; set; }
        public int magicdamage { get; set; }
        public int skillusecount { get; set; }
        public int attackcount { get; set; }
        public int enemydebuff { get; set; }
        public int enemypoison { get; set; }
        public int textid { get; set; }

        /// <summary>
        /// Thirty-two positional parameters. Strings appear only as the 3rd, 4th, 6th and 7th
        /// arguments, so the run from ap (9th) to textid (32nd) is all int and gives no type check
        /// against misordering. For example, magicdamage is the 27th argument and enemypoison the
        /// 31st.
        /// </summary>
        public Skill (int _id , int _typeid, string _name, string _dispname, int _level, string _icon, string _iconl, int _type,
            int _ap, int _numberatk, int _damage, int _ignoredef, int _drainhp, int _poison, int _defend,
            int _avo, int _defendvalue, int _chargemultiplier, int _healnumber, int _turn, int _atkbuff, int _defbuff,
            int _atkdebuff,int _defdebuff, int _resistdebuff, int _nextturnapgain, int _magicdamage, 
            int _skillusecount, int _attackcount, int _enemydebuff, int _enemypoison, int _textid) {
            this.id = _id;
            this.typeid = _typeid;
            this.name = _name;
            this.dispname = _dispname;
            this.level = _level;
            this.icon = _icon;
            this.iconl = _iconl;
            this.type = _type;
            this.ap = _ap;
            this.numberatk = _numberatk;
            this.damage = _damage;
            this.ignoredef = _ignoredef;
            this.drainhp = _drainhp;
            this.poison = _poison;
            this.defend = _defend;
            this.avo = _avo;
            this.defendvalue = _defendvalue;
            this.chargemultiplier = _chargemultiplier;
            this.healnumber = _healnumber;
            this.turn = _turn;
            this.atkbuff = _atkbuff;
            this.defbuff = _defbuff;
            this.atkdebuff = _atkdebuff;
            this.defdebuff = _defdebuff;
            this.resistdebuff = _resistdebuff;
            this.nextturnapgain = _nextturnapgain;
            this.magicdamage = _magicdamage;
            this.skillusecount = _skillusecount;
            this.attackcount = _attackcount;
            this.enemydebuff = _enemydebuff;
            this.enemypoison = _enemypoison;
            this.textid = _textid;
        }
    }
}
