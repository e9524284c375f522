// Row classes of the arkadvdata database, as LoadDatabase reads them (the twin of SqliteModel.cs).
namespace CaltaDex {
    /// <summary>
    /// Holds an id, a name, a file name and two integers for volume and sample. SoundEffect and
    /// System_SE have the same five columns in the same order, so the three classes are filled in
    /// the same way.
    /// </summary>
    public class Ambientse {
        public int id { get; set; }
        public string name { get; set; }
        public string file_name { get; set; }
        public int volume_value { get; set; }
        public int sample_value { get; set; }

        /// <summary>
        /// Each argument goes to the property declared in the same position. A reader that passes
        /// columns by position must keep this order, because swapping volume_value and sample_value
        /// still compiles.
        /// </summary>
        public Ambientse (int _id, string _name, string _file_name, int _volume_value, int _sample_value) {
            this.id = _id;
            this.name = _name;
            this.file_name = _file_name;
            this.volume_value = _volume_value;
            this.sample_value = _sample_value;
        }
    }
    /// <summary>
    /// The start and display positions are doubles, while scale, anime_time, rotate, loop and delay
    /// are ints, and the easing is given by name as text.
    /// </summary>
    public class Anime_preset {
        public int id { get; set; }
        public string definedname { get; set; }
        public double initial_x { get; set; }
        public double initial_y { get; set; }
        public double disp_x { get; set; }
        public double disp_y { get; set; }
        public int scale_x { get; set; }
        public int scale_y { get; set; }
        public int anime_time { get; set; }
        public int rotate { get; set; }
        public int loop { get; set; }
        public int delay { get; set; }
        public string easingfunction { get; set; }

        /// <summary>
        /// Here loop is an int, while Motion_Effect keeps its loop as a bool, so the columns are
        /// not interchangeable between the two classes.
        /// </summary>
        public Anime_preset (int _id, string _definedname, double _initial_x, double _initial_y,
            double _disp_x, double _disp_y, int _scale_x, int _scale_y, int _anime_time, int _rotate,
            int _loop, int _delay, string _easingfunction) {
            this.id = _id;
            this.definedname = _definedname;
            this.initial_x = _initial_x;
            this.initial_y = _initial_y;
            this.disp_x = _disp_x;
            this.disp_y = _disp_y;
            this.scale_x = _scale_x;
            this.scale_y = _scale_y;
            this.anime_time = _anime_time;
            this.rotate = _rotate;
            this.loop = _loop;
            this.delay = _delay;
            this.easingfunction = _easingfunction;
        }
    }
    /// <summary>
    /// identity_value is a string here, but Body and Body_parts hold it as an int, so any
    /// comparison between them needs a conversion. The three path columns are ints, while
    /// text_color and backlog_image are text.
    /// </summary>
    public class Avgchar {
        public int id { get; set; }
        public string name { get; set; }
        public int group_value { get; set; }
        public string show_name { get; set; }
        public int stand_path { get; set; }
        public int face_path { get; set; }
        public int voice_path { get; set; }
        public string identity_value { get; set; }
        public string text_color { get; set; }
        public string backlog_image { get; set; }

        /// <summary>
        /// The arguments follow the property order, and show_name sits between group_value and
        /// stand_path.
        /// </summary>
        public Avgchar (int _id, string _name, int _group_value, string _show_name, int _stand_path,
            int _face_path, int _voice_path, string _identity_value, string _text_color, string _backlog_image) {
            this.id = _id;
            this.name = _name;
            this.group_value = _group_value;
            this.show_name = _show_name;
            this.stand_path = _stand_path;
            this.face_path = _face_path;
            this.voice_path = _voice_path;
            this.identity_value = _identity_value;
            this.text_color = _text_color;
            this.backlog_image = _backlog_image;
        }
    }
    /// <summary>
    /// file_path is an int, while color_filter and envsound_name are text, and x_position and
    /// y_position are whole numbers.
    /// </summary>
    public class BackGround {
        public int id { get; set; }
        public string name { get; set; }
        public string file_name { get; set; }
        public int file_path { get; set; }
        public int x_position { get; set; }
        public int y_position { get; set; }
        public string color_filter { get; set; }
        public string envsound_name { get; set; }

