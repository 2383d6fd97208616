/*
 * Lists the IP address ranges assigned to one user, named by the userid query value, and lets the
 * viewer add, view, edit and batch-delete them according to their rights. On first load,
 * AuthenticateUser stores the create, update and delete rights in ViewState. Those rights,
 * together with the op value, decide which buttons and row controls are active, and op equal to
 * "0" turns all of them off. Adding and editing open UserIPInfo.aspx in a modal dialog, and the
 * matching postback handlers only rebind the grid from UserIPBL. Checked rows are deleted one by
 * one, then a business log entry is written and the grid is rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

/// <summary>
///功能描述   ：用户ip列表
/// </summary>
public partial class SystemSetting_UserIPList : PageBase
{
    #region Field
    /// <summary>
    /// One business-layer instance serves every read, existence check and delete made during the
    /// request.
    /// </summary>
    private UserIPBL ipBll = new UserIPBL();
    #endregion

    #region Property
    /// <summary>
    /// 当前选择的用户ID
    /// </summary>
    private string UserId
    {
        // Kept in ViewState so the user chosen on first load survives postbacks; an unset value
        // reads as an empty string, and every handler then skips binding.
        get
        {
            if (ViewState["UserId"] != null)
            {
                return ViewState["UserId"].ToString();
            }
            return "";
        }
        set
        {
            ViewState["UserId"] = value;
        }
    }
    /// <summary>
    /// 0--添加权限对应页面处理,用于离线客户端窗体
    /// </summary>
    private string OP
    {
        // Also kept in ViewState; an absent value reads as empty, so only an explicit op=0 on the
        // first request disables the edit controls.
        get
        {
            if (ViewState["OP"] == null)
            {
                return "";
            }
            return ViewState["OP"].ToString();
        }
        set
        {
            ViewState["OP"] = value;
        }
    }

    /// <summary>
    /// 增加权限
    /// </summary>
    public bool CreateAuth
    {
        // A missing ViewState entry means no right; the cast relies on AuthenticateUser having
        // stored a bool.
        get
        {
            if (ViewState["CreateAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["CreateAuth"];
        }
        set
        {
            ViewState["CreateAuth"] = value;
        }
    }

    /// <summary>
    /// 修改权限
    /// </summary>
    public bool UpdateAuth
    {
        // Same pattern as CreateAuth; it is read per row in gvIPList_RowDataBound to decide
        // whether the edit image works.
        get
        {
            if (ViewState["UpdateAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["UpdateAuth"];
        }
        set
        {
            ViewState["UpdateAuth"] = value;
        }
    }

    /// <summary>
    /// 删除权限
    /// </summary>
    public bool DelAuth
    {
        // Same pattern; it is read by DeleteButtonVisible and per row to enable the selection
        // checkboxes.
        get
        {
            if (ViewState["DelAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["DelAuth"];
        }
        set
        {
            ViewState["DelAuth"] = value;
        }
    }
    #endregion

    #region PageEvent
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The rights must be stored before AddButtonVisible and DeleteButtonVisible run below,
            // because both read them.
            AuthenticateUser();
            InitMuti();//初始化多语言显示
            // The query values are read only on the first request; later postbacks take them from
            // ViewState.
            UserId = Request["userid"] ?? "";
            OP = Request["op"] ?? "";
            btnNew.Visible = AddButtonVisible();
            btnDelete.Visible = DeleteButtonVisible();

            // Without a user ID the grid stays unbound and the add button gets no dialog.
            if (!string.IsNullOrEmpty(UserId))
            {
                ShowModalDialog2(btnNew, "SystemSetting_IP_Set", "SystemSetting/UserIPInfo.aspx?op=new&userid=" + UserId, 320, 290, true);
                BindGridView();
            }
            //批量删除加确认
            this.btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvIPList.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }
    #endregion

    #region Method Information
    /// <summary>
    /// 授权相关
    /// </summary>
    private void AuthenticateUser()
    {
        ConstantEnum.UserControl _uc = ConstantEnum.UserControl.SystemSettingIpSetting;
        AuthorizationReview(_uc);
        CreateAuth = Authorization.Validate(UserInfo.USER_ID, _uc, ConstantEnum.Operate.CREATE);//判断用户是否有增加权限
        UpdateAuth = Authorization.Validate(UserInfo.USER_ID, _uc, ConstantEnum.Operate.UPDATE);//判断用户是否有修改权限
        DelAuth = Authorization.Validate(UserInfo.USER_ID, _uc, ConstantEnum.Operate.DELETE);//判断用户是否有删除权限
    }

    /// <summary>
    /// 删除按钮是否可用
    /// </summary>
    /// <returns></returns>
    private bool DeleteButtonVisible()
    {
        // Hidden when either condition holds; for example, DelAuth true with op=0 still returns
        // false.
        if (!DelAuth || OP.Equals("0"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 添加按钮是否可用
    /// </summary>
    /// <returns></returns>
    private bool AddButtonVisible()
    {
        // Mirrors DeleteButtonVisible, using the create right instead.
        if (!CreateAuth || OP.Equals("0"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 初始化多语言
    /// </summary>
    private void InitMuti()
    {
        // Columns 2 to 4 are addressed by position, so reordering the grid columns would put these
        // headers on the wrong columns.
        gvIPList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_IP_Type");//登录地址类型
        gvIPList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_IP_RangeStart");//IP起始地址
        gvIPList.Columns[4].HeaderText = GetMutillanguage("SystemSetting_IP_RangeEnd");//IP结束地址
    }

    /// <summary>
    /// 绑定ip列表
    /// </summary>
    private void BindGridView()
    {
        // A null table leaves the grid as it was and disables delete; otherwise UIHelper sets the
        // delete state after binding, looking at the chkSelect boxes.
        DataTable dt = ipBll.Get(UserId);
        if (dt != null)
        {
            gvIPList.DataSource = dt;
            gvIPList.DataBind();
            btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvIPList, "chkSelect");
        }
        else
        {
            btnDelete.Enabled = false;
        }
    }
    #endregion

    #region Button Event
    /// <summary>
    /// 新建按钮事件(屏蔽)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // This handler adds no record itself; it only rebinds the grid for the stored user.
        if (!string.IsNullOrEmpty(UserId))
        {
            BindGridView();
        }
    }
    #endregion

    #region GrideView Event

    /// <summary>
    /// Grieview数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvIPList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelect = (e.Row.FindControl("chkSelect") as CheckBox);
            Label lbUserId = (e.Row.FindControl("lblUserId") as Label);
            LinkButton lbIPTypeName = (e.Row.FindControl("lbtnIPTypeName") as LinkButton);
            Label lbId = (e.Row.FindControl("lblId") as Label);
            ImageButton imgbtnEdit = (e.Row.FindControl("ibtnEdit") as ImageButton);
            // The view link is wired on every row regardless of rights, with the user and record
            // IDs taken from the row's labels.
            ShowModalDialog2(lbIPTypeName, "SystemSetting_IP_Set", "SystemSetting/UserIPInfo.aspx?op=view&userid=" + lbUserId.Text + "&id=" + lbId.Text, 320, 290, true);//查看
            // Without the update right, or with op=0, the edit image is greyed out and disabled
            // instead of opening the edit dialog.
            if (!UpdateAuth || OP.Equals("0"))
            {
                imgbtnEdit.ImageUrl = "~/images/disedit.png";
                imgbtnEdit.Enabled = false;
            }
            else
            {
                ShowModalDialog2(imgbtnEdit, "SystemSetting_IP_Set", "SystemSetting/UserIPInfo.aspx?op=edit&userid=" + lbUserId.Text + "&id=" + lbId.Text, 320, 290, true);//修改
            }
            // A disabled checkbox cannot be ticked, which keeps the row out of btnDelete_Click,
            // since that handler acts only on checked boxes.
            if (!DelAuth || OP.Equals("0"))
            {
                chkSelect.Enabled = false;
            }
        }
    }
    /// <summary>
    /// 修改按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (!string.IsNullOrEmpty(UserId))
        {
            BindGridView();
        }
    }
    /// <summary>
    /// 批量删除按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Rows are walked in grid order, and each checked row's record ID is parsed from its lblId
        // label.
        foreach (GridViewRow gvRow in gvIPList.Rows)
        {
            CheckBox chkSelect = (CheckBox)gvRow.FindControl("chkSelect");
            if (chkSelect != null && chkSelect.Checked)
            {
                int Id = Method.FixToInt(((Label)gvRow.FindControl("lblId")).Text);
                // Records that no longer exist are skipped without any message.
                if (ipBll.Exist(Id))
                {
                    UserIP model = new UserIP();
                    model.IP_ID = Id;
                    // The first failed delete shows a message and ends the loop, so rows deleted
                    // before it stay deleted and later checked rows are left alone.
                    if (!ipBll.Delete(model))
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                        break;
                    }
                }
            }
        }
        // One log entry is written per click, keyed by the user ID rather than by each deleted
        // record.
        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SYSTEMSETTING_IP, UserId, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
        // Rebinding shows the remaining rows and recomputes whether delete is enabled.
        BindGridView();
    }

    /// <summary>
    /// 类型名称链接事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnIPTypeName_Click(object sender, EventArgs e)
    {
        // Like the add and edit handlers, this only refreshes the grid for the stored user.
        if (!string.IsNullOrEmpty(UserId))
        {
            BindGridView();
        }
    }
    #endregion
}
