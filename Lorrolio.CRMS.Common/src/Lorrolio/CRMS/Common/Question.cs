/*
 * Defines the serializable records that describe a questionnaire's content. They cover a base
 * question with id, text, type code, required flag and display sequence, subclasses for
 * single-choice, multiple-choice and text questions, the option record for choice questions, and a
 * record for one stored answer value. CreateHtml reads InvQustTypeCd to pick the rendering and
 * then casts to SingleQuestion or MultiQuestion to reach Options, so the type code and the
 * object's actual subclass must agree. The classes only hold values and perform no validation.
 */
using System;

namespace Lorrolio.CRMS.Common
{
    [Serializable]
    public class Question
    {
        #region Members

        private string _companyNo;
        private string _invId;
        /// <summary>
        /// Becomes the form field name of the question's inputs and an entry in the required list
        /// passed to ValidateMustFill, so it should be unique within one questionnaire.
        /// </summary>
        private short _invQustId;
        private string _invQustText;
        /// <summary>
        /// Matched against QuestionType members cast to short when the page is rendered.
        /// </summary>
        private short _invQustTypeCd;
        private string _invQustTypeDescr;
        /// <summary>
        /// When true, the question's number is shown in red and its id joins the required list
        /// checked by ValidateMustFill.
        /// </summary>
        private bool _invQustMust;
        /// <summary>
        /// Only the number shown beside the question; rendering order follows the Questions array.
        /// </summary>
        private short _invQuesSeq;

        #endregion

        #region Properties

        public string CompanyNo
        {
            get { return _companyNo; }
            set { _companyNo = value; }
        }

        public string InvId
        {
            get { return _invId; }
            set { _invId = value; }
        }

        public short InvQustId
        {
            get { return _invQustId; }
            set { _invQustId = value; }
        }

        public string InvQustText
        {
            get { return _invQustText; }
            set { _invQustText = value; }
        }

        public short InvQustTypeCd
        {
            get { return _invQustTypeCd; }
            set { _invQustTypeCd = value; }
        }

        public string InvQustTypeDescr
        {
            get { return _invQustTypeDescr; }
            set { _invQustTypeDescr = value; }
        }

        public bool InvQustMust
        {
            get { return _invQustMust; }
            set { _invQustMust = value; }
        }

        public short InvQuesSeq
        {
            get { return _invQuesSeq; }
            set { _invQuesSeq = value; }
        }

        #endregion

    }

    /// <summary>
    /// Rendered as checkboxes. The parameterless constructor leaves Options null, and rendering
    /// reads Options.Length, so an array must be assigned before the question is rendered.
    /// </summary>
    [Serializable]
    public class MultiQuestion : Question
    {
        #region Members

        private QuestionOption[] _options;

        #endregion

        #region Properties

        public QuestionOption[] Options
        {
            get { return _options; }
            set { _options = value; }
        }

        #endregion

        #region Constructs

        public MultiQuestion()
        {
        }

        /// <summary>
        /// Creates itemCount empty slots, each of which must hold a QuestionOption before
        /// rendering. A negative count throws OverflowException.
        /// </summary>
        public MultiQuestion(int itemCount)
        {
            _options = new QuestionOption[itemCount];
        }

        #endregion
    }

    /// <summary>
    /// Same layout as MultiQuestion, but rendered as radio buttons sharing one name, so at most one
    /// option can be picked.
    /// </summary>
    [Serializable]
    public class SingleQuestion : Question
    {
        #region Members

        private QuestionOption[] _options;

        #endregion

        #region Properties

        public QuestionOption[] Options
        {
            get { return _options; }
            set { _options = value; }
        }

        #endregion

        #region Constructs

        public SingleQuestion()
        {
        }

        public SingleQuestion(int itemCount)
        {
            _options = new QuestionOption[itemCount];
        }

        #endregion


    }

    /// <summary>
    /// Adds nothing to Question; the text type code alone makes it render as a textarea named by
    /// InvQustId.
    /// </summary>
    [Serializable]
    public class TextQuestion : Question
    {

        #region Constructs

        public TextQuestion()
        {
        }

        #endregion
    }

    /// <summary>
    /// InvQustItemId forms the input id after a rad or chk prefix, and InvQustItemSeq is the value
    /// posted when the option is chosen, so sequence values should differ within one question.
    /// </summary>
    [Serializable]
    public class QuestionOption
    {
        #region Members

        private string _companyNo;
        private string _invId;
        private short _invQustId;
        private short _invQustItemId;
        private string _invQustItemText;
        private string _invQustItemDefault;
        private short _invQustItemSeq;

        #endregion

        #region Properties

        public string CompanyNo
        {
            get { return _companyNo; }
            set { _companyNo = value; }
        }

        public string InvId
        {
            get { return _invId; }
            set { _invId = value; }
        }

        public short InvQustId
        {
            get { return _invQustId; }
            set { _invQustId = value; }
        }

        public short InvQustItemId
        {
            get { return _invQustItemId; }
            set { _invQustItemId = value; }
        }

        public string InvQustItemText
        {
            get { return _invQustItemText; }
            set { _invQustItemText = value; }
        }

        public string InvQustItemDefault
        {
            get { return _invQustItemDefault; }
            set { _invQustItemDefault = value; }
        }

        public short InvQustItemSeq
        {
            get { return _invQustItemSeq; }
            set { _invQustItemSeq = value; }
        }

        #endregion


    }

    /// <summary>
    /// Unlike the other classes here, it carries no [Serializable] attribute, so binary
    /// serialization rejects it. Every field is a plain string except the short question id.
    /// </summary>
    public class QuestionValue
    {
        #region Memebers

        private string _companyNo;
        private string _invId;
        private short _invQustId;
        private string _invCustKey;
        private string _invEmpId;
        private string _invQustValue;
        private string _invQustDefault;

        #endregion

        #region Properties

        public string CompanyNo
        {
            get { return _companyNo; }
            set { _companyNo = value; }
        }

        public string InvId
        {
            get { return _invId; }
            set { _invId = value; }
        }

        public short InvQustId
        {
            get { return _invQustId; }
            set { _invQustId = value; }
        }

        public string InvCustKey
        {
            get { return _invCustKey; }
            set { _invCustKey = value; }
        }

        public string InvEmpId
        {
            get { return _invEmpId; }
            set { _invEmpId = value; }
        }

        public string InvQustValue
        {
            get { return _invQustValue; }
            set { _invQustValue = value; }
        }

        public string InvQustDefault
        {
            get { return _invQustDefault; }
            set { _invQustDefault = value; }
        }

        #endregion
    }
}
