/*
 * Business layer for per-user list columns. Each method makes one call on the shared SetWindowDA
 * to read the shown, hidden or all fields of a program, add or remove a user's field, or move it
 * up or down.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SetWindowBL (列表的显示字段)
    /// </summary>
    public class SetWindowBL
    {
        private readonly SetWindowDA dal = new SetWindowDA();

        /// <summary>
        /// 用户在程序 swProg 的列表所显示的字段：用户设过的依其顺序，没设过时为程序显示的字段，依 SW_SEQ 排序
        /// </summary>
        public DataTable GetUserSetWindowList(string swProg, string userId)
        {
            // The user's saved order wins; the program's default shown fields sorted by SW_SEQ
            // apply only when the user has saved none.
            return dal.GetUserSetWindowList(swProg, userId);
        }

        /// <summary>
        /// 程序中用户的列表没有显示的字段
        /// </summary>
        public DataTable GetSetWindowList(string swProg, string userId)
        {
            // The complement of GetUserSetWindowList, giving the fields a user could still add.
            return dal.GetSetWindowList(swProg, userId);
        }

        /// <summary>
        /// 有字段设定的程序 (SW_PROG, UC_PROG_NM)
        /// </summary>
        public DataSet GetSWProgList()
        {
            return dal.GeSWProgList();
        }

        /// <summary>
        /// Adds field swID to the user's shown columns for program swProg.
        /// </summary>
        public void AddUserSet(string userId, string swProg, string swID)
        {
            dal.AddUserSet(userId, swProg, swID);
        }

        /// <summary>
        /// Removes field swID from the user's shown columns for program swProg.
        /// </summary>
        public void DeleteUserSet(string userId, string swProg, string swID)
        {
            dal.DeleteUserSet(userId, swProg, swID);
        }

        /// <summary>
        /// 字段上移、下移；不能再移时返回 false
        /// </summary>
        public bool AdjustUserSetSeq(string userId, string swProg, string swID, OrderDirection direction)
        {
            // A false result means the field is already first or last in that direction.
            return dal.AdjustUserSetSeq(userId, swProg, swID, direction);
        }
    
        /// <summary>
        /// 程序中用户的列表显示的字段 (SW_ID, SW_NAME ...)，同 GetUserSetWindowList
        /// </summary>
        public DataTable GetListByUser(string swProg, string userId)
        {
            // Only an alias, so both names always return the same table.
            return GetUserSetWindowList(swProg, userId);
        }

        /// <summary>
        /// 程序 swProg 的全部字段
        /// </summary>
        public DataTable GetAllList(string swProg)
        {
            return dal.GetAllList(swProg);
        }
}
}
