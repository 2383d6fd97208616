/*
 * Keeps CustomerGroupData items in a typed list over CollectionBase, turns them into a DataTable
 * and fills in each group's customer count. The count pass reads the items in list order through
 * the shared dal field, so each later group's count depends on the groups placed before it.
 */
using System;
using System.Data;
using System.Collections;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using System.Collections.Generic;
namespace Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup
{
    /// <summary>
    /// 客户细分集合
    /// </summary>
    public class colCustomerGroupData : System.Collections.CollectionBase
    {
        /// <summary>
        /// Used only by RefSegmentCustCnt to run the count queries.
        /// </summary>
        private CustomerGroupDA dal = new CustomerGroupDA();

        /// <summary>
        /// 客户细分索引映射
        /// </summary>
        public CustomerGroupData this[int index]
        {
            get { return (CustomerGroupData)this.List[index]; }
            set { this.List[index] = value; }
        }

        /// <summary>
        /// 添加一个客户细分到集合
        /// </summary>
        public int Add(CustomerGroupData value)
        {
            // Returns the position the item was stored at.
            return (this.List.Add(value));
        }

        /// <summary>
        /// 返回指定客户细分的索引
        /// </summary>
        public int IndexOf(CustomerGroupData value)
        {
            return (this.List.IndexOf(value));
        }

        /// <summary>
        /// 将客户细分插入集合中的指定索引位置
        /// </summary>
        public void Insert(int index, CustomerGroupData value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// 从集合中移除客户细分
        /// </summary>
        public void Remove(CustomerGroupData value)
        {
            List.Remove(value);
        }

        /// <summary>
        /// 判断集合中是否已经包含参数客户细分
        /// </summary>
        public bool Contains(CustomerGroupData value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// 获取客户细分的数据集
        /// </summary>
        public DataTable GetDataTable()
        {
            DataTable dt = new DataTable();

            // These eight columns fix the table's names and types; every row built below follows
            // them.
            dt.Columns.Add("CG_CUST_GRP_KEY", typeof(int));
            dt.Columns.Add("CG_GRP_TYP", typeof(short));
            dt.Columns.Add("CG_GRP_DESC", typeof(string));
            dt.Columns.Add("CG_CUST_GRP_CNT", typeof(int));
            dt.Columns.Add("CG_CREATE_DT", typeof(DateTime));
            dt.Columns.Add("CG_CREATE_BY", typeof(string));
            dt.Columns.Add("CG_LAST_MAINT_DT", typeof(DateTime));
            dt.Columns.Add("CG_LAST_MAINT_BY", typeof(string));

            for (int i = 0; i < this.List.Count; i++)
            {
                CustomerGroupData item = (CustomerGroupData)this.List[i];
                DataRow row = dt.NewRow();
                // The key column gets the item's list position (0, 1, 2…), not a value read from
                // the item.
                row["CG_CUST_GRP_KEY"] = i;
                row["CG_GRP_TYP"] = item.CgGrpTyp;
                row["CG_GRP_DESC"] = item.CgGrpDesc;
                row["CG_CUST_GRP_CNT"] = item.CgCustGrpCnt;
                // Neither date column nor CG_LAST_MAINT_BY is assigned, so they stay DBNull in
                // every row.
                row["CG_CREATE_BY"] = item.CgCreateBy;

                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// 设置客户细分中的客户人数
        /// </summary>
        public void RefSegmentCustCnt()
        {
            // colTemp gathers the groups already counted, so each group is counted without the
            // customers of the groups before it.
            colCustomerGroupData colTemp = new colCustomerGroupData();
            const string sqlFirstFix = "Select Cust_Key From Cust Where ";
            const string sqlNotInFix = " Cust_Key Not In({0})";
            const string sqlInFix = " Cust_Key In({0})";
            string strTotal = string.Empty;
            for (int i = 0; i < this.List.Count; i++)
            {
                CustomerGroupData item = (CustomerGroupData)this.List[i];
                if (i == 0)
                {
                    // The first group has no earlier groups to exclude, so its own CgSql is
                    // counted as it stands.
                    item.CgCustGrpCnt = dal.GetCountBySQL(item.CgSql);
                }
                else
                {
                    int j = 0;
                    foreach (CustomerGroupData k in colTemp)
                    {
                        // Because j starts at zero for each item, strTotal is rebuilt from the
                        // prefix every time instead of growing across items.
                        if (j == 0)
                        {
                            strTotal = sqlFirstFix + string.Format(sqlNotInFix, k.CgSql);

                        }
                        else
                        {
                            strTotal = strTotal + " And " + string.Format(sqlNotInFix, k.CgSql);
                        }
                        j++;
                    }
                    // With three groups, the third query reads "Select Cust_Key From Cust Where
                    // Cust_Key Not In(sql0) And Cust_Key Not In(sql1) And Cust_Key In(sql2)".
                    strTotal = strTotal + " And " + string.Format(sqlInFix, item.CgSql);
                    item.CgCustGrpCnt = dal.GetCountBySQL(strTotal);

                }
                // The item is added only after its own count, so it never shows up in its own Not
                // In list.
                colTemp.Add(item);
            }

        }
    }
}