        public BackGround (int _id, string _name, string _file_name, int _file_path, int _x_position,
            int _y_position, string _color_filter, string _envsound_name) {
            this.id = _id;
            this.name = _name;
            this.file_name = _file_name;
            this.file_path = _file_path;
            this.x_position = _x_position;
            this.y_position = _y_position;
            this.color_filter = _color_filter;
            this.envsound_name = _envsound_name;
        }
    }
    /// <summary>
    /// Body's eighteen values, starting with id, are in the same order as the last eighteen
    /// parameters of GraphicDataSource's constructor, where id becomes body_id.
    /// </summary>
    public class Body {
        public int id { get; set; }
        public string stand_name { get; set; }
        public int identity_value { get; set; }
        public int parts1 { get; set; }
        public int parts2 { get; set; }
        public int parts3 { get; set; }
        public int parts4 { get; set; }
        public int parts5 { get; set; }
        public int parts6 { get; set; }
        public int parts7 { get; set; }
        public int parts8 { get; set; }
        public int parts9 { get; set; }
        public int parts10 { get; set; }
        public int parts11 { get; set; }
        public int parts12 { get; set; }
        public int parts13 { get; set; }
        public int parts14 { get; set; }
        public int parts15 { get; set; }

        /// <summary>
        /// The fifteen numbered part ids follow stand_name and identity_value, each copied to the
        /// property of the same number.
        /// </summary>
        public Body (int _id, string _stand_name, int _identity_value, int _parts1, int _parts2, int _parts3,
            int _parts4, int _parts5, int _parts6, int _parts7, int _parts8, int _parts9, int _parts10,
            int _parts11, int _parts12, int _parts13, int _parts14, int _parts15) {
            this.id = _id;
            this.stand_name = _stand_name;
            this.identity_value = _identity_value;
            this.parts1 = _parts1;
            this.parts2 = _parts2;
            this.parts3 = _parts3;
            this.parts4 = _parts4;
            this.parts5 = _parts5;
            this.parts6 = _parts6;
            this.parts7 = _parts7;
            this.parts8 = _parts8;
            this.parts9 = _parts9;
            this.parts10 = _parts10;
            this.parts11 = _parts11;
            this.parts12 = _parts12;
            this.parts13 = _parts13;
            this.parts14 = _parts14;
            this.parts15 = _parts15;
        }
    }
    /// <summary>
    /// A part row keyed by identity_value and parts_id. It has two pairs of integer positions, xpos
    /// and ypos and facexpos and faceypos, plus the file name and a region string.
    /// </summary>
    public class Body_parts {
        public int id { get; set; }
        public string name { get; set; }
        public int identity_value { get; set; }
        public int parts_id { get; set; }
        public string parts_file { get; set; }
        public int xpos { get; set; }
        public int ypos { get; set; }
        public int facexpos { get; set; }
        public int faceypos { get; set; }
        public string region { get; set; }

        /// <summary>
        /// Face_parts has the same constructor shape, except that body_id takes the place of
        /// identity_value.
        /// </summary>
        public Body_parts (int _id, string _name, int _identity_value, int _parts_id, string _parts_file,
            int _xpos, int _ypos, int _facexpos, int _faceypos, string _region) {
            this.id = _id;
            this.name = _name;
            this.identity_value = _identity_value;
            this.parts_id = _parts_id;
            this.parts_file = _parts_file;
            this.xpos = _xpos;
            this.ypos = _ypos;
            this.facexpos = _facexpos;
            this.faceypos = _faceypos;
            this.region = _region;
        }
    }
    /// <summary>
    /// halfway_loop is a bool, while loop_position is an int. button_index, bgm_title and
    /// title_call are carried alongside the file and its volume.
    /// </summary>
    public class BgmMode {
        public int id { get; set; }
        public string name { get; set; }
        public string file_name { get; set; }
        public bool halfway_loop { get; set; }
        public int loop_position { get; set; }
        public int button_index { get; set; }
        public string bgm_title { get; set; }
        public int volume_value { get; set; }
        public int title_call { get; set; }

