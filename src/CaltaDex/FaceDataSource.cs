/*
 * Holds one face definition as public fields: an id, two names, a body id, fifteen numbered
 * integer part slots and fifteen numbered string part slots. The constructor fills every integer
 * field and the three identifying fields from its nineteen arguments in the same order. The
 * fifteen string slots are left for callers to assign directly.
 */
using UnityEngine;

namespace CaltaDex
{
    public class FaceDataSource
    {
        public int    face_id          ;     //  ID              
        public string face_from_name   ;     //  差分元キャラ名  
        public string face_name        ;     //  顔             
        public int    face_body_id   ;     //  本体             
        public int    face_parts1    ;     //  眉             
        public int    face_parts2    ;     //  目             
        public int    face_parts3    ;     //  口             
        public int    face_parts4    ;     //  髪1            
        public int    face_parts5    ;     //  髪2            
        public int    face_parts6    ;     //  髪3            
        public int    face_parts7    ;     //  付属1          
        public int    face_parts8    ;     //  付属2          
        public int    face_parts9    ;     //  付属3          
        public int    face_parts10   ;
        public int    face_parts11   ;
        public int    face_parts12   ;
        public int    face_parts13   ;
        public int    face_parts14   ;
        public int    face_parts15   ;
        /// <summary>
        /// None of the fifteen string slots is a constructor parameter, so on a new instance each
        /// one is null until code assigns it.
        /// </summary>
        public string face_parts_str_1   ;
        public string face_parts_str_2   ;
        public string face_parts_str_3   ;
        public string face_parts_str_4   ;
        public string face_parts_str_5   ;
        public string face_parts_str_6   ;
        public string face_parts_str_7   ;
        public string face_parts_str_8   ;
        public string face_parts_str_9   ;
        public string face_parts_str_10  ;
        public string face_parts_str_11  ;
        public string face_parts_str_12  ;
        public string face_parts_str_13  ;
        public string face_parts_str_14  ;
        public string face_parts_str_15  ;

        /// <summary>
        /// Copies each argument unchanged into the field of the same name and checks nothing, so
        /// negative ids, zero part numbers or null names are stored as given. All fifteen part
        /// arguments are ints, so two swapped arguments still compile and land in the wrong slots.
        /// </summary>
        public FaceDataSource(int face_id, string face_from_name, string face_name, int face_body_id, int face_parts1, int face_parts2, int face_parts3, int face_parts4, int face_parts5, int face_parts6, int face_parts7, int face_parts8, int face_parts9, int face_parts10, int face_parts11, int face_parts12, int face_parts13, int face_parts14, int face_parts15)
        {
            this.face_id = face_id;
            this.face_from_name = face_from_name;
            this.face_name = face_name;
            this.face_body_id = face_body_id;
            this.face_parts1 = face_parts1;
            this.face_parts2 = face_parts2;
            this.face_parts3 = face_parts3;
            this.face_parts4 = face_parts4;
            this.face_parts5 = face_parts5;
            this.face_parts6 = face_parts6;
            this.face_parts7 = face_parts7;
            this.face_parts8 = face_parts8;
            this.face_parts9 = face_parts9;
            this.face_parts10 = face_parts10;
            this.face_parts11 = face_parts11;
            this.face_parts12 = face_parts12;
            this.face_parts13 = face_parts13;
            this.face_parts14 = face_parts14;
            this.face_parts15 = face_parts15;
        }     
    }
}
