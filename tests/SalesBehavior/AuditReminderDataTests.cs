using System;
using System.Data;
using System.Linq;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// What AuditRemind reads for its quotation and visit reminders, through the business classes
    /// as it calls them, over the schema of db/.
    /// </summary>
    [Collection("site")]
    public class AuditReminderDataTests
    {
        private static readonly SqlHelper database = SqlHelper.GetInstance();

        public AuditReminderDataTests(SiteFixture site) { }

        private static void Exec(string sql, params object[] values)
        {
            object[] pms = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                pms[i] = SqlHelperExtensions.Param("@p" + i, values[i]);
            database.ExecuteNonqueryWithParam(sql, pms);
        }

        [Fact]
        public void QuotationReminderReadsQuotationCustomerAndSalesmanOfItsOpportunity()
        {
            string id = "T" + DateTime.Now.Ticks.ToString().Substring(8);
            Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Quoted Customer");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME) VALUES (@p0, @p1)", id, "Sales Person");
            Exec("INSERT INTO SALES_REFERRL (SRF_KEY, SRF_SUBJECT, SRF_CUST_KEY, SRF_EMP_NO) VALUES (@p0, @p1, @p0, @p0)", id, "chance");
            Exec("INSERT INTO SALES_QUOTATION (QUOT_NO, QUOT_DATE, QUOT_CUST_KEY, QUOT_REF_KEY) VALUES (@p0, @p1, @p0, @p0)", id, new DateTime(2026, 3, 4));
            try
            {
                QUOTION qmodel = new QuotationBL().GetModel(id);
                OpportunityData model = new OpportunityBL().GetModel(qmodel.QUOT_REF_KEY);

                Assert.Equal(id, qmodel.QUOT_NO);
                Assert.Equal(new DateTime(2026, 3, 4), qmodel.QUOT_DATE);
                Assert.Equal("Quoted Customer", qmodel.QUOT_CUST_NAME);
                Assert.Equal("Sales Person", model.EMP_NAME);
                Assert.Null(new QuotationBL().GetModel(id + "X"));
            }
            finally
            {
                Exec("DELETE FROM SALES_QUOTATION WHERE QUOT_NO = @p0", id);
                Exec("DELETE FROM SALES_REFERRL WHERE SRF_KEY = @p0", id);
                Exec("DELETE FROM EMPLOYEE WHERE EMP_EMP_NO = @p0", id);
                Exec("DELETE FROM CUST WHERE CUST_KEY = @p0", id);
            }
        }

        [Fact]
        public void VisitReminderGetsOneRowWithCustomerAndVisitorOrNoneForAnUnknownKey()
        {
            string id = "V" + DateTime.Now.Ticks.ToString().Substring(8);
            Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Visited Customer");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME) VALUES (@p0, @p1)", id, "Visitor");
            Exec("INSERT INTO TRACK_CONTACT_OUT (SLO_KEY, SLO_CUST_KEY, SLO_EMP_NO, SLO_LEAD_DT) VALUES (@p0, @p0, @p0, @p1)", id, new DateTime(2026, 5, 6, 9, 30, 0));
            try
            {
                TrackContactOutBL bll = new TrackContactOutBL();
                DataTable dt = new DataTable();
                bll.DtInitValue(id, ref dt);
                DataRow row = Assert.Single(dt.Rows.Cast<DataRow>());
                Assert.Equal(id, row["SLO_KEY"] + "");
                Assert.Equal("Visited Customer", row["CUS_NM_LINE"] + "");
                Assert.Equal("Visitor", row["SLO_EMP_NAME"] + "");
                Assert.Equal(new DateTime(2026, 5, 6, 9, 30, 0), Method.FixToDateTime(row["SLO_LEAD_DT"]));

                bll.DtInitValue(id + "X", ref dt);
                Assert.Equal(0, dt.Rows.Count);
            }
            finally
            {
                Exec("DELETE FROM TRACK_CONTACT_OUT WHERE SLO_KEY = @p0", id);
                Exec("DELETE FROM EMPLOYEE WHERE EMP_EMP_NO = @p0", id);
                Exec("DELETE FROM CUST WHERE CUST_KEY = @p0", id);
            }
        }
    }
}
