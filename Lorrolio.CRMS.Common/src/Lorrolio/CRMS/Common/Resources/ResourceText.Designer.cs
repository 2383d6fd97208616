namespace Lorrolio.CRMS.Common.Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourceText {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceText() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorrolio.CRMS.Common.Resources.ResourceText", typeof(ResourceText).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   为所有使用此强类型资源类的资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 “确认” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_CONFIRM {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除成功” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_DELETE {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_DELETE", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 “确认要删除吗?” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_DELETE_CONFIRM {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_DELETE_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除失败” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_DELETE_FAILED {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_DELETE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除警告” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_DELETE_WARN {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_DELETE_WARN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新建成功” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_NEW {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新建失败” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_NEW_FAILED {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_NEW_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “更新成功” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_UPDATE {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “更新失败” 的本地化字符串。
        /// </summary>
        internal static string COMMON_MESSAGE_UPDATE_FAILED {
            get {
                return ResourceManager.GetString("COMMON_MESSAGE_UPDATE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户详细信息” 的本地化字符串。
        /// </summary>
        internal static string COMMON_PAGE_CUSTOMER_TEXT {
            get {
                return ResourceManager.GetString("COMMON_PAGE_CUSTOMER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新增”的本地化字符串。
        /// </summary>
        internal static string CREATE {
            get {
                return ResourceManager.GetString("CREATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “查看” 的本地化字符串。
        /// </summary>
        internal static string CUST_BROWSE {
            get {
                return ResourceManager.GetString("CUST_BROWSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户设备关系维护失败” 的本地化字符串。
        /// </summary>
        internal static string CUST_CCM_REL_CREATE_FAILURE {
            get {
                return ResourceManager.GetString("CUST_CCM_REL_CREATE_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户设备关系维护成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_CCM_REL_CREATE_SUCCESS {
            get {
                return ResourceManager.GetString("CUST_CCM_REL_CREATE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户设备关系已存在” 的本地化字符串。
        /// </summary>
        internal static string CUST_CCM_REL_EXISTS_INFO {
            get {
                return ResourceManager.GetString("CUST_CCM_REL_EXISTS_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户联系人基本信息” 的本地化字符串。
        /// </summary>
        internal static string CUST_CMP_PERSON {
            get {
                return ResourceManager.GetString("CUST_CMP_PERSON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户产品基本信息” 的本地化字符串。
        /// </summary>
        internal static string CUST_CMP_PRODUCT {
            get {
                return ResourceManager.GetString("CUST_CMP_PRODUCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除公司信息成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_COMP_DELETE {
            get {
                return ResourceManager.GetString("CUST_COMP_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “服务记录删除成功！” 的本地化字符串。
        /// </summary>
        internal static string CUST_CONSU_DELETE {
            get {
                return ResourceManager.GetString("CUST_CONSU_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “服务用户信息成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_CONSU_SERVERICE_USER {
            get {
                return ResourceManager.GetString("CUST_CONSU_SERVERICE_USER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新增操作证成功！” 的本地化字符串。
        /// </summary>
        internal static string CUST_CREATE {
            get {
                return ResourceManager.GetString("CUST_CREATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “修改操作证成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_EDIT {
            get {
                return ResourceManager.GetString("CUST_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “确认重建客户分群？” 的本地化字符串。
        /// </summary>
        internal static string CUST_GROUP_REBUILD_CONFIRM {
            get {
                return ResourceManager.GetString("CUST_GROUP_REBUILD_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户分群” 的本地化字符串。
        /// </summary>
        internal static string CUST_GROUP_TYPE_CUSTGROUP {
            get {
                return ResourceManager.GetString("CUST_GROUP_TYPE_CUSTGROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “市场分类” 的本地化字符串。
        /// </summary>
        internal static string CUST_GROUP_TYPE_MARKETSEGMENT {
            get {
                return ResourceManager.GetString("CUST_GROUP_TYPE_MARKETSEGMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “子市场分类” 的本地化字符串。
        /// </summary>
        internal static string CUST_GROUP_TYPE_MARKETSUBSEGMENT {
            get {
                return ResourceManager.GetString("CUST_GROUP_TYPE_MARKETSUBSEGMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户标识信息已经存在” 的本地化字符串。
        /// </summary>
        internal static string CUST_ID_ADD_EXIST {
            get {
                return ResourceManager.GetString("CUST_ID_ADD_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新增客户标识信息失败” 的本地化字符串。
        /// </summary>
        internal static string CUST_ID_ADD_FAIL {
            get {
                return ResourceManager.GetString("CUST_ID_ADD_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新增客户标识信息成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_ID_ADD_SUCCESS {
            get {
                return ResourceManager.GetString("CUST_ID_ADD_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除客户标识信息失败” 的本地化字符串。
        /// </summary>
        internal static string CUST_ID_DELETE_FAIL {
            get {
                return ResourceManager.GetString("CUST_ID_DELETE_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除客户标识信息成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_ID_DELETE_SUCCESS {
            get {
                return ResourceManager.GetString("CUST_ID_DELETE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “更新客户标识信息失败” 的本地化字符串。
        /// </summary>
        internal static string CUST_ID_UPDATE_FAIL {
            get {
                return ResourceManager.GetString("CUST_ID_UPDATE_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “更新客户标识信息成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_ID_UPDATE_SUCCESS {
            get {
                return ResourceManager.GetString("CUST_ID_UPDATE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除电话号码成功！” 的本地化字符串。
        /// </summary>
        internal static string CUST_PHONE_DELETE {
            get {
                return ResourceManager.GetString("CUST_PHONE_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “操作成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_PROCESS_SUCCESS {
            get {
                return ResourceManager.GetString("CUST_PROCESS_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “数据保存成功” 的本地化字符串。
        /// </summary>
        internal static string CUST_SAVE_SUCCESS {
            get {
                return ResourceManager.GetString("CUST_SAVE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “客户查询” 的本地化字符串。
        /// </summary>
        internal static string CUST_SERCHE_CUST {
            get {
                return ResourceManager.GetString("CUST_SERCHE_CUST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “选择的员工无效” 的本地化字符串。
        /// </summary>
        internal static string CUST_SR_INPUT_EMPLOYEE {
            get {
                return ResourceManager.GetString("CUST_SR_INPUT_EMPLOYEE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “处理内容及结果不能为空” 的本地化字符串。
        /// </summary>
        internal static string CUST_SR_INPUT_RESULT {
            get {
                return ResourceManager.GetString("CUST_SR_INPUT_RESULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “默认” 的本地化字符串。
        /// </summary>
        internal static string CUST_TYPE_DEFAULT {
            get {
                return ResourceManager.GetString("CUST_TYPE_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “非个人” 的本地化字符串。
        /// </summary>
        internal static string CUST_TYPE_NON {
            get {
                return ResourceManager.GetString("CUST_TYPE_NON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “个人” 的本地化字符串。
        /// </summary>
        internal static string CUST_TYPE_PER {
            get {
                return ResourceManager.GetString("CUST_TYPE_PER", resourceCulture);
            }
        }
        
        internal static string DELETE {
            get {
                return ResourceManager.GetString("DELETE", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 “修改部门员工” 的本地化字符串。
        /// </summary>
        internal static string DEPT_TITEL_EDIT {
            get {
                return ResourceManager.GetString("DEPT_TITEL_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “添加部门员工” 的本地化字符串。
        /// </summary>
        internal static string DEPT_TITEL_NEW {
            get {
                return ResourceManager.GetString("DEPT_TITEL_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “参数错误” 的本地化字符串。
        /// </summary>
        internal static string ERROR_0001 {
            get {
                return ResourceManager.GetString("ERROR_0001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “超出询价上限” 的本地化字符串。
        /// </summary>
        internal static string ERROR_0002 {
            get {
                return ResourceManager.GetString("ERROR_0002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “超出客户保留上限” 的本地化字符串。
        /// </summary>
        internal static string ERROR_0003 {
            get {
                return ResourceManager.GetString("ERROR_0003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “该用户已被其他人访问！” 的本地化字符串。
        /// </summary>
        internal static string INFO_0015 {
            get {
                return ResourceManager.GetString("INFO_0015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “已经存在编号或名称相同的角色，请修改后再提交!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0001 {
            get {
                return ResourceManager.GetString("INFOR_0001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新增角色后,请授予该角色菜单权限!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0002 {
            get {
                return ResourceManager.GetString("INFOR_0002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “系统角色不允许进行删除操作!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0003 {
            get {
                return ResourceManager.GetString("INFOR_0003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “该菜单不为末端菜单,不能授予权限!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0004 {
            get {
                return ResourceManager.GetString("INFOR_0004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “保存失败!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0005 {
            get {
                return ResourceManager.GetString("INFOR_0005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除成功!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0006 {
            get {
                return ResourceManager.GetString("INFOR_0006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “所选角色正被系统用户使用，不允许删除!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0007 {
            get {
                return ResourceManager.GetString("INFOR_0007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “系统提示” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0008 {
            get {
                return ResourceManager.GetString("INFOR_0008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “不能删除自己的角色!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0009 {
            get {
                return ResourceManager.GetString("INFOR_0009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “已经存在编号或名称相同的部门，请修改后再提交!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0010 {
            get {
                return ResourceManager.GetString("INFOR_0010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “所选部门正被用户使用，不允许删除!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0011 {
            get {
                return ResourceManager.GetString("INFOR_0011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “请选择需要修改的记录!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0012 {
            get {
                return ResourceManager.GetString("INFOR_0012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “保存成功!” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0013 {
            get {
                return ResourceManager.GetString("INFOR_0013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “角色已存在！” 的本地化字符串。
        /// </summary>
        internal static string INFOR_0014 {
            get {
                return ResourceManager.GetString("INFOR_0014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “登录超时！” 的本地化字符串。
        /// </summary>
        internal static string LOGIN_0001 {
            get {
                return ResourceManager.GetString("LOGIN_0001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “添加成功” 的本地化字符串。
        /// </summary>
        internal static string LOGIN_0002 {
            get {
                return ResourceManager.GetString("LOGIN_0002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “添加成功” 的本地化字符串。
        /// </summary>
        internal static string LOGIN_0003 {
            get {
                return ResourceManager.GetString("LOGIN_0003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “联系人资料修改失败！” 的本地化字符串。
        /// </summary>
        internal static string MODIFY_CONTACT_FAILURE {
            get {
                return ResourceManager.GetString("MODIFY_CONTACT_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “修改联系人资料成功！” 的本地化字符串。
        /// </summary>
        internal static string MODIFY_CONTACT_SUCCESS {
            get {
                return ResourceManager.GetString("MODIFY_CONTACT_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新建合同” 的本地化字符串。
        /// </summary>
        internal static string NEW_CONTRACT_TITLE {
            get {
                return ResourceManager.GetString("NEW_CONTRACT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “您无权使用该功能，请与系统管理员联系！” 的本地化字符串。
        /// </summary>
        internal static string Permission_Deny {
            get {
                return ResourceManager.GetString("Permission_Deny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “产品编码已存在！” 的本地化字符串。
        /// </summary>
        internal static string PROD_CD_EXIST {
            get {
                return ResourceManager.GetString("PROD_CD_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “产品编码不能为空！” 的本地化字符串。
        /// </summary>
        internal static string PROD_CD_NULL {
            get {
                return ResourceManager.GetString("PROD_CD_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “产品删除失败！” 的本地化字符串。
        /// </summary>
        internal static string PROD_DEL_ERR {
            get {
                return ResourceManager.GetString("PROD_DEL_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “产品删除成功！” 的本地化字符串。
        /// </summary>
        internal static string PROD_DEL_SUCCESS {
            get {
                return ResourceManager.GetString("PROD_DEL_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “产品名称不能为空！” 的本地化字符串。
        /// </summary>
        internal static string PROD_NAME_NULL {
            get {
                return ResourceManager.GetString("PROD_NAME_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “产品不存在！” 的本地化字符串。
        /// </summary>
        internal static string PROD_NOT_EXIST {
            get {
                return ResourceManager.GetString("PROD_NOT_EXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “必须选中产品，才能做选择！” 的本地化字符串。
        /// </summary>
        internal static string PROD_SELECT_ERROR {
            get {
                return ResourceManager.GetString("PROD_SELECT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “针对单个产品主计量单位不能与辅计量单位相同!” 的本地化字符串。
        /// </summary>
        internal static string PROD_UM_SAME_AUX_UM {
            get {
                return ResourceManager.GetString("PROD_UM_SAME_AUX_UM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “选择产品” 的本地化字符串。
        /// </summary>
        internal static string QUOTATION_ADD_PRODUCT {
            get {
                return ResourceManager.GetString("QUOTATION_ADD_PRODUCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “查询报价单” 的本地化字符串。
        /// </summary>
        internal static string QUOTATION_VIEW {
            get {
                return ResourceManager.GetString("QUOTATION_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “查询客户” 的本地化字符串。
        /// </summary>
        internal static string SB_FIND_EMPLOYEE {
            get {
                return ResourceManager.GetString("SB_FIND_EMPLOYEE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “新建商机” 的本地化字符串。
        /// </summary>
        internal static string SB_NEW_SALESCHANCE {
            get {
                return ResourceManager.GetString("SB_NEW_SALESCHANCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “查看商机” 的本地化字符串。
        /// </summary>
        internal static string SB_REVIEW_SALESCHANCE {
            get {
                return ResourceManager.GetString("SB_REVIEW_SALESCHANCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “修改商机” 的本地化字符串。
        /// </summary>
        internal static string SB_UPDATE_SALESCHANCE {
            get {
                return ResourceManager.GetString("SB_UPDATE_SALESCHANCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “修改工作室记录失败！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_ADD_FAILURE {
            get {
                return ResourceManager.GetString("STUDIO_ADD_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “修改工作室记录成功！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_ADD_SUCCESS {
            get {
                return ResourceManager.GetString("STUDIO_ADD_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “本日已安排团队工作室日程，请重新安排！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_CALENDAR_ADD_SUCCESS {
            get {
                return ResourceManager.GetString("STUDIO_CALENDAR_ADD_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “工作室记录已存在，请重新选择部门，日期！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_DATAEXIST {
            get {
                return ResourceManager.GetString("STUDIO_DATAEXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除工作室记录失败！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_DEL_FAIL {
            get {
                return ResourceManager.GetString("STUDIO_DEL_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “删除工作室记录成功！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_DEL_SUCCESS {
            get {
                return ResourceManager.GetString("STUDIO_DEL_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “系统已发布日程，禁止修改！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_FORBIT_EDIT {
            get {
                return ResourceManager.GetString("STUDIO_FORBIT_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “发布本日正确，系统已发布日程！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_ISSUE_SUCCESS {
            get {
                return ResourceManager.GetString("STUDIO_ISSUE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “该部门员工无权访问工作室！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_NO_AUTH {
            get {
                return ResourceManager.GetString("STUDIO_NO_AUTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “更新工作室记录失败！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_UPDATE_FAIL {
            get {
                return ResourceManager.GetString("STUDIO_UPDATE_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “更新工作室记录成功！” 的本地化字符串。
        /// </summary>
        internal static string STUDIO_UPDATE_SUCCESS {
            get {
                return ResourceManager.GetString("STUDIO_UPDATE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “不能删除该项目！该项目已被使用！” 的本地化字符串。
        /// </summary>
        internal static string SYS_NO_DELETE_ITEM {
            get {
                return ResourceManager.GetString("SYS_NO_DELETE_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “未找到任何可匹配的记录！” 的本地化字符串。
        /// </summary>
        internal static string SYS_NO_SEARCH_ITEM {
            get {
                return ResourceManager.GetString("SYS_NO_SEARCH_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “用户未登录!” 的本地化字符串。
        /// </summary>
        internal static string SYS_NOT_LOGGED {
            get {
                return ResourceManager.GetString("SYS_NOT_LOGGED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “SysRemind表不存在！” 的本地化字符串。
        /// </summary>
        internal static string SYSREMIND_NOT_FOUND {
            get {
                return ResourceManager.GetString("SYSREMIND_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “用户权限错误！” 的本地化字符串。
        /// </summary>
        internal static string SYSTEM_PERMISSION_ERROR {
            get {
                return ResourceManager.GetString("SYSTEM_PERMISSION_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “用户组权限已更改，已经有权限！” 的本地化字符串。
        /// </summary>
        internal static string SYSTEM_PERMISSION_GROUP {
            get {
                return ResourceManager.GetString("SYSTEM_PERMISSION_GROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “无任何权限！” 的本地化字符串。
        /// </summary>
        internal static string SYSTEM_PERMISSION_HAVENOT {
            get {
                return ResourceManager.GetString("SYSTEM_PERMISSION_HAVENOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “系统角色权限更改，已有权限！” 的本地化字符串。
        /// </summary>
        internal static string SYSTEM_PERMISSION_ROLE {
            get {
                return ResourceManager.GetString("SYSTEM_PERMISSION_ROLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “权限信息修改成功！” 的本地化字符串。
        /// </summary>
        internal static string SYSTEM_PERMISSION_SUCCESS {
            get {
                return ResourceManager.GetString("SYSTEM_PERMISSION_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 “点击“设定权限”，保存权限更改！” 的本地化字符串。
        /// </summary>
        internal static string SYSTEM_PERMISSION_WARNING {
            get {
                return ResourceManager.GetString("SYSTEM_PERMISSION_WARNING", resourceCulture);
            }
        }
        
        internal static string TITLE {
            get {
                return ResourceManager.GetString("TITLE", resourceCulture);
            }
        }
        
        internal static string UPDATE {
            get {
                return ResourceManager.GetString("UPDATE", resourceCulture);
            }
        }
    }
}
