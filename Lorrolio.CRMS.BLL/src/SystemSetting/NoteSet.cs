/*
 * Business wrapper over NoteSetDA for listing notes, setting one note's print flag and reading a
 * flag by class.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;


namespace Lorrolio.CRMS.BLL.SystemSetting
{
    public class NoteSet
    {
        private readonly NoteSetDA dal = new NoteSetDA();

        /// <summary>
        /// 获取系统中所有注释的信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllNote()
        {
            return dal.GetAllNote();
        }

        /// <summary>
        /// 设置某个注释的打印信息
        /// </summary>
        /// <param name="id">注释的Id</param>
        /// <param name="isSet">true：打印，false：不打印</param>
        /// <returns></returns>
        public bool UpdateNote(int id, bool isSet)
        {
            // The data layer takes the flag as text, so the boolean is mapped to "1" or "0" before
            // the update. The return value is whatever the data layer reports.
            if (isSet)
            {
                return dal.UpdateNote(id, "1");
            }
            else
            {
                return dal.UpdateNote(id, "0");
            }
        }

        /// <summary>
        /// 获得某个注释是否已经被打印
        /// </summary>
        /// <param name="classId">注释类别</param>
        /// <returns></returns>
        public bool GetClassFg(int classId)
        {
            // The flag is looked up by class ID, not by the note ID used in UpdateNote.
            return dal.GetClassFg(classId);
        }
    }
}
