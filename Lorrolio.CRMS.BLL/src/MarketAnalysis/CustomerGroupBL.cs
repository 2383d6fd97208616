/*
 * Maps customer-group records between the CustomerGroupData dataset used by CustomerGroupDA and
 * the CustomerGroup entity, and guards deletion. Reads fill a CustomerGroupData and copy the first
 * CUSTOMER_GROUP row into an entity. Add copies the entity's fields the other way and returns the
 * key the dataset holds after creation. Delete first asks whether a promotion still uses the
 * group, and Search pages with the same page size as the list screen.
 */
using System;
using System.Configuration;
using System.Data;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.MarketAnalysis
{
    /// <summary>
    /// 业务逻辑类 CustomerGroupBL (客户群 CUSTOMER_GROUP)
    /// </summary>
    public class CustomerGroupBL
    {
        private readonly CustomerGroupDA dal = new CustomerGroupDA();

        /// <summary>
        /// 按编号取客户群，没有时返回 null
        /// </summary>
        public Entities.MarketAnalysis.CustomerGroup GetCustomerGroupByID(int id)
        {
            CustomerGroupData data = new CustomerGroupData();
            // The data access call fills data in place, and the group's row is then looked up by
            // table name.
            dal.GetCustGroupbyKey(data, id.ToString());
            DataTable dt = data.Tables[CustomerGroupData.CUSTOMER_GROUP_TABLE];
            // A missing table or an empty one means no such group, so null is returned instead of
            // an entity.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Entities.MarketAnalysis.CustomerGroup model = new Entities.MarketAnalysis.CustomerGroup();
            // Convert.ToInt32 throws on DBNull, so the key column must hold a value.
            model.CG_CUST_GRP_KEY = Convert.ToInt32(row["CG_CUST_GRP_KEY"]);
            model.CG_GRP_DESC = row["CG_GRP_DESC"].ToString();
            model.CG_CUST_GRP_CNT = Method.FixToInt(row["CG_CUST_GRP_CNT"]);
            model.CG_EXPRESSION = row["CG_EXPRESSION"].ToString();
            model.CG_SQL = row["CG_SQL"].ToString();
            model.CG_CREATE_BY = row["CG_CREATE_BY"].ToString();
            model.CG_LAST_MAINT_BY = row["CG_LAST_MAINT_BY"].ToString();
            return model;
        }

        /// <summary>
        /// 删除客户群及其客户；有推广在用的不删，返回 false
        /// </summary>
        public bool Delete(int id)
        {
            // A group referenced by a promotion is kept: false is returned without calling
            // DeleteCustomerGroup.
            if (dal.ExistsInPromotion(id.ToString()))
            {
                return false;
            }
            return dal.DeleteCustomerGroup(id);
        }

        /// <summary>
        /// 客户群列表第 pageIndex 页 (where 为整个 WHERE 子句)
        /// </summary>
        public DataTable Search(int pageIndex, string where, string sort, out int total)
        {
            // Page size comes from ListPageSize, read fresh on each search.
            return dal.SearchCustomerGroup(pageIndex, ListPageSize, where, sort, out total);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // SysInfo is queried every time the property is read; nothing is cached.
                SysInfo info = new SysInfoBL().Select((int)Entities.ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                // A missing SysInfo record or a value converting to 0 falls back to appSettings;
                // e.g. no record and DefaultPageSize 20 gives 20.
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    
        /// <summary>
        /// 客户群名称是否已有
        /// </summary>
        public bool IsCustomerGroupNameExist(string name)
        {
            return dal.ExistsDesc(name, "0");
        }

        /// <summary>
        /// 新增客户群 (其客户为 CG_SQL 选出的客户)；返回其编号，失败时为 0
        /// </summary>
        public int Add(Entities.MarketAnalysis.CustomerGroup model)
        {
            CustomerGroupData data = new CustomerGroupData();
            data.CgGrpTyp = 0;
            data.CgCustTyp = 0;
            data.CgGrpDesc = model.CG_GRP_DESC;
            data.CgExpression = model.CG_EXPRESSION;
            data.CgSql = model.CG_SQL;
            data.CgCreateDt = model.CG_CREATE_DT;
            data.CgCreateBy = model.CG_CREATE_BY;
            // The new key is read from data only when CreateCustGroup reports success; otherwise 0
            // marks failure.
            return dal.CreateCustGroup(data) ? data.CgCustGrpKey : 0;
        }

        /// <summary>
        /// SQL 选出的客户数
        /// </summary>
        public int GetCountBySQL(string sql)
        {
            return dal.GetCountBySQL(sql);
        }
}
}
