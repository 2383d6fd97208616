/*
 * Saves the answers a questionnaire form posts for the customer held in CustomerInfoByKey. A
 * customer who already answered only gets a message. Otherwise the answer header is saved first,
 * then each posted form field becomes one answer row, and the customer is cleared afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

public partial class CustomerServiceCenter_Questionnaire_Result : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        QuestionValue questionValue = new QuestionValue();
          if (!Page.IsPostBack)
          {
          // Without a selected customer nothing is saved and no message is shown.
          if(CustomerInfoByKey!=null)
          {
              if (logic.IsAnswer(Request["invNo"], CustomerInfoByKey.Custkey, "0000"))
              {
                  lblMessage.Text = "该客户已经答过问卷";
              }
              else
              {
                  //先保存主表，再保存明细表，避免只有明细数据而没有主表数据的孤儿数据
                  questionValue.CompanyNo = "0000";
                  questionValue.InvId = Request["invNo"];
                  questionValue.InvCustKey = CustomerInfoByKey.Custkey;
                  questionValue.InvEmpId = UserInfo.EmployeeID;
                  if (logic.SaveQuestonValueID(questionValue))
                  {
                      //用户答卷参数保存到QuestionValue对象中
                      for (int i = 0; i <= Request.Form.Keys.Count - 1; i++)
                      {
                          // Every posted field name must be a question id that fits an Int16, or
                          // Int16.Parse throws; the same object is reused, with only id and value
                          // changing.
                          questionValue.InvQustId = Int16.Parse(Request.Form.Keys[i]);
                          questionValue.InvQustValue =Method.FilterDisplayMsgChar( Request.Form[Request.Form.Keys[i]]);
                      //保存明细数据
                          logic.SaveQuestionValue(questionValue);
                  }
                  
              }

              // Cleared whether or not answers were saved, so each submission needs a customer
              // chosen again.
              CustomerInfoByKey = null;
          }
          }
        }
    }
}
