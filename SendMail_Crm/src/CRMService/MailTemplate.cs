/*
 * Holds one template record as plain settable values: an integer id and a name, three integer
 * flags, and three string triples (content, templet, config) for the SMS text, the mail subject
 * and the mail body. Each property only reads or writes its own private field, with no checks or
 * conversion. Nothing keeps the parts of a triple consistent with each other. Nothing sets the
 * fields in advance, so unset strings stay null and unset ints stay 0.
 */
namespace CRMService
{
    public class MailTemplate
    {

        #region Values

        /// <summary>
        /// The fields are private by default and are reached only through the matching properties
        /// below.
        /// </summary>
        int _ss_class_id;
        string _ss_class_name;
        /// <summary>
        /// The three _fg fields are plain ints, so the properties store any value, not just 0 or 1.
        /// </summary>
        int _ss_sms_fg;
        int _ss_mail_fg;
        int _ss_content_edit_fg;
        /// <summary>
        /// The SMS content, templet and config strings are independent, so setting one leaves the
        /// other two as they were.
        /// </summary>
        string _ss_sms_content;
        string _ss_sms_templet;
        string _ss_sms_config;
        string _ss_mail_subject;
        string _ss_mail_subjecttemplet;
        string _ss_mail_subjectconfig;
        string _ss_mail_bodycontent;
        string _ss_mail_bodytemplet;
        string _ss_mail_bodyconfig;

        #endregion

        #region Properties

        /// <summary>
        /// A new instance reports 0 here until a caller assigns an id.
        /// </summary>
        public int SS_Class_ID
        {
            get { return _ss_class_id; }
            set { _ss_class_id = value; }
        }
        public string SS_Class_Name
        {
            get { return _ss_class_name; }
            set { _ss_class_name = value; }
        }
        public int SS_SMS_FG
        {
            get { return _ss_sms_fg; }
            set { _ss_sms_fg = value; }
        }
        public int SS_Mail_FG
        {
            get { return _ss_mail_fg; }
            set { _ss_mail_fg = value; }
        }

        public int SS_Content_Edit_FG
        {
            get { return _ss_content_edit_fg; }
            set { _ss_content_edit_fg = value; }
        }
        public string SS_SMS_Content
        {
            get { return _ss_sms_content; }
            set { _ss_sms_content = value; }
        }
        public string SS_SMS_Templet
        {
            get { return _ss_sms_templet; }
            set { _ss_sms_templet = value; }
        }
        public string SS_SMS_Config
        {
            get { return _ss_sms_config; }
            set { _ss_sms_config = value; }
        }
        /// <summary>
        /// The mail subject and mail body each repeat the SMS pattern of content, templet and
        /// config.
        /// </summary>
        public string SS_Mail_Subject
        {
            get { return _ss_mail_subject; }
            set { _ss_mail_subject = value; }
        }
        public string SS_Mail_SubjectTemplet
        {
            get { return _ss_mail_subjecttemplet; }
            set { _ss_mail_subjecttemplet = value; }
        }
        public string SS_Mail_SubjectConfig
        {
            get { return _ss_mail_subjectconfig; }
            set { _ss_mail_subjectconfig = value; }
        }
        public string SS_Mail_BodyContent
        {
            get { return _ss_mail_bodycontent; }
            set { _ss_mail_bodycontent = value; }
        }
        public string SS_Mail_BodyTemplet
        {
            get { return _ss_mail_bodytemplet; }
            set { _ss_mail_bodytemplet = value; }
        }
        /// <summary>
        /// Last of the mail body triple; it reads as null if the record was never filled.
        /// </summary>
        public string SS_Mail_BodyConfig
        {
            get { return _ss_mail_bodyconfig; }
            set { _ss_mail_bodyconfig = value; }
        }

        #endregion
    }
}
