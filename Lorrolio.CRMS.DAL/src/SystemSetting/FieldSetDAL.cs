/*
 * Reads and updates per-program field display settings in FIELD_SET. FS_SHOWN 0 means hidden, any
 * other value means shown, and Set never changes rows with value 2. Field captions are language
 * keys, which IsExist resolves through MUTI_LANGUAGE.
 */
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 FIELD_SET (画面栏位的显示设定)
    /// </summary>
    public class FieldSetDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Replaces a null value with DBNull so the parameter is still sent.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? System.DBNull.Value);
        }

        /// <summary>
        /// 程序的栏位 (FS_ID, FS_FIELD, FS_CAPTION, FS_SHOWN, FS_RES)：shown 为 true 时取显示的 (FS_SHOWN 1、2)，否则取不显示的
        /// </summary>
        public DataTable GetList(int progId, bool shown)
        {
            DataTable dt = null;
            // Only the FS_SHOWN filter is built from the bool. Ordering by FS_ORDER and then FS_ID
            // gives a fixed order even when FS_ORDER values tie.
            database.LoadData(CommandType.Text, "SELECT FS_ID, FS_FIELD, FS_CAPTION, FS_SHOWN, FS_RES FROM FIELD_SET WHERE FS_PROG_ID = @PROG_ID AND "
                + (shown ? "FS_SHOWN <> 0" : "FS_SHOWN = 0") + " ORDER BY FS_ORDER, FS_ID", ref dt, Param("@PROG_ID", progId));
            return dt;
        }

        /// <summary>
        /// 设为显示或不显示 (总是显示的栏位不变)，返回修改的笔数
        /// </summary>
        public int Set(int progId, int id, bool shown)
        {
            // Because of the FS_SHOWN <> 2 test, a request on such a field returns 0 instead of
            // changing it.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE FIELD_SET SET FS_SHOWN = @SHOWN WHERE FS_PROG_ID = @PROG_ID AND FS_ID = @ID AND FS_SHOWN <> 2",
                Param("@SHOWN", shown ? 1 : 0), Param("@PROG_ID", progId), Param("@ID", id));
        }

        /// <summary>
        /// 栏位名称的语言KEY，没有时返回 string.Empty
        /// </summary>
        public string GetCaptionLanKey(int progId, int id)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT FS_CAPTION FROM FIELD_SET WHERE FS_PROG_ID = @PROG_ID AND FS_ID = @ID", ref dt, Param("@PROG_ID", progId), Param("@ID", id));
            return dt == null || dt.Rows.Count == 0 ? string.Empty : dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 同一程序的另一个栏位 (语言KEY不是 lanKey) 在该语言下是否已有同样的名称
        /// </summary>
        public bool IsExist(string lanKey, int lanId, string name, int progId)
        {
            DataTable dt = null;
            // Counts other fields of the same program whose caption text in language lanId equals
            // name. The field's own key is excluded, so keeping a field's current name is not
            // reported as a clash.
            database.LoadData(CommandType.Text, @"SELECT COUNT(1) FROM FIELD_SET F INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = F.FS_CAPTION
 WHERE F.FS_PROG_ID = @PROG_ID AND F.FS_CAPTION <> @KEY AND L.Lan_ID = @LAN_ID AND L.Lan_Value = @NAME", ref dt,
                Param("@PROG_ID", progId), Param("@KEY", lanKey), Param("@LAN_ID", lanId), Param("@NAME", name));
            return dt != null && dt.Rows.Count > 0 && System.Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
