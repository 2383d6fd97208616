/*
 * Carries three strings and two ints as a plain object with get/set properties, with no checks,
 * conversion or shared state, and no link to a DataSet.
 */
namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// ShortCutMenu 的摘要说明。
    /// </summary>
    public class ShortCutMenuData
    {
        /// <summary>
        /// The constructor assigns nothing, so a new instance has null strings and zero ints until
        /// each property is set.
        /// </summary>
        private string _menucode;
        private int _ptcode;
        private int _menusqe;
        private string _user_id;
        private string _mdefault;

        public string MenuCode
        {
            get
            {
                return _menucode;
            }
            set
            {
                _menucode = value;
            }
        }

        public int PtCode
        {
            get
            {
                return _ptcode;
            }
            set
            {
                _ptcode = value;
            }
        }

        public int MenuSqe
        {
            get
            {
                return _menusqe;
            }
            set
            {
                _menusqe = value;
            }
        }

        public string UserId
        {
            get
            {
                return _user_id;
            }
            set
            {
                _user_id = value;
            }
        }

        public string MDefault
        {
            get
            {
                return _mdefault;
            }
            set
            {
                _mdefault = value;
            }
        }

        /// <summary>
        /// Empty constructor; every value comes from the property setters.
        /// </summary>
        public ShortCutMenuData()
        {

        }
        
    }
}
