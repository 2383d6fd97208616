/*
 * Holds one questionnaire's header data and its ordered array of questions, which CreateHtml
 * renders into a static page. InvId appears in the form's action URL and in the blank page's file
 * name. InvName is shown HTML-encoded as the heading, and an InvStateCd of 1 adds the
 * ValidateMustFill button. Dates and user stamps are stored as strings, so nothing here parses or
 * checks their format.
 */
using System;

namespace Lorrolio.CRMS.Common
{
    [Serializable]
    public class Questionnaire
    {
        #region Members

        private string _companyNo;
        private string _invId;
        private string _invName;
        /// <summary>
        /// CreateHtml only distinguishes the value 1 from all others.
        /// </summary>
        private short _invStateCd;
        private string _invStateDescr;
        private short _invTypeCd;
        private string _invTypeDescr;
        private string _ivnStartDt;
        private string _invEndDt;
        private string _invCreateDt;
        private string _invCreateBy;
        private string _invLstMaintDt;
        private string _invLstMaintBy;
        /// <summary>
        /// Rendered in array order. CreateHtml reads its Length and indexes every element, so it
        /// must be non-null and fully filled before rendering.
        /// </summary>
        private Question[] _questions;

        #endregion

        #region Properities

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

        public string InvName
        {
            get { return _invName; }
            set { _invName = value; }
        }

        public short InvStateCd
        {
            get { return _invStateCd; }
            set { _invStateCd = value; }
        }

        public string InvStateDescr
        {
            get { return _invStateDescr; }
            set { _invStateDescr = value; }
        }

        public short InvTypeCd
        {
            get { return _invTypeCd; }
            set { _invTypeCd = value; }
        }

        public string InvTypeDescr
        {
            get { return _invTypeDescr; }
            set { _invTypeDescr = value; }
        }

        public string IvnStartDt
        {
            get { return _ivnStartDt; }
            set { _ivnStartDt = value; }
        }

        public string InvEndDt
        {
            get { return _invEndDt; }
            set { _invEndDt = value; }
        }

        public string InvCreateDt
        {
            get { return _invCreateDt; }
            set { _invCreateDt = value; }
        }

        public string InvCreateBy
        {
            get { return _invCreateBy; }
            set { _invCreateBy = value; }
        }

        public string InvLstMaintDt
        {
            get { return _invLstMaintDt; }
            set { _invLstMaintDt = value; }
        }

        public string InvLstMaintBy
        {
            get { return _invLstMaintBy; }
            set { _invLstMaintBy = value; }
        }

        public Question[] Questions
        {
            get { return _questions; }
            set { _questions = value; }
        }

        #endregion

        #region Constructors

        public Questionnaire()
        {
        }

        /// <summary>
        /// Allocates questionCount empty slots, each to be set to a Question subclass matching its
        /// type code. The parameterless constructor leaves Questions null instead.
        /// </summary>
        public Questionnaire(int questionCount)
        {
            _questions = new Question[questionCount];
        }

        #endregion

    }
}
