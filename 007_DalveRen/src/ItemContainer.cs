/*
 * Keeps three strings alongside a mode and a control, both stored at construction. Add overwrites
 * all three slots in one call, and String1 to String3 each read or write a single slot, so either
 * path can fill them.
 */
using RentaRo.GUI.DpuControl;

namespace DalveRen
{
    public class ItemContainer
    {
        public enum MODE
        {
            _2_STANDARD = 0,
            _2_BOOL,
            _2_STRING1,
            _2_STRING2,
            _2_STRING3,
            _2_STRING4,
            _2_STRING5,
            _3_STRING5,
            _2_DATE
        }

        DpuControl _dpuControl;
        MODE _Mode;
        /// <summary>
        /// The array always has three slots, matching indices 0 to 2 of String1 to String3; any
        /// slot not yet set reads as null.
        /// </summary>
        string[] _List = new string[3];

        public ItemContainer(DpuControl dpuControl, MODE mode)
        {
            _Mode = mode;
            _dpuControl = dpuControl;
        }

        public void Add(string s1, string s2, string s3)
        {
            _List[0] = s1;
            _List[1] = s2;
            _List[2] = s3;
        }

        public string String1
        {
            get { return _List[0]; }
            set { _List[0] = value; }
        }

        public string String2
        {
            get { return _List[1]; }
            set { _List[1] = value; }
        }

        public string String3
        {
            get { return _List[2]; }
            set { _List[2] = value; }
        }
    }
}
