using System;

namespace Lorrolio.CRMS.Common
{
	/// <summary>
	/// Values are five-digit codes whose leading digit groups related modules; keep each code
	/// unique, since two members sharing a value become indistinguishable.
	/// </summary>
	public enum Function:Int32
	{
		KHZL=10010,
		LXRGL=10020,
        FPKHZY=90050,
		ZYFP=10030,
		KHHB=10040,
		KYZX=20010,
		KYTS=20020,
		FWCL=20030,
		KHHF=20040,
		DCWJ=20050,
		FWALFX=20060,
		FPFWCL=20070,
		KHGT=20080,
		XSMB=30010,
		XSJH=30020,
		GZJC=30030,
		KHXQ=30040,
		KHQ = 40010,
		SCFG = 40020,
		CPTG = 40030,
		SCTG = 40040,
		JZDSFX = 40050,
		CPGL = 40060,
		DCWJGL = 40070,
		CPFX = 40080,
		KHFX = 40090,
		KHYY=50010,
		BJD=50020,
		XSHT=50030,
		DD=50040,
		XSFY=50050,
		XSFX=50070,
        XJKH=90020,
        CKQBZl = 90010,
		GG=60010,
		TX=60020,
		RWGL=60030,
		RCBW=60040,
		HYGL = 70010,
		ZDYSZ = 70020,
		QXGL=70030,
		XTCS=70040,
		XTZD=70050,
		SJZHGL=70060,
        GSZIWH = 70070,
        FPXSJH = 90030,
        ZP = 90040,
        // The reports under which the older lists' data classes store their search for Print.aspx: the list's own function.
        FUNC_10010 = KHZL,
        CooperateSearchForSales = KHGT,
        CUSTOMER_COMPLAINTS = KYTS,
        DHFW_XXSC_5 = KYZX,
        DetailVisitSummary = KHHF,
        ServiceInformation = FWCL,
        调查名单查询 = DCWJ,
        SalesCustQuestionResult = 30050,
        SalesCustResult = 30060,
        SalesCustDead = 30070,
        ProjectChanceCheck = 30080,
        ProjectChanceOwn = 30090,
        SaleChanceReport = 30100,
        SalesTask = 30110,
        T8_3_D_TrackQuery = 30120,
        CustomerLiaison = 30130,
        CR040030 = CPTG,
        MARKET_SEARCH = 40100,
        ProdMgmt = 40110,
        FUNC_SALE_COST = 50080,
        QuotSearch = BJD,
        SL200 = DD,
        合同查询 = XSHT,
        OfficeAffiche_Query = 60050,
        // The names the flow pages (Flow, CustServiceFlow, MarketFlow) use for functions the codes above already stand for.
        CustomerManage = KHZL,
        F_CustManagementInfo = KHZL,
        F_CreateCustomer = XJKH,
        CustomerConsult = KYZX,
        CustomerComplain = KYTS,
        CustomServiceProcess = FWCL,
        CustVisit = KHHF,
        ServiceDegree = DCWJ,
        CaseAnalysis = FWALFX,
        F_Track = GZJC,
        F_Demand = KHXQ,
        F_AutoSeller = 30140,
        NewCustomergroup = KHQ,
        NewPromotion = CPTG,
        NewMarketingPlan = SCTG,
        NewCustinfo = JZDSFX,
        NewProductInfo = CPGL,
        ServiceQuestionnaire = DCWJGL,
        ProductAnalysis = CPFX,
        CustomerSalesAmountRank = KHFX,
        // The names the market-analysis report pages use.
        MA_CUSTOMER_REPORT = KHFX,
        MA_PRODUCT_REPORT = CPFX,
        // The report data of the sales reports, under the sales analysis.
        SalesBehavior_Reports_ReportDataDetail = XSFX,
        F_XsQuoProduct = BJD,
        F_ContractManage = XSHT,
        F_OrderInterface = DD,
        F_SalesCost = XSFY,
        // The names the customer service's case-analysis and communication screens use.
        CommentAndComplaintAnalyse = FWALFX,
        CUST_COMMUNICATION = KHGT,
        // The name the sales-goal pages give the sales goal function.
        SystemSetting_SalesGoalSetting = XSMB,
        // The names the contact screens use for contact management.
        OM_CONTACTMAN_QUERY = LXRGL,
        ContactManMaintain = LXRGL,
        LINKMAN = LXRGL,
        // The name the older marketing search (SharchMarketing) gives the function whose report MarketingDA saves.
        F_MARKETING = MARKET_SEARCH,
        // The names the older product screens give the product functions.
        ProductInfo = CPGL,
        SalesProdSearch = ProdMgmt,
        // The names the sales-cost pages use: the function whose report SalesCostDA saves.
        SCS = FUNC_SALE_COST,
        MONEYCOST_ADDORDER = FUNC_SALE_COST,
        // The names the older customer screens give the customer functions.
        CUSTOMER_SEARCH = KHZL,
        CUSTOMER_ALL_SEARCH = CKQBZl,
        CUSTOMER_QUERY_ONLY_RIGHT = CKQBZl,
        CUST_NEW = XJKH,
        UNITE_CUSTOMER = KHHB,
        CUSTOMER = FPKHZY,
        // The name the customer search page (which hosts the CustSearch control) gives the function.
        CustomerQuery = KHZL,
        // The name the customer merger page (which CustSearch's merge button opens) gives the merge function.
        客户资料合并 = KHHB,
        // The name the new-customer page (which hosts the CreateCustomer control) gives the function.
        Owner = XJKH,
        // The names the pages that host the customer assignment controls give the assignment functions.
        AssignCustomer = FPKHZY,
        AssignCustAndSuppl = ZYFP,
        // The names the studio screens use: the portal's bulletin, care and reminders,
        // plans or tasks and calendar blocks, and the reminder list.
        TDD0010601 = GG,
        TDD0010602 = TX,
        TDD0010603 = RWGL,
        TDD0010604 = RCBW,
        FuntionSchedule = TX,
        // The names the complaint screens and the complaint detail control use.
        ComplaintManagement_ComplaintManage = KYTS,
        Custom_ServiceCenter = KYTS,
        MODULE_CUST_CONSULT_MNTN = KYZX,
        CUST_CONSULTATION = KYZX,
        AdminiSafeSetting_Security_ViewOfficerCustomer = CKQBZl,
        // The names the sales-chance and follow-up pages use.
        SB_SALESCHANCE = XSJH,
        SaleTrackInfo = GZJC,
        SALE_ASSIGN = ZP,
        FIND_EMPLOYEE = FPXSJH,
        总经理视图 = 90060,
        销售经理视图 = 90070,
        // The names the contract and quotation lists use.
        销售合同 = XSHT,
        MarketQuotation = BJD,
        // The names the settings user controls give the system dictionary and the reminders.
        XT_SYSD_YCZDWH = XTZD,
        // The name the system dictionary page (SystemDescrption, the host of the SystemDictionary control) uses.
        Dictionary = XTZD,
        YC_DEMO_020 = TX,
        // The names the studio's calendar, bulletin and plan-or-task screens use.
        MYSTUDIO_PERSONAL_SCHEDULE = RCBW,
        STUDIO_AFFICHE = GG,
        Bulletin = GG,
        STUD_MY_PLAN = RWGL,
        PlanOrTask = RWGL,
        // The names the customer-demand screens use: the demand itself, and the order,
        // quotation and contract they may open.
        CUSTOMER_DEMAND_QUERY = KHXQ,
        F30040 = KHXQ,
        F50020 = BJD,
        F50030 = XSHT,
        F50040 = DD,
        // The names the promotion screens use: the product promotion, and the sales chance
        // and track a customer's cross-sell may open.
        PRODUCT_PROMOTION_SEARCH = CPTG,
        Saleschance_Management = XSJH,
        Track_Management = GZJC,
        // The names the service process and visit screens use.
        ServiceProcessManage = FWCL,
        ServiceViewAll = FPFWCL,
        CusVisit = KHHF,
        // The names the consultation screens use: the consultation and the view of other staff's customers.
        PostConsultation = KYZX,
        CustomerConsultation = KYZX,
        OtherCustInfoQuery = CKQBZl,
        // The names the questionnaire screens use: the service questionnaire (opened with type from
        // the service pages), the questionnaire management, and the customer groups.
        QUESTIONNAIRE_MANAGE = DCWJ,
        MANAGE_POWER = DCWJGL,
        SelectCustGroup = KHQ,
        // The names the customer-group and market-segment screens use.
        CUSTOMER_GROUP_SEARCH = KHQ,
        ShowCustGroup = SCFG,
        // The names the customer's detail and service pages use: 10010 is the customer
        // data, 200xx01 the customer-service codes 200x0 (consultation, complaint, service process,
        // communication), F300030 the follow-up 30030, F200030201 the service questionnaire.
        CUSTOMER_EDIT = KHZL,
        R10010 = KHZL,
        CONTACTMAN_MANAGE = LXRGL,
        F200020101 = KYZX,
        F200020201 = KYTS,
        F200020301 = FWCL,
        F200020801 = KHGT,
        F300030 = GZJC,
        F200030201 = DCWJ,
        // The names the order screens use: the order, its check and its approval.
        SALE_ORDER_QUERY = DD,
        SO_CREATE = DD,
        MarketingMgtOrder = DD,
        ORDER_CHECK = DD,
        ORDER_AUDI = DD,
        // The name the auto-number settings use (a system parameter).
        SystemSetting自动编号配置 = XTCS,
        // The names the other settings pages use: the system parameters, base, reminder and note
        // settings, the employees and their rights, the company info.
        CRMS_SYSTEM_SET = XTCS,
        RfmEmployee = HYGL,
        EmployeeUpdatePermission = QXGL,
        SystemSetting服务器设置 = GSZIWH,
	}
}
