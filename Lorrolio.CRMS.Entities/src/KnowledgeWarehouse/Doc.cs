/*
 * Serializable holder for one knowledge-base document, with its title, description, solution,
 * analysis, keywords and type, a sharing flag, and create and maintain users.
 */
using System;

namespace Lorrolio.CRMS.Entities.KnowledgeWarehouse
{
    /// <summary>
    /// 实体类 Doc (知识库文档 DOC)
    /// </summary>
    [Serializable]
    public class Doc
    {
        public string DOC_KEY { get; set; }
        public string DOC_TITLE { get; set; }
        public string DOC_DESCR { get; set; }
        public string DOC_SOLUTION { get; set; }
        public string DOC_ANALYSE { get; set; }
        /// <summary>
        /// Nullable, so a document can have no type; DOC_SHARE_FG is a plain bool and reads false
        /// when unset.
        /// </summary>
        public int? DOC_TYPE { get; set; }
        public string DOC_KEYWORDS { get; set; }
        public bool DOC_SHARE_FG { get; set; }
        public string DOC_CREATE_BY { get; set; }
        public string DOC_LST_MAINT_BY { get; set; }
    }
}
