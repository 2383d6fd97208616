/*
 * Shows the company details and edits them through a second copy of this page opened as a modal
 * dialog. Without an "operate" query value the fields are read-only, and but_alter opens this page
 * with operate=alter. In that mode every field except the company name is editable.
 * but_update_Click copies the boxes into a new row of the table from cb.GeteditInfo. readPictrue
 * then either sends the row with the uploaded image bytes or sends the row alone. On success a
 * script shows an alert, sets window.returnValue to 1 and closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
 
public class SystemSetting_companyInfoSet : PageBase
{
    protected TextBox txt_incName;
    protected TextBox txt_Phone;
    protected TextBox txt_Fax;
    protected TextBox txt_Code;
    protected TextBox txt_Email;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected TextBox txt_HomePage;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected TextBox txt_Address;
    protected HtmlTableCell servr_NO;
    protected TextBox txt_card;
    protected HtmlTableCell servr_NOs;
    protected Label lab_logo;
    protected FileUpload UploadLogo;
    protected System.Web.UI.WebControls.Image IMG;
    protected Button but_update;
    protected Button but_alter;
    protected HtmlForm form1;

    CompanyBA cb = new CompanyBA();  ///全局对象

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!IsPostBack)
        {

            this.AuthorizationReview(Function.SystemSetting服务器设置); ///权限验证

            // Only users with update rights can open the edit dialog.
            but_alter.Enabled = Authorization.Validate(User_ID, Function.SystemSetting服务器设置, Operate.CRMS_UPDATE);
            servr_NO.Visible = false;
            servr_NOs.Visible = false;


            // With no operate value the page is in view mode, so editing inputs and the save
            // button are hidden.
            if (Request["operate"] == null)
            {
                txt_incName.Enabled = false;
                txt_Address.Enabled = false;
                txt_Phone.Enabled = false;
                txt_Fax.Enabled = false;
                txt_Code.Enabled = false;
                txt_Email.Enabled = false;
                txt_HomePage.Enabled = false;
                UploadLogo.Visible = false;
                lab_logo.Visible = false;
                txt_card.Enabled = false;
                but_update.Visible = false;
                string strUrl = "SystemSetting/companyInfoSet.aspx?operate=alter";
                // Binds but_alter to open a modal dialog that loads this same page in edit mode.
                PageBase.ShowModalDialog2(but_alter, "维护公司信息", strUrl, 400, 460, true);
            }
            else
            {
                // In edit mode the company name stays locked, but its current value is still
                // copied into the saved row.
                txt_incName.Enabled = false;
                but_alter.Visible = false;
                txt_Address.Enabled = true;
                txt_Phone.Enabled = true;
                txt_Fax.Enabled = true;
                txt_Code.Enabled = true;
                txt_Email.Enabled = true;
                txt_HomePage.Enabled = true;
                UploadLogo.Enabled = true;
                txt_card.Enabled = true;
            }
            filldata();
        }
    }
    public void filldata()
    {
        DataTable dt = cb.GetCompanyInfo();
        // When the table has no rows, the boxes are left empty.
        if (dt.Rows.Count != 0)
        {

            // Fields are read by column position. Here the address is column 1, while in the edit
            // row it is column 6.
            txt_incName.Text = dt.Rows[0][0].ToString();
            txt_Address.Text = dt.Rows[0][1].ToString();
            txt_Phone.Text = dt.Rows[0][2].ToString();
            txt_Fax.Text = dt.Rows[0][3].ToString();
            txt_Code.Text = dt.Rows[0][4].ToString();
            txt_Email.Text = dt.Rows[0][5].ToString();
            txt_HomePage.Text = dt.Rows[0][6].ToString();
            txt_card.Text = dt.Rows[0][7].ToString();
        }

    }

 
    protected void but_update_Click(object sender, EventArgs e)
    {
        // A blank company name returns without any message and saves nothing.
        if (txt_incName.Text.Trim().Length == 0)
        {
            return;
        }
        DataTable dt = cb.GeteditInfo();
        DataRow drow = dt.NewRow();
        drow[0] = this.txt_incName.Text;
        drow[1] = this.txt_Phone.Text;
        drow[2] = this.txt_Fax.Text;
        drow[3] = this.txt_Code.Text;
        drow[4] = this.txt_Email.Text;
        drow[5] = this.txt_HomePage.Text;
        drow[6] = this.txt_Address.Text;
        drow[7] = this.txt_card.Text;
        dt.Rows.Add(drow);
        // The row has only been added to the in-memory table. Saving happens in readPictrue.
        readPictrue(dt);
    }



    protected void but_alter_Click(object sender, EventArgs e)
    {
        this.filldata();

    }


    private void readPictrue(DataTable dt)
    {
        try
        {
            // The extension is the text after the last dot, uppercased, so "logo.jpg" gives "JPG".
            // With no file chosen the name is empty, so no image branch matches.
            string filename = UploadLogo.FileName.Trim();
            System.Web.HttpPostedFile file = UploadLogo.PostedFile;
            int fileSize = file.ContentLength;
            String sImageType = filename.Substring(filename.LastIndexOf(".") + 1).ToUpper();
            if (sImageType == "JPG" || sImageType == "BMP" || sImageType == "GIF")   //是这三种格式的图片进行存储
            {
                // A file of 4194302 bytes or more is rejected before anything is read.
                if (fileSize > 4194301)
                {
                    DisplayClientMessage("对不起，文件太大");
                    return;
                }

                byte[] Buffer = new byte[fileSize];
                System.IO.Stream stream = file.InputStream;
                // The buffer is sized to ContentLength and filled by a single Read call.
                stream.Read(Buffer, 0, fileSize);   ///将文件进行读取
                if (cb.sevaAllCompanyInfo(dt, fileSize, Buffer))
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "clo", "<script>alert('保存成功');window.returnValue=1;window.close();</script>");
                else
                    return;
            }
            else if (UploadLogo.HasFile == false)
            {
                if (cb.updateCompanySomeInfo(dt))
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "clo", "<script>alert('保存成功');window.returnValue=1;window.close();</script>");
                else
                    return;
            }
            else
            {
                // Any other extension, for example "PNG" or "JPEG", is refused and nothing is
                // saved.
                DisplayClientMessage("对不起，请选择正确的的图片");

                return;
            }

        }
        catch
        {
            // Any exception in the upload or save shows only this generic failure message.
            DisplayClientMessage("对不起，上传失败");

        }

    }
}
