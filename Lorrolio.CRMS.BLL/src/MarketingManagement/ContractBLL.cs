/*
 * Static business layer for sales contracts; every method except Save forwards straight to the
 * matching static ContractDA method. Save chooses insert or update by whether a contract number is
 * given. On update it first fills the missing contract numbers in payment rows from the master
 * row, then writes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.DAL.MarketingManagement;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;

namespace Lorrolio.CRMS.BLL.MarketingManagement
{
    public class ContractBLL
    {
        public static DataTable GetSearcheResult(string where, SqlParameter[] parameters)
        {
            return ContractDA.GetSearcheResult(where, parameters);
        }



        public static DataTable GetContractMastDataTable(bool addNullRow)
        {
            return ContractDA.GetContractMastDataTable(addNullRow);
        }

        public static DataTable GetPaymentModeDataTable(bool addNullRow)
        {
            return ContractDA.GetPaymentModeDataTable(addNullRow);
        }

        public static DataTable GetContractDataByContractNo(string ContractNo)
        {
            return ContractDA.GetContractDataByContractNo(ContractNo);
        }

        public static DataTable GetContractPayMentDataByContractNo(string ContractNo)
        {
            return ContractDA.GetContractPayMentDataByContractNo(ContractNo);
        }

        public static bool Save(DataTable dt, DataTable dtPayMent, string ContractNo, string userID)
        {
            // An empty master table returns false without touching the database; dt itself must
            // not be null.
            if (dt.Rows.Count == 0)
                return false;
            // Only the first row is read as the contract master.
            DataRow mast = dt.Rows[0];

            if (string.IsNullOrEmpty(ContractNo))
            {
                // A new contract is inserted with its payment rows as given; no number is filled
                // in on this path.
                return ContractDA.Insert(dt, dtPayMent, userID);
            }
            else
            {
                // A null payment table skips the fill and is passed to Update as null.
                if (dtPayMent != null)
                {
                    // Example: a payment row whose SCP_SC_NO is still DBNull gets the master's
                    // SC_NO, such as C001, so it links to the contract. Rows that already carry a
                    // number are left unchanged.
                    foreach (DataRow dr in dtPayMent.Rows)
                    {
                        if (dr["SCP_SC_NO"] is DBNull)
                        {
                            dr["SCP_SC_NO"] = mast["SC_NO"];
                        }
                    }
                }
                return ContractDA.Update(dt, dtPayMent, userID);
            }
        }
        public static bool Delete(string ContractNo)
        {
            return ContractDA.Delete(ContractNo);
        }


        public static bool ExistOrder(string OrderNo)
        {
            return ContractDA.ExistOrder(OrderNo);
        }

        public static DataTable GetOrderMastByNo(string OrderNo)
        {
            return ContractDA.GetOrderMastByNo(OrderNo);
        }
        public static DataTable GetOrderDetailByNo(string OrderNo)
        {
            return ContractDA.GetOrderDetailByNo(OrderNo);
        }
        /// <summary>
        /// 设置客户合同跟订单的状态信息
        /// </summary>
        /// <param name="custKey"></param>
        /// <param name="saleNo"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public static bool SetStatusInformation(string custKey, string saleNo, string orderNo)
        {
            return ContractDA.SetStatusInformation

                (custKey, saleNo, orderNo);
        }

        public static bool SetCompInformateion(string custKey, string saleNo, int completeStatus, string orderNo)
        {
            return ContractDA.SetCompleInformation(custKey, saleNo, completeStatus, orderNo);
        }

    }
}
