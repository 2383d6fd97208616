/*
 * Serves two email areas over one shared EmailDAL. The first is an employee's list of bulk-send
 * receivers, split by type (1 email, 2 SMS). The second is the reading of stored emails. Email
 * rows are mapped by hand into Lorrolio.CRMS.Entities.Email objects. GetEmailsByEmailType joins
 * recipient addresses into one display string and caps how many are shown.
 */
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 EmailBLL (邮件；群发的接收人：type 1 邮件，2 短信)
    /// </summary>
    public class EmailBLL
    {
        private readonly EmailDAL dal = new EmailDAL();

        /// <summary>
        /// 员工该类接收人的第 pageIndex 页，totalCount 为全部行数
        /// </summary>
        public DataTable GetReceiverList(int pageSize, int pageIndex, string empNo, int type, out int totalCount)
        {
            // totalCount is the number of rows for this employee and type across all pages, not
            // just the page returned.
            return dal.GetReceiverList(pageSize, pageIndex, empNo, type, out totalCount);
        }

        /// <summary>
        /// 删除员工的一个接收人
        /// </summary>
        public void DeleteSingleReceiver(string empNo, string custKey, string contactKey, int type)
        {
            // A receiver is identified by the employee, customer, contact and type together.
            dal.DeleteSingleReceiver(empNo, custKey, contactKey, type);
        }

        /// <summary>
        /// 删除员工该类的全部接收人
        /// </summary>
        public void DeleteAllReceiver(string empNo, int type)
        {
            dal.DeleteAllReceiver(empNo, type);
        }

        /// <summary>
        /// 加一个接收人 (客户、联系人、地址与是否接收)
        /// </summary>
        public void InsertReceiver(string empNo, string custKey, string custName, string contactKey, string contactName, int type, string address, string acceptType, string remark)
        {
            dal.InsertReceiver(empNo, custKey, custName, contactKey, contactName, type, address, acceptType, remark);
        }

        /// <summary>
        /// 把查询条件下有地址的全部群发对象 (sendObject 1 客户，2 联系人) 加为接收人
        /// </summary>
        public void SaveAllReceiver(SelectCondition condition, int type, int sendObject)
        {
            // The query condition is passed straight to the DAL, and the DAL selects and inserts
            // the receivers.
            dal.SaveAllReceiver(condition, type, sendObject);
        }

        /// <summary>
        /// 与客户有关的邮件 (strTop 如 "TOP 3")
        /// </summary>
        public System.Collections.Generic.List<Lorrolio.CRMS.Entities.Email> GetListByCustKey(string strTop, string custKey, string empNo)
        {
            System.Collections.Generic.List<Lorrolio.CRMS.Entities.Email> list = new System.Collections.Generic.List<Lorrolio.CRMS.Entities.Email>();
            // strTop goes into the DAL query as it is, so it must be empty or a valid TOP clause.
            foreach (DataRow dr in dal.GetListByCustKey(strTop, custKey).Rows)
            {
                Lorrolio.CRMS.Entities.Email email = new Lorrolio.CRMS.Entities.Email();
                email.Email_Key = dr["Email_Key"].ToString();
                email.Email_Subject = dr["Email_Subject"].ToString();
                email.Email_From = dr["Email_from"].ToString();
                email.Email_EmpNo = dr["Email_EmpNo"].ToString();
                email.EmailEmpName = dr["EmailEmpName"].ToString();
                // A DBNull creation date becomes DateTime.MinValue, so callers must read MinValue
                // as meaning "no date".
                email.Email_Create_DT = dr["Email_Create_DT"] == System.DBNull.Value ? System.DateTime.MinValue : System.Convert.ToDateTime(dr["Email_Create_DT"]);
                list.Add(email);
            }
            return list;
        }

        /// <summary>
        /// 邮件第 pageIndex 页；strWhere 为对收件关系 er 的条件，stype 1 为与客户有关的邮件
        /// </summary>
        public DataTable GetMailList(int pageSize, int pageIndex, string strSort, string empNo, string strWhere, ref int totalCount, int stype)
        {
            int total;
            // The DAL reports the count through out, but this method exposes ref. The value is
            // copied through a local, so whatever totalCount held on entry is overwritten.
            DataTable dt = dal.GetMailList(pageSize, pageIndex, strSort, strWhere, out total);
            totalCount = total;
            return dt;
        }

        /// <summary>
        /// 邮件某类收件人的地址，以 ";" 分隔，最多 maxNumber 个 (多的以 "..." 表示；0 为不限)
        /// </summary>
        public string GetEmailsByEmailType(int emailType, int emailKey, int maxNumber)
        {
            DataTable dt = dal.GetEmailsByEmailType(emailType, emailKey);
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                // The cap is checked before an address is added. Example: with maxNumber 2 and 5
                // rows the result is "a;b;...". With exactly 2 rows the loop ends with no "...".
                // With 0 every address is listed, and an empty table gives "".
                if (maxNumber > 0 && list.Count == maxNumber)
                {
                    list.Add("...");
                    break;
                }
                list.Add(dr["ER_EmailAddress"].ToString());
            }
            return string.Join(";", list.ToArray());
        }

        /// <summary>
        /// 邮件某类收件人的地址 (邮件编号为文字时)
        /// </summary>
        public string GetEmailsByEmailType(int emailType, string emailKey, int maxNumber)
        {
            // The text key is converted with Method.FixToInt and then handled by the int overload.
            return GetEmailsByEmailType(emailType, Lorrolio.CRMS.Common.Method.FixToInt(emailKey), maxNumber);
        }

        /// <summary>
        /// 一封邮件 (emailFrom 为邮件来源，邮件按编号即可找到)；没有时为 null
        /// </summary>
        public Lorrolio.CRMS.Entities.Email GetModel(int emailKey, int emailFrom)
        {
            DataTable dt = dal.GetModel(emailKey);
            // The table itself is assumed to be non-null. Only an empty result is turned into
            // null.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            Lorrolio.CRMS.Entities.Email email = new Lorrolio.CRMS.Entities.Email();
            email.Email_Key = dr["Email_Key"].ToString();
            email.Email_Subject = dr["Email_Subject"].ToString();
            email.Email_Body = dr["Email_Body"].ToString();
            // Convert.ToInt32 throws on DBNull, so Email_BodyFormat must hold a value for this
            // row.
            email.Email_BodyFormat = System.Convert.ToInt32(dr["Email_BodyFormat"]);
            email.Email_From = dr["Email_from"].ToString();
            email.Email_EmpNo = dr["Email_EmpNo"].ToString();
            email.EmailEmpName = dr["EmailEmpName"].ToString();
            return email;
        }
    }
}