        /// <summary>
        /// volume_value is the eighth argument here, not the fourth as in the sound effect rows, so
        /// these constructors cannot be called with the same argument list.
        /// </summary>
        public BgmMode (int _id, string _name, string _file_name, bool _halfway_loop, int _loop_position,
            int _button_index, string _bgm_title, int _volume_value, int _title_call) {
            this.id = _id;
            this.name = _name;
            this.file_name = _file_name;
            this.halfway_loop = _halfway_loop;
            this.loop_position = _loop_position;
            this.button_index = _button_index;
            this.bgm_title = _bgm_title;
            this.volume_value = _volume_value;
            this.title_call = _title_call;
        }
    }
    /// <summary>
    /// chara_value, image_name, thumbnail_image, view_value and view_difference have the same order
    /// and types as the parameters of GalleryVisualList's constructor. mode_image comes after them.
    /// </summary>
    public class CgMode {
        public int id { get; set; }
        public int chara_value { get; set; }
        public string image_name { get; set; }
        public string thumbnail_image { get; set; }
        public int view_value { get; set; }
        public int view_difference { get; set; }
        public string mode_image { get; set; }

        /// <summary>
        /// The seven arguments are copied in order, with the id first.
        /// </summary>
        public CgMode (int _id, int _chara_value, string _image_name, string _thumbnail_image,
            int _view_value, int _view_difference, string _mode_image) {
            this.id = _id;
            this.chara_value = _chara_value;
            this.image_name = _image_name;
            this.thumbnail_image = _thumbnail_image;
            this.view_value = _view_value;
            this.view_difference = _view_difference;
            this.mode_image = _mode_image;
        }
    }
    /// <summary>
    /// The spellings charaid and viewvalue have no underscore, unlike chara_value and view_value in
    /// CgMode, so any mapping by property name must use these exact names.
    /// </summary>
    public class CgParts {
        public int id { get; set; }
        public int charaid { get; set; }
        public int viewvalue { get; set; }
        public string image_name { get; set; }
        public int parts_id1 { get; set; }
        public int parts_id2 { get; set; }
        public int parts_id3 { get; set; }
        public int parts_id4 { get; set; }
        public int parts_id5 { get; set; }
        public int parts_id6 { get; set; }
        public int parts_id7 { get; set; }
        public int parts_id8 { get; set; }
        public int parts_id9 { get; set; }
        public int parts_id10 { get; set; }
        public int parts_id11 { get; set; }
        public int parts_id12 { get; set; }
        public int parts_id13 { get; set; }
        public int parts_id14 { get; set; }
        public int parts_id15 { get; set; }

        /// <summary>
        /// The arguments are an image name followed by fifteen numbered part ids, each copied to
        /// the parts_id property of the same number.
        /// </summary>
        public CgParts (int _id, int _charaid, int _viewvalue, string _image_name, int _parts_id1,
            int _parts_id2, int _parts_id3, int _parts_id4, int _parts_id5, int _parts_id6, int _parts_id7,
            int _parts_id8, int _parts_id9, int _parts_id10, int _parts_id11, int _parts_id12,
            int _parts_id13, int _parts_id14, int _parts_id15) {
            this.id = _id;
            this.charaid = _charaid;
            this.viewvalue = _viewvalue;
            this.image_name = _image_name;
            this.parts_id1 = _parts_id1;
            this.parts_id2 = _parts_id2;
            this.parts_id3 = _parts_id3;
            this.parts_id4 = _parts_id4;
            this.parts_id5 = _parts_id5;
            this.parts_id6 = _parts_id6;
            this.parts_id7 = _parts_id7;
            this.parts_id8 = _parts_id8;
            this.parts_id9 = _parts_id9;
            this.parts_id10 = _parts_id10;
            this.parts_id11 = _parts_id11;
            this.parts_id12 = _parts_id12;
            this.parts_id13 = _parts_id13;
            this.parts_id14 = _parts_id14;
            this.parts_id15 = _parts_id15;
        }
    }
    /// <summary>
    /// Holds integer head coordinates on three axes for one image name.
    /// </summary>
    public class CgPartsPos {
        public int id { get; set; }
        public string image_name { get; set; }
        public int parts_head_x { get; set; }
        public int parts_head_y { get; set; }
        public int parts_head_z { get; set; }

