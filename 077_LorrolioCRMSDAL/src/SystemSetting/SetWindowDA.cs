using System;
using System.Text;
using Lorrolio.CRMS.Common ;
using System.Data;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    public class SetWindowDA
    {
        public static SqlHelper database = SqlHelper.GetInstance();
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string swProg, int swID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select count(1) from SETWINDOW where SW_PROG='{0}' AND SW_ID = {1} ", EscapeQuote(swProg), swID);
            return database.Exists(strSql.ToString());   ;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(SetwindowData model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SETWINDOW set ");
            strSql.Append("SW_SEQ = " + model.SwSeq + ",");
            string visibleFg = (model.SwShowFg == 1) ? "1" : "0";
            strSql.Append("SW_SHOW_FG = " + visibleFg + ",");
            if (model.SwWidth == -1)
            {
                strSql.AppendFormat(" SW_WIDTH=NULL ,");
            }
            else
            {
                strSql.Append("SW_WIDTH = " + model.SwWidth + ",");
            }
            strSql.AppendFormat(" SW_SHOW_NAME = '{0}' ", EscapeQuote(model.SwShowName) );

            strSql.AppendFormat(" where SW_PROG='{0}' AND  SW_ID = {1} ", EscapeQuote(model.SwProg), model.SwId);
            database.ExecuteNonquery(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public SetwindowData GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [SW_PROG],[SW_ID],[SW_SEQ],[SW_FIELD],[SW_NAME],[SW_SHOW_FG],[SW_WIDTH],[SW_TABLE],[SW_DEFAULT],[SW_SHOW_NAME] ");
            strSql.Append(" FROM SETWINDOW ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.AppendFormat(" ORDER BY SW_PROG,SW_SEQ ");
            SetwindowData ds = new SetwindowData();
            database.LoadData(strSql.ToString(), ds, "SETWINDOW");
            return ds;
        }

        public DataSet GeSWProgList()
        {
            StringBuilder strSql = new StringBuilder(@" SELECT DISTINCT SW_PROG ,UC_PROG_NM 
                            FROM SETWINDOW A INNER JOIN USER_CONTL_DEFINE B ON A.SW_PROG = B.UC_PROG ORDER BY SW_PROG");
            
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "ProgList");
            return ds;
        }
        /// <summary>
        /// 调整字段顺序（上移下移)
        /// </summary>
        public void AdjustSetSeq(string progID, string swID,OrderDirection direction)
        {
            int intDirection = (int)direction;
            database.ExecuteNonquery("AdjustWindowSetSeq", progID, swID, intDirection);
        }
        /// <summary>
        /// 改变显示状态
        /// </summary>
        public void ChangeVisible(string progID, string swID, bool visible)
        {
            int visibleValue = visible ? 1 : 0;
            database.ExecuteNonquery("ChangeWindowSetVisible", progID, swID, visibleValue);
        }

        /// <summary>
        /// 列表所显示的字段 (SW_SHOW_FG = 1)：表头 SW_NAME，数据列 SW_FIELD_SHOW，格式 SW_FIELD_FORMAT，对齐 SW_FIELD_HALIGN，排序表达式 SW_FIELD_SORT
        /// </summary>
        public DataTable GetUserSetWindowList(string swProg)
        {
            DataTable dt = new DataTable();
            database.LoadData(CommandType.Text, "SELECT SW_ID, SW_SEQ, SW_NAME, SW_FIELD_SHOW, SW_FIELD_FORMAT, SW_FIELD_HALIGN, SW_FIELD_SORT FROM SETWINDOW WHERE SW_PROG = @SW_PROG AND SW_SHOW_FG = 1 ORDER BY SW_SEQ", ref dt, SqlHelperExtensions.Param("@SW_PROG", swProg));
            return dt;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
