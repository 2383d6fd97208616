namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 常量枚举
    /// </summary>
    public class ConstantEnum
    {
        public enum UserControl
        {
            Customer_CustList,
            CustomerPrincipal_AddressList,
            CustomerPrincipal__CustGrant,
            STUDIO_TODAYERRAND_BULLETIN,
            CUSTOMERRESOURCE_CUSTOMERINFO,
            SCRT_SALESREF,
            APPOINTMENT,
            CUSREQUEST,
            COMPLAIN,
            UC_SalesGoalErrand,
            ProtectionDetailControl,
            CustomerGroup_Add,
            MarketAnalysis_OperationPromotion,
            EC0030,
            MARKET_RIVALINFO_VIEW,
            FellowTrader,
            CustomSearch,
            MarketAnalysis_TestList,
            COMMON_CUSTOMSEARCH,
            MARKET_CONTROL,
            CUSTOM_SEARCH_VERSION,
            MarketAnalysis_PromotionXsell,
            ComplainList,
            EmailSearchAdvanced,
            ViewAllComplain,
            CUSTOMERSERVICE_ComplaintInfo,
            Advisories,
            AdvancedSearch,
            CustomerRequest,
            CL_NEW,
            CR_NEW,
            CC_ADVISORS,
            GROUP_EMAIL_PUSH,
            ViewCustomerFormBtn,
            ContactMan,
            SearchAdvance,
            ViewNotMyCustHaveMaintRight,
            EM_CustomerMail_SMSReceiverAdd,
            CustSearchOnShowEx,
            CustSetPoolRule,
            CustomerServiceComplaintList,
            CustomerOrAll,
            GridViewRequest_CustomerRequest,
            Custom_Search_Advanced,
            SMSSEND,
            EMAILSEND,
            ECHAET,
            AdvancedSearchSetting,
            SysSrhSetting_List,
            DecimalNumSet,
            RecordingSetting,
            KnowledgeWarehouse_PreviewDoc,
            KnowledgeWarehouse_DocInfo,
            _80030,
            _10070,
            Rpt_CustComplaintList,
            Rpt_CustComplaintList_ALL,
            Report_CustValue,
            CustTrends,
            DEAL_DONE_LIST,
            SALES_STATUS_SEARCH_LIST,
            ExpenseStatistics,
            Monitor_NewCustList,
            AllData,
            OutstatisticsReport,
            RptOrderDetails,
            _80140,
            PROD_SOLD_LIST,
            ProdSoledReport,
            IntentionOrder,
            Rpt_RequestDetails,
            Rpt_RequestDetails_ALL,
            Report_SalesStatus,
            AlReadyOpenPoolOpportunity,
            SALES_STATUS_STATEMENT,
            EX_BulletinList,
            MEMO,
            PERSONALMSGRECORD,
            Schema,
            SCHEMEREVIEW,
            TRK_TRACK_CONTACT,
            TRACK_VIEW,
            GENERAL_SEARCH_1000,
            INQUIRY,
            FORM_AUDIT_MANAGE,
            合同查询,
            销售机会,
            AppointmentInfo,
            TrackContactPlanInfo,
            SalesBehaviorAppointment,
            TextTableVisitOrder,
            AppointmentList,
            Opp,
            _INDEX_ContractInfo,
            _INDEX_REMIT,
            SALESBEHAVIOR_CONTRACT,
            CUSTOMSEARCH,
            ContractList,
            GeneralPerspective,
            SalesContractReceipt,
            CUST_QUEST,
            ADVANCE_QUERY,
            CRM_STAFF_AFFAIR,
            SalesBehaviorCustReqReView,
            CustumerManagement,
            ORDERMANAGEMENT,
            NewOrder,
            ORDER_CHECKER_QUERY,
            CUSTOMER_QUERY_ALL,
            QuotationInfo,
            AddressInfo,
            Quotation,
            AdvanceSearch,
            Dep_Manager,
            QuotationForEveryOne,
            CUS_INFO_10070,
            SOC_ALL_LIST,
            SALESGOAL_LIST,
            SALESGOALBrowse_Remark,
            SALESBEHAVIOR_SALESGOALAPP,
            SALESBEHAVIOR_SALESGOALDELETEINDEPT,
            Opportunity,
            SPECIAL_AUTHORITY_SEARCH,
            CustGrp,
            Sales_TargetPlanList,
            Sales_TargetPlanInDept,
            TargetAndPlanInfo,
            Plan,
            TrackContact,
            SearchDefineService,
            CompetitionProduct,
            TRACK_AND_CONTACT,
            USERINFODEFINE,
            ValidateContract,
            SalesBehavior_ViewOrder,
            SysAuditProcessInfo,
            EmailAndSMSParSetting,
            SystemSetting_City,
            CustSalesMaxCount,
            CustomerStatus,
            CUST_IMPORT,
            SYS_CUSTIMPORTUNDO,
            CustomWindowInfo,
            SystemSetting_CleanLogList,
            KYDEPTSET,
            SystemSetting_WordbookManageList,
            SYSTEM_SETTING,
            SystemSetting_EmailNoteInfo,
            FUNC_NETSY_USERINFO,
            FUNC_UTILITYS_KEY_SET,
            FUNC_HOMEPAGE_STYLE,
            CUST_IMP,
            SYSTEM_SET_IMPORT_LIST,
            SYSTEM_SET_EXPORT_LIST,
            IMPORT_LIST,
            ProductList,
            LogMange,
            MailLogQuery_Emp,
            MailLogQuery,
            MessageRecord,
            FUNC_NETSY_PRODUCT_EXPIRY,
            按商品导出,
            Apply_System_ProductRel,
            SYS_PROVINCE_BASIC_DATA,
            KYREPEATEDSERTTING,
            PERSONNEL_MESSAGERECORD,
            SystemSetting,
            SalesEmployeeQuery,
            Select_ProductList,
            Customer_Search,
            ProductVerSearch,
            FieldSet_SetFieldCaption,
            EMIAL_SEVER,
            SmsMailSetting,
            SysActionLog,
            SET_GEN_PRE,
            DATA_ACCESS_PERMISSION,
            CUSTOMER_EXTRACT,
            SystemSetting_SystemInit,
            AWORE_Window_DEFAULT,
            MULTILANGUAGE_CITY,
            COMPANY_WINDOW_DEFAULT,
            MULTILANGUAGE_DICT,
            SystemSettingIpSetting,
            USER_INFO_MANAGE,
            USER_HOMEPAGE_STYLE,
            Language,
            CountryManage,
            CUST,
            CUST_ENHANCED_QUERY,
            MY_CUST_LIST,
            SendMailInterval,
            EmployeeSetting,
            UserGroup,
            User_Manager_ShortCut,
            SETTING_FIELDSET,
            SETTING_PROVINCE_BUTTONLIST,
            User_Manager_UserIP,
            CusSea,
            confidential,
            Act_addURL,
            Act_GammaModCst,
            Act_EmployRepAuth,
            CusRec,
            LOGIN,
            Recording,
            CustomerSearch,
            CustomerInfo_ConfidentialCustomer,
            CustomerResource_AddressList,
            CUST_REL,
            OrderAddUserControl,
            ContactPhone,
            CUSTOMER,
            CustomerResourceCommuicate,
            ProductVersion_Standard,
            CustomerMainCommunication,
            CustomerContactsQuery,
            CCM201806,
            CustomerRelativesQuery,
            CLIENT_CORRESPONDENCE_ADDRESS,
            CUSTPUBLIC,
            CUSADSEARCH,
            CUSTINFO,
            抱怨,
            客户需求,
            CustCommunication,
            CommunicationInfo,
            ContactManTelInfo,
            CUST_CONTACT_COMMUNICAT,
            CUST_CONTACTS_MAN,
            ResourceAlloc,
            SMSRecord,
            SalesList,
            SalesAssign,
            CustomerContactMan,
            AdvanceSearch_Open,
            CustomerContactPerson_All,
            CustomerList,
            SalesAppointment,
            SalesVisit,
            SalesDemand,
            SalesQuotation,
            SalesContract,
            Linkman,
            SaleService,
            SaleServiceQuery,
            Communicate,
            CustActivity,
            Business,
            RelateEmail,
            CustEventsType,
            SetPublic,
            CUSTOMER_CALLCENTER_LIST,
            NewCustInfo,
            CommunicationWayUserContorl,
            行动计划,
            CUST_ALLOCATE,
            CUST_ALLOCATE_SEARCH,
            CUST_PUBLIC_ADMIN,
            ResourceMoveList,
            ShowCustAll,
            短信管理,
            SELFDEFINEDSEARCH,
            VIEW_ALL_CUSTOMER,
            MailRecord,
            ActivityInfo,
            ManageUserGeneralSearch,
            SalesBehavior,
            CustomerResource,
            FEE_EXPENSE_STD,
            FULLTEXT_SEARCH,
            EMP_DETAIL,
            SALESINFO,
            QUOTATIONS,
            SalesBehavior_Opportunity,
            SystemSetting_AdvancedSearch,
            CustomerResource_Customer,
            Sls_Behavior_Quotation,
            SalBehQuot,
            CusResCustInfo,
            项目池管理,
            订单管理,
            TrackContactInfo,
            QuotationToPriceHistory,
            QUOTATIONVIEW,
            CustFollowCycle,
            Mapping_Setting,
            导出电话,
            SERE,
            SEMA,
            Key_UI_Menu,
            MarketingInfo,
            BULLETIN_MAINTENANCE,
            MEMO_MAINTENANCE,
            SalesCustQuestionInfo,
            DataBase_BackUpAndReturn,
            PersonalSet_SMSRecordSearch,
            CustContactInfo,
            CustContactInfo_SMS,
            CustToolEmail2Contact,
            _10040_MORE_COMMUNICATE_LIST,
            _10070_CUSTOMER_INFO_EDIT,
            EditCost,
            SpecialCharges,
            new_orderlist,
            searchmanage_pro,
            order
        }

        public enum Operate
        {
            VIEW,
            ALTER,
            Edit,
            Modify,
            NEW,
            DELETE,
            EDIT,
            Add,
            Delete,
            New,
            Update,
            Add_A,
            Del_D,
            View_R,
            Edit_E,
            AddNewRecords,
            Create,
            QUERY,
            UPDATE,
            INSERT,
            Read,
            View,
            MODIFY,
            Browse,
            INSERT_VALIDATE,
            DELETE_VALIDATE,
            UPDATE_VALIDATE,
            Export,
            EXPORT,
            SEARCH,
            READ,
            Del,
            EditXY,
            ADD,
            DEL,
            SHARE,
            修改,
            删除,
            查看本部门,
            SpecialModify,
            Visual,
            Visit,
            _EXECUTE,
            _UPDATE,
            SHOW,
            ViewAll,
            Show,
            insert,
            delete,
            update,
            READALL,
            EXECUTE,
            SPEC,
            CREATE,
            VIEWALL,
            Operate_Insert,
            Operate_UPDATE,
            List,
            Remove,
            Operate,
            Search,
            Print,
            Save,
            BROWSE,
            Access,
            IMPORT,
            DeleteLog,
            导出,
            AddNew,
            MODIFIED,
            Import,
            Setup,
            CUST_UPA,
            CustomerRead,
            CustomerDel,
            EmployeeSales,
            Select,
            Data_Limit,
            EXAM,
            MORE,
            Insert,
            WRITE,
            DataEdit,
            DataQuery,
            修改权限,
            删除权限,
            Write,
            浏览权限,
            CreateNew,
            新增,
            view,
            Query,
            O_Write,
            O_Query,
            SELECT,
            VISIT,
            SAVE,
            Examin,
            Change,
            显示,
            查询,
            CRMS_UPDATE,
            C,
            TransferToCenter,
            INQUERY,
            AUDIT,
            OPERATE,
            ACCESS,
            EMPLOYEE_ASSIGN,
            LIST,
            APPEND,
            ENQUIRY,
            FUNC_UTILITYS_KEY_SET_CREATE,
            USER_EDIT,
            执行,
            _3_INQ,
            _5_DEL,
            _4_UPD,
            _2_VIEW,
            add,
            Audit,
            query,
            REJECT_SP,
            APPROVE_SP,
            Design
        }

        public enum LogClass
        {
            User,
            ClickBroken,
            GP_MarketAnalysis_OperationPromotion,
            EC_0030,
            MARKET_RIVAL_INFO,
            FellowTrader,
            Credit_PromotionList_U11_1,
            MarketAnalysis_PromotionXsell,
            ComplainMaintenance,
            CustomerComplaint,
            Advisories,
            ADVISORIES,
            COMPLAIN,
            CustomerService_RequestInfo,
            COMPLAINT,
            CustomerService,
            AdvancedSearchSetting,
            LIST_SEARCH,
            CustNameIlgKeys,
            DecimalNumSet,
            RecordingSetting,
            EX_BulletinList,
            Memo,
            Schema,
            SchemeStuido,
            TRACK_CONTACK_OUT,
            TRACK_MGR,
            FLOWAUDIT,
            FlowSetting,
            AUDIT,
            Activity_Opinions,
            合同管理,
            MTBL_SL_REFERRALS_USE_INTO,
            MTBL_SL_APPOINTMENT_INFO,
            RDailyPlanService,
            Appointment,
            _CONTRACTINFO,
            SalesBehavior_Contact,
            SalesBehavior_ContractRemit,
            SalesCustQuestion,
            BusinessRequierment,
            订单删除,
            Opportunity,
            Order,
            QuotDel,
            Quotation,
            SCR_KEY,
            RecordSales,
            SalesGoalModify,
            Sales_Target_Ue,
            Target,
            Other,
            TRACK_AND_CONTACT_NEW,
            SKM_U_30011,
            SKM_U_30012,
            OnlineRegiste,
            SysAuditProcessInfo,
            AutoIDUpdate,
            System_City,
            ProductParamSet,
            SysSetting_CustomerStatus,
            MailRecordBoard_Delete,
            SETTING_DEPT,
            SystemSetting_WordbookManageList_Delete,
            OFF0000925,
            SystemSetting_EmailNoteInfo,
            SystemSetting_PageSize,
            ProductListEntity,
            ProductList,
            OFF0000926,
            SYSPROVINCES,
            SETTING_REPEATEDTTING,
            SystemSetting_SMSServer,
            ApplyConfig,
            FieldSet_Edit,
            OFF0000924,
            SmsMailSetting,
            DatabaseBackUpRestoreEntity,
            SystemInitEntity,
            ChangeDefaultPassword,
            AwareInfo_Log,
            SystemCity,
            CompanyInfo_Log,
            MultiLanguage,
            SYSTEMSETTING_IP,
            UPDATE_MY_INFO,
            LessThanMiniPriceConstraintSetting,
            SystemManage_PsdChange,
            Country,
            DictionaryManage_CountryDelete,
            CUST,
            SystemManage_Update,
            Employee,
            SYSTEMSETTING_FIELDSET,
            SETiING_PROVINCE_List,
            CUST_070800,
            CRM入口_客戶刪除,
            CusRec,
            ADDRESS,
            ADDRESS_EDIT,
            CustomerResource_E_mail,
            CustomerEmail_Edit,
            CustCommunication,
            CustomContactManPhone,
            CustomerPhones_Edit,
            CLIENT_INFO_EMIAL_MODULE,
            客户管理,
            CUSTOWNER,
            CUSTOMER,
            CustomerMan,
            CUST_MORE_CONTACT,
            EMAIL_RELATION,
            ResourceAlloc,
            ResourceMove,
            SMSRecord,
            SalesList,
            Cust,
            SetPublicCust,
            CUSTOMER_CALLCENTER_LIST,
            RELATION_EDIT,
            CustContactMan,
            CustMngement_ContactPerson_EditContactWay,
            Recording,
            短信管理,
            Email,
            SalesBehavior,
            Cost_Define,
            SALESINFO,
            SalesBehavior_Opportunity,
            ChanceInfo,
            QuotationInfo,
            QUOTATION,
            AutoCreateReferrl,
            TrackContactInfo,
            CreateCall,
            SystemLog,
            Key,
            CustomerGroup_Add_40011,
            Marketing,
            MARKET_MANAGEMENT,
            KnowledgeWarehouse,
            BULLETIN_MAINTENANCE,
            MEMO_MAINTENANCE,
            CONTRACT_MANAGE,
            DataBase_Maintenance,
            Edit_Followup_Cycle,
            SYS_SETTING_USER,
            SYS_SETTING_PRODUCT_EXPIRY,
            COMMON,
            User_Manager,
            MarketingDecisionCustContact,
            EmailRecord,
            _10016_CUST_COMMUNICATION_DEL_ALL,
            ActivityInfo,
            Cost,
            OrderList
        }

        public enum LogEditType
        {
            Login,
            Reset,
            Modify,
            Insert,
            Delete,
            ADD,
            EDIT,
            Update,
            INSERT,
            UPDATE,
            Edit,
            DELETE,
            Del,
            DEL,
            Create,
            MODIFY,
            Add,
            删除,
            insert,
            update,
            _INSERT,
            _UPDATE,
            Remove,
            NEW,
            UpdateSql,
            New,
            DeleteSql,
            Save,
            ModifyOld,
            DATA,
            EditType_Main,
            unbound,
            C,
            增加,
            修改,
            Export,
            Import,
            CREATE,
            edit,
            _3_DEL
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
            DOING,
            EFFECTIVE,
            USELESS,
            CHECK_COMPLETE,
            REVIEWING,
            COMPLETE,
            CLOSED,
            Rejected,
            Pending,
            INVALIDATED,
            Effective,
            VALID
        }

        public enum AutoIDType
        {
            RIVA,
            ACT_KEY,
            CustomerComplaint,
            COMPLAINTS_ID,
            Schema,
            TRACK_CONTACT_OUT,
            Referrals,
            OpporContactPlan,
            _CONTRACT,
            Referral,
            SO,
            ProductNo,
            CustCommunication,
            Cust,
            CustContactMan,
            Activity,
            SRF_KEY,
            QUOTATION,
            OPPORTUNITY,
            Opportunity,
            TrackContact,
            Appointment,
            MKT_KEY,
            BULLETIN,
            MEMO,
            OpportunityInfo,
            CustomerRequirement,
            CRT_Cust_Import,
            CUST_CST_Key,
            CRT_CustContact_Key,
            CustContactManID,
            Cost
        }

        public enum FlowType
        {
            TrackContact,
            CONTRACT_FLOW,
            Normal_Flow,
            Contract,
            Quotation,
            MarketAnalysis,
            SalesCost
        }

        public enum FeeStatus
        {
            New,
            Effective,
            Offset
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
            终止,
            完成签约,
            生效,
            Termination,
            Executing,
            SUCCEED,
            STOP,
            END
        }

        public enum PromStat
        {
            executing,
            finished,
            TestExecuting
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
            DELETE,
            NORMAL,
            CREATE
        }

        public enum SerialAuditStatus
        {
            NoAudit,
            Reject,
            Auditing,
            Audited
        }

        public enum FlowStatus
        {
            None,
            NoPass,
            Pass,
            OnAuditing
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
            DELETE_M,
            ADD_N,
            NONE
        }

        public enum AttachmentStatus
        {
            New,
            NoChange,
            Del
        }

        public enum AuditRelateType
        {
            ORDER,
            QUOTATION,
            CONTRACT,
            FEE_APPLY,
            VISIT_REPORT,
            MKT_ACTIVITY
        }

        public enum SRF_STATUS
        {
            NOTSTART,
            FAILED,
            SUCCESS
        }

        public enum TrackStatus
        {
            ToSubmit,
            Checking
        }

        public enum ATTACHMENT_TYPE
        {
            ORDER
        }

        public enum AUD_STAT
        {
            PROCESSING,
            FINISH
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
            AuditDone,
            AuditDoing
        }

        public enum CUST_CONTACT_EMAIL
        {
            Send
        }

        public enum EmailType
        {
            群发,
            FROM,
            CC,
            TO
        }

        public enum OPPORTUNITY_STATE
        {
            SERVING
        }

        public enum RowAddEditOrg
        {
            行新增数据,
            行修改数据
        }

        public enum AttachmentTypeEnum
        {
            Request
        }

        public enum Cache
        {
            AuthDepRefCache,
            AuthOpRefCache,
            ModuleInfoCache
        }

        public enum CheckContrl
        {
            UserAuth,
            HasOrder
        }

        public enum CheckFlowType
        {
            SO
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
            PASS,
            BACK
        }

        public enum attType
        {
            QUATTACH
        }

        public enum ApplyAuditType
        {
            Quotation
        }

        public enum AuditType
        {
            Initiator,
            SalesBehavior_Contact
        }

        public enum CustomerContactRelType
        {
            来往邮箱,
            发件人邮箱
        }

        public enum DataConnectionAction
        {
            View,
            Edit
        }

        public enum OP
        {
            View,
            Edit
        }

        public enum OperateOfPage
        {
            VIEW,
            EDIT
        }

        public enum OrderAuditStatus
        {
            NOT_AUDIT,
            AUDITING
        }

        public enum Quotation
        {
            Close
        }

        public enum SysInfo
        {
            NotAllowOrderPriceLtMinimumPrice
        }

        public enum SysInfoEnum
        {
            PageSize
        }

        public enum SysInfoType
        {
            AllowChangeStatus
        }

        public enum advisoryStatus
        {
            CONS_CLOSED
        }

        public enum attachmentState
        {
            Del,
            init
        }

        public enum ATTACH_SELFTYPE
        {
            SalesBehaviorContact
        }

        public enum AT_STATUS_FLAG
        {
            DELETE
        }

        public enum AttachmentsType
        {
            群发邮件
        }

        public enum AuditFlowType
        {
            VisitCustomer
        }

        public enum AuditObjType
        {
            Cost
        }

        public enum AuditResult
        {
            RE_AUDIT
        }

        public enum AwokeType
        {
            _4_WON_CONTRACT
        }

        public enum CRMSettingsEnum
        {
            CustSearch
        }

        public enum CodesItems
        {
            CC_METHOD_CD
        }

        public enum CommonRecordStatus
        {
            DELETED
        }

        public enum CommonStatus
        {
            OPEN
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
            CustPublic
        }

        public enum ModuleEnum
        {
            Customer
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
            CustomerComplaint
        }

        public enum RelateModuleType
        {
            Quotation
        }

        public enum RelatedModuleEnum
        {
            ORDER
        }

        public enum SRFStatus
        {
            Win
        }

        public enum SalesResourcesState
        {
            INITRIAL
        }

        public enum ShelveNum
        {
            RECORDING_CALLTYPE
        }

        public enum SortMethod
        {
            ASC
        }

        public enum SysCode
        {
            CustChangeStatusIsEnable
        }

        public enum UserAuth
        {
            AfterOrder
        }

        public enum attachmentModel
        {
            SalesQuotation
        }

    }
}
