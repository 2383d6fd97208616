/*
 * Edits one single- or multiple-choice question and its options in a GridView, for a host that
 * drives it through IQuestionnaire. SetValue must come first: it copies the question into Ques and
 * the options into QuesItem, both kept in view state, and binds the form. Grid events then add,
 * edit and delete options directly in QuesItem, renumbering ids from 1 after deletions. DataFillGV
 * rebinds the grid with a trailing placeholder row keyed -1 for adding. The host calls Validate
 * before GetQuestion, which builds a MultiQuestion from the form and the current options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

[ViewStateModeById]
public partial class CustomerServiceCenter_Usercontrols_MultiQuestion : UserControlBase, IQuestionnaire
{
    private QuestionnaireLogic quesLogic = new QuestionnaireLogic();

    /// <summary>
    /// Holds a one-element list with a copy of the question passed to SetValue; other members read
    /// element 0, so they assume SetValue has run.
    /// </summary>
    public IList<Question> Ques
    {
        get
        {
            if (ViewState["Ques"] != null)
            {
                return ViewState["Ques"] as IList<Question>;            
            }
            else
            {
                return null;
            }
        }
        set
        {
            ViewState["Ques"] = value;
        }
    }

    /// <summary>
    /// The getter returns the very list stored in view state, so Add, Remove and renumbering on it
    /// persist across postbacks without assigning the property again.
    /// </summary>
    public IList<QuestionOption> QuesItem
    {
        get { return ViewState["QuesItem"] as IList<QuestionOption>; }
        set { ViewState["QuesItem"] = value; }
    }

    /// <summary>
    /// Copied onto new options and the built question; reads as an empty string when nothing has
    /// been stored.
    /// </summary>
    public string CompanyNo
    {
        get 
        {
            if (ViewState["CompanyNo"] != null)
            {
                return ViewState["CompanyNo"].ToString();
            }
            else
            {
                return "";
            }
        }
        set { ViewState["CompanyNo"] = value; }
    }

    /// <summary>
    /// Set from the question in DataBindQues, then copied onto every new option and onto the
    /// question built by GetQuestion.
    /// </summary>
    public string InvNo
    {
        get
        {
            return ViewState["InvNo"].ToString();
        }
        set { ViewState["InvNo"] = value; }
    }

    /// <summary>
    /// Used as the question id of newly added options; it reads 0 when view state holds no value.
    /// </summary>
    public short QuesNo
    {
        get 
        {
            if (ViewState["QuesNo"] != null)
            {
                return Convert.ToInt16(ViewState["QuesNo"]);
            }
            else
            {
                return Convert.ToInt16(0);
            }
            
        }
        set { ViewState["QuesNo"] = value; }
    }


    /// <summary>
    /// Finds the clicked row through the button's parent's naming container, removes that option,
    /// renumbers, leaves edit mode and rebinds.
    /// </summary>
    protected void imgBtnDel_Click(object sender, ImageClickEventArgs e)
    {
        ImageButton imgbtn = (ImageButton)sender;
        GridViewRow gvr = ((GridViewRow)imgbtn.Parent.NamingContainer);
        string key = gvItem.DataKeys[gvr.RowIndex].Value.ToString();
        DeleteEnum(key);

        // Renumbering keeps ids at 1..n so a new option can take Count+1 without a clash. For
        // example, ids 1, 2, 3 with 2 removed become 1, 2, and the next added option gets 3.
        short n = 1;
        foreach (QuestionOption itemQue in QuesItem)
        {
            itemQue.InvQustItemId = n;
            itemQue.InvQustItemSeq = itemQue.InvQustItemId;
            n++;
        }
        gvItem.EditIndex = -1;
        DataFillGV();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Fills the question text, required flag, sequence box and group captions from Ques[0], caches
    /// the company and questionnaire ids, then binds the options.
    /// </summary>
    protected void DataBindQues()
    {
        if (Ques.Count == 1)
        {
            txtQuestion.Text = Ques[0].InvQustText;
        }

        short typeCode = Ques[0].InvQustTypeCd;
        CompanyNo = Ques[0].CompanyNo;
        InvNo = Ques[0].InvId; 
        // The radio list stores required as "0" and optional as "1"; GetQuestion reads it back the
        // same way.
        radlMust.SelectedValue = Ques[0].InvQustMust ? "0" : "1";       
        txtNo.Text = Ques[0].InvQuesSeq.ToString();
        // Type code 1 labels the panels as multiple choice; any other code labels them as single
        // choice.
        if (typeCode == 1)
        {
            gptItem.GroupingText = "多选题选项";
            gptQue.GroupingText = "多选题";
        }
        else
        {
            gptItem.GroupingText = "单选题选项";
            gptQue.GroupingText = "单选题";
        }
        DataFillGV();
    }

    /// <summary>
    /// Binds a copy of QuesItem that leaves out entries with id -1. It appends a fresh placeholder
    /// with id -1 only when QuesItem has no such entry. With QuesItem null, the grid shows just the
    /// placeholder, which gvItem_RowDataBound styles as the add row.
    /// </summary>
    private void DataFillGV()
    {
        try
        {
            IList<QuestionOption> itemnewState = new List<QuestionOption>();
            bool b = false;
            //add the add row
            if (QuesItem != null)
            {
                for (int i = 0; i < QuesItem.Count; i++)
                {
                    QuestionOption itemState = QuesItem[i];
                    if (itemState.InvQustItemId == -1)
                    {
                        b = true;
                    }
                    else
                    {
                        itemnewState.Add(QuesItem[i]);
                    }
                }
            }

            if (!b)
            {
                QuestionOption itemOption = new QuestionOption();
                itemOption.InvQustItemId = (short)-1;
                itemnewState.Add(itemOption);
            }

            // The grid gets a separate list, so the placeholder never enters QuesItem.
            this.gvItem.DataSource = itemnewState;
            this.gvItem.DataBind();

        }
        catch (Exception e)
        {
            string str = e.Message;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
    }

    /// <summary>
    /// The -1 placeholder row hides its checkbox and delete button and shows an add icon, which
    /// becomes a save icon while the row is being edited. The row in edit mode gets a wide
    /// multi-line text box. The cell and control indexes depend on the grid's column layout in the
    /// markup.
    /// </summary>
    protected void gvItem_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string key = gvItem.DataKeys[e.Row.RowIndex].Value.ToString();
            if (key == "-1")
            {                
                CheckBox chk = (CheckBox)e.Row.FindControl("chkItem");
                chk.Visible = false;

                ImageButton editButton = (ImageButton)e.Row.Cells[2].Controls[0];
                editButton.ImageUrl = "~/Images/edit.gif";
                editButton.ToolTip = "添加新选项";


                ImageButton delButton = (ImageButton)e.Row.Cells[3].Controls[1];
                delButton.Visible = false;
                if (gvItem.EditIndex == e.Row.RowIndex)
                {
                    ImageButton saveButton = (ImageButton)e.Row.Cells[2].Controls[0];
                    saveButton.ImageUrl = "~/Images/save.gif";
                }
            }

            if (gvItem.EditIndex == e.Row.RowIndex)
            {
                TextBox txtQuesItemText = (TextBox)e.Row.Cells[1].Controls[0];
                txtQuesItemText.Width = Unit.Pixel(350);
                txtQuesItemText.Rows = 3;
                txtQuesItemText.TextMode = TextBoxMode.MultiLine;

            }

            e.Row.Cells[1].Style.Add("word-break", "break-all");
            e.Row.Cells[1].Style.Add("width", "350px");
        }
    }

    # region Iquestion member

    /// <summary>
    /// 返回question对象
    /// </summary>
    /// <returns></returns>
    Question IQuestionnaire.GetQuestion()
    {
        // Expects SetValue to have filled Ques and a passing Validate beforehand, since
        // Convert.ToInt16 on the sequence box throws for non-numeric text; options are the current
        // QuesItem entries.
        MultiQuestion mulQ = new MultiQuestion();
        //选项
        mulQ.Options = QuesItem.ToArray();
        mulQ.InvQustText = txtQuestion.Text;
        mulQ.InvQustMust = radlMust.SelectedValue == "0" ? true : false;
        mulQ.InvQustId = Ques[0].InvQustId;
        mulQ.InvId = InvNo;
        mulQ.CompanyNo = CompanyNo;
        mulQ.InvQustTypeCd = Ques[0].InvQustTypeCd;
        mulQ.InvQuesSeq = Convert.ToInt16(txtNo.Text);
        return mulQ;
    }

    protected void gvItem_RowDeleted(object sender, GridViewDeletedEventArgs e)
    {
        if (e.AffectedRows == 1)
        {
            // Removal matches by option id; break ends the loop right after Remove because a List
            // enumerator throws if enumeration continues after the list changes.
            string key = e.Keys[0].ToString();
            foreach (QuestionOption itemQue in QuesItem)
            {
                if (itemQue.InvQustItemId == Convert.ToInt16(key))
                {
                    QuesItem.Remove(itemQue);
                    break;
                }
            }
        }

        DataFillGV();
    }

    protected void gvItem_RowEditing(object sender, GridViewEditEventArgs e)
    {
        gvItem.EditIndex = e.NewEditIndex;
        DataFillGV();
    }

    protected void gvItem_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        gvItem.EditIndex = -1;
        DataFillGV();
    }

    QuestionType IQuestionnaire.GetQuestionType()
    {
        // Type code 0 is reported as single choice; every other code as multiple choice.
        if (Ques[0].InvQustTypeCd == 0)
        {
            return QuestionType.SingleQuestion;
        }
        else
        {
            return QuestionType.MultiQuestion;
        }
    }

    protected void gvItem_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        int index = gvItem.EditIndex;
        // The text box is taken from the edit row's second cell; if that control is not a TextBox,
        // nothing is saved.
        TextBox txtQuesItemText = gvItem.Rows[index].Cells[1].Controls[0] as TextBox;
        if (txtQuesItemText == null)
        {
            return;
        }
        string quesItemText = txtQuesItemText.Text;
        // Blank text, or text over 500 characters below, shows a message and keeps the row in edit
        // mode for correction.
        if (quesItemText.Trim() == string.Empty)
        {
            DisplayClientMessage("输入不能为空！");
            txtQuesItemText.Focus();
            return;
        }
        if (quesItemText.Length > 500)
        {
            DisplayClientMessage("输入控制在500字以内！");
            txtQuesItemText.Focus();
            return;
        }

        string key = gvItem.DataKeys[e.RowIndex].Value.ToString();//当前选项的主键
        // The -1 key marks the add row. The new option gets id and sequence Count+1, so with three
        // options it gets 4, plus company, questionnaire and question ids from this control.
        if (key == "-1")
        {
            short i = Convert.ToInt16(QuesItem.Count);
            QuestionOption item = new QuestionOption()
            {
                InvQustItemText = quesItemText,
                InvQustItemId = Convert.ToInt16(i + 1),
                InvQustItemSeq = Convert.ToInt16(i + 1),
                CompanyNo = CompanyNo,
                InvId = InvNo,
                InvQustId = QuesNo
            };
            QuesItem.Add(item);
        }
        else
        {
            // An existing option is updated in place by id, and the stored list keeps the change.
            foreach (QuestionOption itemQues in QuesItem)
            {
                if (itemQues.InvQustItemId == Convert.ToInt16(key))
                {
                    itemQues.InvQustItemText = quesItemText;
                }
            }
        }//if

        // Leaving edit mode before rebinding returns the placeholder to its add look.
        gvItem.EditIndex = -1;
        DataFillGV();
    }

    /// <summary>
    /// The first pass only checks that at least one box is ticked, and otherwise shows the delete
    /// warning; the second pass deletes each ticked option.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        bool selected = false;
        foreach (GridViewRow gvr in this.gvItem.Rows)
        {
            CheckBox chk = (CheckBox)gvr.FindControl("chkItem");
            if (chk.Checked)
            {
                selected = true;
            }
        }

        if (!selected)
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_WARN");
            return;
        }

        foreach (GridViewRow gvr in this.gvItem.Rows)
        {
            string key = gvItem.DataKeys[gvr.RowIndex].Value.ToString();
            CheckBox chk = (CheckBox)gvr.FindControl("chkItem");
            if (chk.Checked)
            {
                DeleteEnum(key);
                            
            }
        }

        // Renumbering waits until all deletions are done, because the grid keys read above are the
        // old ids; renumbering in between would make later keys point to other options.
        short i = 1;
        foreach (QuestionOption itemQue in QuesItem)
        {
            itemQue.InvQustItemId = i;
            itemQue.InvQustItemSeq = itemQue.InvQustItemId;
            i++;
        }

        DataFillGV();
    }

    /// <summary>
    /// Removes the first option whose id equals key, which must parse as a short; returning right
    /// after Remove stops enumerating the list it just changed.
    /// </summary>
    private void DeleteEnum(string key)
    {
        IEnumerator<QuestionOption> enumerator = QuesItem.GetEnumerator();
        enumerator.Reset();
        while (enumerator.MoveNext())
        {
            if (Convert.ToInt16(key) == enumerator.Current.InvQustItemId)
            {
                QuesItem.Remove(enumerator.Current);
                return;
            }
        }
    }

    /// <summary>
    /// Loads a question into the control and binds it; it must run before any grid event, Validate
    /// or GetQuestion.
    /// </summary>
    void IQuestionnaire.SetValue(Question ques)
    {
        //设置options
        MultiQuestion mq = ques as MultiQuestion;
        IList<QuestionOption> quesOption = null;
        if (mq != null)
        {
            if (mq.Options != null)
            {
                quesOption = mq.Options;
            }
        }
        else
        {
            quesOption = null;
        }


        // A null or empty option list, or a question that is not a MultiQuestion, starts an empty
        // option list, as for a new question.
        if ((quesOption == null) || quesOption.Count == 0)
        {
            //如果是新增
            IList<QuestionOption> item = new List<QuestionOption>();
            QuesItem = item;
        }
        else
        {
            if (QuesItem != null)
            {
                // Otherwise QuesItem becomes a new list filled with the incoming options, so later
                // removals leave the caller's list alone, though the option objects themselves are
                // shared.
                QuesItem = new List<QuestionOption>();
            }

            foreach (QuestionOption option in quesOption)
            {
                if (QuesItem == null)
                {
                    QuesItem = new List<QuestionOption>();
                }

                QuesItem.Add(option);
            }
        }


        //设置题目
        IList<Question> ss = new List<Question>();

        // Copies only the question's own fields into a plain Question, so Ques holds no options;
        // those live only in QuesItem.
        Question ques1 = new Question();
        ques1.CompanyNo = ques.CompanyNo;
        ques1.InvId = ques.InvId;
        ques1.InvQustId = ques.InvQustId;
        ques1.InvQustMust = ques.InvQustMust;
        ques1.InvQustText = ques.InvQustText;
        ques1.InvQustTypeCd = ques.InvQustTypeCd;
        ques1.InvQustTypeDescr = ques.InvQustTypeDescr;
        ques1.InvQuesSeq = ques.InvQuesSeq;
        ss.Add(ques1);

        Ques = ss;
        DataBindQues();
    }

    /// <summary>
    /// Returns an empty string when the question may be saved, otherwise the message for the first
    /// failing rule. The rules are checked in order: at least two options, non-blank text, at most
    /// 450 characters, and a sequence number that parses as a short.
    /// </summary>
    public string Validate()
    {
        try
        {
            if (QuesItem.Count < 2)
            {
                return "选择题选项不能少于两项";
            }

            if (txtQuestion.Text.Trim() == string.Empty)
            {
                return "请输入问题内容";
            }

            if (txtQuestion.Text.Length > 450)
            {
                return "问题内容过长";
            }

            // short.Parse throws for non-numeric text or for values outside -32768..32767, such as
            // "40000"; the catch turns that into the sequence-number message.
            short.Parse(txtNo.Text);

            return "";
        }
        catch
        {
            return "序号必须是数字";
        }
    }
    # endregion

    protected void gvItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Same delete-and-renumber as the image button, taking the key from the row being deleted,
        // but EditIndex is left as it is.
        string key = gvItem.DataKeys[e.RowIndex].Value.ToString();
        DeleteEnum(key);

        short n = 1;
        foreach (QuestionOption itemQue in QuesItem)
        {
            itemQue.InvQustItemId = n;
            itemQue.InvQustItemSeq = itemQue.InvQustItemId;
            n++;
        }
        DataFillGV();
    }

    /// <summary>
    /// 清空输入
    /// </summary>
    public void ClearContext()
    {
        // Empties the question text and options and rebinds, leaving only the add row; Ques, the
        // required flag and the sequence box keep their values.
        txtQuestion.Text = string.Empty;        
        QuesItem.Clear();
        DataFillGV();
    }

}
