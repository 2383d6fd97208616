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
    }
}
