/*
 * Wraps UserGroupDAL for user groups: name checks, listing, deletion, and saving group and
 * per-user permissions. Permissions arrive as two comma-separated strings that are split into
 * parallel arrays, so the i-th program number goes with the i-th permission string. Add and
 * UpdateGroup check the name first and write nothing when it is taken. UpdateGroup saves the name,
 * then the group's permissions, and only then, if asked, the members' own permissions.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 UserGroupBL (用户组)
    /// </summary>
    public class UserGroupBL
    {
        /// <summary>
        /// Every method forwards to this one data-layer instance.
        /// </summary>
        private readonly UserGroupDAL dal = new UserGroupDAL();

        public DataTable GetGroupList()
        {
            return dal.GetGroupList();
        }

        /// <summary>
        /// 用户组名称是否已被别的组使用：1 是，0 否
        /// </summary>
        /// <param name="groupId">当前的组 (新增时为 0)</param>
        /// <param name="groupName">名称</param>
        public int ExistGroupName(int groupId, string groupName)
        {
            // Only this check trims the name; Add and UpdateGroup hand the untrimmed name on to
            // the data layer.
            return dal.CountGroupName(groupId, groupName.Trim()) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 用户组下是否有用户
        /// </summary>
        public bool ExistUsers(int groupId)
        {
            return dal.CountUsers(groupId) > 0;
        }

        public bool ExistGroup(int groupId)
        {
            return dal.ExistGroup(groupId);
        }

        public string GetGroupName(int groupId)
        {
            return dal.GetGroupName(groupId);
        }

        /// <summary>
        /// 删除用户组及其权限
        /// </summary>
        public bool Delete(int groupId)
        {
            return dal.Delete(groupId);
        }

        /// <summary>
        /// 新增用户组及其权限：0 成功，1 名称已存在
        /// </summary>
        /// <param name="program">逗号分隔的程序编号</param>
        /// <param name="cntl">逗号分隔的权限字串，与 program 一一对应</param>
        public int Add(string groupName, string program, string cntl)
        {
            // Id 0 marks a new group, so any existing group with this name counts as a clash.
            if (ExistGroupName(0, groupName) == 1)
            {
                return 1;
            }
            // The new id from AddGroup feeds straight into SaveGroupAuth. Splitting an empty
            // string gives one empty element, not an empty array.
            dal.SaveGroupAuth(dal.AddGroup(groupName), program.Split(','), cntl.Split(','));
            return 0;
        }

        /// <summary>
        /// 修改用户组名称与权限：0 成功，1 名称已被别的组使用；updateFlag 为 1 时组内用户本人的权限也改为组的
        /// </summary>
        public int UpdateGroup(int groupId, string groupName, string program, string cntl, int updateFlag)
        {
            if (ExistGroupName(groupId, groupName) == 1)
            {
                return 1;
            }
            // Split once and reused for the group and for every member, so all receive the same
            // arrays.
            string[] programs = program.Split(',');
            string[] cntls = cntl.Split(',');
            dal.UpdateGroupName(groupId, groupName);
            dal.SaveGroupAuth(groupId, programs, cntls);
            if (updateFlag == 1)
            {
                // The member list is read after the group is saved, and SaveUserAuth runs once per
                // USER_ID row.
                foreach (DataRow dr in dal.GetUserListByID(groupId).Rows)
                {
                    dal.SaveUserAuth(dr["USER_ID"].ToString(), programs, cntls);
                }
            }
            return 0;
        }

        /// <summary>
        /// 保存用户本人的权限 (USER_CONTROL)
        /// </summary>
        public bool UpdateUserAuth(string userId, string program, string cntl)
        {
            dal.SaveUserAuth(userId, program.Split(','), cntl.Split(','));
            return true;
        }

        public DataTable GetClassList()
        {
            return dal.GetClassList();
        }

        public DataTable GetUserListByID(int groupId)
        {
            return dal.GetUserListByID(groupId);
        }

        /// <summary>
        /// 全部程序，权限全为 0 (新增用户组时)
        /// </summary>
        public DataTable GetDefaultAuth()
        {
            // The unfiltered methods here and below are the class-0 calls that the ByClass
            // overloads make with an explicit class id.
            return dal.GetDefaultAuth(0);
        }

        public DataTable GetDefaultAuthByClass(int classId)
        {
            return dal.GetDefaultAuth(classId);
        }

        public DataTable GetGroupAuth(int groupId)
        {
            return dal.GetGroupAuth(0, groupId);
        }

        public DataTable GetGroupAuthByClass(int classId, int groupId)
        {
            return dal.GetGroupAuth(classId, groupId);
        }

        public DataTable GetUserAuth(string userId)
        {
            return dal.GetUserAuth(0, userId);
        }

        public DataTable GetUserAuthByClass(int classId, string userId)
        {
            return dal.GetUserAuth(classId, userId);
        }
    }
}
