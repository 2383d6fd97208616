/*
 * Reads Import_Mapper_Detail rows, optionally filtered by a condition the caller writes, into a
 * DataSet table named Import_Mapper_Detail.
 */
using System;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 Import_Mapper_Detail (对应方案的明细：IMD_CSV_Col 系统字段，IMD_Sys_Col 文件列序号)
    /// </summary>
    public class ImportMapperDetailDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select IMD_Mapper_ID,IMD_CSV_Col,IMD_Sys_Col from Import_Mapper_Detail ");
            // An empty or all-space strWhere lists every row, and a null one throws at Trim; the
            // text follows "where" as it is, so it must not contain that keyword itself.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "Import_Mapper_Detail");
            return ds;
        }
    }
}
