/*
 * Business-layer facade for customer groups and market segments, backed by one CustomerGroupDA
 * created in the constructor. Kinds of group are told apart by a type code string, which
 * GetCustGroupTypeDesc maps to resource keys: "0" for customer groups, "1" for segment dimensions
 * and "2" for sub-segments. Lookups by type fill a fresh CustomerGroupData through the data layer
 * and then read its CUSTOMER_GROUP table. The create, rebuild and segment-build calls reject null
 * input before reaching the data layer. Most other methods, including those that take SQL text or
 * where clauses, forward their arguments unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using System.Text;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup
{
    public class CustomerGroupBA
    {
        /// <summary>
        /// Assigned once in the constructor, so each CustomerGroupBA owns its own data-access
        /// object.
        /// </summary>
        CustomerGroupDA dal = null;
        public CustomerGroupBA()
        {
            dal = new CustomerGroupDA();
        }

        public int GetMaxId()
        {
            return this.dal.GetMaxID();
        }

        public bool Exists(string customergroupKey)
        {
            return this.dal.Exists(customergroupKey);
        }

        /// <summary>
        /// 根据类型查询客户数据
        /// </summary>
        /// <param name="custgrouptype"></param>
        /// <returns></returns>
        public CustomerGroupData SearchCustomerGroupbyType(string custgrouptype)
        {
            // The data layer fills the dataset passed in rather than returning one. A new, empty
            // CustomerGroupData is therefore created for each call and returned whether or not
            // rows were found.
            CustomerGroupData data = new CustomerGroupData();
            dal.SearchCustomerGroupbyType(data, custgrouptype);
            return data;
        }
        /// <summary>
        /// 根据类型和子类型查询客户数据
        /// </summary>
        /// <param name="custgrouptype"></param>
        /// <returns></returns>
        public DataTable GetCustbyCustomerGroupKey(string custgroupKey)
        {
            return this.dal.GetCustbyCustomerGroupKey(custgroupKey);
        }

        /// <summary>
        /// 获取所有客户组数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCustomerGroup()
        {
            // Type "0" is the customer-group code, as GetCustGroupTypeDesc shows.
            CustomerGroupData data = new CustomerGroupData();
            dal.SearchCustomerGroupbyType(data, "0");
            // DataTableCollection's name indexer returns null when no table of that name exists,
            // so callers get null if the data layer did not fill CUSTOMER_GROUP.
            return data.Tables["CUSTOMER_GROUP"];
        }
        /// <summary>
        /// 获得客户细分细分维度数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetMarketSegment()
        {
            CustomerGroupData custgroup = new CustomerGroupData();
            // Same pattern as GetAllCustomerGroup with type "1". Only the CUSTOMER_GROUP table is
            // handed back, and the rest of the dataset is discarded.
            dal.SearchCustomerGroupbyType(custgroup, "1");//维度

            return custgroup.Tables["CUSTOMER_GROUP"];
        }
        /// <summary>
        /// 获取客户细分维度的子细分数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetMarketSubSegment()
        {
            CustomerGroupData custgroup = new CustomerGroupData();
            // Same pattern with type "2"; a missing CUSTOMER_GROUP table again yields null.
            dal.SearchCustomerGroupbyType(custgroup, "2");//子细分

            return custgroup.Tables["CUSTOMER_GROUP"];
        }

        public string GetCustGroupTypeDesc(string custgrouptype)
        {
            // Codes are compared as exact strings, so "01" or " 1" fall to the default branch.
            switch (custgrouptype)
            {
                case "0":
                    return Resource.GetString("CUST_GROUP_TYPE_CUSTGROUP");
                case "1":
                    return Resource.GetString("CUST_GROUP_TYPE_MARKETSEGMENT");
                case "2":
                    return Resource.GetString("CUST_GROUP_TYPE_MARKETSUBSEGMENT");
                default:
                    // Any other code, including null, throws ArgumentOutOfRangeException carrying
                    // the code as its actual value.
                    throw new ArgumentOutOfRangeException("无效的类型", custgrouptype, custgrouptype);
            }
        }

        /// <summary>
        /// 根据ID获取客户组信息
        /// </summary>
        /// <param name="custgrpId"></param>
        /// <returns></returns>
        public CustomerGroupData GetCustomerGroupbyKey(string custgrpKey)
        {
            CustomerGroupData custgroup = new CustomerGroupData();
            // A null or empty key skips the query, so the caller receives an empty dataset instead
            // of an exception.
            if (!string.IsNullOrEmpty(custgrpKey))
                dal.GetCustGroupbyKey(custgroup, custgrpKey);

            return custgroup;
        }
        /// <summary>
        /// 根据id更新客户组信息
        /// </summary>
        /// <param name="custgrpDesc">客户组名称</param>
        /// <param name="custgrpId">id</param>
        /// <returns>影响的行数</returns>
        public int UpdateCustGroupByKey(string custgrpDesc, string custgrpKey, string updateBy)
        {
            return this.dal.UpdateCustGroupByKey(custgrpDesc, custgrpKey, updateBy);
        }
        /// <summary>
        /// 根据查询条件获取客户数量
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public int GetCountBySQL(string strSQL)
        {
            // The data layer's count is clamped at zero: a result of -1 comes back as 0, while 5
            // stays 5.
            int cnt = this.dal.GetCountBySQL(strSQL);
            if (cnt < 0)
                return 0;
            else
                return cnt;
        }
        /// <summary>
        /// 根据条件查询出客户
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public DataTable GetCustbySQLExpression(string strSQL)
        {
            // The SQL text is forwarded unchanged, so any quoting of values inside it is up to the
            // caller; the same holds for GetDataTable and SearchCustomerGroup.
            return this.dal.GetCustbySQLExpression(strSQL);
        }

        /// <summary>
        /// 根据自定义条件查询sql
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string strSQL)
        {
            return this.dal.GetDataTable(strSQL);
        }
        /// <summary>
        /// 重		
        /// 新生成客户组	
        /// </summary>
        /// <param name="Expression">Sql表达式</param>
        /// <returns></returns>
        public bool ReBuildCustGroup(CustomerGroupData customergroup)
        {
            // Null is rejected with ArgumentNullException before the data layer sees it;
            // CreateCustGroup and BuildMarketSegment apply the same check.
            if (customergroup == null)
            {
                throw new ArgumentNullException();
            }
            return this.dal.ReBuildCustGroup(customergroup);
        }
        /// 创建新客户组
        /// <summary>
        /// 向客户组表插入数据
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public bool CreateCustGroup(CustomerGroupData customergroup)
        {
            if (customergroup == null)
            {
                throw new ArgumentNullException();
            }

            return this.dal.CreateCustGroup(customergroup);

        }
        /// <summary>
        /// 取得表达式分类
        /// </summary>
        /// <param name="custgroupType"></param>
        /// <returns></returns>
        public DataTable GetExpressionCategory(short custgroupType)
        {
            return this.dal.GetExpressionCategory(custgroupType);
        }
        /// <summary>
        /// 取得一个分类下的表达式
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        public DataTable GetExpressionField(int CategoryID)
        {
            return this.dal.GetExpressionField(CategoryID);
        }
        /// <summary>
        /// 根据类型获取客户的属性描述
        /// </summary>
        /// <param name="sType"></param>
        /// <returns></returns>
        public DataTable GetCodeDescbyType(string sType)
        {
            return this.dal.GetCodeDescbyType(sType);
        }
        /// <summary>
        /// 检查客户组是否存在于促销表中
        /// </summary>
        /// <returns></returns>
        public bool ExistsInPromotion(string custgroupkey)
        {
            return this.dal.ExistsInPromotion(custgroupkey);
        }

        /// <summary>
        /// 根据客户ID删除记录
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public bool DeleteCustGroupbyKey(string[] keys)
        {
            // All keys in the array go to the data layer in a single call, and the boolean result
            // is the data layer's.
            return this.dal.DeleteCustGroupbyKey(keys);
        }
        /// <summary>
        /// 从选择的客户组中去除客户
        /// </summary>
        /// <param name="custgroupkey"></param>
        /// <param name="keys"></param>
        /// <param name="RemoveBy"></param>
        /// <returns></returns>
        public bool RemoveCustFromCustGroup(string custgroupkey, string[] keys, string RemoveBy)
        {
            return this.dal.RemoveCustFromCustGroup(custgroupkey, keys, RemoveBy);
        }
        /// <summary>
        /// 生成市场细分
        /// </summary>
        /// <param name="segments"></param>
        /// <returns></returns>
        public bool BuildMarketSegment(colMarketSegment segments)
        {
            if (segments == null)
            {
                throw new ArgumentNullException();
            }
            return dal.BuildMarketSegment(segments);
        }


        /// <summary>
        /// 获取市场细分剩余记录(没有进入各自细分的)
        /// </summary>
        /// <param name="segments"></param>
        /// <returns></returns>
        public DataTable GetMarketSegmentOddCust(colMarketSegment segments)
        {
            return this.dal.GetMarketSegmentOddCust(segments);
        }
        /// <summary>
        /// 取剩余记录数（没有进入自己细分的）
        /// </summary>
        /// <param name="segments"></param>
        /// <returns></returns>
        public int GetMarketSegmentOddCustCnt(colMarketSegment segments)
        {
            return this.dal.GetMarketSegmentOddCustCnt(segments);
        }
        /// <summary>
        /// 删除Segment数据
        /// </summary>
        /// <returns></returns>
        public bool ClearMarketSegmentByType(int iType)
        {
            return this.dal.ClearMarketSegmentByType(iType);
        }
        /// <summary>
        /// 搜索客户组
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public DataTable GetCustbySegmentKey(string sKey)
        {
            return this.dal.GetCustbySegmentKey(sKey);
        }

        public DataTable GetCustbySegmentIndex(colMarketSegment segments, int Index)
        {
            // Index selects one segment within the collection. Its range is not checked here, so
            // out-of-range handling is whatever the data layer does.
            return this.dal.GetCustbySegmentIndex(segments, Index);
        }
        /// <summary>
        /// 检查客户组或细分的描述是否已存在
        /// </summary>
        /// <param name="sDesc"></param>
        /// <param name="sType"></param>
        /// <returns></returns>
        public bool ExistsDesc(string sDesc, string sType)
        {
            return this.dal.ExistsDesc(sDesc, sType);
        }
        /// <summary>
        /// 检查客户组或细分的描述是否已存在,更新前使用
        /// </summary>
        /// <param name="sDesc"></param>
        /// <param name="sType"></param>
        /// <returns></returns>
        public bool ExistsDesc(string sDesc, string sType,string curKey)
        {
            // curKey is forwarded together with the description and type. Call this overload when
            // editing an existing group, and the two-argument one when creating.
            return this.dal.ExistsDesc(sDesc, sType, curKey);
        }

        /// <summary>
        /// 获取所有查询条件可能用到的列
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCondColumName()
        {
            return this.dal.GetAllCondColumName();
        }
        /// <summary>
        /// 根据where 条件查询
        /// </summary>
        /// <param name="Where"></param>
        /// <returns></returns>
        public DataTable SearchCustomerGroup(string Where)
        {
            return dal.SearchCustomerGroup(Where);
        }
        /// <summary>
        ///返回姓名
        /// </summary>
        /// <returns></returns>
        public string GetEmpNameById(string strEmpId)
        {
            return dal.GetEmpNameById(strEmpId);
        }
    }
}
