namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 常量枚举。Numbers are the ones the code shows (casts against literals, SQL, the module
    /// ids of the pages); members the code gives no number take free values. Rights are checked
    /// by member name, so UserControl and Operate keep each value to one member where they can.
    /// </summary>
    public class ConstantEnum
    {
        public enum UserControl
        {
            Customer_CustList = 1,
            CustomerPrincipal_AddressList = 2,
            CustomerPrincipal__CustGrant = 3,
            STUDIO_TODAYERRAND_BULLETIN = 4,
            CUSTOMERRESOURCE_CUSTOMERINFO = 5,
            SCRT_SALESREF = 6,
            APPOINTMENT = 7,
            CUSREQUEST = 8,
            COMPLAIN = 9,
            UC_SalesGoalErrand = 10,
            ProtectionDetailControl = 11,
            CustomerGroup_Add = 12,
            MarketAnalysis_OperationPromotion = 13,
            EC0030 = 14,
            MARKET_RIVALINFO_VIEW = 15,
            FellowTrader = 40040,
            CustomSearch = 16,
            MarketAnalysis_TestList = 17,
            COMMON_CUSTOMSEARCH = 18,
            MARKET_CONTROL = 19,
            CUSTOM_SEARCH_VERSION = 20,
            MarketAnalysis_PromotionXsell = 21,
            ComplainList = 22,
            EmailSearchAdvanced = 23,
            ViewAllComplain = 24,
            CUSTOMERSERVICE_ComplaintInfo = 25,
            Advisories = 26,
            AdvancedSearch = 27,
            CustomerRequest = 28,
            CL_NEW = 29,
            CR_NEW = 30,
            CC_ADVISORS = 31,
            GROUP_EMAIL_PUSH = 32,
            ViewCustomerFormBtn = 33,
            ContactMan = 34,
            SearchAdvance = 35,
            ViewNotMyCustHaveMaintRight = 36,
            EM_CustomerMail_SMSReceiverAdd = 37,
            CustSearchOnShowEx = 38,
            CustSetPoolRule = 39,
            CustomerServiceComplaintList = 20020,
            CustomerOrAll = 40,
            GridViewRequest_CustomerRequest = 20010,
            Custom_Search_Advanced = 41,
            SMSSEND = 42,
            EMAILSEND = 43,
            ECHAET = 44,
            AdvancedSearchSetting = 45,
            SysSrhSetting_List = 46,
            DecimalNumSet = 47,
            RecordingSetting = 48,
            KnowledgeWarehouse_PreviewDoc = 49,
            KnowledgeWarehouse_DocInfo = 50,
            _80030 = 80030,
            _10070 = 10070,
            Rpt_CustComplaintList = 51,
            Rpt_CustComplaintList_ALL = 52,
            Report_CustValue = 53,
            CustTrends = 54,
            DEAL_DONE_LIST = 55,
            SALES_STATUS_SEARCH_LIST = 56,
            ExpenseStatistics = 57,
            Monitor_NewCustList = 58,
            AllData = 59,
            OutstatisticsReport = 60,
            RptOrderDetails = 61,
            _80140 = 80140,
            PROD_SOLD_LIST = 62,
            ProdSoledReport = 63,
            IntentionOrder = 64,
            Rpt_RequestDetails = 65,
            Rpt_RequestDetails_ALL = 66,
            Report_SalesStatus = 67,
            AlReadyOpenPoolOpportunity = 68,
            SALES_STATUS_STATEMENT = 69,
            EX_BulletinList = 50010,
            MEMO = 70,
            PERSONALMSGRECORD = 71,
            Schema = 72,
            SCHEMEREVIEW = 73,
            TRK_TRACK_CONTACT = 74,
            TRACK_VIEW = 75,
            GENERAL_SEARCH_1000 = 76,
            INQUIRY = 77,
            FORM_AUDIT_MANAGE = 78,
            合同查询 = 79,
            销售机会 = 80,
            AppointmentInfo = 81,
            TrackContactPlanInfo = 82,
            SalesBehaviorAppointment = 30030,
            TextTableVisitOrder = 83,
            AppointmentList = 84,
            Opp = 85,
            _INDEX_ContractInfo = 86,
            _INDEX_REMIT = 87,
            SALESBEHAVIOR_CONTRACT = 30080,
            CUSTOMSEARCH = 88,
            ContractList = 89,
            GeneralPerspective = 90,
            SalesContractReceipt = 91,
            CUST_QUEST = 92,
            ADVANCE_QUERY = 93,
            CRM_STAFF_AFFAIR = 94,
            SalesBehaviorCustReqReView = 95,
            CustumerManagement = 96,
            ORDERMANAGEMENT = 97,
            NewOrder = 98,
            ORDER_CHECKER_QUERY = 99,
            CUSTOMER_QUERY_ALL = 100,
            QuotationInfo = 101,
            AddressInfo = 102,
            Quotation = 103,
            AdvanceSearch = 104,
            Dep_Manager = 105,
            QuotationForEveryOne = 106,
            CUS_INFO_10070 = 107,
            SOC_ALL_LIST = 108,
            SALESGOAL_LIST = 109,
            SALESGOALBrowse_Remark = 110,
            SALESBEHAVIOR_SALESGOALAPP = 111,
            SALESBEHAVIOR_SALESGOALDELETEINDEPT = 112,
            Opportunity = 30020,
            SPECIAL_AUTHORITY_SEARCH = 113,
            CustGrp = 114,
            Sales_TargetPlanList = 115,
            Sales_TargetPlanInDept = 116,
            TargetAndPlanInfo = 117,
            Plan = 118,
            TrackContact = 30040,
            SearchDefineService = 119,
            CompetitionProduct = 120,
            TRACK_AND_CONTACT = 121,
            USERINFODEFINE = 122,
            ValidateContract = 123,
            SalesBehavior_ViewOrder = 124,
            SysAuditProcessInfo = 125,
            EmailAndSMSParSetting = 126,
            SystemSetting_City = 127,
            CustSalesMaxCount = 128,
            CustomerStatus = 129,
            CUST_IMPORT = 130,
            SYS_CUSTIMPORTUNDO = 131,
            CustomWindowInfo = 132,
            SystemSetting_CleanLogList = 133,
            KYDEPTSET = 134,
            SystemSetting_WordbookManageList = 135,
            SYSTEM_SETTING = 136,
            SystemSetting_EmailNoteInfo = 137,
            FUNC_NETSY_USERINFO = 138,
            FUNC_UTILITYS_KEY_SET = 139,
            FUNC_HOMEPAGE_STYLE = 140,
            CUST_IMP = 141,
            SYSTEM_SET_IMPORT_LIST = 142,
            SYSTEM_SET_EXPORT_LIST = 143,
            IMPORT_LIST = 144,
            ProductList = 90030,
            LogMange = 145,
            MailLogQuery_Emp = 146,
            MailLogQuery = 147,
            MessageRecord = 148,
            FUNC_NETSY_PRODUCT_EXPIRY = 149,
            按商品导出 = 150,
            Apply_System_ProductRel = 151,
            SYS_PROVINCE_BASIC_DATA = 152,
            KYREPEATEDSERTTING = 153,
            PERSONNEL_MESSAGERECORD = 154,
            SystemSetting = 155,
            SalesEmployeeQuery = 156,
            Select_ProductList = 90030,
            Customer_Search = 157,
            ProductVerSearch = 158,
            FieldSet_SetFieldCaption = 159,
            EMIAL_SEVER = 160,
            SmsMailSetting = 161,
            SysActionLog = 162,
            SET_GEN_PRE = 163,
            DATA_ACCESS_PERMISSION = 164,
            CUSTOMER_EXTRACT = 165,
            SystemSetting_SystemInit = 166,
            AWORE_Window_DEFAULT = 167,
            MULTILANGUAGE_CITY = 168,
            COMPANY_WINDOW_DEFAULT = 169,
            MULTILANGUAGE_DICT = 170,
            SystemSettingIpSetting = 171,
            USER_INFO_MANAGE = 172,
            USER_HOMEPAGE_STYLE = 173,
            Language = 174,
            CountryManage = 175,
            CUST = 176,
            CUST_ENHANCED_QUERY = 177,
            MY_CUST_LIST = 178,
            SendMailInterval = 179,
            EmployeeSetting = 90020,
            UserGroup = 90010,
            User_Manager_ShortCut = 180,
            SETTING_FIELDSET = 181,
            SETTING_PROVINCE_BUTTONLIST = 182,
            User_Manager_UserIP = 183,
            CusSea = 184,
            confidential = 185,
            Act_addURL = 186,
            Act_GammaModCst = 187,
            Act_EmployRepAuth = 188,
            CusRec = 189,
            LOGIN = 190,
            Recording = 191,
            CustomerSearch = 192,
            CustomerInfo_ConfidentialCustomer = 193,
            CustomerResource_AddressList = 194,
            CUST_REL = 195,
            OrderAddUserControl = 196,
            ContactPhone = 197,
            CUSTOMER = 198,
            CustomerResourceCommuicate = 199,
            ProductVersion_Standard = 200,
            CustomerMainCommunication = 201,
            CustomerContactsQuery = 202,
            CCM201806 = 203,
            CustomerRelativesQuery = 204,
            CLIENT_CORRESPONDENCE_ADDRESS = 205,
            CUSTPUBLIC = 10090,
            CUSADSEARCH = 206,
            CUSTINFO = 207,
            抱怨 = 208,
            客户需求 = 209,
            CustCommunication = 210,
            CommunicationInfo = 211,
            ContactManTelInfo = 212,
            CUST_CONTACT_COMMUNICAT = 213,
            CUST_CONTACTS_MAN = 10020,
            ResourceAlloc = 214,
            SMSRecord = 215,
            SalesList = 216,
            SalesAssign = 217,
            CustomerContactMan = 218,
            AdvanceSearch_Open = 219,
            CustomerContactPerson_All = 220,
            CustomerList = 10010,
            SalesAppointment = 221,
            SalesVisit = 222,
            SalesDemand = 223,
            SalesQuotation = 224,
            SalesContract = 225,
            Linkman = 226,
            SaleService = 227,
            SaleServiceQuery = 228,
            Communicate = 229,
            CustActivity = 230,
            Business = 231,
            RelateEmail = 232,
            CustEventsType = 233,
            SetPublic = 234,
            CUSTOMER_CALLCENTER_LIST = 235,
            NewCustInfo = 236,
            CommunicationWayUserContorl = 237,
            行动计划 = 238,
            CUST_ALLOCATE = 10030,
            CUST_ALLOCATE_SEARCH = 239,
            CUST_PUBLIC_ADMIN = 240,
            ResourceMoveList = 10005,
            ShowCustAll = 241,
            短信管理 = 242,
            SELFDEFINEDSEARCH = 243,
            VIEW_ALL_CUSTOMER = 244,
            MailRecord = 245,
            ActivityInfo = 30100,
            ManageUserGeneralSearch = 246,
            SalesBehavior = 247,
            CustomerResource = 248,
            FEE_EXPENSE_STD = 249,
            FULLTEXT_SEARCH = 250,
            EMP_DETAIL = 251,
            SALESINFO = 252,
            QUOTATIONS = 253,
            SalesBehavior_Opportunity = 254,
            SystemSetting_AdvancedSearch = 255,
            CustomerResource_Customer = 256,
            Sls_Behavior_Quotation = 257,
            SalBehQuot = 30060,
            CusResCustInfo = 258,
            项目池管理 = 259,
            订单管理 = 260,
            TrackContactInfo = 261,
            QuotationToPriceHistory = 262,
            QUOTATIONVIEW = 263,
            CustFollowCycle = 264,
            Mapping_Setting = 265,
            导出电话 = 266,
            SERE = 267,
            SEMA = 268,
            Key_UI_Menu = 269,
            MarketingInfo = 270,
            BULLETIN_MAINTENANCE = 271,
            MEMO_MAINTENANCE = 272,
            SalesCustQuestionInfo = 273,
            DataBase_BackUpAndReturn = 274,
            PersonalSet_SMSRecordSearch = 275,
            CustContactInfo = 276,
            CustContactInfo_SMS = 277,
            CustToolEmail2Contact = 278,
            _10040_MORE_COMMUNICATE_LIST = 10040,
            _10070_CUSTOMER_INFO_EDIT = 279,
            EditCost = 280,
            SpecialCharges = 281,
            new_orderlist = 30070,
            searchmanage_pro = 282,
            order = 283,
            MYAA = 284
        }

        public enum Operate
        {
            VIEW = 6,
            ALTER = 7,
            Edit = 2,
            Modify = 8,
            NEW = 9,
            DELETE = 10,
            EDIT = 11,
            Add = 1,
            Delete = 12,
            New = 13,
            Update = 14,
            Add_A = 15,
            Del_D = 16,
            View_R = 17,
            Edit_E = 18,
            AddNewRecords = 19,
            Create = 20,
            QUERY = 21,
            UPDATE = 22,
            INSERT = 23,
            Read = 24,
            View = 25,
            MODIFY = 26,
            Browse = 27,
            INSERT_VALIDATE = 28,
            DELETE_VALIDATE = 29,
            UPDATE_VALIDATE = 30,
            Export = 31,
            EXPORT = 32,
            SEARCH = 33,
            READ = 34,
            Del = 35,
            EditXY = 36,
            ADD = 1,
            DEL = 37,
            SHARE = 38,
            修改 = 39,
            删除 = 40,
            查看本部门 = 41,
            SpecialModify = 42,
            Visual = 43,
            Visit = 44,
            _EXECUTE = 45,
            _UPDATE = 46,
            SHOW = 47,
            ViewAll = 48,
            Show = 49,
            insert = 50,
            delete = 51,
            update = 52,
            READALL = 53,
            EXECUTE = 54,
            SPEC = 55,
            CREATE = 56,
            VIEWALL = 57,
            Operate_Insert = 58,
            Operate_UPDATE = 59,
            List = 60,
            Remove = 61,
            Operate = 62,
            Search = 63,
            Print = 64,
            Save = 65,
            BROWSE = 66,
            Access = 67,
            IMPORT = 68,
            DeleteLog = 69,
            导出 = 70,
            AddNew = 71,
            MODIFIED = 72,
            Import = 73,
            Setup = 74,
            CUST_UPA = 75,
            CustomerRead = 76,
            CustomerDel = 77,
            EmployeeSales = 78,
            Select = 79,
            Data_Limit = 80,
            EXAM = 81,
            MORE = 82,
            Insert = 83,
            WRITE = 84,
            DataEdit = 85,
            DataQuery = 86,
            修改权限 = 87,
            删除权限 = 88,
            Write = 89,
            浏览权限 = 90,
            CreateNew = 91,
            新增 = 92,
            view = 93,
            Query = 94,
            O_Write = 95,
            O_Query = 96,
            SELECT = 97,
            VISIT = 98,
            SAVE = 99,
            Examin = 100,
            Change = 101,
            显示 = 102,
            查询 = 103,
            CRMS_UPDATE = 104,
            C = 105,
            TransferToCenter = 106,
            INQUERY = 107,
            AUDIT = 108,
            OPERATE = 109,
            ACCESS = 110,
            EMPLOYEE_ASSIGN = 111,
            LIST = 112,
            APPEND = 113,
            ENQUIRY = 114,
            FUNC_UTILITYS_KEY_SET_CREATE = 115,
            USER_EDIT = 116,
            执行 = 117,
            _3_INQ = 3,
            _5_DEL = 5,
            _4_UPD = 4,
            _2_VIEW = 118,
            add = 119,
            Audit = 120,
            query = 121,
            REJECT_SP = 122,
            APPROVE_SP = 123,
            Design = 124,
            Execute = 125
        }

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
            ActivityInfo = 30100,
            Cost = 148,
            OrderList = 149
        }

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

        public enum MailTemplateLanguage
        {
            Marketing,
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
            New = 0,
            Effective = 1,
            Offset = 2
        }

        public enum AttachMementType
        {
            Scheme,
            BULLETIN,
            Activity,
            Other
        }

        public enum ContractStatus
        {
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
            executing = 2,
            finished = 3,
            TestExecuting = 1
        }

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
            View,
            Edit,
            Query,
            Insert,
            Update,
            ReadOnly
        }

        public enum DalActionCode
        {
            DELETE = 2,
            NORMAL = 0,
            CREATE = 1
        }

        public enum SerialAuditStatus
        {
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
            NOTSTART = 0,
            FAILED = 2,
            SUCCESS = 1
        }

        public enum TrackStatus
        {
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

        public enum Config
        {
        }
    }
}
