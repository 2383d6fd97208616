/*
 * Business layer for customer visit records. Each record is stored through TrackContactOutDA and
 * its participants in MULTI_SELECT under JOIN_CLASS keyed by SLO_KEY, the same pair OutBL reads
 * for its report. Add and Update write the record and then save participants, and Delete removes
 * participants before the record. The class also turns custom query values into a SQL condition
 * fragment. It pages the grid with a page size read from system settings.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 业务逻辑类 TrackContactOutBL (外出拜访客户)
    /// </summary>
    public class TrackContactOutBL
    {
        /// <summary>
        /// 拜访单参与人的多选类别 (MULTI_SELECT)
        /// </summary>
        private const string JOIN_CLASS = "TrackContactOutJoin";

        private readonly TrackContactOutDA dal = new TrackContactOutDA();
        private readonly MultiSelectDA msDal = new MultiSelectDA();

        /// <summary>
        /// 按编号取拜访单 (一行，没有时为空表)
        /// </summary>
        public void DtInitValue(string key, ref DataTable dt)
        {
            // The ref argument is replaced by the table the data layer returns, not filled in, so
            // the caller's earlier table object is left as it was.
            dt = dal.GetDetail(key);
        }

        /// <summary>
        /// 新增拜访单及其参与人
        /// </summary>
        public void Add(TrackContactOut model)
        {
            dal.Add(model);
            // A null SLO_JOIN becomes an empty list, so Save is called whether or not participants
            // were given. Unlike SchemeBL, this does not skip the participant step on null.
            msDal.Save(JOIN_CLASS, model.SLO_KEY, 0, model.SLO_JOIN ?? new List<MultiSelect>());
        }

        /// <summary>
        /// 修改拜访单及其参与人；count 为改动的行数
        /// </summary>
        public void Update(TrackContactOut model, ref int count)
        {
            // count takes whatever dal.Update returns, and participants are saved regardless of
            // that value, including 0.
            count = dal.Update(model);
            msDal.Save(JOIN_CLASS, model.SLO_KEY, 0, model.SLO_JOIN ?? new List<MultiSelect>());
        }

        public bool Exists(string key)
        {
            return dal.Exists(key);
        }

        /// <summary>
        /// 删除拜访单及其参与人
        /// </summary>
        public void Delete(TrackContactOut model)
        {
            msDal.Delete(JOIN_CLASS, model.SLO_KEY);
            dal.Delete(model.SLO_KEY);
        }

        /// <summary>
        /// 拜访单的参与人
        /// </summary>
        public List<MultiSelect> GetMultiSelects(string key)
        {
            return msDal.GetModels(JOIN_CLASS, key, 0);
        }

        /// <summary>
        /// 客户的主要联系人姓名与电话
        /// </summary>
        public void GetRelation(string custKey, ref string linkman, ref string linkPhone)
        {
            dal.GetRelation(custKey, ref linkman, ref linkPhone);
        }

        public bool SetAuditStatus(string key, int status)
        {
            // Both status setters call UpdateStatusColumn. The bool is true here and false in
            // SetStatus, which tells the two columns apart.
            return dal.UpdateStatusColumn(key, true, status);
        }

        public bool SetStatus(string key, int status)
        {
            return dal.UpdateStatusColumn(key, false, status);
        }

        /// <summary>
        /// 审核中的拜访单及其审批单的状态
        /// </summary>
        public DataTable GetTrackContacts()
        {
            return dal.GetTrackContacts();
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (拜访单模块的可查询列：4901 主题、4902 客户名称、4903 拜访人)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Single quotes are doubled so a quote in the value stays a literal character
                    // inside N'…', and empty values add nothing. Every piece starts with " AND ",
                    // so the result is meant to follow an existing condition. For example, subject
                    // Tom's gives " AND a.SLO_SUBJECT LIKE N'%Tom''s%'".
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // Column ids other than 4901, 4902 and 4903 add nothing. The aliases a, b and
                    // e must match the query the string is appended to.
                    switch (detail.UQD_ColumnID)
                    {
                        case 4901:
                            where.Append(" AND a.SLO_SUBJECT LIKE N'%" + value + "%'");
                            break;
                        case 4902:
                            where.Append(" AND b.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 4903:
                            where.Append(" AND e.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // UQ_WhereString is overwritten each time, and it becomes empty when no detail has a
            // value.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 拜访单列表第 pageIndex 页 (empNo 可看的)，count 为总行数
        /// </summary>
        public DataTable InitGridList(string strWhere, string sort, int pageIndex, ref int count, string empNo)
        {
            int total;
            // The page size is ListPageSize, not the caller's, so it matches the grid's own
            // paging.
            DataTable dt = dal.GetList(strWhere, sort, empNo, pageIndex, ListPageSize, out total);
            count = total;
            return dt;
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // A new SysInfoBL is created and queried on every read of this property. A missing
                // row, or a value FixToInt turns into 0, falls back to appSettings
                // DefaultPageSize. For example, Sys_Value "20" gives 20.
                SysInfo info = new Lorrolio.CRMS.BLL.SystemSetting.SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
