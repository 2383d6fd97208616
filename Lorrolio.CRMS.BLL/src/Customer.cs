/*
 * Customer business logic that mostly hands work to one CustomerDA per instance, adding a few
 * steps of its own. On create it generates contact keys, and before paged searches it turns a user
 * into an employee. It builds quoted CUST_KEY conditions through EscapeSql, stitches customer
 * tables with personal or non-personal tables into one DataSet, and flattens a customer row into a
 * CustomerDO. Merging two customers runs in a fixed order. GetMergerCustRule asks the data layer
 * which key is kept and builds value maps with FixTableNull. MergerCust then writes the main map,
 * then the personal or non-personal map, and finally performs the merge.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 客户处理类
    /// </summary>
    public class Customer
    {

        /// <summary>
        /// Created once in the constructor and shared by every method here except
        /// SearchCustomerByKey, which makes its own CustomerDA.
        /// </summary>
        private CustomerDA dalCustomer; //客户DA类

        /// <summary>
        /// 构造
        /// </summary>
        public Customer()
        {
            dalCustomer = new CustomerDA();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, for
            // example O'Neil becomes O''Neil; null stays null, and an empty string stays empty.
            return value == null ? null : value.Replace("'", "''");
        }

        #region <得到最大ID>.

        /// <summary>
        /// 得到最大ID
        /// </summary>
        /// <returns>...客户ID</returns>
        public int GetMaxId()
        {
            return dalCustomer.GetMaxID();
        }


        /// <summary>
        /// 客户编号
        /// </summary>
        /// <param name="prefix">前缀</param>
        /// <param name="lengthNumber">数字长度</param>
        public string GetMaxCustomerKey(string prefix, int lengthNumber)
        {
            return dalCustomer.GetMaxCustomrKey(prefix, lengthNumber);
        }

        #endregion

        #region <客户操作>.

        /// <summary>
        /// 创建客户
        /// </summary>
        /// <param name="cust">客户</param>
        /// <param name="linkMan">联系人</param>
        public bool CreatCustomer(CustData cust, LinkManData linkMan)
        {
            // The contact gets a fresh key from IDGenerator before it is saved.
            linkMan.CcmKey = IDGenerator.GetID("1");
            // Ties the contact to the customer, so cust.CustKey must already be set when this is
            // called.
            linkMan.CcmCustKey = cust.CustKey;

            // Any exception from the data layer is swallowed and reported only as false, so
            // callers cannot tell a failed insert from an error.
            try
            {
                return dalCustomer.CreateCustomer(cust, linkMan);
            }
            catch
            {
                return false;
            }

        }


        /// <summary>
        /// 添加客户
        /// </summary>
        /// <param name="cust">客户实体</param>
        /// <returns>客户ID</returns>
        public string AddCustomer(CustData cust)
        {
            return string.Empty;
        }

        public bool Exists(string customerKey)
        {
            return dalCustomer.Exists(customerKey);
        }
        #endregion
        #region GetDataSet.

        #region <搜索客户>.

        /// <summary>
        /// 根据员工ID搜索客户
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="search">搜索条件</param>
        /// <param name="isManager">是否管理员</param>
        /// <param name="pageSize">每页显示数据</param>
        /// <param name="curPageIndex">当送页码</param>
        /// <param name="customer">返回值</param>
        /// <returns>结果集</returns>
        public int SearchCustomerByEmployeeID(string userID, string search, bool isManager, int pageSize, int curPageIndex, CustData customer)
        {
            int records = 0;

            // The search runs by employee, not by user; the user ID is first turned into an
            // employee ID through the data layer.
            string employeeID = dalCustomer.GetEmployeeByUser(userID);

            // A user with no employee gets an ArgumentException before any search runs.
            if (string.IsNullOrEmpty(employeeID))
                throw new ArgumentException();

            // isManager becomes the flag passed to the data layer: 1 for a manager, 0 otherwise.
            // The matching rows are written into the caller's customer DataSet, and only the
            // record count is returned.
            if (!isManager)
            {
                records = dalCustomer.SearchCustomerByEmployeeID(employeeID, 0, search, customer, pageSize, curPageIndex);
            }
            else
            {
                records = dalCustomer.SearchCustomerByEmployeeID(employeeID, 1, search, customer, pageSize, curPageIndex);
            }

            return records;
        }


        /// <summary>
        /// 搜索客户
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="search">搜索内容</param>
        /// <param name="isManager">搜索是否为管理员权限</param>
        /// <param name="pageSize">每页显示数量</param>
        /// <param name="curPageIndex">当前页数</param>
        /// <param name="customer">Data Set</param>
        /// <param name="orderBy">排序</param>
        /// <returns>记录数</returns>
        public int SearchCustomerAssign(string userID, string search, bool isManager, int pageSize, int curPageIndex, CustData customer, string orderBy)
        {
            int records = 0;

            string employeeID = dalCustomer.GetEmployeeByUser(userID);
            if (string.IsNullOrEmpty(employeeID))
                throw new ArgumentException();

            // Same user-to-employee and flag rules as SearchCustomerByEmployeeID; orderBy is
            // passed through unchanged.
            if (!isManager)
            {
                records = dalCustomer.SearchCustomerAssign(employeeID, 0, search, customer, pageSize, curPageIndex, orderBy);
            }
            else
            {
                records = dalCustomer.SearchCustomerAssign(employeeID, 1, search, customer, pageSize, curPageIndex, orderBy);
            }
            return records;
        }

        #endregion

        #region <客户个性>.

        /// <summary>
        /// 得到客户个性资料
        /// </summary>
        /// <param name="custId">客户ID</param>
        /// <returns>DataSet</returns>
        public CustPerData GetCustomerPersonalProperty(string custId)
        {
            CustPerData custPers = new CustPerData();
            PersonalCustomerInfo perCust = new PersonalCustomerInfo();

            // The helper fills custPers in place; the new, empty CustPerData is what the caller
            // gets back if nothing is found.
            perCust.GetCustomerPersonalProperty(custId, custPers);
            return custPers;
        }


        /// <summary>
        /// 根据用户ID客户个性资料
        /// </summary>
        /// <param name="custId">客户ID</param>
        /// <returns>DataSet</returns>
        public DataSet GetCustomerInfoPersonalPorperty(string custId)
        {
            if (string.IsNullOrEmpty(custId))
            {
                throw new ArgumentNullException();
            }

            CustData custData = new CustData();
            CustPerData custPerData = null;

            // The customer key is escaped and placed in a CUST_KEY condition; SearchCustomer fills
            // custData with the CUST table.
            dalCustomer.SearchCustomer("CUST_KEY = '" + EscapeSql(custId) + "'", custData);
            // An unknown customer gives null, not an empty DataSet, so callers must check for
            // null.
            if (custData.Tables["CUST"].Rows.Count > 0)
            {
                custPerData = GetCustomerPersonalProperty(custId);
                // With no personal row, the caller gets the CustData itself, which holds only the
                // CUST table.
                if (custPerData.Tables["CUST_PERS"].Rows.Count == 0)
                {
                    return custData;
                }
                else
                {
                    DataSet ds = new DataSet();
                    // The tables are copied because a DataTable can belong to only one DataSet,
                    // and adding one that already has a DataSet throws. The result holds the CUST
                    // table and then the CUST_PERS table.
                    DataTable dtCust = custData.Tables["CUST"].Copy();
                    DataTable dtCustPer = custPerData.Tables["CUST_PERS"].Copy();
                    ds.Tables.Add(dtCust);
                    ds.Tables.Add(dtCustPer);
                    return ds;
                }
            }
            else
                return null;
        }

        #endregion

        #region <客户非个性>.

        /// <summary>
        /// 得到客户非个性资料
        /// </summary>
        /// <param name="custId">客户ID</param>
        /// <returns>DataSet</returns>
        public CustNonPerData GetNonCustProperty(string custId)
        {
            CustNonPerData custNonPer = new CustNonPerData();
            CustomerNonProperty noncust = new CustomerNonProperty();

            noncust.GetNonCustomerProperty(custId, custNonPer);
            return custNonPer;
        }

        /// <summary>
        /// 根据客户ID得到非个性客户
        /// </summary>
        /// <param name="custId">客户ID</param>
        /// <returns>DataSet</returns>
        public DataSet GetNonCustomerPorperty(string custId)
        {
            if (string.IsNullOrEmpty(custId))
            {
                throw new ArgumentNullException();
            }
            CustData custDataCall = new CustData();
            CustNonPerData custNonPerData = null;


            // Same flow as GetCustomerInfoPersonalPorperty: null for an unknown customer, CustData
            // alone when CUST_NON_PERS is empty, otherwise copies of both tables in a new DataSet.
            dalCustomer.SearchCustomer("CUST_KEY = '" + EscapeSql(custId) + "'", custDataCall);
            if (custDataCall.Tables["CUST"].Rows.Count > 0)
            {
                custNonPerData = GetNonCustProperty(custId);

                if (custNonPerData.Tables["CUST_NON_PERS"].Rows.Count == 0)
                {
                    return custDataCall;
                }
                else
                {
                    DataSet ds = new DataSet();
                    DataTable dtCust = custDataCall.Tables["CUST"].Copy();
                    DataTable dtNonCustPer = custNonPerData.Tables["CUST_NON_PERS"].Copy();
                    ds.Tables.Add(dtCust);
                    ds.Tables.Add(dtNonCustPer);
                    return ds;
                }
            }
            else
                return null;
        }

        #endregion

        #region <客户基本资料>.

        /// <summary>
        /// 根据客户ID检索客户资料
        /// </summary>
        /// <param name="cust_key">客户ID</param>
        /// <returns>结果集</returns>
        public CustData SearchCustomerByKey(string cust_key)
        {
            CustData CustData = new CustData();

            // Uses its own data-access instance rather than the dalCustomer field.
            CustomerDA customerDA = new CustomerDA();

            customerDA.SearchCustomer("CUST_KEY = '" + EscapeSql(cust_key) + "'", CustData);

            return CustData;
        }

        /// <summary>
        /// 根据客户CustKey得到客户主表信息(用于报价单,销售单)
        /// </summary>
        /// <param name="custKey">客户CustKey</param>
        /// <returns>客户基本信息</returns>
        public CustomerDO GetCustomerInfoByCustKey(string custKey)
        {
            CustomerDO cu = new CustomerDO();
            CustData CustData = new CustData();
            this.dalCustomer.SearchCustomer(string.Format("CUST_KEY='{0}'", EscapeSql(custKey)), CustData);

            cu.Custkey = CustData.CustKey;
            cu.CustName = CustData.CusNmLine;
            // The type code is cast to int; code 1 is labelled personal customer, code 2 business
            // customer, and any other code gets an empty name.
            cu.CustTypeID = (int)(CustData.CusTypCd);
            cu.CustTypeName = CustData.CusTypCd == 1 ? "个人客户" : CustData.CusTypCd == 2 ? "商业客户" : string.Empty;
            cu.CustAddress = CustData.CusAddrLine1;

            StringBuilder phone = new StringBuilder();
            // The area code and extension get dashes only when they are non-empty. For example,
            // area 010, number 12345678 and extension 8 give 010-12345678-8, while a number alone
            // stays as it is.
            cu.CustPhone = phone.Append((CustData.CusPhoneAreaCd != null && CustData.CusPhoneAreaCd != string.Empty) ? CustData.CusPhoneAreaCd + "-" : "")
                .Append(CustData.CusPhoneNo)
                .Append((CustData.CusPhoneExt != null && CustData.CusPhoneExt != string.Empty) ? "-" + CustData.CusPhoneExt.ToString() : "").ToString();

            cu.CustEmail = CustData.CusEmail;
            cu.PostCode = CustData.CusAddrZipCd;
            cu.CountryName = CustData.CusAddrCountry;
            cu.ProvinceName = CustData.CusAddrState;
            cu.CityName = CustData.CusAddrCity;
            return cu;
        }

        #endregion

        #region <从http端得到的结果集转化成DataSet>.

        /// <summary>
        /// 得到Cust_Prop配置信息
        /// </summary>
        /// <param name="parentID">OLTP_DEF ID</param>
        /// <returns>HobbyDef</returns>
        public HobbyDefData GetInterestByParentID(int parentID)
        {
            PersonalCustomerInfo persCust = new PersonalCustomerInfo();
            HobbyDefData hd = new HobbyDefData();

            persCust.GetInterInterestByParentID(parentID, hd);
            return hd;
        }
        /// <summary>
        /// 根据客户ID得到客户的交互
        /// </summary>
        /// <param name="custKey">客户ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetGustInterest(string custKey)
        {
            DataTable dt = new DataTable();
            PersonalCustomerInfo persCust = new PersonalCustomerInfo();
            persCust.GetCustInterestByCustID(ref dt, custKey);
            return dt;
        }
        /// <summary>
        /// 客户交互信息
        /// </summary>
        /// <param name="custKey">客户key</param>
        /// <returns>客户交互</returns>
        public DataTable GetCustComments(string custKey)
        {
            DataTable dt = new DataTable();
            PersonalCustomerInfo persCust = new PersonalCustomerInfo();
            persCust.GetCustComments(custKey, ref dt);
            return dt;
        }
        #endregion

        #region <更新客户>.
        /// <summary>
        /// 更新个性客户
        /// </summary>
        /// <param name="baseCust">基本信息实体</param>
        /// <param name="per">个性实体</param>
        /// <param name="ht">兴趣列表</param>
        /// <param name="custKey">客户主键</param>
        /// <returns>是否更新成功</returns>
        public bool UpdatePerCustomerAllPropety(CustData baseCust, CustPerData per, System.Collections.Hashtable ht, string custKey)
        {
            return dalCustomer.UpdatePerCustomerAllPropety(baseCust, per, ht, custKey);
        }

        /// <summary>
        /// 更新非个性客户
        /// </summary>
        /// <param name="baseCust">基本资料</param>
        /// <param name="nonPer">非个性资料</param>
        /// <returns>是否更新信息</returns>
        public bool UpdatePerCustomerAllPropety(CustData baseCust, CustNonPerData nonPer)
        {
            return dalCustomer.UpdatePerCustomerAllPropety(baseCust, nonPer);
        }
        #endregion

        /// <summary>
        /// 得到客户group
        /// </summary>
        /// <param name="DivisionId">group id</param>
        /// <returns>返回该客户所在的group父节点</returns>
        public string GetCustomerDivision(string DivisionId)
        {
            return dalCustomer.GetCustomerDivision(DivisionId);
        }

        #region <删除客户>.

        /// <summary>
        /// 删除客户, 相联的联系人，个性，非个性将会删除
        /// </summary>
        /// <param name="keyList">客户ID列表</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteCustomerByKeyList(string keyList)
        {
            string keyConditionList = string.Empty;
            // keyList must not be null. Split always gives at least one element, so an empty
            // keyList still produces a condition, on an empty key.
            string[] keys = keyList.Split(",".ToCharArray());
            foreach (string key in keys)
            {
                // Each key becomes an escaped equality test followed by a trailing or. For
                // example, A,B gives " CUST_KEY = 'A' or  CUST_KEY = 'B' or ".
                keyConditionList += " CUST_KEY = '" + EscapeSql(key) + "' or ";
            }

            if (!string.IsNullOrEmpty(keyConditionList))
            {
                // The last "or" is always the trailing one that was appended last, so cutting
                // there leaves " CUST_KEY = 'A' or  CUST_KEY = 'B' ".
                int lastIndex = keyConditionList.LastIndexOf("or");
                keyConditionList = keyConditionList.Substring(0, lastIndex);
            }

            return dalCustomer.DeleteCustomerByKeyList(keyConditionList);
        }

        #endregion

        #region 客户分组

        /// <summary>
        /// 得到客户分组
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetCustomerGroup()
        {
            // The group selector " 0 " is passed to the data layer with its spaces, as it stands.
            return dalCustomer.GetAllGroup(" 0 ");
        }

        /// <summary>
        /// 客户分区
        /// </summary>
        /// <returns>返回分区</returns>
        public DataTable GetCustomerDivideUpArea()
        {
            DataTable area = dalCustomer.GetAllGroup("1");
            // Rows for group selector 2 are merged into the table fetched for selector 1, so one
            // table holding both is returned.
            area.Merge(dalCustomer.GetAllGroup("2"));
            return area;

        }
        #endregion
        #region 客户分配

        /// <summary>
        /// 分配客户给某个员工
        /// </summary>
        /// <param name="custList">客户List</param>
        /// <param name="employeeId">员工ID</param>
        public bool AssignCustomer(string custList, string employeeId, string UserId)
        {
            // An empty customer list or employee returns false without calling the data layer;
            // UserId is not checked.
            if (string.IsNullOrEmpty(custList) || string.IsNullOrEmpty(employeeId))
            {
                return false;
            }
            return dalCustomer.AssignCustomer(custList, employeeId, UserId);
        }
        /// <summary>
        /// 重载分配客户给某个员工(根据查询)
        /// </summary>
        public bool AssignCustomer(string custWhere, string employeeId, string LST_MAINT_BY, string LST_ACTIVITY_DT)
        {
            // Same guard as the list overload; here custWhere is a condition passed through to the
            // data layer unchanged.
            if (string.IsNullOrEmpty(custWhere) || string.IsNullOrEmpty(employeeId))
            {
                return false;
            }
            return dalCustomer.AssignCustomer(custWhere, employeeId, LST_MAINT_BY, LST_ACTIVITY_DT);
        }
        #endregion

        /// <summary>
        /// 客户总收入
        /// </summary>
        /// <param name="CustKey">客户Key</param>
        /// <returns>总收入</returns>
        public decimal GetCustTotalIncome(string CustKey)
        {
            return dalCustomer.GetCustomerTotalIncome(CustKey);
        }

        #region 客户合并

        /// <summary>
        /// 客户合并　
        /// </summary>
        /// <param name="strCustKeyA">客户主键A</param>
        /// <param name="strCustKeyB">客户主键B</param>
        /// <returns>合并是否成功</returns>
        public string MergerCust(string strCustKeyA, string strCustKeyB)
        {
            System.Collections.Hashtable htCustMain = null;
            System.Collections.Hashtable htCustOther = null;

            // A result of 0 means the merge may go ahead and both maps are filled; any other code
            // leaves them null.
            int iReturn = this.GetMergerCustRule(strCustKeyA, strCustKeyB, out htCustMain, out htCustOther);
            if (iReturn == 0)
            {
                // The main customer row is written first, then the detail row that matches the
                // type, and only then is the merge itself run.
                this.dalCustomer.UpdateCustMainData(htCustMain);
                // The key is the column name, a bar and the column's CLR type name, as
                // FixTableNull builds it. Type 1 updates the personal table; anything else updates
                // the non-personal table.
                if (htCustMain["CUS_TYP_CD|Int16"].ToString() == "1")
                {
                    this.dalCustomer.UpdateCustPersData(htCustOther);
                }
                else
                {
                    this.dalCustomer.UpdateCustNonPersData(htCustOther);
                }

                string strCustKeyDest = "";
                string strCustKeyOrigin = "";
                // The merged main map carries the kept key. If that key is A, B is passed first
                // and A second to the data layer's MergerCust; otherwise the order is reversed.
                if (htCustMain["CUST_KEY|String"].ToString() == strCustKeyA)
                {
                    strCustKeyDest = strCustKeyB;
                    strCustKeyOrigin = strCustKeyA;
                }
                else
                {
                    strCustKeyDest = strCustKeyA;
                    strCustKeyOrigin = strCustKeyB;
                }

                return this.dalCustomer.MergerCust(strCustKeyDest, strCustKeyOrigin);
            }
            else
            {
                string strMsg = "";
                // Codes 1, 2, 3 and -1 map to messages; any other non-zero code returns an empty
                // string.
                switch (iReturn)
                {
                    case 1:
                        strMsg = "客户类别不一至";
                        break;
                    case 2:
                        strMsg = "客户[" + strCustKeyA + "]不存在";
                        break;
                    case 3:
                        strMsg = "客户[" + strCustKeyB + "]不存在";
                        break;
                    case -1:
                        strMsg = "合并出错！";
                        break;
                }
                return strMsg;
            }
        }

        /// <summary>
        /// 得到客户合并规则
        /// </summary>
        public int GetMergerCustRule(string strCustKeyA, string strCustKeyB, out System.Collections.Hashtable htCustMain, out System.Collections.Hashtable htCustOther)
        {
            int iCustRowNum = 0;
            // The data layer returns the key to keep and, through iCustRowNum, the status code
            // that MergerCust interprets.
            string strReturn = this.dalCustomer.MergerCustRule(strCustKeyA, strCustKeyB, out iCustRowNum);
            string strCustKeyTemp = "";
            // strCustKeyTemp is the other customer: B when A is returned, and A in every other
            // case.
            if (strReturn == strCustKeyA) strCustKeyTemp = strCustKeyB;
            else strCustKeyTemp = strCustKeyA;

            if (iCustRowNum == 0)
            {
                // The other customer's rows are the source and the kept customer's rows are the
                // destination, so the kept customer's values win where they are filled.
                System.Data.DataTable dtCustOrign = this.dalCustomer.GetCustMasterInfo(strCustKeyTemp);
                System.Data.DataTable dtCustNew = this.dalCustomer.GetCustMasterInfo(strReturn);

                htCustMain = this.FixTableNull(dtCustOrign, dtCustNew);
                // The merged type code decides whether the personal or the non-personal detail
                // rows are combined next.
                if (htCustMain["CUS_TYP_CD|Int16"].ToString() == "1")
                {
                    dtCustOrign = this.dalCustomer.GetCustPersInfo(strCustKeyTemp);
                    dtCustNew = this.dalCustomer.GetCustPersInfo(strReturn);
                }
                else
                {
                    dtCustOrign = this.dalCustomer.GetCustNonPersInfo(strCustKeyTemp);
                    dtCustNew = this.dalCustomer.GetCustNonPersInfo(strReturn);
                }
                htCustOther = this.FixTableNull(dtCustOrign, dtCustNew);
            }
            else
            {
                // On a non-zero status both out maps are null, so the caller must check the code
                // before using them.
                htCustMain = null;
                htCustOther = null;
            }
            return iCustRowNum;
        }
        /// <summary>
        /// 客户信息处理规则
        /// </summary>
        /// <param name="dtSourceTable">原表</param>
        /// <param name="dtDestTable">目标表</param>
        /// <returns>处理结果集</returns>
        private System.Collections.Hashtable FixTableNull(System.Data.DataTable dtSourceTable, System.Data.DataTable dtDestTable)
        {
            System.Collections.Hashtable htTemp = new System.Collections.Hashtable();
            // Only the first row of each table is read, and columns are matched by position. Both
            // tables need at least one row and the same column order. Either table being empty
            // returns null, so with status 0 both customers must have main and detail rows.
            if (dtSourceTable.Rows.Count > 0 && dtDestTable.Rows.Count > 0)
            {
                for (int i = 0; i < dtSourceTable.Columns.Count; i++)
                {
                    // The destination value is kept unless it is DBNull, empty text, "0" or
                    // "1900-1-1 0:00:00". In those cases the source value replaces it, unless the
                    // source is DBNull. For example, an empty destination CITY and a source CITY
                    // of Shanghai give Shanghai, while a destination CITY of Beijing stays
                    // Beijing.
                    if (dtDestTable.Rows[0][i].Equals(System.DBNull.Value))
                    {
                        if (dtSourceTable.Rows[0][i].Equals(System.DBNull.Value))
                        {
                            // Keys look like CUST_KEY|String or CUS_TYP_CD|Int16; the update
                            // methods and MergerCust read them in this form.
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtDestTable.Rows[0][i]);
                        }
                        else
                        {
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtSourceTable.Rows[0][i]);
                        }
                    }
                    else if (dtDestTable.Rows[0][i].ToString() == "")
                    {
                        if (dtSourceTable.Rows[0][i].Equals(System.DBNull.Value))
                        {
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtDestTable.Rows[0][i]);
                        }
                        else
                        {
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtSourceTable.Rows[0][i]);
                        }
                    }
                    else if (dtDestTable.Rows[0][i].ToString() == "0")
                    {
                        if (dtSourceTable.Rows[0][i].Equals(System.DBNull.Value))
                        {
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtDestTable.Rows[0][i]);
                        }
                        else
                        {
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtSourceTable.Rows[0][i]);
                        }
                    }
                    else if (dtDestTable.Rows[0][i].ToString() == "1900-1-1 0:00:00")
                    {
                        if (dtSourceTable.Rows[0][i].Equals(System.DBNull.Value))
                        {
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtDestTable.Rows[0][i]);
                        }
                        else
                        {
                            htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtSourceTable.Rows[0][i]);
                        }
                    }
                    else
                    {
                        htTemp.Add(dtSourceTable.Columns[i].ColumnName + "|" + dtSourceTable.Columns[i].DataType.Name, dtDestTable.Rows[0][i]);
                    }
                }
                return htTemp;
            }
            else
            {
                return null;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 客户属性
        /// </summary> 
        public DataTable GetCustProperty()
        {
            return this.dalCustomer.GetCustProperty();
        }

        /// <summary>
        /// 获取CODE模型中Value
        /// </summary>
        /// <param name="CodeValue">在CODE01中主键</param>
        /// <param name="TypeCD">在CODE01中建值表</param>
        /// <returns>在code中的相应的VAL02</returns>
        public string GetCodeValue(string CodeValue, string TypeCD)
        {
            return this.dalCustomer.GetCodeValue(CodeValue, TypeCD);
        }


        /// <summary>
        /// 通过客户的KEY得到对应的客户名及客户名的类型
        /// 如果在CUST_PERS表中查询到信息,代表客户为个人（CUST_PERS存放个人客户姓名）
        /// 在CUST_NON_PERS表中的NAM字段中查询,代表客户为商业客户(CUST_NON_PERS存放商业客户姓名)
        /// </summary>
        /// <param name="CustKey">客户唯一标识</param>
        /// <param name="CustNameType">客户姓名类型:个人客户姓名/商业客户姓名</param>
        /// <returns>客户名</returns>
        public string GetCustName(string CustKey, out string CustNameType, string CustType)
        {
            return this.dalCustomer.GetCustName(CustKey, out CustNameType, CustType);
        }

        /// <summary>
        /// 根据客户的KEY得到对应的客户的地址
        /// </summary>
        /// <param name="CustKey">客户的CustKey关键字</param>
        /// <param name="outContry">国家</param>
        /// <param name="outCity">城市</param>
        /// <param name="outZipCD">邮政编号</param>
        /// <param name="outState">省</param>
        /// <returns>客户地址</returns>
        public string GetCustAddr(string CustKey, out string outContry, out string outCity, out string outZipCD, out string outState, out string outAreaId)
        {
            return this.dalCustomer.GetCustAddr(CustKey, out outContry, out outCity, out outZipCD, out outState, out outAreaId);
        }

        /// <summary>
        /// 根据对户的CustKey得到对应的客户的电话,扩展,是否接受消息服务
        /// </summary>
        /// <param name="CustKey">客户的CustKey</param>
        /// <param name="outAreaCD">区号</param>
        /// <param name="outExt">分机号</param>
        /// <param name="outSmsService">是否接受消息服务  0-不接受(默认)  1-接受</param>
        /// <returns>客户电话</returns>
        public string GetCustPhone(string CustKey, out string outAreaCD, out string outExt, out bool outSmsService)
        {
            return this.dalCustomer.GetCustPhone(CustKey, out outAreaCD, out outExt, out outSmsService);
        }

        /// <summary>
        /// 获取客户类型
        /// </summary>
        /// <param name="CustKey">客户Key</param>
        /// <returns>客户类型</returns>
        public int GetCustType(string CustKey)
        {
            return this.dalCustomer.GetCustType(CustKey);
        }

        /// <summary>        
        /// 修改客户的最后活动时间
        /// </summary>
        /// <param name="CustKey">客户Key</param>
        /// <param name="ActiveDate">最后活动日期</param>
        /// <returns>是否成功</returns>
        public bool UpdateCustActiveDate(string CustKey, DateTime ActiveDate)
        {
            return dalCustomer.UpdateCustActiveDate(CustKey, ActiveDate);
        }

    }
}