        public CgPartsPos (int _id, string _image_name, int _parts_head_x, int _parts_head_y,
            int _parts_head_z) {
            this.id = _id;
            this.image_name = _image_name;
            this.parts_head_x = _parts_head_x;
            this.parts_head_y = _parts_head_y;
            this.parts_head_z = _parts_head_z;
        }
    }
    /// <summary>
    /// CharaData's ten columns, in this order and with these types, are the first ten parameters of
    /// GraphicDataSource's constructor. bgfilter is the only bool among them.
    /// </summary>
    public class CharaData {
        public int id { get; set; }
        public string name { get; set; }
        public string stand_name { get; set; }
        public int chara_value { get; set; }
        public string backlog_image { get; set; }
        public int x_position { get; set; }
        public int y_position { get; set; }
        public int z_axis { get; set; }
        public bool bgfilter { get; set; }
        public string effect_name { get; set; }

        /// <summary>
        /// x_position, y_position and z_axis are ints here, unlike the double positions in
        /// Effect_Option.
        /// </summary>
        public CharaData (int _id, string _name, string _stand_name, int _chara_value, string _backlog_image,
            int _x_position, int _y_position, int _z_axis, bool _bgfilter, string _effect_name) {
            this.id = _id;
            this.name = _name;
            this.stand_name = _stand_name;
            this.chara_value = _chara_value;
            this.backlog_image = _backlog_image;
            this.x_position = _x_position;
            this.y_position = _y_position;
            this.z_axis = _z_axis;
            this.bgfilter = _bgfilter;
            this.effect_name = _effect_name;
        }
    }
    /// <summary>
    /// Apart from id, every column is text, including dialog_type, define, button_type and
    /// language.
    /// </summary>
    public class Dialog_msg {
        public int id { get; set; }
        public string dialog_type { get; set; }
        public string define { get; set; }
        public string button_type { get; set; }
        public string message { get; set; }
        public string language { get; set; }

        public Dialog_msg (int _id, string _dialog_type, string _define, string _button_type, string _message,
            string _language) {
            this.id = _id;
            this.dialog_type = _dialog_type;
            this.define = _define;
            this.button_type = _button_type;
            this.message = _message;
            this.language = _language;
        }
    }
    /// <summary>
    /// The property names are camelCase, unlike the other rows. easingTime is an int and
    /// easingFunction is a name given as text.
    /// </summary>
    public class Easing {
        public int id { get; set; }
        public string easingName { get; set; }
        public string easingFunction { get; set; }
        public int easingTime { get; set; }

        public Easing (int _id, string _easingName, string _easingFunction, int _easingTime) {
            this.id = _id;
            this.easingName = _easingName;
            this.easingFunction = _easingFunction;
            this.easingTime = _easingTime;
        }
    }
    /// <summary>
    /// The positions are doubles here, while Motion_Effect and BackGround hold theirs as ints.
    /// </summary>
    public class Effect_Option {
        public int id { get; set; }
        public string effect_name { get; set; }
        public double x_position { get; set; }
        public double y_position { get; set; }

        public Effect_Option (int _id, string _effect_name, double _x_position, double _y_position) {
            this.id = _id;
            this.effect_name = _effect_name;
            this.x_position = _x_position;
            this.y_position = _y_position;
        }
    }
    /// <summary>
    /// Holds an id, a name and a file name.
    /// </summary>
    public class Effector {
        public int id { get; set; }
        public string name { get; set; }
        public string file_name { get; set; }

        public Effector (int _id, string _name, string _file_name) {
            this.id = _id;
            this.name = _name;
            this.file_name = _file_name;
        }
    }
    /// <summary>
    /// Has the same fifteen-part layout as Body, with face_name and body_id in the places where
    /// Body has stand_name and identity_value.
    /// </summary>
    public class Face {
        public int id { get; set; }
        public string name { get; set; }
        public string face_name { get; set; }
        public int body_id { get; set; }
        public int parts1 { get; set; }
        public int parts2 { get; set; }
        public int parts3 { get; set; }
        public int parts4 { get; set; }
        public int parts5 { get; set; }
        public int parts6 { get; set; }
        public int parts7 { get; set; }
        public int parts8 { get; set; }
        public int parts9 { get; set; }
        public int parts10 { get; set; }
        public int parts11 { get; set; }
        public int parts12 { get; set; }
        public int parts13 { get; set; }
        public int parts14 { get; set; }
        public int parts15 { get; set; }

