/*
 * Gathers the codes shared across the program: program and operation numbers for rights checks,
 * log categories and edit types, mail template classes, many status codes, and the id classes for
 * new keys. Most members carry explicit values, so many names are aliases of one number. C# treats
 * aliases as the same value: comparisons see no difference, and turning the value back into text
 * may return any of its names. Enums with no explicit values number from 0 in source order. In
 * each of them, an insert anywhere but the end renumbers every member after it.
 */
namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 常量枚举。Numbers are the ones the code shows (casts against literals, SQL, the module
    /// ids of the pages); members the code gives no number take free values. Rights are checked
    /// by number (USER_GROUP_RIGHT): a UserControl member that a screen checks is its screen's program
    /// number (module digit first; members that name one screen share it), an Operate member is its
    /// term of App_Data/permissionTerm.xml (1 execute, 2 review, 3 create, 4 update, 5 delete,
    /// 6 check, 7 approve, 8 print).
    /// </summary>
    public class ConstantEnum
    {
        /// <summary>
        /// Casting a member to int gives the number a rights check looks up. Members holding one
        /// number are one value at runtime, so UserControl.APPOINTMENT ==
        /// UserControl.SalesAppointment is true (both 30030). ToString on 30030 returns one of its
        /// many names, not necessarily the one written, and a switch cannot use two aliases as
        /// separate case labels.
        /// </summary>
        public enum UserControl
        {
            Customer_CustList = 10010,
            CustomerPrincipal_AddressList = 10070,
            CustomerPrincipal__CustGrant = 10070,
            STUDIO_TODAYERRAND_BULLETIN = 50010,
            CUSTOMERRESOURCE_CUSTOMERINFO = 10070,
            SCRT_SALESREF = 30020,
            APPOINTMENT = 30030,
            CUSREQUEST = 20100,
            COMPLAIN = 20090,
            /// <summary>
            /// UC_SalesGoalErrand is the first value below 10000. These short values rise in source
            /// order, each used by exactly one member, and none equals a five-digit number, so none
            /// aliases a program member.
            /// </summary>
            UC_SalesGoalErrand = 10,
            ProtectionDetailControl = 90410,
            CustomerGroup_Add = 40010,
            MarketAnalysis_OperationPromotion = 40030,
            EC0030 = 40010,
            MARKET_RIVALINFO_VIEW = 40040,
            FellowTrader = 40040,
            CustomSearch = 16,
            MarketAnalysis_TestList = 40030,
            COMMON_CUSTOMSEARCH = 18,
            MARKET_CONTROL = 40050,
            CUSTOM_SEARCH_VERSION = 20,
            MarketAnalysis_PromotionXsell = 40030,
            ComplainList = 20090,
            EmailSearchAdvanced = 23,
            ViewAllComplain = 20090,
            CUSTOMERSERVICE_ComplaintInfo = 20090,
            Advisories = 20100,
            AdvancedSearch = 27,
            CustomerRequest = 20100,
            CL_NEW = 20100,
            CR_NEW = 20100,
            CC_ADVISORS = 20100,
            GROUP_EMAIL_PUSH = 20110,
            ViewCustomerFormBtn = 10070,
            ContactMan = 10020,
            SearchAdvance = 35,
            ViewNotMyCustHaveMaintRight = 10010,
            EM_CustomerMail_SMSReceiverAdd = 20120,
            CustSearchOnShowEx = 38,
            CustSetPoolRule = 20120,
            CustomerServiceComplaintList = 20020,
            CustomerOrAll = 40,
            GridViewRequest_CustomerRequest = 20010,
            Custom_Search_Advanced = 41,
            SMSSEND = 10050,
            EMAILSEND = 10080,
            ECHAET = 44,
            AdvancedSearchSetting = 90370,
            SysSrhSetting_List = 90380,
            DecimalNumSet = 90390,
            RecordingSetting = 90400,
            KnowledgeWarehouse_PreviewDoc = 50050,
            KnowledgeWarehouse_DocInfo = 50050,
            /// <summary>
            /// The underscore is needed because a C# identifier cannot start with a digit. _10070
            /// is the same value as CUSTINFO, CustomerResource and the other 10070 members.
            /// </summary>
            _80030 = 80030,
            _10070 = 10070,
            /// <summary>
            /// The report members here fall between 80010 and 80150. Pairs such as
            /// Rpt_CustComplaintList and Rpt_CustComplaintList_ALL hold one number, so a check with
            /// either tests the same program.
            /// </summary>
            Rpt_CustComplaintList = 80130,
            Rpt_CustComplaintList_ALL = 80130,
            Report_CustValue = 80040,
            CustTrends = 80020,
            DEAL_DONE_LIST = 80050,
            SALES_STATUS_SEARCH_LIST = 80090,
            ExpenseStatistics = 80120,
            Monitor_NewCustList = 80010,
            AllData = 80010,
            OutstatisticsReport = 80110,
            RptOrderDetails = 80100,
            _80140 = 80140,
            PROD_SOLD_LIST = 80060,
            ProdSoledReport = 80070,
            IntentionOrder = 80070,
            Rpt_RequestDetails = 80150,
            Rpt_RequestDetails_ALL = 80150,
            Report_SalesStatus = 80080,
            AlReadyOpenPoolOpportunity = 80080,
            SALES_STATUS_STATEMENT = 80090,
            /// <summary>
            /// This run stays within 50010 to 50060, except GENERAL_SEARCH_1000, which is a short
            /// value (76).
            /// </summary>
            EX_BulletinList = 50010,
            MEMO = 50020,
            PERSONALMSGRECORD = 50060,
            Schema = 50030,
            SCHEMEREVIEW = 50030,
            TRK_TRACK_CONTACT = 50040,
            TRACK_VIEW = 50040,
            GENERAL_SEARCH_1000 = 76,
            INQUIRY = 50040,
            FORM_AUDIT_MANAGE = 70010,
            /// <summary>
            /// Chinese-named members are ordinary identifiers and alias like any other: 合同查询 is
            /// 30080 like ContractList, and 销售机会 is 30020 like Opportunity.
            /// </summary>
            合同查询 = 30080,
            销售机会 = 30020,
            /// <summary>
            /// AppointmentInfo through AppointmentList all hold 30030, the same value as
            /// APPOINTMENT and SalesAppointment.
            /// </summary>
            AppointmentInfo = 30030,
            TrackContactPlanInfo = 30030,
            SalesBehaviorAppointment = 30030,
            TextTableVisitOrder = 30030,
            AppointmentList = 30030,
            Opp = 30020,
            _INDEX_ContractInfo = 30080,
            _INDEX_REMIT = 30080,
            SALESBEHAVIOR_CONTRACT = 30080,
            CUSTOMSEARCH = 88,
            ContractList = 30080,
            GeneralPerspective = 30080,
            SalesContractReceipt = 30080,
            CUST_QUEST = 30050,
            ADVANCE_QUERY = 93,
            CRM_STAFF_AFFAIR = 30050,
            SalesBehaviorCustReqReView = 30050,
            CustumerManagement = 30050,
            ORDERMANAGEMENT = 30070,
            NewOrder = 30070,
            ORDER_CHECKER_QUERY = 30070,
            CUSTOMER_QUERY_ALL = 30070,
            QuotationInfo = 30060,
            AddressInfo = 30060,
            Quotation = 30060,
            AdvanceSearch = 104,
            Dep_Manager = 30060,
            QuotationForEveryOne = 30060,
            CUS_INFO_10070 = 10070,
            SOC_ALL_LIST = 30070,
            SALESGOAL_LIST = 30010,
            SALESGOALBrowse_Remark = 30010,
            SALESBEHAVIOR_SALESGOALAPP = 30010,
            SALESBEHAVIOR_SALESGOALDELETEINDEPT = 30010,
            Opportunity = 30020,
            SPECIAL_AUTHORITY_SEARCH = 113,
            CustGrp = 30020,
            Sales_TargetPlanList = 30110,
            Sales_TargetPlanInDept = 30110,
            TargetAndPlanInfo = 30110,
            Plan = 30110,
            TrackContact = 30040,
            SearchDefineService = 119,
            CompetitionProduct = 30040,
            TRACK_AND_CONTACT = 30040,
            USERINFODEFINE = 30040,
            ValidateContract = 30080,
            SalesBehavior_ViewOrder = 30070,
            /// <summary>
            /// The system-setting members use 90xxx numbers, and many names share one. For example,
            /// CUST_IMPORT, SYS_CUSTIMPORTUNDO, CUST_IMP, SYSTEM_SET_IMPORT_LIST,
            /// SYSTEM_SET_EXPORT_LIST, IMPORT_LIST and Mapping_Setting are all 90110.
            /// </summary>
            SysAuditProcessInfo = 90060,
            EmailAndSMSParSetting = 90070,
            SystemSetting_City = 90080,
            CustSalesMaxCount = 90090,
            CustomerStatus = 90100,
            CUST_IMPORT = 90110,
            SYS_CUSTIMPORTUNDO = 90110,
            CustomWindowInfo = 90120,
            SystemSetting_CleanLogList = 90130,
            KYDEPTSET = 90140,
            SystemSetting_WordbookManageList = 90150,
            SYSTEM_SETTING = 90160,
            SystemSetting_EmailNoteInfo = 90170,
            FUNC_NETSY_USERINFO = 90020,
            /// <summary>
            /// 90410 is shared with ProtectionDetailControl and Key_UI_Menu.
            /// </summary>
            FUNC_UTILITYS_KEY_SET = 90410,
            FUNC_HOMEPAGE_STYLE = 140,
            CUST_IMP = 90110,
            SYSTEM_SET_IMPORT_LIST = 90110,
            SYSTEM_SET_EXPORT_LIST = 90110,
            IMPORT_LIST = 90110,
            ProductList = 90030,
            LogMange = 90130,
            MailLogQuery_Emp = 90180,
            MailLogQuery = 90180,
            MessageRecord = 90190,
            FUNC_NETSY_PRODUCT_EXPIRY = 90030,
            按商品导出 = 90030,
            Apply_System_ProductRel = 90030,
            SYS_PROVINCE_BASIC_DATA = 90200,
            KYREPEATEDSERTTING = 90210,
            PERSONNEL_MESSAGERECORD = 90220,
            SystemSetting = 90230,
            SalesEmployeeQuery = 156,
            Select_ProductList = 90030,
            Customer_Search = 157,
            ProductVerSearch = 158,
            FieldSet_SetFieldCaption = 90240,
            EMIAL_SEVER = 90250,
            SmsMailSetting = 90260,
            SysActionLog = 90270,
            SET_GEN_PRE = 163,
            DATA_ACCESS_PERMISSION = 164,
            CUSTOMER_EXTRACT = 165,
            SystemSetting_SystemInit = 90280,
            AWORE_Window_DEFAULT = 90290,
            MULTILANGUAGE_CITY = 90080,
            COMPANY_WINDOW_DEFAULT = 90300,
            MULTILANGUAGE_DICT = 90150,
            SystemSettingIpSetting = 171,
            USER_INFO_MANAGE = 90310,
            USER_HOMEPAGE_STYLE = 173,
            Language = 90320,
            CountryManage = 90320,
            CUST = 90330,
            CUST_ENHANCED_QUERY = 177,
            MY_CUST_LIST = 90330,
            SendMailInterval = 90340,
            EmployeeSetting = 90020,
            /// <summary>
            /// UserGroup holds the lowest 90xxx value even though it comes late; source order has
            /// no effect once every value is explicit.
            /// </summary>
            UserGroup = 90010,
            User_Manager_ShortCut = 90350,
            SETTING_FIELDSET = 90240,
            SETTING_PROVINCE_BUTTONLIST = 90200,
            User_Manager_UserIP = 183,
            CusSea = 184,
            confidential = 10070,
            Act_addURL = 10010,
            Act_GammaModCst = 187,
            Act_EmployRepAuth = 10010,
            CusRec = 10060,
            LOGIN = 10060,
            Recording = 10060,
            CustomerSearch = 192,
            CustomerInfo_ConfidentialCustomer = 10010,
            CustomerResource_AddressList = 10070,
            CUST_REL = 10070,
            OrderAddUserControl = 30070,
            ContactPhone = 10020,
            CUSTOMER = 10020,
            CustomerResourceCommuicate = 10040,
            ProductVersion_Standard = 200,
            CustomerMainCommunication = 10040,
            CustomerContactsQuery = 10020,
            CCM201806 = 203,
            CustomerRelativesQuery = 10020,
            CLIENT_CORRESPONDENCE_ADDRESS = 10070,
            CUSTPUBLIC = 10090,
            CUSADSEARCH = 206,
            CUSTINFO = 10070,
            抱怨 = 20020,
            客户需求 = 20010,
            CustCommunication = 10040,
            CommunicationInfo = 10040,
            ContactManTelInfo = 10020,
            CUST_CONTACT_COMMUNICAT = 10020,
            CUST_CONTACTS_MAN = 10020,
            ResourceAlloc = 10030,
            SMSRecord = 10050,
            SalesList = 10070,
            SalesAssign = 10070,
            CustomerContactMan = 10020,
            AdvanceSearch_Open = 219,
            CustomerContactPerson_All = 10020,
            CustomerList = 10010,
            SalesAppointment = 30030,
            SalesVisit = 30040,
            SalesDemand = 30050,
            SalesQuotation = 30060,
            SalesContract = 30080,
            Linkman = 10020,
            SaleService = 20010,
            SaleServiceQuery = 20010,
            Communicate = 10040,
            CustActivity = 30100,
            Business = 10070,
            RelateEmail = 10080,
            CustEventsType = 10070,
            SetPublic = 10090,
            CUSTOMER_CALLCENTER_LIST = 10060,
            NewCustInfo = 10010,
            CommunicationWayUserContorl = 10070,
            行动计划 = 30100,
            CUST_ALLOCATE = 10030,
            CUST_ALLOCATE_SEARCH = 239,
            CUST_PUBLIC_ADMIN = 10090,
            ResourceMoveList = 10030,
            ShowCustAll = 10030,
            短信管理 = 10050,
            SELFDEFINEDSEARCH = 243,
            VIEW_ALL_CUSTOMER = 10010,
            MailRecord = 10080,
            ActivityInfo = 30100,
            ManageUserGeneralSearch = 246,
            SalesBehavior = 30100,
            CustomerResource = 10070,
            FEE_EXPENSE_STD = 30090,
            FULLTEXT_SEARCH = 250,
            EMP_DETAIL = 30090,
            SALESINFO = 30020,
            QUOTATIONS = 30060,
            SalesBehavior_Opportunity = 30020,
            SystemSetting_AdvancedSearch = 255,
            CustomerResource_Customer = 10070,
            Sls_Behavior_Quotation = 30060,
            SalBehQuot = 30060,
            CusResCustInfo = 10070,
            项目池管理 = 259,
            订单管理 = 30070,
            TrackContactInfo = 30040,
            QuotationToPriceHistory = 30040,
            QUOTATIONVIEW = 30060,
            CustFollowCycle = 90360,
            Mapping_Setting = 90110,
            导出电话 = 10010,
            SERE = 267,
            SEMA = 268,
            Key_UI_Menu = 90410,
            MarketingInfo = 40050,
            BULLETIN_MAINTENANCE = 50010,
            MEMO_MAINTENANCE = 50020,
            SalesCustQuestionInfo = 30050,
            DataBase_BackUpAndReturn = 90420,
            PersonalSet_SMSRecordSearch = 10050,
            CustContactInfo = 10020,
            CustContactInfo_SMS = 10020,
            CustToolEmail2Contact = 10020,
            _10040_MORE_COMMUNICATE_LIST = 10040,
            _10070_CUSTOMER_INFO_EDIT = 10070,
            EditCost = 30090,
            SpecialCharges = 30090,
            new_orderlist = 30070,
            searchmanage_pro = 282,
            order = 30070,
            /// <summary>
            /// MYAA is the last member. A member appended without a value would take 285, one more
            /// than this one.
            /// </summary>
            MYAA = 284
        }

        /// <summary>
        /// Casting a member gives the operate number n. In the eight-character strings built by
        /// UserGroupDAL, n is character n, at index n - 1. Example: Edit, Update and EDIT are all
        /// 4, so each tests the fourth character, which is '1' in 00010000.
        /// </summary>
        public enum Operate
        {
            /// <summary>
            /// Spellings that differ only in case are separate members that may or may not share a
            /// number: VIEW, View and view are all 2, but AUDIT is 6 and Audit is 7.
            /// </summary>
            VIEW = 2,
            ALTER = 4,
            Edit = 4,
            Modify = 4,
            NEW = 3,
            DELETE = 5,
            EDIT = 4,
            Add = 3,
            Delete = 5,
            New = 3,
            Update = 4,
            Add_A = 3,
            Del_D = 5,
            View_R = 2,
            Edit_E = 4,
            AddNewRecords = 3,
            Create = 3,
            QUERY = 2,
            UPDATE = 4,
            INSERT = 3,
            Read = 2,
            View = 2,
            MODIFY = 4,
            Browse = 2,
            INSERT_VALIDATE = 3,
            DELETE_VALIDATE = 5,
            UPDATE_VALIDATE = 4,
            /// <summary>
            /// Export, EXPORT, Print and 导出 all hold 8, the last of the eight terms, so granting
            /// one of them grants all four.
            /// </summary>
            Export = 8,
            EXPORT = 8,
            SEARCH = 2,
            READ = 2,
            Del = 5,
            EditXY = 4,
            ADD = 3,
            DEL = 5,
            SHARE = 1,
            修改 = 4,
            删除 = 5,
            查看本部门 = 2,
            SpecialModify = 4,
            Visual = 2,
            Visit = 2,
            /// <summary>
            /// _EXECUTE, EXECUTE, Execute, SHARE, Access and the other members valued 1 all test
            /// the first character of the string.
            /// </summary>
            _EXECUTE = 1,
            _UPDATE = 4,
            SHOW = 2,
            ViewAll = 2,
            Show = 2,
            insert = 3,
            delete = 5,
            update = 4,
            READALL = 2,
            EXECUTE = 1,
            SPEC = 1,
            CREATE = 3,
            VIEWALL = 2,
            Operate_Insert = 3,
            Operate_UPDATE = 4,
            List = 2,
            Remove = 5,
            Operate = 1,
            Search = 2,
            Print = 8,
            Save = 4,
            BROWSE = 2,
            Access = 1,
            IMPORT = 3,
            DeleteLog = 5,
            导出 = 8,
            AddNew = 3,
            MODIFIED = 4,
            Import = 3,
            Setup = 1,
            CUST_UPA = 4,
            CustomerRead = 3,
            CustomerDel = 5,
            EmployeeSales = 1,
            Select = 2,
            Data_Limit = 1,
            /// <summary>
            /// EXAM, Examin, AUDIT and REJECT_SP hold 6; Audit and APPROVE_SP hold 7. Apart from
            /// the members valued 8, these are the only members above 5.
            /// </summary>
            EXAM = 6,
            MORE = 1,
            Insert = 3,
            WRITE = 3,
            DataEdit = 4,
            DataQuery = 2,
            修改权限 = 4,
            删除权限 = 5,
            Write = 3,
            浏览权限 = 2,
            CreateNew = 3,
            新增 = 3,
            view = 2,
            Query = 2,
            O_Write = 3,
            O_Query = 2,
            SELECT = 2,
            VISIT = 2,
            SAVE = 4,
            Examin = 6,
            Change = 4,
            显示 = 2,
            查询 = 2,
            CRMS_UPDATE = 4,
            C = 1,
            TransferToCenter = 1,
            INQUERY = 2,
            AUDIT = 6,
            OPERATE = 1,
            ACCESS = 1,
            EMPLOYEE_ASSIGN = 1,
            LIST = 2,
            APPEND = 3,
            ENQUIRY = 2,
            FUNC_UTILITYS_KEY_SET_CREATE = 3,
            USER_EDIT = 4,
            执行 = 1,
            _3_INQ = 3,
            _5_DEL = 5,
            _4_UPD = 4,
            _2_VIEW = 2,
            add = 3,
            Audit = 7,
            query = 2,
            REJECT_SP = 6,
            APPROVE_SP = 7,
            Design = 1,
            /// <summary>
            /// No member is 0 or above 8, so every member falls within the eight terms. An Operate
            /// left at its default of 0 names no member and lies outside 1-8.
            /// </summary>
            Execute = 1
        }

        /// <summary>
        /// Values mostly run from 0 to 149 in source order. SKM_U_30011, SKM_U_30012,
        /// CustomerGroup_Add_40011, _10016_CUST_COMMUNICATION_DEL_ALL and ActivityInfo sit outside
        /// that run with five-digit values.
        /// </summary>
        public enum LogClass
        {
            User = 0,
            ClickBroken = 1,
            GP_MarketAnalysis_OperationPromotion = 2,
            EC_0030 = 3,
            MARKET_RIVAL_INFO = 4,
            FellowTrader = 5,
            Credit_PromotionList_U11_1 = 6,
            MarketAnalysis_PromotionXsell = 7,
            ComplainMaintenance = 8,
            CustomerComplaint = 9,
            Advisories = 10,
            ADVISORIES = 11,
            COMPLAIN = 12,
            CustomerService_RequestInfo = 13,
            COMPLAINT = 14,
            CustomerService = 15,
            AdvancedSearchSetting = 16,
            LIST_SEARCH = 17,
            CustNameIlgKeys = 18,
            DecimalNumSet = 19,
            RecordingSetting = 20,
            EX_BulletinList = 21,
            Memo = 22,
            Schema = 23,
            SchemeStuido = 24,
            TRACK_CONTACK_OUT = 25,
            TRACK_MGR = 26,
            FLOWAUDIT = 27,
            FlowSetting = 28,
            AUDIT = 29,
            Activity_Opinions = 30,
            合同管理 = 31,
            MTBL_SL_REFERRALS_USE_INTO = 32,
            MTBL_SL_APPOINTMENT_INFO = 33,
            RDailyPlanService = 34,
            Appointment = 35,
            _CONTRACTINFO = 36,
            SalesBehavior_Contact = 37,
            SalesBehavior_ContractRemit = 38,
            SalesCustQuestion = 39,
            BusinessRequierment = 40,
            订单删除 = 41,
            Opportunity = 42,
            Order = 43,
            QuotDel = 44,
            Quotation = 45,
            SCR_KEY = 46,
            RecordSales = 47,
            SalesGoalModify = 48,
            Sales_Target_Ue = 49,
            Target = 50,
            Other = 51,
            TRACK_AND_CONTACT_NEW = 52,
            SKM_U_30011 = 30011,
            SKM_U_30012 = 30012,
            /// <summary>
            /// The short run resumes at 53 after the two five-digit members, because every later
            /// value is written out rather than counted on.
            /// </summary>
            OnlineRegiste = 53,
            SysAuditProcessInfo = 54,
            AutoIDUpdate = 55,
            System_City = 56,
            ProductParamSet = 57,
            SysSetting_CustomerStatus = 58,
            MailRecordBoard_Delete = 59,
            SETTING_DEPT = 60,
            SystemSetting_WordbookManageList_Delete = 61,
            OFF0000925 = 62,
            SystemSetting_EmailNoteInfo = 63,
            SystemSetting_PageSize = 64,
            ProductListEntity = 65,
            ProductList = 66,
            OFF0000926 = 67,
            SYSPROVINCES = 68,
            SETTING_REPEATEDTTING = 69,
            SystemSetting_SMSServer = 70,
            ApplyConfig = 71,
            FieldSet_Edit = 72,
            OFF0000924 = 73,
            SmsMailSetting = 74,
            DatabaseBackUpRestoreEntity = 75,
            SystemInitEntity = 76,
            ChangeDefaultPassword = 77,
            AwareInfo_Log = 78,
            SystemCity = 79,
            CompanyInfo_Log = 80,
            MultiLanguage = 81,
            SYSTEMSETTING_IP = 82,
            UPDATE_MY_INFO = 83,
            LessThanMiniPriceConstraintSetting = 84,
            SystemManage_PsdChange = 85,
            Country = 86,
            DictionaryManage_CountryDelete = 87,
            CUST = 88,
            SystemManage_Update = 89,
            Employee = 90,
            SYSTEMSETTING_FIELDSET = 91,
            SETiING_PROVINCE_List = 92,
            CUST_070800 = 93,
            CRM入口_客戶刪除 = 94,
            CusRec = 95,
            ADDRESS = 96,
            ADDRESS_EDIT = 97,
            CustomerResource_E_mail = 98,
            CustomerEmail_Edit = 99,
            CustCommunication = 100,
            CustomContactManPhone = 101,
            CustomerPhones_Edit = 102,
            CLIENT_INFO_EMIAL_MODULE = 103,
            客户管理 = 104,
            CUSTOWNER = 105,
            CUSTOMER = 106,
            CustomerMan = 107,
            CUST_MORE_CONTACT = 108,
            EMAIL_RELATION = 109,
            ResourceAlloc = 110,
            ResourceMove = 111,
            SMSRecord = 112,
            SalesList = 113,
            Cust = 114,
            SetPublicCust = 115,
            CUSTOMER_CALLCENTER_LIST = 116,
            RELATION_EDIT = 117,
            CustContactMan = 118,
            CustMngement_ContactPerson_EditContactWay = 119,
            Recording = 120,
            短信管理 = 121,
            Email = 122,
            SalesBehavior = 123,
            Cost_Define = 124,
            SALESINFO = 125,
            SalesBehavior_Opportunity = 126,
            ChanceInfo = 127,
            QuotationInfo = 128,
            QUOTATION = 129,
            AutoCreateReferrl = 130,
            TrackContactInfo = 131,
            CreateCall = 132,
            /// <summary>
            /// SystemLog is 0, the same value as User, so a stored 0 cannot tell the two apart.
            /// </summary>
            SystemLog = 0,
            Key = 133,
            CustomerGroup_Add_40011 = 40011,
            Marketing = 134,
            MARKET_MANAGEMENT = 135,
            KnowledgeWarehouse = 136,
            BULLETIN_MAINTENANCE = 137,
            MEMO_MAINTENANCE = 138,
            CONTRACT_MANAGE = 139,
            DataBase_Maintenance = 140,
            Edit_Followup_Cycle = 141,
            SYS_SETTING_USER = 142,
            SYS_SETTING_PRODUCT_EXPIRY = 143,
            COMMON = 144,
            User_Manager = 145,
            MarketingDecisionCustContact = 146,
            EmailRecord = 147,
            _10016_CUST_COMMUNICATION_DEL_ALL = 10016,
            /// <summary>
            /// ActivityInfo has the same number as UserControl.ActivityInfo, while its neighbours
            /// continue the short run; 148 and 149 are the highest values so far.
            /// </summary>
            ActivityInfo = 30100,
            Cost = 148,
            OrderList = 149
        }

        /// <summary>
        /// Each value from 1 to 40 is used exactly once, so every stored edit type maps back to one
        /// name. 3 sits at the end as _3_DEL, and nothing is 0. Unlike Operate, case variants here
        /// are distinct values: Update is 9, UPDATE 11 and update 21.
        /// </summary>
        public enum LogEditType
        {
            Login = 1,
            Reset = 2,
            Modify = 4,
            Insert = 5,
            Delete = 6,
            ADD = 7,
            EDIT = 8,
            Update = 9,
            INSERT = 10,
            UPDATE = 11,
            Edit = 12,
            DELETE = 13,
            Del = 14,
            DEL = 15,
            Create = 16,
            MODIFY = 17,
            Add = 18,
            删除 = 19,
            insert = 20,
            update = 21,
            _INSERT = 22,
            _UPDATE = 23,
            Remove = 24,
            NEW = 25,
            UpdateSql = 26,
            New = 27,
            DeleteSql = 28,
            Save = 29,
            ModifyOld = 30,
            DATA = 31,
            EditType_Main = 32,
            unbound = 33,
            C = 34,
            增加 = 35,
            修改 = 36,
            Export = 37,
            Import = 38,
            CREATE = 39,
            edit = 40,
            _3_DEL = 3
        }

        /// <summary>SET_REMID_MSG.SS_Class_ID of the program's templates, from 40 on: the SendMail_Crm service reads the same
        /// table under its own numbers (CRMService.Enums.MailTemplateLanguage, 1-37).</summary>
        public enum MailTemplateLanguage
        {
            /// <summary>
            /// Only Marketing has a value; each later member is one more than the one before. So
            /// ORDER_COMPLATE_TO_ALL is 41, OrderCreatorConfigure 51 and ActiveRejectConfigure 68.
            /// An insert anywhere but the end shifts the SS_Class_ID that every later member names.
            /// </summary>
            Marketing = 40,
            ORDER_COMPLATE_TO_ALL,
            ORDER_UNCHECK_COMPLETE_TO_ALL,
            ORDER_WAIT_AUDIT,
            ORDER_EMERGENCY,
            UNREVIEWED_ORDER_EMERGENCY,
            ResourceAllocToEmployee,
            ResourceAllocToContact,
            ResourceMoveToContact,
            OTHERLANGUAGE_NO,
            CHINESE_COUNTRY_NO,
            OrderCreatorConfigure,
            OrderMemberAuditConfigure,
            OrderRejectConfigure,
            ContractCreatorConfigure,
            ContractMemberAuditConfigure,
            ContractRejectConfigure,
            QuotationCreatorConfigure,
            QuotationMemberAuditConfigure,
            QuotationRejectConfigure,
            FeeCreatorConfigure,
            FeeMemberAuditConfigure,
            FeeRejectConfigure,
            VisitCreatorConfigure,
            VisitMemberAuditConfigure,
            VisitRejectConfigure,
            ActiveCreatorConfigure,
            ActiveMemberAuditConfigure,
            ActiveRejectConfigure
        }

        public enum MailRemind
        {
            /// <summary>
            /// No explicit values, so RemindMarketing is 0 and ActiveRejectConfigure is 26. Names
            /// shared with MailTemplateLanguage carry other numbers here (OrderCreatorConfigure is
            /// 9 here and 51 there). Casting a number from one enum to the other therefore lands on
            /// a different member or on none; only the name carries over.
            /// </summary>
            RemindMarketing,
            ORDER_AUD_TO_AUDITER,
            ORDER_COMPLATE_TO_ALL,
            ORDER_WAIT_AUDIT,
            ORDER_EMERGENCY,
            ResourceAllocToEmployee,
            ResourceAllocToContact,
            OWNER,
            CONTACT,
            OrderCreatorConfigure,
            OrderMemberAuditConfigure,
            OrderRejectConfigure,
            ContractCreatorConfigure,
            ContractMemberAuditConfigure,
            ContractRejectConfigure,
            QuotationCreatorConfigure,
            QuotationMemberAuditConfigure,
            QuotationRejectConfigure,
            FeeCreatorConfigure,
            FeeMemberAuditConfigure,
            FeeRejectConfigure,
            VisitCreatorConfigure,
            VisitMemberAuditConfigure,
            VisitRejectConfigure,
            ActiveCreatorConfigure,
            ActiveMemberAuditConfigure,
            ActiveRejectConfigure
        }

        public enum OrderStatus
        {
            /// <summary>
            /// EFFECTIVE and Effective are both 8, and USELESS and INVALIDATED are both 9, so each
            /// pair is one status. No member is 0, so an unset OrderStatus names no member and
            /// fails Enum.IsDefined.
            /// </summary>
            DOING = 1,
            EFFECTIVE = 8,
            USELESS = 9,
            CHECK_COMPLETE = 5,
            REVIEWING = 2,
            COMPLETE = 3,
            CLOSED = 4,
            Rejected = 6,
            Pending = 7,
            INVALIDATED = 9,
            Effective = 8,
            VALID = 10
        }

        /// <summary>
        /// Id classes for IDGenerator.GetID (AUTOID.AID_CLASS).
        /// </summary>
        public static class AutoIDType
        {
            /// <summary>
            /// These are const strings, so their values are copied into each calling assembly at
            /// compile time, and a changed value reaches those callers only when they are rebuilt.
            /// Equal strings name the same AID_CLASS: "6" serves Referrals, Referral, SRF_KEY,
            /// OPPORTUNITY, Opportunity and OpportunityInfo, and "ACT_KEY" serves ACT_KEY and
            /// Activity.
            /// </summary>
            public const string RIVA = "G";
            public const string ACT_KEY = "ACT_KEY";
            public const string CustomerComplaint = "8";
            public const string COMPLAINTS_ID = "8";
            public const string Schema = "Schema";
            public const string TRACK_CONTACT_OUT = "TRACK_CONTACT_OUT";
            public const string Referrals = "6";
            public const string OpporContactPlan = "OpporContactPlan";
            public const string _CONTRACT = "_CONTRACT";
            public const string Referral = "6";
            public const string SO = "A";
            public const string ProductNo = "2";
            public const string CustCommunication = "I";
            /// <summary>
            /// "0" is shared by Cust and CUST_CST_Key. "1" is shared by CustContactMan,
            /// CRT_CustContact_Key and CustContactManID, and "8" by CustomerComplaint and
            /// COMPLAINTS_ID.
            /// </summary>
            public const string Cust = "0";
            public const string CustContactMan = "1";
            public const string Activity = "ACT_KEY";
            public const string SRF_KEY = "6";
            public const string QUOTATION = "QUOTATION";
            public const string OPPORTUNITY = "6";
            public const string Opportunity = "6";
            public const string TrackContact = "5";
            public const string Appointment = "Appointment";
            public const string MKT_KEY = "MKT_KEY";
            public const string BULLETIN = "BULLETIN";
            public const string MEMO = "MEMO";
            public const string DOC = "DOC";
            public const string OpportunityInfo = "6";
            public const string CustomerRequirement = "9";
            public const string CRT_Cust_Import = "CRT_Cust_Import";
            public const string CUST_CST_Key = "0";
            public const string CRT_CustContact_Key = "1";
            public const string CustContactManID = "1";
            public const string Cost = "D";
        }

        public enum FlowType
        {
            /// <summary>
            /// Contract and CONTRACT_FLOW are both 3. AuditRelateType below uses the same numbers
            /// 1-6, but as separate enum types the two can be compared only after an explicit cast.
            /// </summary>
            TrackContact = 5,
            CONTRACT_FLOW = 3,
            Normal_Flow = 1,
            Contract = 3,
            Quotation = 2,
            MarketAnalysis = 6,
            SalesCost = 4
        }

        public enum FeeStatus
        {
            /// <summary>
            /// New is 0, so a default FeeStatus is New.
            /// </summary>
            New = 0,
            Effective = 1,
            Offset = 2
        }

        public enum AttachMementType
        {
            /// <summary>
            /// No values given: Scheme is 0, BULLETIN 1, Activity 2 and Other 3.
            /// </summary>
            Scheme,
            BULLETIN,
            Activity,
            Other
        }

        public enum ContractStatus
        {
            /// <summary>
            /// The Chinese-named and English members share three numbers: 2 (生效, Executing,
            /// SUCCEED), 3 (终止, Termination, STOP) and 4 (完成签约, END). SalesBehavior.ContractStatus
            /// is a different type with its own numbers.
            /// </summary>
            终止 = 3,
            完成签约 = 4,
            生效 = 2,
            Termination = 3,
            Executing = 2,
            SUCCEED = 2,
            STOP = 3,
            END = 4
        }

        public enum PromStat
        {
            /// <summary>
            /// TestExecuting is 1, executing 2 and finished 3; nothing is 0.
            /// </summary>
            executing = 2,
            finished = 3,
            TestExecuting = 1
        }

        /// <summary>
        /// A class rather than an enum, holding int constants and nested enums. Inside it,
        /// ContractStatus and AttachmentType refer to its own nested enums and hide the outer ones
        /// of the same name. Code elsewhere reaches these through
        /// ConstantEnum.SalesBehavior.ContractStatus.
        /// </summary>
        public class SalesBehavior
        {
            /// <summary>SALES_REFERRL.SRF_PHASE: 2 when an order or contract is made (ProjectChancePhase.order).</summary>
            public const int WinOpp = 2;
            public const int UnWin = 1;

            public enum AttachmentType
            {
                _2_CONTRACTTERMS = 2
            }

            public enum ContractStatus
            {
                /// <summary>
                /// No members hold 2 or 3, so those values cast to this type have no name.
                /// </summary>
                _1_FOLLOWING = 1,
                _4_WON = 4
            }

            public enum ChanceAuditStatus
            {
                _0_NOTSUBMITTED = 0,
                _2_WORKFLOW = 2
            }

            public enum ChanceStatus
            {
                _2_INVALID = 2
            }
        }

        public enum SysConfig
        {
            /// <summary>
            /// No values given, so the members number 0-8 in source order. SMS_ReceiveType and
            /// SmsReceiveType are different members with different numbers (3 and 5), and so are
            /// EMail_ReceiveType and EmailReceiveType (4 and 6).
            /// </summary>
            Capacitylimit,
            GroupSendEmailCount,
            UploadFileSizeLimit,
            SMS_ReceiveType,
            EMail_ReceiveType,
            SmsReceiveType,
            EmailReceiveType,
            CRMConfig_AlertType_SMS,
            CRMConfig_AlertType_Email
        }

        public enum OperateFileStatus
        {
            /// <summary>
            /// View is 0 and therefore the default; ReadOnly is 5.
            /// </summary>
            View,
            Edit,
            Query,
            Insert,
            Update,
            ReadOnly
        }

        public enum DalActionCode
        {
            /// <summary>
            /// NORMAL is 0, so a default DalActionCode means NORMAL; CREATE is 1 and DELETE is 2.
            /// </summary>
            DELETE = 2,
            NORMAL = 0,
            CREATE = 1
        }

        public enum SerialAuditStatus
        {
            /// <summary>
            /// The numbers match FlowStatus member for member: NoAudit and None are 0, Audited and
            /// Pass 1, Auditing and OnAuditing 2, Reject and NoPass 3. The two are separate types.
            /// </summary>
            NoAudit = 0,
            Reject = 3,
            Auditing = 2,
            Audited = 1
        }

        public enum FlowStatus
        {
            None = 0,
            NoPass = 3,
            Pass = 1,
            OnAuditing = 2
        }

        public enum ProdType
        {
            Server,
            Online,
            SaaSVer,
            CSVer
        }

        /// <summary>
        /// Numbered 0-2 in source order, and unrelated to SalesBehavior.AttachmentType, whose only
        /// member is 2.
        /// </summary>
        public enum AttachmentType
        {
            CustomerComplaint,
            KNOWLEDGE,
            CommunicationDoc
        }

        public enum QUOT_STATUS
        {
            NOTEFFECT,
            EFFECTTING
        }

        public enum R_AT_STATUS
        {
            /// <summary>
            /// NONE 0, ADD_N 1 and DELETE_M 2 are the same numbers as NoChange, New and Del in
            /// AttachmentStatus. Of these, 0 and 2 also match init and Del in attachmentState.
            /// </summary>
            DELETE_M = 2,
            ADD_N = 1,
            NONE = 0
        }

        public enum AttachmentStatus
        {
            New = 1,
            NoChange = 0,
            Del = 2
        }

        public enum AuditRelateType
        {
            ORDER = 1,
            QUOTATION = 2,
            CONTRACT = 3,
            FEE_APPLY = 4,
            VISIT_REPORT = 5,
            MKT_ACTIVITY = 6
        }

        public enum SRF_STATUS
        {
            /// <summary>
            /// NOTSTART is 0 and so the default. SRFStatus.Win, further down, holds the same 1 as
            /// SUCCESS.
            /// </summary>
            NOTSTART = 0,
            FAILED = 2,
            SUCCESS = 1
        }

        public enum TrackStatus
        {
            /// <summary>
            /// Like AUD_STAT and AuditStatus below, this enum has no 0 member, so an unset value
            /// names no member.
            /// </summary>
            ToSubmit = 1,
            Checking = 2
        }

        public enum ATTACHMENT_TYPE
        {
            ORDER = 10
        }

        public enum AUD_STAT
        {
            PROCESSING = 2,
            FINISH = 1
        }

        public enum SIGN
        {
            OrderURGE,
            CommonRemind,
            OrderReviewFlow,
            ReviewPassQuotationToOrder,
            OrderAutoReview
        }

        public enum SmsType
        {
            Fetion,
            MDSoft
        }

        public enum AuditStatus
        {
            AuditDone = 1,
            AuditDoing = 2
        }

        public enum CUST_CONTACT_EMAIL
        {
            Send
        }

        /// <summary>
        /// 邮件来源 (群发) 与收件关系的类别 (EmailRelation.ER_EmailType：SendMail 记收件人为 1、发件人为 4)
        /// </summary>
        public enum EmailType
        {
            /// <summary>
            /// 群发 takes 0, and TO and CC follow as 1 and 2. FROM is set to 4, so 3 has no name.
            /// </summary>
            群发,
            TO,
            CC,
            FROM = 4
        }

        public enum OPPORTUNITY_STATE
        {
            SERVING = 0
        }

        public enum RowAddEditOrg
        {
            行新增数据 = 1,
            行修改数据 = 2
        }

        public enum AttachmentTypeEnum
        {
            Request = 20010
        }

        public enum Cache
        {
            AuthDepRefCache,
            AuthOpRefCache,
            ModuleInfoCache,
            SYSTEMRIGHTS,
            USERRIGHTS
        }

        public enum CheckContrl
        {
            /// <summary>
            /// UserAuth and HasOrder are both 9, so they are one value and cannot be told apart.
            /// </summary>
            UserAuth = 9,
            HasOrder = 9
        }

        public enum CheckFlowType
        {
            SO = 0
        }

        public enum CodeType
        {
            DISCOUNT_TYPE_CD,
            ENDORNOT
        }

        public enum GROUP_EMAIL_RECEIVE_REMIND
        {
            RECEIVE,
            REMIND
        }

        public enum ProductWarrrant
        {
            Days,
            Months,
            Years
        }

        public enum SRF_AUDIT_STATUS
        {
            PASS = 1,
            BACK = 3
        }

        public enum attType
        {
            QUATTACH = 3
        }

        public enum ApplyAuditType
        {
            Quotation = 2
        }

        public enum AuditType
        {
            Initiator = 1,
            SalesBehavior_Contact = 3
        }

        public enum CustomerContactRelType
        {
            来往邮箱,
            发件人邮箱
        }

        public enum DataConnectionAction
        {
            /// <summary>
            /// The same numbers as OP below: View is 0 and Edit is 2, and 1 is unnamed.
            /// OperateOfPage gives 1 the name ADD.
            /// </summary>
            View = 0,
            Edit = 2
        }

        public enum OP
        {
            View = 0,
            Edit = 2
        }

        public enum OperateOfPage
        {
            VIEW = 0,
            ADD = 1,
            EDIT = 2
        }

        public enum OrderAuditStatus
        {
            NOT_AUDIT = 0,
            AUDITING = 2
        }

        public enum Quotation
        {
            Close
        }

        public enum SysInfo
        {
            /// <summary>
            /// SysInfoType.AllowChangeStatus and SysCode.CustChangeStatusIsEnable are both 26, next
            /// to this 27. They are separate types, so only their int casts compare equal.
            /// </summary>
            NotAllowOrderPriceLtMinimumPrice = 27
        }

        public enum SysInfoEnum
        {
            PageSize = 10
        }

        public enum SysInfoType
        {
            AllowChangeStatus = 26
        }

        public enum advisoryStatus
        {
            CONS_CLOSED = 2
        }

        public enum attachmentState
        {
            Del = 2,
            init = 0
        }

        public enum ATTACH_SELFTYPE
        {
            SalesBehaviorContact = 2
        }

        public enum AT_STATUS_FLAG
        {
            DELETE = 2
        }

        public enum AttachmentsType
        {
            群发邮件
        }

        public enum AuditFlowType
        {
            VisitCustomer = 5
        }

        public enum AuditObjType
        {
            Cost = 4
        }

        public enum AuditResult
        {
            RE_AUDIT
        }

        public enum AwokeType
        {
            _4_WON_CONTRACT = 4
        }

        public enum CRMSettingsEnum
        {
            CustSearch = 29
        }

        public enum CodesItems
        {
            CC_METHOD_CD
        }

        public enum CommonRecordStatus
        {
            DELETED = 3
        }

        public enum CommonStatus
        {
            OPEN = 0
        }

        public enum DB_FieldName
        {
            Communicate
        }

        public enum DiscountType
        {
            Persents
        }

        public enum EmailBodyFormat
        {
            HTML
        }

        public enum Module
        {
            /// <summary>
            /// 10090 is also UserControl.CUSTPUBLIC, SetPublic and CUST_PUBLIC_ADMIN.
            /// </summary>
            CustPublic = 10090
        }

        public enum ModuleEnum
        {
            Customer = 2
        }

        public enum ProductType
        {
            ONCE
        }

        public enum QuotationState
        {
            INITRIAL
        }

        public enum RECORDINGTYPE
        {
            CUST
        }

        public enum RelateModuleEnum
        {
            /// <summary>
            /// This 6, RelateModuleType.Quotation 3 and RelatedModuleEnum.ORDER 4 are codes from
            /// the same list that Activity.ActRelateModule documents, spread over three enum types.
            /// </summary>
            CustomerComplaint = 6
        }

        public enum RelateModuleType
        {
            Quotation = 3
        }

        public enum RelatedModuleEnum
        {
            ORDER = 4
        }

        public enum SRFStatus
        {
            Win = 1
        }

        public enum SalesResourcesState
        {
            INITRIAL = 0
        }

        public enum ShelveNum
        {
            RECORDING_CALLTYPE
        }

        public enum SortMethod
        {
            ASC = 0
        }

        public enum SysCode
        {
            CustChangeStatusIsEnable = 26
        }

        public enum UserAuth
        {
            AfterOrder
        }

        public enum attachmentModel
        {
            SalesQuotation = 3
        }

        /// <summary>
        /// Empty, so every value cast to it, the default 0 included, is unnamed, and Enum.GetValues
        /// returns an empty array.
        /// </summary>
        public enum Config
        {
        }
    }
}
