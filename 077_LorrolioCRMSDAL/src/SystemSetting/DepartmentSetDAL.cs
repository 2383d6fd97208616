using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 DEPT (部门)；DEPT_LEADERS 为负责人员工编号，以逗号分隔
    /// </summary>
    public class DepartmentSetDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        private const string SELECT_DEPT = "SELECT DEPT_ID, DEPT_NAME, DEPT_PARENT, DEPT_PARENT_PATH, DEPT_LEVEL, DEPT_DESCR FROM DEPT ";

        /// <summary>
        /// 全部部门，上级在前
        /// </summary>
        public List<DepartmentSet> GetDeptStructInfo()
        {
            DataTable dt = null;
            database.LoadData(SELECT_DEPT + "ORDER BY DEPT_LEVEL, DEPT_ID", ref dt);
            List<DepartmentSet> list = new List<DepartmentSet>();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(ToModel(row));
            }
            return list;
        }

        /// <summary>
        /// 部门基本资料，没有时返回空的实体
        /// </summary>
        public DepartmentSet GetDeptBaseInfo(int deptId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, SELECT_DEPT + "WHERE DEPT_ID = @DEPT_ID", ref dt, new SqlParameter("@DEPT_ID", deptId));
            return dt.Rows.Count == 0 ? new DepartmentSet() : ToModel(dt.Rows[0]);
        }

        /// <summary>
        /// 员工是否为某个部门的负责人
        /// </summary>
        public bool IsPincipal(string empNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text,
                "SELECT COUNT(1) FROM DEPT WHERE N',' + ISNULL(DEPT_LEADERS, N'') + N',' LIKE N'%,' + @EMP_NO + N',%'",
                ref dt, new SqlParameter("@EMP_NO", SqlDbType.NVarChar, 20) { Value = (object)empNo ?? DBNull.Value });
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        private static DepartmentSet ToModel(DataRow row)
        {
            DepartmentSet model = new DepartmentSet();
            model.DEPT_ID = Method.FixToInt(row["DEPT_ID"]);
            model.DEPT_NAME = Method.FixToString(row["DEPT_NAME"]);
            model.DEPT_PARENT = Method.FixToInt(row["DEPT_PARENT"]);
            model.DEPT_PARENT_PATH = Method.FixToString(row["DEPT_PARENT_PATH"]);
            model.DEPT_LEVEL = Method.FixToInt(row["DEPT_LEVEL"]);
            model.DEPT_DESC = Method.FixToString(row["DEPT_DESCR"]);
            return model;
        }
    }
}
