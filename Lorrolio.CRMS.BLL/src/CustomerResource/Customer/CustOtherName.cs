/*
 * Wraps customer alias records for the business layer. Create and update convert a Hashtable of
 * column names and values into SQL parameters; listing, detail, type lookup, delete and the
 * greeting and career lists pass straight to CustOtherNameDA. Entries keyed CN_CREATE_DT or
 * CN_LST_MAINT_DT become DateTime parameters through Convert.ToDateTime, and every other entry
 * becomes an NVarChar(500) parameter whose value is cast with 'as string', so non-string values
 * arrive as null. Parameter names are "@" plus the key; for example CN_CREATE_DT becomes
 * @CN_CREATE_DT.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.BLL.CustomerResource.Customer
{
    public class CustOtherName
    {
        /// <summary>
        /// A single data-access object per instance; every method delegates to it, and the class
        /// keeps no other state.
        /// </summary>
        private Lorrolio.CRMS.DAL.CustomerResource.Customer.CustOtherNameDA da = new Lorrolio.CRMS.DAL.CustomerResource.Customer.CustOtherNameDA();

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetCustOtherNameList(string CustKey)
        {
            return da.GetCustOtherNameList(CustKey);
        }

        /// <summary>
        /// 获取详细信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCustOtherNameInfo(string CNKEY, string CustKey)
        {
            // Both keys are forwarded in this order; the data layer decides how they combine to
            // select the row.
            return da.GetCustOtherNameInfo(CNKEY,CustKey);
        }


        /// <summary>
        /// 获取客户类类型
        /// </summary>
        /// <param name="CustKey"></param>
        /// <returns></returns>
        public string GetCustType(string CustKey)
        {
            return da.GetCustType(CustKey);
        }


        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        public int CreateCustOtherName(Hashtable parms)
        {
            // One parameter per Hashtable entry, in enumeration order. That order is unspecified,
            // so the data layer can only tell the values apart by name.
            SqlParameter[] parameters = new SqlParameter[parms.Count];
            int index = 0;
            foreach (DictionaryEntry entry in parms)
            {
                SqlParameter parameter = new SqlParameter();
                if (entry.Key as string == "CN_CREATE_DT" || entry.Key as string == "CN_LST_MAINT_DT")
                {
                    parameter.ParameterName = "@" + entry.Key;
                    parameter.SqlDbType = SqlDbType.DateTime;
                    // A null value becomes DateTime.MinValue, and unparseable text throws
                    // FormatException before the database is reached.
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
            return da.CreateCustOtherName(parameters);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="parms"></param>
        /// <param name="blMaster"></param>
        /// <returns></returns>
        public int UpdateCustOtherName(Hashtable parms, bool blMaster)
        {
            // Identical conversion to CreateCustOtherName, so a new timestamp column must be added
            // to both key checks.
            SqlParameter[] parameters = new SqlParameter[parms.Count];
            int index = 0;
            foreach (DictionaryEntry entry in parms)
            {
                SqlParameter parameter = new SqlParameter();
                if (entry.Key as string == "CN_CREATE_DT" || entry.Key as string == "CN_LST_MAINT_DT")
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

            // blMaster is not read here; it is forwarded unchanged to the data layer together with
            // the parameters.
            return da.UpdateCustOtherName(parameters, blMaster);
        }

        /// <summary>
        /// 批量删除客户别名
        /// </summary>
        /// <param name="CN_KEYS"></param>
        /// <returns></returns>
        public int DeleteCustOtherName(System.Collections.ArrayList CN_KEYS)
        {
            return da.DeleteCustOtherName(CN_KEYS);
        }



        /// <summary>
        /// 获取客户称谓
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCustGreeting()
        {
            return da.GetAllCustGreeting();
        }


        /// <summary>
        /// 获取职称 
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCustCareer()
        {
            return da.GetAllCustCareer();
        }



    }
}
