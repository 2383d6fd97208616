/*
 * Serializable holders for a stored mail. Email carries the subject, body, body format, sender and
 * recipient text. It also holds a list of EmailRelation rows linking it to customers, contacts and
 * addresses, and a list of AttachmentsForOutlook file entries. Both list element types carry
 * [Serializable], because binary serialization of Email would fail on an unmarked member type.
 */
using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 Email (存入CRM的邮件：发件、群发、从Outlook导入)；Email_Key 在保存后取得
    /// </summary>
    [Serializable]
    public class Email
    {
        public string Email_Key { get; set; }
        public string Email_Subject { get; set; }
        public string Email_Body { get; set; }
        public int Email_BodyFormat { get; set; }
        public string Email_From { get; set; }
        public string SendEmails { get; set; }
        /// <summary>
        /// Recipients are single strings, not lists.
        /// </summary>
        public string ToEmails { get; set; }
        public string Email_EmpNo { get; set; }
        public string EmailEmpName { get; set; }
        public string Email_Create_By { get; set; }
        public DateTime Email_Create_DT { get; set; }
        public List<EmailRelation> ListEmailRelation { get; set; }
        public List<AttachmentsForOutlook> ListAttachmentsForOutlook { get; set; }
    }

    /// <summary>
    /// 实体类 EmailRelation (邮件与客户/联系人/邮箱地址的关系)
    /// </summary>
    [Serializable]
    public class EmailRelation
    {
        public string ER_Email_Key { get; set; }
        public string ER_Cust_Key { get; set; }
        public string ER_CustCCM_Key { get; set; }
        public string ER_EmailAddress { get; set; }
        /// <summary>
        /// Int type code for the relation, with ER_Key as the relation's own int key.
        /// </summary>
        public int ER_EmailType { get; set; }
        public int ER_Key { get; set; }
        public string ER_Cust_Name { get; set; }
        public string ER_CCM_Name { get; set; }
        public bool ER_Current_Update { get; set; }
    }

    /// <summary>
    /// 邮件的附件 (文件名与保存位置)
    /// </summary>
    [Serializable]
    public class AttachmentsForOutlook
    {
        public string AttachFileName { get; set; }
        /// <summary>
        /// Location of the saved file, kept apart from the display name AttachFileName.
        /// </summary>
        public string PhysicalPath { get; set; }
    }
}
