/*
 * Data access for customer complaints in the COMPLAINT table, and for the department names used as
 * complaint targets, all through one static SqlHelper. Reads return paged lists, a report, or a
 * single Complaint filled from its row by reflection. Writes build their parameters by reflection
 * from the COLUMNS list, so every name in that list must also be a Complaint property. Add and
 * Update stamp the times on the passed model before saving, while UpdateStatus uses the times
 * already in it.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerService;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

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
            // The CROSS JOIN pairs every department with every language, so 3 departments and 2
            // languages give 6 rows. ISNULL falls back to the department name when no
            // MUTI_LANGUAGE entry for that language uses the name as its key.
            database.LoadData(@"SELECT L.DEPT_ID, L.LAN_ID, L.LAN_VALUE FROM (
 SELECT D.DEPT_ID, S.Lan_ID AS LAN_ID, ISNULL(M.Lan_Value, D.DEPT_NAME) AS LAN_VALUE
 FROM DEPT D CROSS JOIN LANGUAGE_SET S LEFT JOIN MUTI_LANGUAGE M ON M.Lan_Key = D.DEPT_NAME AND M.Lan_ID = S.Lan_ID) L
 WHERE 1=1 " + strWhere + " ORDER BY L.LAN_VALUE", out dt);
            return dt;
        }

        /// <summary>
        /// Holds 28 names separated by ", ". Add turns this same text into both the column list and
        /// the VALUES list, and Params looks up a property of the same name for each entry.
        /// </summary>
        private const string COLUMNS = "CLP_KEY, CLP_TYPE, CLP_DATE, CLP_CUST_KEY, CLP_CUST_NAME, CLP_CUST_TEL, CLP_CONTACTS, CLP_CUST_COUNTRYID, CLP_PROVINCE_CD, CLP_CITY_CD, CLP_CUST_EMAIL, CLP_CUST_DETAIL_ADDR, CLP_SUBJECT, CLP_TARGET, CLP_TARGET_TYPE, CLP_PROD_TYPE_CD, CLP_PROB_TYPE, CLP_PROB_DESC, CLP_CMP_SOURCE, CLP_SOLUTION, CLP_DESC, CLP_STATUS, CLP_CURRENT_PROC_BY, CLP_EMP_NO, CLP_CREATE_BY, CLP_CREATE_DT, CLP_LST_MAINT_BY, CLP_LST_MAINT_DT";

        /// <summary>
        /// 投诉列表第 pageIndex 页 (COMPLAINT 别名 C)：类型、状态的名称 (CLP_TYPE_NAME, CLP_STATUS_NAME)、
        /// 投诉对象 (产品投诉为产品名称，CLP_TARGET_NAME)、建立人姓名 (CLP_EMP_NAME)
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首的条件</param>
        /// <param name="strJoin">排序或客制查询所需的 JOIN (别名 D、E、emp 等)</param>
        /// <param name="strSort">排序栏位与方向，如 "CLP_KEY DESC"；空或只有方向时按编号</param>
        public DataTable Get_CLP_List(int pageSize, int pageIndex, ref int recordCount, string strWhere, string strJoin, string strSort)
        {
            // The PRODUCT join applies only to rows with CLP_TYPE 0, where CLP_TARGET holds a
            // product number. strJoin comes after the fixed joins, so it can refer to their
            // aliases. The same text feeds both the count and the page query.
            string from = @" FROM COMPLAINT C
 LEFT JOIN CODE_DESCR CT ON CT.CDE_INT_TYP_CD = N'COMP_TYP_CD' AND CT.CDE_CODE = CAST(C.CLP_TYPE AS nvarchar(50))
 LEFT JOIN CODE_DESCR CS ON CS.CDE_INT_TYP_CD = N'COMP_STATE_CD' AND CS.CDE_CODE = CAST(C.CLP_STATUS AS nvarchar(50))
 LEFT JOIN PRODUCT CP ON C.CLP_TYPE = 0 AND CP.PROD_PROD_NO = C.CLP_TARGET
 LEFT JOIN EMPLOYEE CE ON CE.EMP_EMP_NO = C.CLP_EMP_NO " + strJoin + " WHERE 1=1 " + strWhere;
            // Counts all matches before paging, so the caller can work out the number of pages.
            recordCount = Convert.ToInt32(database.ExecuteScalar("SELECT COUNT(*)" + from));
            string sort = (strSort ?? "").Trim();
            // An empty sort becomes "C.CLP_KEY " (ascending by default), and a bare DESC becomes
            // "C.CLP_KEY DESC". Any other text is used as given.
            if (sort == "" || sort.ToUpper() == "DESC")
            {
                sort = "C.CLP_KEY " + sort;
            }
            // Pages start at 1. An index of 0 or below is treated as the first page, which keeps
            // the OFFSET from going negative.
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }
            DataTable dt;
            // Offset and size are written into the SQL as numbers; for example, pageIndex 2 with
            // pageSize 10 gives OFFSET 10 ROWS FETCH NEXT 10 ROWS ONLY. For a product complaint
            // whose target matches no product, the raw CLP_TARGET is shown.
            database.LoadData(@"SELECT C.*, CT.CDE_CODE_DESCR AS CLP_TYPE_NAME, CS.CDE_CODE_DESCR AS CLP_STATUS_NAME,
 CASE WHEN C.CLP_TYPE = 0 THEN ISNULL(CP.PROD_NAME, C.CLP_TARGET) ELSE C.CLP_TARGET END AS CLP_TARGET_NAME, CE.EMP_NAME AS CLP_EMP_NAME" + from
                + " ORDER BY " + sort + " OFFSET " + ((pageIndex - 1) * pageSize) + " ROWS FETCH NEXT " + pageSize + " ROWS ONLY", out dt);
            return dt;
        }

        /// <summary>
        /// 按编号取投诉 (CLP_ESCOWNER_NAME 为建立人姓名)，没有时返回null
        /// </summary>
        public Complaint GetModel(string clpKey)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT C.*, E.EMP_NAME AS CLP_ESCOWNER_NAME FROM COMPLAINT C LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = C.CLP_EMP_NO WHERE C.CLP_KEY = @CLP_KEY",
                out dt, Param("@CLP_KEY", clpKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            Complaint model = new Complaint();
            // Copies each column whose name matches a public property of Complaint, converting the
            // value with Convert.ChangeType. A DBNull column leaves the property at its default,
            // and a column with no property of the same name is ignored.
            foreach (System.Reflection.PropertyInfo pi in typeof(Complaint).GetProperties())
            {
                if (dt.Columns.Contains(pi.Name) && dr[pi.Name] != DBNull.Value)
                {
                    pi.SetValue(model, Convert.ChangeType(dr[pi.Name], pi.PropertyType), null);
                }
            }
            return model;
        }

        /// <summary>
        /// Makes one named parameter per COLUMNS entry by reading the property of the same name, so
        /// the output follows the order of COLUMNS.
        /// </summary>
        private static object[] Params(Complaint model)
        {
            string[] names = COLUMNS.Split(',');
            object[] param = new object[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i].Trim();
                object value = typeof(Complaint).GetProperty(name).GetValue(model, null);
                // A DateTime left at DateTime.MinValue counts as unset and is passed to Param as
                // null.
                if (value is DateTime && (DateTime)value == DateTime.MinValue)
                {
                    value = null;
                }
                param[i] = Param("@" + name, value);
            }
            return param;
        }

        /// <summary>
        /// 新增投诉 (建立时间为现在)
        /// </summary>
        public bool Add(Complaint model)
        {
            // This changes the caller's model: the creation and last-maintenance times both get
            // the same current time.
            model.CLP_CREATE_DT = DateTime.Now;
            model.CLP_LST_MAINT_DT = model.CLP_CREATE_DT;
            // Replace puts @ after each comma-space, and the leading @ covers the first name. For
            // example, "CLP_KEY, CLP_TYPE" becomes "@CLP_KEY, @CLP_TYPE".
            return database.ExecuteNonqueryWithParam("INSERT INTO COMPLAINT (" + COLUMNS + ") VALUES (@" + COLUMNS.Replace(", ", ", @") + ")", Params(model)) > 0;
        }

        /// <summary>
        /// 修改投诉的内容 (建立人、建立时间、当前处理人不变)
        /// </summary>
        public bool Update(Complaint model)
        {
            // Only the maintenance time is refreshed. Params still sends all 28 values, but the
            // statement does not set CLP_CURRENT_PROC_BY, CLP_EMP_NO, CLP_CREATE_BY or
            // CLP_CREATE_DT.
            model.CLP_LST_MAINT_DT = DateTime.Now;
            return database.ExecuteNonqueryWithParam(@"UPDATE COMPLAINT SET CLP_TYPE = @CLP_TYPE, CLP_DATE = @CLP_DATE, CLP_CUST_KEY = @CLP_CUST_KEY,
 CLP_CUST_NAME = @CLP_CUST_NAME, CLP_CUST_TEL = @CLP_CUST_TEL, CLP_CONTACTS = @CLP_CONTACTS, CLP_CUST_COUNTRYID = @CLP_CUST_COUNTRYID,
 CLP_PROVINCE_CD = @CLP_PROVINCE_CD, CLP_CITY_CD = @CLP_CITY_CD, CLP_CUST_EMAIL = @CLP_CUST_EMAIL, CLP_CUST_DETAIL_ADDR = @CLP_CUST_DETAIL_ADDR,
 CLP_SUBJECT = @CLP_SUBJECT, CLP_TARGET = @CLP_TARGET, CLP_TARGET_TYPE = @CLP_TARGET_TYPE, CLP_PROD_TYPE_CD = @CLP_PROD_TYPE_CD,
 CLP_PROB_TYPE = @CLP_PROB_TYPE, CLP_PROB_DESC = @CLP_PROB_DESC, CLP_CMP_SOURCE = @CLP_CMP_SOURCE, CLP_SOLUTION = @CLP_SOLUTION,
 CLP_DESC = @CLP_DESC, CLP_STATUS = @CLP_STATUS, CLP_LST_MAINT_BY = @CLP_LST_MAINT_BY, CLP_LST_MAINT_DT = @CLP_LST_MAINT_DT
 WHERE CLP_KEY = @CLP_KEY", Params(model)) > 0;
        }

        /// <summary>
        /// 只改投诉的状态 (结案、重新开启)
        /// </summary>
        public bool UpdateStatus(Complaint model)
        {
            // Takes CLP_LST_MAINT_DT from the model as given, whereas Update stamps the current
            // time.
            return database.ExecuteNonqueryWithParam("UPDATE COMPLAINT SET CLP_STATUS = @CLP_STATUS, CLP_LST_MAINT_BY = @CLP_LST_MAINT_BY, CLP_LST_MAINT_DT = @CLP_LST_MAINT_DT WHERE CLP_KEY = @CLP_KEY",
                Param("@CLP_STATUS", model.CLP_STATUS), Param("@CLP_LST_MAINT_BY", model.CLP_LST_MAINT_BY), Param("@CLP_LST_MAINT_DT", model.CLP_LST_MAINT_DT), Param("@CLP_KEY", model.CLP_KEY)) > 0;
        }

        /// <summary>
        /// 删除投诉及其处理记录
        /// </summary>
        public bool Delete(string clpKey)
        {
            // Return visits of type 2 for this key are deleted first, and their count is not
            // checked. A complaint with no visits is therefore still deleted, and the return value
            // reflects only the COMPLAINT delete.
            database.ExecuteNonqueryWithParam("DELETE FROM RETURN_VISIT WHERE REV_TYPE = 2 AND REV_ADV_CLP_KEY = @CLP_KEY", Param("@CLP_KEY", clpKey));
            return database.ExecuteNonqueryWithParam("DELETE FROM COMPLAINT WHERE CLP_KEY = @CLP_KEY", Param("@CLP_KEY", clpKey)) > 0;
        }

        /// <summary>
        /// 客户投诉报表：各投诉的客户、日期、类型、状态、建立人 (E1)、处理人 (E2，最后一笔处理记录 A/B 的处理人；结案或未处理时为建立人)、
        /// 处理日期、最后一笔回访 (RV2) 的客户满意度
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首、对以上别名的条件</param>
        /// <param name="strSort">排序，空时按投诉日期倒序</param>
        public DataTable GetComplaintList(string strWhere, string strSort)
        {
            DataTable dt;
            // Works like the advisory report but over REV_TYPE 2 visits. B holds the highest
            // REV_ID per complaint and A is that visit, while RV2 is the latest visit with
            // REV_RESULT_TYPE 2. When the complaint has status 2 or no visit, the deal person and
            // date fall back to the creator and CLP_LST_MAINT_DT.
            database.LoadData(@"SELECT C.CLP_KEY, C.CLP_CUST_NAME, C.CLP_DATE, CT.CDE_CODE_DESCR AS CLP_TYPE_NAME, CS.CDE_CODE_DESCR AS CLP_STATUS_NAME, E1.EMP_NAME AS ESC_OWNER,
 CASE WHEN C.CLP_STATUS = 2 OR B.REV_ADV_CLP_KEY IS NULL THEN E1.EMP_NAME ELSE E2.EMP_NAME END AS DEAL_PERSON,
 CASE WHEN C.CLP_STATUS = 2 OR B.REV_ADV_CLP_KEY IS NULL THEN C.CLP_LST_MAINT_DT ELSE A.REV_DEALWITH_DT END AS DEAL_DATE, SA.CDE_CODE_DESCR AS CUST_SATIS
 FROM COMPLAINT C
 LEFT JOIN CODE_DESCR CT ON CT.CDE_INT_TYP_CD = N'COMP_TYP_CD' AND CT.CDE_CODE = CAST(C.CLP_TYPE AS nvarchar(50))
 LEFT JOIN CODE_DESCR CS ON CS.CDE_INT_TYP_CD = N'COMP_STATE_CD' AND CS.CDE_CODE = CAST(C.CLP_STATUS AS nvarchar(50))
 LEFT JOIN EMPLOYEE E1 ON E1.EMP_EMP_NO = C.CLP_EMP_NO
 LEFT JOIN (SELECT REV_ADV_CLP_KEY, MAX(REV_ID) AS REV_ID FROM RETURN_VISIT WHERE REV_TYPE = 2 GROUP BY REV_ADV_CLP_KEY) B ON B.REV_ADV_CLP_KEY = C.CLP_KEY
 LEFT JOIN RETURN_VISIT A ON A.REV_ID = B.REV_ID
 LEFT JOIN EMPLOYEE E2 ON E2.EMP_EMP_NO = A.REV_DEALWITH_BY
 LEFT JOIN RETURN_VISIT RV2 ON RV2.REV_ID = (SELECT MAX(R.REV_ID) FROM RETURN_VISIT R WHERE R.REV_TYPE = 2 AND R.REV_RESULT_TYPE = 2 AND R.REV_ADV_CLP_KEY = C.CLP_KEY)
 LEFT JOIN CODE_DESCR SA ON SA.CDE_INT_TYP_CD = N'COMP_CUST_STATIS' AND SA.CDE_CODE = CAST(RV2.REV_CUST_SATIS AS nvarchar(50))
 WHERE 1=1 " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "C.CLP_DATE DESC" : strSort), out dt);
            return dt;
        }
    }
}
