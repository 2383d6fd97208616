/*
 * Business-layer facade for non-production cost forms and their item rows. Most methods forward
 * their arguments unchanged to one SalesCostDA instance built in the constructor, so every call on
 * a SalesCost object shares that data access object. The remaining helpers turn keys into display
 * text: customer entities and names come from the Customer business object, employee names from
 * the employee data access class, and cost types and verification states from the code dictionary.
 * Adding and updating take the header entity together with either a single item entity or a
 * DataTable of items.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.BLL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    public class SalesCost
    {
        /// <summary>
        /// Data access object created once per instance and used by every forwarding method below.
        /// </summary>
        private DAL.SalesBehavior.SalesCostDA dal;
        public SalesCost()
        {
            dal = new DAL.SalesBehavior.SalesCostDA();
        }

        #region 添加非生产费用单
        /// <summary>
        /// Saves a form header with exactly one item row in one data-layer call.
        /// </summary>
        public void AddCostAndItem(SalesCostData scReal,SalesCostsItemData scItemReal)
        {
            dal.AddCostAndItem(scReal, scItemReal);
        }
        #endregion


        #region 添加非生产费用单
        /// <summary>
        /// Overload for forms with several items, passed as a DataTable of rows rather than an item
        /// entity.
        /// </summary>
        public void AddCostAndItem(SalesCostData scReal, DataTable scItemTb)
        {
            dal.AddCostAndItem(scReal, scItemTb);
        }
        #endregion

        #region 修改非生产费用单
        /// <summary>
        /// Updates header and item rows together; the item table is handed over as is.
        /// </summary>
        public void UpdateCostAndItem(SalesCostData scReal, DataTable scItemTb)
        {
            dal.UpdateCostAndItem(scReal, scItemTb);
        }
        #endregion

        #region 根据条件查询数据
        /// <summary>
        /// 根据条件查询数据
        /// </summary>
        /// <param name="salesManNo">销售员编号</param>
        /// <param name="custNo">客户编号</param>
        /// <param name="costType">费用类型</param>
        /// <param name="cost1">费用1</param>
        /// <param name="cost2">费用2</param>
        /// <param name="date1">开始时间</param>
        /// <param name="date2">结束时间</param>
        /// <param name="isCheck">是否核销</param>
        /// <returns></returns>
        public DataSet GetListByCondition(string salesManNo, string custNo, int costType, string cost1, string cost2,
           string date1, string date2, string isCheck)
        {
            // All eight filters, including the cost bounds and dates as strings, go to the data
            // layer unparsed and unvalidated.
            return dal.GetListByCondition(salesManNo, custNo, costType, cost1, cost2, date1, date2, isCheck);
        }
        #endregion

        #region 删除
        public void DeleteCostAndItem(string salesCostKey, string userId)
        {
            dal.DeleteCostAndItem(salesCostKey, userId);
        }
        #endregion

        #region 根据key查询数据集

        /// <summary>
        /// 根据key查询数据集
        /// </summary>
        /// <param name="salesCostKey"></param>
        /// <returns></returns>
        public SalesCostData GetModelByKey(string salesCostKey)
        {
            return dal.GetModelByKey(salesCostKey);
        }
        #endregion

        #region 判断非生产单是否可修改或删除

        /// <summary>
        /// 判断非生产单是否可修改或删除
        /// </summary>
        /// <param name="salesCostKey"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int CanDelte(string salesCostKey, string userId)
        {
            // The integer result code is returned without interpretation here.
            return dal.CanDelte(salesCostKey, userId);
        }
        #endregion

        #region 获取费用单子项
        /// <summary>
        /// 获取费用单子项
        /// </summary>
        /// <returns></returns>
        public DataTable GetCostItem(string costId)
        {
            return dal.GetCostItem(costId);

        }
        #endregion

        #region 核销
        /// <summary>
        /// 核销
        /// </summary>
        /// <param name="custKey"></param>
        /// <param name="editBy"></param>
        public void CheckCostForm(string custKey, string editBy)
        {
            // Takes a customer key rather than a cost-form key, together with the editing user.
            dal.CheckCostForm(custKey, editBy);
        }
        #endregion

        #region 删除费用单子项
        public void Delete_Item(int itemId)
        {
            // Maps to the data layer method DeleteItem, which takes the numeric item id rather than
            // the form key.
            dal.DeleteItem(itemId);
        }
        #endregion

        #region 根据费用编号获得费用单子项数据集合 GetItemListByCostKey(string costKey)
        public DataSet GetItemListByCostKey(string costKey)
        {
            return dal.GetItemListByCostKey(costKey);
        }

        #endregion

        #region GetMaxId() 获取页面显示的单子Id
        /// <summary>
        /// 获取页面显示的单子Id，数据存储在数据库中
        /// </summary>
        /// <param name="costKey">费用单id</param>
        /// <returns>最大子项id</returns>
        public int GetMaxId1(string costKey)
        {
            // Delegates to GetMaxItemId, returning the largest item id stored for the given cost
            // form.
            return dal.GetMaxItemId(costKey);
        }
        #endregion

        #region 根据客户Key，获得客户数据实体CustData对象
        /// <summary>
        /// 根据客户Key，获得客户数据实体CustData对象
        /// </summary>
        /// <param name="custKey"></param>
        /// <returns></returns>
        public CustData GetCustomerByCustKey(string custKey)
        {
            // Null or empty keys return null without creating a Customer object or querying.
            if (!string.IsNullOrEmpty(custKey))
            {
                Customer cust = new Customer();
                return cust.SearchCustomerByKey(custKey);
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 根据员工id的进行员工Name的查询
        /// <summary>
        /// 根据员工id的进行员工Name的查询
        /// </summary>
        /// <param name="empId"></param>
        /// <returns></returns>
        public string GetEmpNameByEmpNo(string empId)
        {
            try
            {
                DAL.SystemSetting.Employee empDA = new DAL.SystemSetting.Employee();
                EmployeeData empData = new EmployeeData();
                // Fills empData in place; the result is read from its EMPLOYEE table afterwards.
                empDA.GetEmployeeById(empData, empId);
                if (empData.Tables["EMPLOYEE"].Rows.Count > 0)
                {
                    // Uses only the first row's EMP_NAME, so if several rows match the id the
                    // first one wins.
                    return empData.Tables["EMPLOYEE"].Rows[0]["EMP_NAME"].ToString();
                }
                else
                {
                    // No matching row yields the fixed label 未知 rather than an empty string.
                    return "未知";
                }
            }
            catch (Exception ex)
            {
                // Rethrows only when the exception manager asks for it; otherwise control falls
                // through and the method returns an empty string.
                if (Common.ExceptionManager.HandleException(ex, "CRMS")) throw;
            }
            return "";
        }
        #endregion

        #region 根据代码字典相应属性串的适用范围的值和点击的代码字典的值，进行代码字典信息的查询
        /// <summary>
        /// 根据代码字典相应属性串的适用范围的值和点击的代码字典的值，进行代码字典信息的查询
        /// </summary>
        /// <param name="dictionaryNo"></param>
        /// <param name="dictScript"></param>
        /// <returns></returns>
        public string GetDictionaryNameByNo(string dictionaryNo, string dictScript)
        {
            CodeDescription codeBO = new CodeDescription();
            string dictName = "";
            // dictScript chooses how dictionaryNo is turned into a label; any value other than
            // costType or costState leaves dictName empty.
            switch (dictScript)
            { 
                case "costType": 
                    // Looks up dictionaryNo in the SCS_COSTS_TYPE_CD code category.
                    dictName = codeBO.GetCodeDescrName("SCS_COSTS_TYPE_CD", dictionaryNo); break;
                case "costState":
                    dictName = dictionaryNo;
                    // Case-sensitive comparison with the string form of a boolean: "True" gives
                    // 已核销, while "False", "true" or an empty value all give 未核销.
                    if (dictName == "True")
                    {
                        dictName = "已核销";
                    }else{
                        dictName = "未核销";
                    }
                    break;
               
            }
            return dictName; 
        }
        /// <summary>
        /// 根据代码字典相应属性串的适用范围的值和点击的代码字典的值，进行代码字典信息的查询
        /// </summary>
        /// <param name="dictionaryNo"></param>
        /// <returns></returns>
        public string GetDictionaryNameByNo(string dictionaryNo)
        {
            CodeDescription codeBO = new CodeDescription();
            // Shorthand for the costType case of the overload above, always using the
            // SCS_COSTS_TYPE_CD category.
            return codeBO.GetCodeDescrName("SCS_COSTS_TYPE_CD", dictionaryNo);
        }      
        #endregion

        #region GetSalesChanceByCustNo查询销售机会信息

        public string GetSalesChanceByCustNo(string custNo)
        {
            return dal.GetSalesChanceByCustNo(custNo);
        }
        public DataTable GetSalesChanceListByCustNo(string custNo)
        {
            // Maps to the data layer's GetSalesListChangeByCustNo, returning a table instead of
            // the single string from GetSalesChanceByCustNo.
            return dal.GetSalesListChangeByCustNo(custNo);
        }
        #endregion

        #region 根据Key查询客户名称

        public string GetCustNameByCustKey(string custKey)
        {
            // Empty or null keys return an empty string before any customer lookup.
            if (string.IsNullOrEmpty(custKey))
            {
                return "";
            }
            Customer cust = new Customer();
            return cust.GetCustomerInfoByCustKey(custKey).CustName;
        }
        #endregion
    }
}
