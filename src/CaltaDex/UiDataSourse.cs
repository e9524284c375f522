/*
 * Carries one UI layout entry as flat public fields. The constructor takes every column of the
 * entry, its two sound effects, its animation preset and its voice data, narrows positions to
 * float and keeps only the listed fields. Arguments are matched by position only, so callers must
 * pass them in the constructor's exact order.
 */
namespace CaltaDex
{
    /// <summary>
    /// One uigis row as the screens read it: its layout, with the file names of its click and
    /// cursor system SE and the voice data of its group (built by LoadDatabase.GetUigis).
    /// </summary>
    public class UiDataSourse
    {
        public string uigistaskname;
        public string uigismodulename;
        public bool   uigisvisible;
        /// <summary>
        /// Positions are stored as float for Unity vectors, so a double from the constructor keeps
        /// only float precision.
        /// </summary>
        public float  uigisinitialX;
        public float  uigisinitialY;
        public float  uigisinitialZ;
        public float  uigisdispX;
        public float  uigisdispY;
        /// <summary>
        /// Only the file names of the click and cursor sounds are kept; their identifier, volume
        /// and sample arguments are discarded.
        /// </summary>
        public string uigissndclickfileName;
        public string uigissndcursorfilename;
        public int    uigisareawidth;
        public int    uigisareaheight;
        /// <summary>
        /// The initial, maximum and minimum values are stored as passed, with no check that the
        /// initial value lies between the other two.
        /// </summary>
        public int    uigisinitialvalue;
        public int    uigismaxvalue;
        public int    uigisminvalue;
        public string uigishelptext;
        public string uigishpaddress;
        /// <summary>
        /// The voice values are kept, but the voice root path argument is not.
        /// </summary>
        public int    voicegroupvalue;
        public int    voicesamplenumber;
        public int    voicesamplevalue;

        /// <summary>
        /// Takes the row, its SE and its animation preset in the order GetUigis passes them; only
        /// the values the screens read are kept.
        /// </summary>
        public UiDataSourse(string uigistaskname, string uigismodulename, bool uigisvisible, int uigisenabled,
            double uigisinitialX, double uigisinitialY, double uigisinitialZ, double uigisdispX, double uigisdispY,
            int uigisanimationtime, int uigisanimationwait, int uigisanimationloop,
            string uigissndclick, string uigissndclickfileName, int uigissndclickvolume, int uigissndclicksample,
            string uigissndcursor, string uigissndcursorfilename, int uigissndcursorvolume, int uigissndcursorsample,
            int uigisareawidth, int uigisareaheight, int uigisinitialvalue, int uigismaxvalue, int uigisminvalue,
            int uigishelptime, string uigishelptext, string uigishpaddress,
            string animedefinedname, double animeinitialX, double animeinitialY, double animedispX, double animedispY,
            int animescaleX, int animescaleY, int animetime, int animerotate, int animeloop, int animedelay, string animeeasingfunction,
            int voicegroupvalue, int voicesamplenumber, int voicesamplevalue, string voicerootpath)
        {
            this.uigistaskname = uigistaskname;
            this.uigismodulename = uigismodulename;
            this.uigisvisible = uigisvisible;
            // The explicit cast rounds each double to the nearest float, and a value beyond float
            // range becomes infinity.
            this.uigisinitialX = (float)uigisinitialX;
            this.uigisinitialY = (float)uigisinitialY;
            this.uigisinitialZ = (float)uigisinitialZ;
            this.uigisdispX = (float)uigisdispX;
            this.uigisdispY = (float)uigisdispY;
            this.uigissndclickfileName = uigissndclickfileName;
            this.uigissndcursorfilename = uigissndcursorfilename;
            this.uigisareawidth = uigisareawidth;
            this.uigisareaheight = uigisareaheight;
            this.uigisinitialvalue = uigisinitialvalue;
            this.uigismaxvalue = uigismaxvalue;
            this.uigisminvalue = uigisminvalue;
            this.uigishelptext = uigishelptext;
            this.uigishpaddress = uigishpaddress;
            this.voicegroupvalue = voicegroupvalue;
            this.voicesamplenumber = voicesamplenumber;
            this.voicesamplevalue = voicesamplevalue;
        }
    }
}
