/*
 * Serves the display settings of a program's fields. The two list methods fetch rows from the data
 * layer, split by the shown flag. WithNames then adds an FS_NAME column that holds each row's
 * FS_CAPTION key resolved through MutiLanguageHelper, so callers get captions in the current
 * language.
 */
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 FieldSetBL (画面栏位的显示设定)
    /// </summary>
    public class FieldSetBL
    {
        private readonly FieldSetDAL dal = new FieldSetDAL();

        /// <summary>
        /// 程序中不显示的栏位 (FS_ID, FS_FIELD, FS_CAPTION, FS_NAME 当前语言的名称, FS_SHOWN, FS_RES)
        /// </summary>
        public DataTable GetUnShownList(int progId)
        {
            return WithNames(dal.GetList(progId, false));
        }

        /// <summary>
        /// 程序中显示的栏位，列同 GetUnShownList
        /// </summary>
        public DataTable GetShownList(int progId)
        {
            return WithNames(dal.GetList(progId, true));
        }

        /// <summary>
        /// 设为显示 (true) 或不显示，有修改时返回 true
        /// </summary>
        public bool Set(int progId, int id, bool shown)
        {
            // Returns true only when the data layer reports at least one affected row, so a call
            // that changes nothing returns false.
            return dal.Set(progId, id, shown) > 0;
        }

        public string GetCaptionLanKey(int progId, int id)
        {
            return dal.GetCaptionLanKey(progId, id);
        }

        /// <summary>
        /// 同一程序的另一个栏位在该语言下是否已有同样的名称
        /// </summary>
        public bool IsExist(string lanKey, int lanId, string name, int progId)
        {
            return dal.IsExist(lanKey, lanId, name, progId);
        }

        /// <summary>
        /// A null table is returned unchanged. Otherwise the same table is changed in place and
        /// returned, so the data layer's columns must not already include FS_NAME, or Columns.Add
        /// throws.
        /// </summary>
        private static DataTable WithNames(DataTable dt)
        {
            if (dt != null)
            {
                dt.Columns.Add("FS_NAME", typeof(string));
                foreach (DataRow row in dt.Rows)
                {
                    row["FS_NAME"] = MutiLanguageHelper.GetMutillanguage(row["FS_CAPTION"].ToString());
                }
            }
            return dt;
        }
    }
}
