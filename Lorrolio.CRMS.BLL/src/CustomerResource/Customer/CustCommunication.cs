/*
 * Converts caller-supplied column/value tables into SQL parameters for customer communication
 * records and hands them to CustCommunicationDA. Create, search and update share one conversion:
 * each Hashtable entry becomes a parameter named "@" plus its key. The two timestamp keys are
 * typed DateTime and every other key is NVarChar(500). Delete and single-record lookup pass their
 * arguments through untouched, and the only state is one data-access object per instance.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;


namespace Lorrolio.CRMS.BLL.CustomerResource.Customer
{
    public class CustCommunication
    {
        /// <summary>
        /// Created once per instance and reused by every call; the class adds no caching or error
        /// handling, so results and exceptions come straight from this object.
        /// </summary>
        private Lorrolio.CRMS.DAL.CustomerResource.Customer.CustCommunicationDA dal = new Lorrolio.CRMS.DAL.CustomerResource.Customer.CustCommunicationDA();
        
        /// <summary>
        /// 新增沟通信息
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        public int CreateCustCommunication(Hashtable parms)
        {
            // One parameter per entry, so an empty Hashtable yields an empty array. The array
            // order follows Hashtable enumeration, which is unspecified, so only the parameter
            // names identify the values.
            SqlParameter[] parameters = new SqlParameter[parms.Count];
            int index = 0;
            foreach (DictionaryEntry entry in parms)
            {
                SqlParameter parameter = new SqlParameter();
                // The key is compared through 'as string', so a non-string key never matches and
                // falls to the NVarChar branch, where "@" + key still uses its ToString text.
                if (entry.Key as string == "CCMM_LST_MAINT_DT" || entry.Key as string == "CCMM_CREATE_DT")
                {
                    parameter.ParameterName = "@" + entry.Key;
                    parameter.SqlDbType = SqlDbType.DateTime;
                    // Convert.ToDateTime turns a null value into DateTime.MinValue and throws
                    // FormatException for text it cannot parse, so a bad date fails here before
                    // any database call.
                    parameter.Value = Convert.ToDateTime(entry.Value);
                }
                else
                {
                    parameter.ParameterName = "@" + entry.Key;
                    parameter.SqlDbType = SqlDbType.NVarChar;
                    // Strings longer than 500 characters are truncated to this size when the
                    // parameter is sent.
                    parameter.Size = 500;
                    // 'as string' gives null for any value that is not already a string; for
                    // example an int 5 is sent as a null value rather than "5".
                    parameter.Value = entry.Value as string;
                }
                parameters[index] = parameter;
                index++;
            }
            return dal.CreateCustCommunication(parameters);
        }

        /// <summary>
        /// 沟通查询
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        public DataSet SearchCommunicationList(Hashtable parms)
        {
            // Same conversion as CreateCustCommunication; a change to the timestamp key list or
            // the string size has to be made in all three copies.
            SqlParameter[] parameters = new SqlParameter[parms.Count];
            int index = 0;
            foreach (DictionaryEntry entry in parms)
            {
                SqlParameter parameter = new SqlParameter();
                if (entry.Key as string == "CCMM_LST_MAINT_DT" || entry.Key as string == "CCMM_CREATE_DT")
                {
                    parameter.ParameterName = "@" + entry.Key;
                    parameter.SqlDbType = SqlDbType.DateTime;
                    parameter.Value = Convert.ToDateTime(entry.Value);
                }
                else
                {
                    parameter.ParameterName = "@" + entry.Key;
                    parameter.SqlDbType = SqlDbType.NVarChar;
                    parameter.Size = 500;
                    parameter.Value = entry.Value as string;
                }
                parameters[index] = parameter;
                index++;
            }
            return dal.SearchCommunicationList(parameters);
        }

        /// <summary>
        /// 批量删除沟通方式
        /// </summary>
        /// <param name="Keys"></param>
        /// <returns></returns>
        public int DeleteCommunications(ArrayList Keys)
        {
            // Passes the key list through unchanged; the element type and the meaning of the
            // returned count are set by the data layer.
            return dal.DeleteCommunications(Keys);
        }

        /// <summary>
        /// 获取指定沟通信息
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public DataTable GetCustCommunicationbyKey(string sKey)
        {
            return dal.GetCustCommunicationbyKey(sKey);
        }

        /// <summary>
        /// 更新沟通方式
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        public int UpdateCustCommunication(Hashtable parms)
        {
            // Same conversion as the create path, so an update names its columns with the same "@"
            // plus key parameter names.
            SqlParameter[] parameters = new SqlParameter[parms.Count];
            int index = 0;
            foreach (DictionaryEntry entry in parms)
            {
                SqlParameter parameter = new SqlParameter();
                if (entry.Key as string == "CCMM_LST_MAINT_DT" || entry.Key as string == "CCMM_CREATE_DT")
                {
                    parameter.ParameterName = "@" + entry.Key;
                    parameter.SqlDbType = SqlDbType.DateTime;
                    parameter.Value = Convert.ToDateTime(entry.Value);
                }
                else
                {
                    parameter.ParameterName = "@" + entry.Key;
                    parameter.SqlDbType = SqlDbType.NVarChar;
                    parameter.Size = 500;
                    parameter.Value = entry.Value as string;
                }
                parameters[index] = parameter;
                index++;
            }
            return dal.UpdateCustCommunication(parameters);
        }
    }
}
