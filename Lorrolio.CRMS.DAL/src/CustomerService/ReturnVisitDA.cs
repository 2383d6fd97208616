/*
 * Reads and writes RETURN_VISIT rows, the handling and follow-up records of consultations and
 * complaints. GetList returns the records joined with the handler's name and the handling-type
 * description, and Add inserts one record from a ReturnVisit entity through the shared SqlHelper.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerService;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.CustomerService
{
    /// <summary>
    /// 数据访问类 RETURN_VISIT (咨询、投诉的处理与回访记录)
    /// </summary>
    public class ReturnVisitDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 处理记录 (按处理时间)：处理人姓名 (REV_DEALWITH_NAME)、处理方式 (REV_RESULT_TYPE_NAME)
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首的条件</param>
        public DataTable GetList(string strWhere)
        {
            DataTable dt;
            // The caller's filter is appended after WHERE 1=1, so it must start with AND or be
            // empty. REV_RESULT_TYPE is cast to text to match CODE_DESCR codes under
            // COMP_PROCESS_TYPE. The LEFT JOINs keep a record whose handler or type has no match,
            // with a null name. Ordering by REV_ID after the deal time keeps records with equal
            // times in a fixed order.
            database.LoadData(@"SELECT R.*, E.EMP_NAME AS REV_DEALWITH_NAME, T.CDE_CODE_DESCR AS REV_RESULT_TYPE_NAME FROM RETURN_VISIT R
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.REV_DEALWITH_BY
 LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'COMP_PROCESS_TYPE' AND T.CDE_CODE = CAST(R.REV_RESULT_TYPE AS nvarchar(50))
 WHERE 1=1 " + strWhere + " ORDER BY R.REV_DEALWITH_DT, R.REV_ID", out dt);
            return dt;
        }

        /// <summary>
        /// 新增一笔处理记录
        /// </summary>
        public void Add(ReturnVisit model)
        {
            // Every value goes in as a parameter. REV_ID is not in the column list, so its value
            // is left to the database.
            database.ExecuteNonqueryWithParam(@"INSERT INTO RETURN_VISIT (REV_ADV_CLP_KEY, REV_TYPE, REV_DEALWITH_DT, REV_DEALWITH_BY, REV_RESULT, REV_RESULT_TYPE,
 REV_CUST_SATIS, REV_NEXT_ACTION, REV_WAIT_EMP_NO, REV_COMPLETE_FG, REV_CREAT_DT) VALUES (@REV_ADV_CLP_KEY, @REV_TYPE, @REV_DEALWITH_DT, @REV_DEALWITH_BY,
 @REV_RESULT, @REV_RESULT_TYPE, @REV_CUST_SATIS, @REV_NEXT_ACTION, @REV_WAIT_EMP_NO, @REV_COMPLETE_FG, @REV_CREAT_DT)",
                Param("@REV_ADV_CLP_KEY", model.REV_ADV_CLP_KEY), Param("@REV_TYPE", model.REV_TYPE), Param("@REV_DEALWITH_DT", model.REV_DEALWITH_DT),
                Param("@REV_DEALWITH_BY", model.REV_DEALWITH_BY), Param("@REV_RESULT", model.REV_RESULT), Param("@REV_RESULT_TYPE", model.REV_RESULT_TYPE),
                Param("@REV_CUST_SATIS", model.REV_CUST_SATIS), Param("@REV_NEXT_ACTION", model.REV_NEXT_ACTION), Param("@REV_WAIT_EMP_NO", model.REV_WAIT_EMP_NO),
                Param("@REV_COMPLETE_FG", model.REV_COMPLETE_FG), Param("@REV_CREAT_DT", model.REV_CREAT_DT));
        }
    }
}
