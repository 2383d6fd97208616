/*
 * Passes survey operations through to one QuestionnaireAccess object and, where callers need
 * objects rather than tables, turns DataTable rows into Questionnaire, question and option
 * objects. Most public methods return the data layer's result unchanged. GetInvestigateByInvNo,
 * GetAllInfoOfInvByInvNo and GetQuestionInfo do the mapping: each reads the first row of a survey
 * or question table and parses its text fields with Int16.Parse, bool.Parse and Enum.Parse.
 * GetAllInfoOfInvByInvNo makes one extra data-layer call per choice question to fetch its options,
 * so its number of calls grows with the number of questions. IsAnswer and CheckIsAnswerForInv turn
 * a data-layer count into a bool.
 */
using System;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;
using System.Data;
using System.Collections;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.BLL.CustomerServiceCenter
{
    /// <summary>
    ///调查业务逻辑类 
    /// </summary>
    public class QuestionnaireLogic
    {
        #region 调查模型
        /// <summary>
        /// 实例化访问问卷数据的类
        /// </summary>
        private QuestionnaireAccess access=new QuestionnaireAccess();
        /// <summary>
        /// 创建提问卷信息
        /// </summary>
        /// <param name="ques">问卷信息</param>
        /// <returns>问卷信息</returns>
        public bool CreateQuestionnaire(Questionnaire ques)
        {
          // Returns the data layer's success flag as is; nothing in ques is checked or changed at
          // this level.
          return access.CreateQuestionnaire(ques);
        }

        /// <summary>
        /// 获取所有调查名称
        /// </summary>
        public  DataTable GetQuesName() 
        {
            return access.GetQuesName();
        }

        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="parms">高级查询参数集合</param>
        /// <param name="custKey">客户主键</param>
        /// <param name="custAnswerStatus">客户答题状态</param>
        /// <param name="userID">用户ID</param>
        /// <returns>数据集</returns>
        public DataTable FilterQues(Hashtable parms, string custKey, string custAnswerStatus, string userID,
                                       int currentPage, out int recordsCount, out int pageCount) 
        {
            // recordsCount and pageCount are filled by the data layer and only handed back.
            // currentPage goes on unchanged, so whether pages count from 0 or 1 is whatever
            // QuestionnaireAccess expects.
            return access.FilterQues(parms, custKey, custAnswerStatus, userID, currentPage, out recordsCount, out pageCount);
        }
        /// <summary>
        /// 联合客户查询
        /// </summary>
        /// <param name="parms">高级查询参数集合</param>
        /// <returns>数据集</returns>
        public DataTable FiterJoinCust(Hashtable parms,int currentPage,out int recordsCount,out int pageCount) 
        {
            // Same paging contract as FilterQues, but this method takes no customer, answer-status
            // or user arguments; only the Hashtable conditions are passed on.
            return access.FiterJoinCust(parms,currentPage,out recordsCount,out pageCount);
        }

        /// <summary>
        /// 获取调查所有问题
        /// </summary>
        /// <param name="invNo">调查编号</param>
        /// <returns>调查信息</returns>
        public DataTable GetQuestionsOfInvNo(string invNo)
        {
            return access.GetQuestionsOfInvNo(invNo);
        }
        /// <summary>
        /// 通过调查编号串读调查基本信息
        /// </summary>
        /// <param name="invNo">调查编号</param>
        /// <returns>返回问卷的基本信息（没有问</returns>
        public Questionnaire GetInvestigateByInvNo(string invNo)
        {
            // Only the first row is read and any further rows are ignored. An empty table makes
            // Rows[0] throw IndexOutOfRangeException, so invNo must name an existing survey.
            DataTable dt = access.GetInvestigateByInvNo(invNo);
            // Built with the parameterless constructor, unlike in GetAllInfoOfInvByInvNo, so no
            // questions are attached; only the header fields below are set.
            Questionnaire ques = new Questionnaire();
            ques.InvName = Method.GetStringVaule(dt.Rows[0]["INV_NAME"]);
            // Int16.Parse throws FormatException on text that is not a whole number and
            // OverflowException outside -32768..32767, so a bad state code stops the whole read.
            ques.InvStateCd = Int16.Parse(Method.GetStringVaule(dt.Rows[0]["INV_STATE_CD"]));
            ques.InvStateDescr = Method.GetStringVaule(dt.Rows[0]["INV_STATE_DESCR"]);
            // short and Int16 are the same type, so the type code is parsed exactly like the state
            // code.
            ques.InvTypeCd = short.Parse(Method.GetStringVaule(dt.Rows[0]["INV_TYPE_CD"]));
            ques.InvTypeDescr = Method.GetStringVaule(dt.Rows[0]["INV_TYPE_DESCR"]);
            ques.InvId = Method.GetStringVaule(dt.Rows[0]["INV_ID"]);
            // Start and end dates stay as the strings GetStringVaule returns; no date parsing
            // happens here.
            ques.IvnStartDt = Method.GetStringVaule(dt.Rows[0]["INV_START_DT"]);
            ques.InvEndDt = Method.GetStringVaule(dt.Rows[0]["INV_END_DT"]);
            return ques;
        }
        #endregion

        #region 调查配置
        /// <summary>
        /// 保存单选|多选题
        /// </summary>
        /// <param name="question">提问信息对象</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool SaveMultiOrSingleQuestion(Question question)
        {
           // One save method serves both choice kinds, which matches GetQuestionInfo: it reads
           // either kind back as a MultiQuestion.
           return access.SaveMultiOrSingleQuestion(question);
        }
        public bool SaveTextQuestion(TextQuestion textQues)
        { 
            // Text questions carry no options, so they go through their own save, which takes a
            // TextQuestion.
            return access.SaveTextQuestion(textQues);
        }
        #endregion

        #region 调查查询问题

        #region 所有调查
        /// <summary>
        /// 获取调查信息和调查问题信息
        /// </summary>
        public Questionnaire GetAllInfoOfInvByInvNo(string invNo)
        {
            // Two reads come first: the survey header and then its question rows. Both use the
            // same invNo.
            DataTable dt = access.GetInvestigateByInvNo(invNo);
            DataTable dtQues = access.GetQuestionsOfInvNo(invNo);
            // The question row count goes to the constructor. The question built from row i is
            // stored at Questions[i], so questions keep the row order the data layer returns.
            Questionnaire ques = new Questionnaire(dtQues.Rows.Count);
            ques.InvName = Method.GetStringVaule( dt.Rows[0]["INV_NAME"]);
            ques.InvStateCd = Int16.Parse(Method.GetStringVaule(dt.Rows[0]["INV_STATE_CD"]));
            ques.InvStateDescr = Method.GetStringVaule(dt.Rows[0]["INV_STATE_DESCR"]);
            ques.InvTypeCd = Int16.Parse(Method.GetStringVaule(dt.Rows[0]["INV_TYPE_CD"]));
            ques.InvTypeDescr = Method.GetStringVaule(dt.Rows[0]["INV_TYPE_DESCR"]);
            ques.InvId = Method.GetStringVaule(dt.Rows[0]["INV_ID"]);
            ques.IvnStartDt = Method.GetStringVaule(dt.Rows[0]["INV_START_DT"]);
            ques.InvEndDt = Method.GetStringVaule(dt.Rows[0]["INV_END_DT"]);
            // With zero question rows the loop is skipped and only the header fields are returned.
            if (dtQues.Rows.Count> 0)
            {
                for (int i = 0; i <= dtQues.Rows.Count - 1; i++)
                {
                    // Enum.Parse accepts either a member name or a number string. The switch has
                    // no default, so a code that matches none of the three cases leaves
                    // Questions[i] unassigned. A string matching no name and not numeric throws
                    // ArgumentException.
                    switch ((QuestionType)Enum.Parse(typeof(QuestionType), Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TYPE_CD"])))
                    {
                        case QuestionType.SingleQuestion:
                            // One extra query per choice question fetches its option rows. Their
                            // count goes to the question's constructor, and option row j is stored
                            // at Options[j], which keeps the returned order.
                            DataTable dtOptionSingle = access.GetQuestionItemByQuesID(Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_ID"])));
                            SingleQuestion quesSingle = new SingleQuestion(dtOptionSingle.Rows.Count);
                            quesSingle.InvQustId = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_ID"]));
                            quesSingle.InvQustText = Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TEXT"]);
                            quesSingle.InvQustTypeCd = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TYPE_CD"]));
                            quesSingle.InvQustTypeDescr = Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TYPE_DESCR"]);
                            // bool.Parse accepts only "True" or "False" (in any case, with
                            // surrounding spaces allowed); a stored 0 or 1 would throw
                            // FormatException.
                            quesSingle.InvQustMust = bool.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_MUST"]));
                            quesSingle.InvQuesSeq = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_SEQ"]));
                            for (int j = 0; j <= dtOptionSingle.Rows.Count - 1; j++)
                            {
                                QuestionOption optionSingle = new QuestionOption();
                                optionSingle.InvId = Method.GetStringVaule(dtOptionSingle.Rows[j]["INV_ID"]);
                                // Each option takes its question ID from its own row rather than
                                // copying it from the parent question.
                                optionSingle.InvQustId = Int16.Parse(Method.GetStringVaule(dtOptionSingle.Rows[j]["INV_QUST_ID"]));
                                optionSingle.InvQustItemId = Int16.Parse(Method.GetStringVaule(dtOptionSingle.Rows[j]["INV_QUST_ITEM_ID"]));
                                optionSingle.InvQustItemText = Method.GetStringVaule(dtOptionSingle.Rows[j]["INV_QUST_ITEM_TEXT"]);
                                optionSingle.InvQustItemSeq = Int16.Parse(Method.GetStringVaule(dtOptionSingle.Rows[j]["INV_QUST_ITEM_SEQ"]));
                                quesSingle.Options[j] = optionSingle;
                            }
                            ques.Questions[i] = quesSingle;
                            break;

                        case QuestionType.MultiQuestion:
                            // Same mapping as the single-choice case; only the type of object
                            // created differs.
                            DataTable dtOptionMuli = access.GetQuestionItemByQuesID(Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_ID"])));
                            MultiQuestion quesMuli = new MultiQuestion(dtOptionMuli.Rows.Count);
                            quesMuli.InvQustId = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_ID"]));
                            quesMuli.InvQustText = Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TEXT"]);
                            quesMuli.InvQustTypeCd = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TYPE_CD"]));
                            quesMuli.InvQustTypeDescr = Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TYPE_DESCR"]);
                            quesMuli.InvQustMust = bool.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_MUST"]));
                            quesMuli.InvQuesSeq = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_SEQ"]));
                            for (int j = 0; j <= dtOptionMuli.Rows.Count - 1; j++)
                            {
                                QuestionOption optionMulti = new QuestionOption();
                                optionMulti.InvId = Method.GetStringVaule(dtOptionMuli.Rows[j]["INV_ID"]);
                                optionMulti.InvQustId = Int16.Parse(Method.GetStringVaule(dtOptionMuli.Rows[j]["INV_QUST_ID"]));
                                optionMulti.InvQustItemId = Int16.Parse(Method.GetStringVaule(dtOptionMuli.Rows[j]["INV_QUST_ITEM_ID"]));
                                optionMulti.InvQustItemText = Method.GetStringVaule(dtOptionMuli.Rows[j]["INV_QUST_ITEM_TEXT"]);
                                optionMulti.InvQustItemSeq = Int16.Parse(Method.GetStringVaule(dtOptionMuli.Rows[j]["INV_QUST_ITEM_SEQ"]));
                                quesMuli.Options[j] = optionMulti;
                            }
                            ques.Questions[i] = quesMuli;
                            break;
                        // Text questions make no extra query and get no options. As in the choice
                        // cases, InvId is not set on the question here, whereas GetQuestionInfo
                        // does set it.
                        case QuestionType.TextQuestion:
                            TextQuestion textQuestion = new TextQuestion();
                            textQuestion.InvQustId = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_ID"]));
                            textQuestion.InvQustText = Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TEXT"]);
                            textQuestion.InvQustTypeCd = Int16.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TYPE_CD"]));
                            textQuestion.InvQustTypeDescr = Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_TYPE_DESCR"]);
                            textQuestion.InvQustMust = bool.Parse(Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_MUST"]));
                            textQuestion.InvQuesSeq =Int16.Parse( Method.GetStringVaule(dtQues.Rows[i]["INV_QUST_SEQ"]));
                            ques.Questions[i] = textQuestion;
                            break;
                    }
                }
            }
            //返回调查信息
            return ques;
        }
        #endregion
        #endregion

        #region 调查填写保存
        /// <summary>
        /// 通过保存选中提问结果（项目IDs拼接串）保存提问结果
        /// </summary>
        public bool SaveQuestonValueID(QuestionValue value)
        {
            // Used for choice answers, whose selected item IDs travel inside value; text answers
            // go through SaveQuestionValue instead.
            return access.SaveQuestonValueID(value); 
        }
        /// <summary>
        /// 保存提问结果(文本)
        /// </summary>
        public bool SaveQuestionValue(QuestionValue value)
        {
            return access.SaveQuestionValue(value);
        }
        /// <summary>
        /// 获取客户在此调查中的答卷
        /// </summary>
        /// <param name="invNo">调查编号</param>
        /// <param name="custKey">客户主键</param>
        /// <returns>客户在此调查中的答卷</returns>
        public DataTable GetAnswerForInv(string invNo, string custKey)
        {
            // Returns the customer's answer rows as the data layer shapes them; no mapping to
            // objects happens here.
            return access.GetAnswerForInv(invNo, custKey);
        }
        #endregion

        #region 修改调查
        /// <summary>
        /// 获取问题信息
        /// </summary>
        public Question GetQuestionInfo(short quesNo)
        {
            // The data layer returns one DataSet. Its tables are looked up by the names "Question"
            // and "Option", and DataTableCollection's string indexer returns null when a name is
            // missing.
            DataSet ds = access.GetQuestionInfo(quesNo);
            DataTable dtQues = ds.Tables["Question"];
            DataTable dtOption = ds.Tables["Option"];
            Question ques = null;
            // Unlike the other mappers, this one reads fields with ToString(). A DBNull field
            // becomes an empty string, which Int16.Parse and bool.Parse both reject.
            switch ((QuestionType)Enum.Parse(typeof(QuestionType),dtQues.Rows[0]["INV_QUST_TYPE_CD"].ToString()))
            {
                 // Single and multiple choice both become a MultiQuestion here, so callers cannot
                 // tell them apart by runtime type; InvQustTypeCd still holds the stored code.
                 // InvQustTypeDescr is not filled in this method.
                 case QuestionType.SingleQuestion:
                 case QuestionType.MultiQuestion:
                    MultiQuestion multiQuestion = new MultiQuestion(dtOption.Rows.Count);
                    multiQuestion.InvId = dtQues.Rows[0]["INV_ID"].ToString();
                    multiQuestion.InvQustId = Int16.Parse(dtQues.Rows[0]["INV_QUST_ID"].ToString());
                    multiQuestion.InvQustText = dtQues.Rows[0]["INV_QUST_TEXT"].ToString();
                    multiQuestion.InvQustTypeCd = Int16.Parse(dtQues.Rows[0]["INV_QUST_TYPE_CD"].ToString());
                    multiQuestion.CompanyNo = "0000";
                    multiQuestion.InvQuesSeq = Int16.Parse(dtQues.Rows[0]["INV_QUST_SEQ"].ToString());
                    multiQuestion.InvQustMust = bool.Parse(dtQues.Rows[0]["INV_QUST_MUST"].ToString());
                    // Option row i goes to Options[i], sized by the option row count passed above.
                    // Each option also gets the same fixed CompanyNo as its question.
                    for (int i=0; i<=dtOption.Rows.Count-1;i++)
                    {
                        QuestionOption option = new QuestionOption();
                        option.InvId = Method.GetStringVaule( dtOption.Rows[i]["INV_ID"]);
                        option.InvQustId = Int16.Parse(Method.GetStringVaule(dtOption.Rows[i]["INV_QUST_ID"]));
                        option.InvQustItemId = Int16.Parse(Method.GetStringVaule(dtOption.Rows[i]["INV_QUST_ITEM_ID"]));
                        option.InvQustItemText = Method.GetStringVaule(dtOption.Rows[i]["INV_QUST_ITEM_TEXT"]);
                        option.InvQustItemSeq = Int16.Parse(Method.GetStringVaule(dtOption.Rows[i]["INV_QUST_ITEM_SEQ"]));
                        option.CompanyNo = "0000";
                        multiQuestion.Options[i] = option;
                    }
                    ques = multiQuestion;
                    break;
                 // A text question reads only the question row; the Option table is not touched on
                 // this path.
                 case QuestionType.TextQuestion:
                    TextQuestion textQuestion=new TextQuestion();
                    textQuestion.InvId=dtQues.Rows[0]["INV_ID"].ToString();
                    textQuestion.InvQustId=Int16.Parse(dtQues.Rows[0]["INV_QUST_ID"].ToString());
                    textQuestion.InvQustText=dtQues.Rows[0]["INV_QUST_TEXT"].ToString();
                    textQuestion.InvQustTypeCd=Int16.Parse(dtQues.Rows[0]["INV_QUST_TYPE_CD"].ToString());
                    textQuestion.CompanyNo="0000";
                    textQuestion.InvQustMust=bool.Parse(dtQues.Rows[0]["INV_QUST_MUST"].ToString());
                    textQuestion.InvQuesSeq=Int16.Parse(dtQues.Rows[0]["INV_QUST_SEQ"].ToString());
                    ques = textQuestion;
                    break;
            }
            // ques stays null when the type code matches none of the cases.
            return ques;
        }
        #endregion

        /// <summary>
        /// 删除问题
        /// </summary>
        public  bool DeleteQuestion(string ID)
        {
            // The ID is passed as a string, although GetQuestionInfo takes a question number as a
            // short.
            return access.DeleteQuestion(ID);
        }
        /// <summary>
        /// 修改调查状态
        /// </summary>
        /// <param name="invNo">调查编号</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool UpdateInvState(string invNo)
        {
            // Only the survey number is passed; which state the survey moves to is decided in the
            // data layer.
            return access.UpdateInvState(invNo);
        }
        /// <summary>
        /// 修改调查基本信息
        /// </summary>
        /// <param name="inv">调查信息</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool UpdateQuestionnaire(Questionnaire inv)
        {
            return access.UpdateQuestionnaire(inv);
        }
        /// <summary>
        /// 删除调查
        /// </summary>
        /// <param name="invNo">调查编号</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool DeleteInv(string invNo)
        {
            return access.DeleteInv(invNo);
        }
        /// <summary>
        /// 获取已经创建调查中的问题的最大值
        /// </summary>
        /// <param name="invNo">调查编号</param>
        /// <returns>调查中的问题的最大值</returns>
        public short GetMaxSeq(string invNo)
        {
            // Returns the highest question sequence as a short, the same type InvQuesSeq uses when
            // questions are read back.
            return access.GetMaxSeq(invNo);
        }
        /// <summary>
        /// 检查客户是否有调查问卷
        /// </summary>
        /// <param name="invNo">调查编号</param>
        /// <param name="custKey">客户主键</param>
        /// <param name="companyNo">公司编号</param>
        /// <returns>客户已经答过返回真,没有回答返回假</returns>
        public bool IsAnswer(string invNo, string custKey, string companyNo)
        {
            // Only a count of exactly zero means not answered; any other value, including a
            // negative one, returns true. Example: a count of 3 gives true, and 0 gives false.
            if (access.CheckQuestionOfCust(invNo, custKey, companyNo) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 检查所选的问卷是否已经被客户回答过
        /// </summary>
        public bool CheckIsAnswerForInv(string invID)
        {
            // Same zero test as IsAnswer, but keyed only by the survey ID rather than by survey,
            // customer and company.
            if (access.CheckIsAnswerForInv(invID) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Takes the group ID as an int, while CreateGroupQuesRef and DeleteGroupQuesRef take it as
        /// a string.
        /// </summary>
        public DataTable GetQuesnaireByGroupID(int groupID)
        {
            return access.GetQuesnaireByGroupID(groupID);
        }
        /// <summary>
        /// 客户组与调查对应
        /// </summary>
        /// <param name="groupID">客户组ID</param>
        /// <param name="invID">调查ID</param>
        /// <returns>true or false</returns>
        public bool CreateGroupQuesRef(string groupID, string invID)
        {
            // Links a customer group to a survey; DeleteGroupQuesRef removes a link by the same
            // pair of IDs.
            return access.CreateGroupQuesRef(groupID, invID);
        }
        /// <summary>
        /// 根据客户组ID和问卷ID删除对应定单信息
        /// </summary>
        /// <param name="groupID">客户组ID</param>
        /// <param name="invID">问卷ID</param>
        public bool DeleteGroupQuesRef(string groupID, string invID)
        {
            // Returns the data layer's success flag unchanged for the given group and survey pair.
            return access.DeleteGroupQuesRef(groupID, invID);
        }
        /// <summary>
        /// 问卷分析条件查询
        /// </summary>
        /// <param name="custGroup">客户组</param>
        /// <param name="custType">客户类型</param>
        /// <param name="QuesID">问卷名称</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endData">结束日期</param>
        public DataTable GetReSearchAnalyse(string custGroup, string custType, string QuesID, string beginDate, string endData)
        {
            // Dates pass through as strings, so their format and whether the range is inclusive
            // are set by the data layer.
            return access.GetReSearchAnalyse(custGroup, custType, QuesID, beginDate, endData);
        }
        /// <summary>
        /// 根据调查级统计
        /// </summary>
        public DataTable GetQuesbyQuesAireID(string aireID)
        {
            // Returns the statistics table for one survey ID without any reshaping at this level.
            return access.GetQuesbyQuesAireID(aireID);
        }
        /// <summary>
        /// 调查参与度统计
        /// </summary>
        /// <param name="invID">调查ID</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        public int GetJoinResearch(string invID, string beginDate, string endDate)
        {
            // Returns the data layer's int unchanged; the date bounds are strings here, as in
            // GetReSearchAnalyse.
            return access.GetJoinResearch(invID, beginDate, endDate);
        }
        /// <summary>
        /// 获取客户组类型匹配数量
        /// </summary>
        /// <param name="custGroup">客户组</param>
        /// <param name="custType">客户类型</param>
        public int GetRelateResearch(string custGroup, string custType)
        {
            // Returns the matching count for the group and customer type as an int, with no checks
            // added here.
            return access.GetRelateResearch(custGroup, custType);
        }
    }
}
