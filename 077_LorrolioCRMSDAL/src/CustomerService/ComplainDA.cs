using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerService
{
    /// <summary>
    /// 数据访问类 投诉
    /// </summary>
    public class ComplainDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 投诉对象(部门)在各语言中的名称 (DEPT_ID, LAN_ID, LAN_VALUE)：部门名称为语言字串的 KEY 时取该语言的字串，否则取名称本身
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首、对 L.LAN_ID / L.LAN_VALUE 的条件</param>
        public DataTable GetObjList(string strWhere)
        {
            DataTable dt;
            database.LoadData(@"SELECT L.DEPT_ID, L.LAN_ID, L.LAN_VALUE FROM (
 SELECT D.DEPT_ID, S.Lan_ID AS LAN_ID, ISNULL(M.Lan_Value, D.DEPT_NAME) AS LAN_VALUE
 FROM DEPT D CROSS JOIN LANGUAGE_SET S LEFT JOIN MUTI_LANGUAGE M ON M.Lan_Key = D.DEPT_NAME AND M.Lan_ID = S.Lan_ID) L
 WHERE 1=1 " + strWhere + " ORDER BY L.LAN_VALUE", out dt);
            return dt;
        }
    }
}
