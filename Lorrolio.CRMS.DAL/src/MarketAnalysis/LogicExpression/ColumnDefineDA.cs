/*
 * Reads the categories and column definitions used to build customer-group conditions, plus the
 * operator list for a code type. A column belongs to a category through CAT_COL_REL, which is
 * joined on table name and column name rather than on COL_ID. ToModel maps every COLUMN_DEF row
 * the same way for both the list read and the single read.
 */
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.MarketAnalysis
{
    /// <summary>
    /// 数据访问类 CATEGORY_USAGE、COLUMN_DEF (经 CAT_COL_REL)：客户群条件的分类与字段
    /// </summary>
    public class ColumnDefineDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        public List<CategoryUsage> GetCategoryList()
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT CU_ID, CU_NM FROM CATEGORY_USAGE ORDER BY CU_ID", out dt);
            List<CategoryUsage> list = new List<CategoryUsage>();
            foreach (DataRow row in dt.Rows)
            {
                // Rows come in CU_ID order, and CU_ID goes through Method.FixToInt.
                list.Add(new CategoryUsage { CU_ID = Method.FixToInt(row["CU_ID"]), CU_NM = row["CU_NM"].ToString() });
            }
            return list;
        }

        public List<ColumnDefine> GetList(int categoryId)
        {
            DataTable dt;
            // A column appears once for each relation row that points at it in this category, and
            // results are ordered by COL_ID.
            database.LoadData(CommandType.Text, @"SELECT C.* FROM COLUMN_DEF C INNER JOIN CAT_COL_REL R ON R.CUC_COL_TBL_NM = C.COL_TBL_NM AND R.CUC_COL_NM = C.COL_NM
 WHERE R.CUC_CAT_ID = @CAT ORDER BY C.COL_ID", out dt, Param("@CAT", categoryId));
            List<ColumnDefine> list = new List<ColumnDefine>();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(ToModel(row));
            }
            return list;
        }

        public ColumnDefine GetModel(int columnId)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM COLUMN_DEF WHERE COL_ID = @ID", out dt, Param("@ID", columnId));
            // Returns null when no column has this id.
            return dt == null || dt.Rows.Count == 0 ? null : ToModel(dt.Rows[0]);
        }

        /// <summary>
        /// 代码类别 type 的运算符 (CDE_CODE 运算符、CDE_CODE_DESCR 其说明)
        /// </summary>
        public DataTable GetOperators(string type)
        {
            DataTable dt;
            // Operators are ordered by CDE_CODE_NUM, so the listed order follows the numeric code
            // rather than the operator text.
            database.LoadData(CommandType.Text, "SELECT CDE_CODE, CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @TYPE ORDER BY CDE_CODE_NUM", out dt, Param("@TYPE", type));
            return dt;
        }

        private static ColumnDefine ToModel(DataRow row)
        {
            ColumnDefine model = new ColumnDefine();
            model.COL_ID = Method.FixToInt(row["COL_ID"]);
            model.COL_TBL_NM = row["COL_TBL_NM"].ToString();
            model.COL_NM = row["COL_NM"].ToString();
            model.COL_BUS_NM = row["COL_BUS_NM"].ToString();
            model.COL_INT_TYP_CD = row["COL_INT_TYP_CD"].ToString();
            // COL_SQLFUNC keeps a NULL as null, while the other string columns become empty
            // strings through ToString.
            model.COL_SQLFUNC = row["COL_SQLFUNC"] == System.DBNull.Value ? null : row["COL_SQLFUNC"].ToString();
            model.COL_VALUE_CTRL_TYPE = row["COL_VALUE_CTRL_TYPE"].ToString();
            return model;
        }
    }
}