        /// <summary>
        /// The arguments follow the property order, and name comes before face_name.
        /// </summary>
        public Face (int _id, string _name, string _face_name, int _body_id, int _parts1, int _parts2,
            int _parts3, int _parts4, int _parts5, int _parts6, int _parts7, int _parts8, int _parts9,
            int _parts10, int _parts11, int _parts12, int _parts13, int _parts14, int _parts15) {
            this.id = _id;
            this.name = _name;
            this.face_name = _face_name;
            this.body_id = _body_id;
            this.parts1 = _parts1;
            this.parts2 = _parts2;
            this.parts3 = _parts3;
            this.parts4 = _parts4;
            this.parts5 = _parts5;
            this.parts6 = _parts6;
            this.parts7 = _parts7;
            this.parts8 = _parts8;
            this.parts9 = _parts9;
            this.parts10 = _parts10;
            this.parts11 = _parts11;
            this.parts12 = _parts12;
            this.parts13 = _parts13;
            this.parts14 = _parts14;
            this.parts15 = _parts15;
        }
    }
    /// <summary>
    /// Has the same columns as Body_parts, except that body_id stands where Body_parts has
    /// identity_value.
    /// </summary>
    public class Face_parts {
        public int id { get; set; }
        public string name { get; set; }
        public int body_id { get; set; }
        public int parts_id { get; set; }
        public string parts_file { get; set; }
        public int xpos { get; set; }
        public int ypos { get; set; }
        public int facexpos { get; set; }
        public int faceypos { get; set; }
        public string region { get; set; }

        public Face_parts (int _id, string _name, int _body_id, int _parts_id, string _parts_file, int _xpos,
            int _ypos, int _facexpos, int _faceypos, string _region) {
            this.id = _id;
            this.name = _name;
            this.body_id = _body_id;
            this.parts_id = _parts_id;
            this.parts_file = _parts_file;
            this.xpos = _xpos;
            this.ypos = _ypos;
            this.facexpos = _facexpos;
            this.faceypos = _faceypos;
            this.region = _region;
        }
    }
    /// <summary>
    /// inisetflag is a bool, while inisetvalue is kept as text within each task_group and taskname.
    /// </summary>
    public class IniSetting {
        public int id { get; set; }
        public string task_group { get; set; }
        public string taskname { get; set; }
        public bool inisetflag { get; set; }
        public string inisetvalue { get; set; }

        public IniSetting (int _id, string _task_group, string _taskname, bool _inisetflag,
            string _inisetvalue) {
            this.id = _id;
            this.task_group = _task_group;
            this.taskname = _taskname;
            this.inisetflag = _inisetflag;
            this.inisetvalue = _inisetvalue;
        }
    }
    /// <summary>
    /// loop is a bool here, while Anime_preset stores its loop as an int.
    /// </summary>
    public class Motion_Effect {
        public int id { get; set; }
        public string name { get; set; }
        public string file_name { get; set; }
        public int x_position { get; set; }
        public int y_position { get; set; }
        public bool loop { get; set; }

        public Motion_Effect (int _id, string _name, string _file_name, int _x_position, int _y_position,
            bool _loop) {
            this.id = _id;
            this.name = _name;
            this.file_name = _file_name;
            this.x_position = _x_position;
            this.y_position = _y_position;
            this.loop = _loop;
        }
    }
    /// <summary>
    /// Both value columns are strings, unlike the int path columns in Avgchar and BackGround.
    /// </summary>
    public class Rootpath {
        public int id { get; set; }
        public string root_value { get; set; }
        public string root_path { get; set; }

        public Rootpath (int _id, string _root_value, string _root_path) {
            this.id = _id;
            this.root_value = _root_value;
            this.root_path = _root_path;
        }
    }
    /// <summary>
    /// script_name and label_name are both text, next to the title, scene text, thumbnail and
    /// view_value.
    /// </summary>
    public class RpMode {
        public int id { get; set; }
        public int chara_value { get; set; }
        public string label_name { get; set; }
        public string script_name { get; set; }
        public string title_name { get; set; }
        public string scene_text { get; set; }
        public string thumbnail_image { get; set; }
        public int view_value { get; set; }

