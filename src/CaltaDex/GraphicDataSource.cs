/*
 * Holds one stand picture built from a charadata row and the body row at the same index. The
 * constructor takes both rows' values in their column order and keeps the names, the body id, the
 * identity value and the fifteen part ids. The body part file names are filled in after
 * construction, and faces are added to the list one by one.
 */
using System.Collections.Generic;

namespace CaltaDex
{
    /// <summary>
    /// One stand picture: a charadata row with the body row at the same index, the file names of
    /// the body parts (filled by LoadDatabase.RelationBodyParts) and the faces drawn on that body.
    /// </summary>
    public class GraphicDataSource
    {
        public string name            ;
        public string stand_name      ;
        /// <summary>
        /// The Body row's id, which the constructor receives right after effect_name.
        /// </summary>
        public int    body_id         ;
        public string body_stand_name ;
        /// <summary>
        /// Kept as an int, as in Body, although Avgchar holds its identity_value as a string.
        /// </summary>
        public int    identity_value  ;
        /// <summary>
        /// The part ids, copied from the Body row's parts1 to parts15 in the same order.
        /// </summary>
        public int    parts1          ;
        public int    parts2          ;
        public int    parts3          ;
        public int    parts4          ;
        public int    parts5          ;
        public int    parts6          ;
        public int    parts7          ;
        public int    parts8          ;
        public int    parts9          ;
        public int    parts10         ;
        public int    parts11         ;
        public int    parts12         ;
        public int    parts13         ;
        public int    parts14         ;
        public int    parts15         ;
        /// <summary>
        /// The constructor does not set these, so each one stays null until it is filled.
        /// </summary>
        public string body_parts1     ;
        public string body_parts2     ;
        public string body_parts3     ;
        public string body_parts4     ;
        public string body_parts5     ;
        public string body_parts6     ;
        public string body_parts7     ;
        public string body_parts8     ;
        public string body_parts9     ;
        public string body_parts10    ;
        public string body_parts11    ;
        public string body_parts12    ;
        public string body_parts13    ;
        public string body_parts14    ;
        public string body_parts15    ;
        /// <summary>
        /// Starts as an empty list rather than null, so faces can be added, or the list looped
        /// over, right after construction.
        /// </summary>
        public List<FaceDataSource> faceDataList = new List<FaceDataSource>();

        /// <summary>
        /// The parameters are CharaData's ten columns in its own order, followed by Body's eighteen
        /// columns with Body's id arriving as body_id. A caller that passes the two rows column by
        /// column must keep that sequence.
        /// </summary>
        public GraphicDataSource(int id, string name, string stand_name, int chara_value, string backlog_image, int x_position, int y_position, int z_axis, bool bgfilter, string effect_name, int body_id, string body_stand_name, int identity_value, int parts1, int parts2, int parts3, int parts4, int parts5, int parts6, int parts7, int parts8, int parts9, int parts10, int parts11, int parts12, int parts13, int parts14, int parts15)
        {
            this.name = name;
            this.stand_name = stand_name;
            this.body_id = body_id;
            this.body_stand_name = body_stand_name;
            this.identity_value = identity_value;
            this.parts1 = parts1;
            this.parts2 = parts2;
            this.parts3 = parts3;
            this.parts4 = parts4;
            this.parts5 = parts5;
            this.parts6 = parts6;
            this.parts7 = parts7;
            this.parts8 = parts8;
            this.parts9 = parts9;
            this.parts10 = parts10;
            this.parts11 = parts11;
            this.parts12 = parts12;
            this.parts13 = parts13;
            this.parts14 = parts14;
            this.parts15 = parts15;
        }
    }
}
