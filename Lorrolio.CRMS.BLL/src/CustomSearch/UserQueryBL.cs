/*
 * Business layer for saved custom queries over UserQueryDA. GetUserQuery holds the logic. It
 * returns either a stored query with its saved conditions, or an unsaved query with one displayed,
 * empty condition per module column. The second case applies when a new query is asked for or the
 * ID is not found. Screens then fill that query and pass it to Save.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.DAL.CustomSearch;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomSearch;

namespace Lorrolio.CRMS.BLL.CustomSearch
{
    /// <summary>
    /// 业务逻辑类 UserQueryBL (自定义查询)
    /// </summary>
    public class UserQueryBL
    {
        private readonly UserQueryDA dal = new UserQueryDA();

        /// <summary>
        /// 为新员工建立各模块的默认查询
        /// </summary>
        public void InsertDefaultQueryForNewEmployee(string empNo)
        {
            dal.InsertDefaultQueryForNewEmployee(empNo);
        }
        /// <summary>
        /// 取查询(含条件与模块的可查询列)；没有该查询时给一个新查询
        /// </summary>
        public UserQuery GetUserQuery(int queryId, int moduleId)
        {
            return GetUserQuery(queryId, moduleId, false);
        }

        /// <summary>
        /// 取查询(含条件与模块的可查询列)；isNew 或没有该查询时给一个新查询，模块的每列都显示、没有条件值
        /// </summary>
        public UserQuery GetUserQuery(int queryId, int moduleId, bool isNew)
        {
            // When isNew is true the lookup is skipped and queryId is ignored.
            UserQuery query = isNew ? null : dal.GetQuery(queryId);
            if (query == null)
            {
                query = new UserQuery();
                query.UQ_ModuleID = moduleId;
                query.UQ_QueryName = string.Empty;
                query.ListModuleColumn = dal.GetModuleColumns(moduleId);
                query.ListUserQueryDetail = new List<UserQueryDetail>();
                foreach (Lorrolio.CRMS.Entities.SystemSetting.ModuleColumn column in query.ListModuleColumn)
                {
                    UserQueryDetail detail = new UserQueryDetail();
                    detail.UQD_ColumnID = column.MC_ColumnID;
                    // New queries show every column and carry no value.
                    detail.UQD_ColumnDisplayFG = 1;
                    query.ListUserQueryDetail.Add(detail);
                }
                return query;
            }
            // A stored query's columns come from its own UQ_ModuleID. The moduleId argument is
            // used only for new queries.
            query.ListModuleColumn = dal.GetModuleColumns(query.UQ_ModuleID);
            query.ListUserQueryDetail = dal.GetDetails(query.UQ_QueryID);
            return query;
        }

        /// <summary>
        /// 保存查询，newId 为其编号
        /// </summary>
        public bool Save(UserQuery query, out int newId)
        {
            newId = dal.Save(query);
            // A returned ID of 0 or less is treated as failure.
            return newId > 0;
        }

        /// <summary>
        /// 删除员工自己的查询(系统查询不删除)
        /// </summary>
        public bool Delete(int queryId)
        {
            // Success means at least one row was deleted.
            return dal.Delete(queryId) > 0;
        }

        /// <summary>
        /// 设为员工在模块中的默认查询
        /// </summary>
        public bool SetDefault(EmployeeQueryRel rel, int moduleId)
        {
            return dal.SetDefault(rel, moduleId);
        }
    }
}