        public RpMode (int _id, int _chara_value, string _label_name, string _script_name, string _title_name,
            string _scene_text, string _thumbnail_image, int _view_value) {
            this.id = _id;
            this.chara_value = _chara_value;
            this.label_name = _label_name;
            this.script_name = _script_name;
            this.title_name = _title_name;
            this.scene_text = _scene_text;
            this.thumbnail_image = _thumbnail_image;
            this.view_value = _view_value;
        }
    }
    /// <summary>
    /// Has the same shape as Ambientse and System_SE: an id, a name, a file name, volume_value and
    /// sample_value.
    /// </summary>
    public class SoundEffect {
        public int id { get; set; }
        public string name { get; set; }
        public string file_name { get; set; }
        public int volume_value { get; set; }
        public int sample_value { get; set; }

        public SoundEffect (int _id, string _name, string _file_name, int _volume_value, int _sample_value) {
            this.id = _id;
            this.name = _name;
            this.file_name = _file_name;
            this.volume_value = _volume_value;
            this.sample_value = _sample_value;
        }
    }
    /// <summary>
    /// Has the same columns and constructor order as SoundEffect.
    /// </summary>
    public class System_SE {
        public int id { get; set; }
        public string name { get; set; }
        public string file_name { get; set; }
        public int volume_value { get; set; }
        public int sample_value { get; set; }

        public System_SE (int _id, string _name, string _file_name, int _volume_value, int _sample_value) {
            this.id = _id;
            this.name = _name;
            this.file_name = _file_name;
            this.volume_value = _volume_value;
            this.sample_value = _sample_value;
        }
    }
    /// <summary>
    /// Holds a group_value and two integers, sample_number and sample_value, but no file name
    /// column.
    /// </summary>
    public class Voice {
        public int id { get; set; }
        public string name { get; set; }
        public int group_value { get; set; }
        public int sample_number { get; set; }
        public int sample_value { get; set; }

        public Voice (int _id, string _name, int _group_value, int _sample_number, int _sample_value) {
            this.id = _id;
            this.name = _name;
            this.group_value = _group_value;
            this.sample_number = _sample_number;
            this.sample_value = _sample_value;
        }
    }
    // uigis has the columns of G_Uigis; LoadDatabase hands enabled and the animation flags over as bools.
    public class Uigis : G_Uigis {
        /// <summary>
        /// Hands enabled, animation_wait and animation_loop to the base as 1 for true and 0 for
        /// false, so an enabled row reaches G_Uigis as 1. visible is passed on as a bool without
        /// conversion.
        /// </summary>
        public Uigis (int _id, string _page, string _modulename, string _taskname,
                        bool _visible, bool _enabled,
                        double _initial_x, double _initial_y, double _initial_z,
                        double _disp_x, double _disp_y,
                        string _animation, int _animation_time, bool _animation_wait, bool _animation_loop, int _group_id,
                        string _snd_click, string _snd_cursor,
                        int _areawidth, int _areaheight,
                        int _initial_value, int _max_value, int _min_value,
                        int _help_time, string _help_text, string _hpaddress)
            : base(_id, _page, _modulename, _taskname, _visible, _enabled ? 1 : 0,
                   _initial_x, _initial_y, _initial_z, _disp_x, _disp_y,
                   _animation, _animation_time, _animation_wait ? 1 : 0, _animation_loop ? 1 : 0, _group_id,
                   _snd_click, _snd_cursor, _areawidth, _areaheight,
                   _initial_value, _max_value, _min_value, _help_time, _help_text, _hpaddress) {
        }
    }
    // fontsetting has the columns of G_FontSetting except fontbold and fontitalic.
    public class FontSetting : G_FontSetting {
        /// <summary>
        /// Passes false for the two trailing base arguments, so every FontSetting built here has
        /// both of those base values set to false.
        /// </summary>
        public FontSetting (int _id, string _taskname, string _fontaset, string _materialpreset,
                        string _fontcolor, string _fontcolor_off, string _fontcolor_over, string _fontcolor_on,
                        int _fontsize, double _space_char, double _space_par,
                        string _alignment_side, string _alignment_length)
            : base(_id, _taskname, _fontaset, _materialpreset, _fontcolor, _fontcolor_off, _fontcolor_over, _fontcolor_on,
                   _fontsize, _space_char, _space_par, _alignment_side, _alignment_length, false, false) {
        }
    }
    /// <summary>
    /// Has no members, so an instance carries no data.
    /// </summary>
    public class SoundDatas {
    }
}
