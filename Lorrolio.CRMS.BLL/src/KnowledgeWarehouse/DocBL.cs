/*
 * Passes knowledge-base document reads and writes straight through to DocDA. The only logic of its
 * own is in-memory paging for the document list. GetList fetches every matching row first and
 * reports the total through count. It then copies one page of rows into an empty table that has
 * the same columns.
 */
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.KnowledgeWarehouse;
using Lorrolio.CRMS.Entities.KnowledgeWarehouse;

namespace Lorrolio.CRMS.BLL.KnowledgeWarehouse
{
    /// <summary>
    /// 业务逻辑类 DocBL (知识库文档)
    /// </summary>
    public class DocBL
    {
        /// <summary>
        /// One data access instance per DocBL, and every method delegates to it, so a DocBL holds
        /// no other state.
        /// </summary>
        private readonly DocDA dal = new DocDA();

        /// <summary>
        /// 某类别中员工看得到的文档 (DOC_KEY, DOC_TITLE)
        /// </summary>
        public DataTable GetDocListByType(int type, string empNo)
        {
            return dal.GetDocListByType(type, empNo);
        }

        /// <summary>
        /// 员工看得到的文档的第 pageIndex 页 (每页 DefaultPageSize 条)，count 为全部条数
        /// </summary>
        public DataTable GetList(int pageIndex, string keyWords, string type, out int count, string sort, string empNo)
        {
            // The whole filtered list is loaded here, so count is the full row total and paging
            // happens in memory rather than in the query.
            DataTable dt = dal.GetList(keyWords, type, sort, empNo);
            count = dt.Rows.Count;
            int pageSize = Method.GetDefaultPageSize();
            // Clone copies only the columns, giving an empty table of the same shape to fill with
            // the page's rows.
            DataTable page = dt.Clone();
            // Copies rows (pageIndex-1)*pageSize up to pageIndex*pageSize-1; with pageSize 10 and
            // pageIndex 2 that is rows 10 to 19. A pageIndex of 0 or less starts below zero and
            // gives an empty page, as does a page past the last row.
            for (int i = (pageIndex - 1) * pageSize; i >= 0 && i < count && i < pageIndex * pageSize; i++)
            {
                // ImportRow copies the row, so the returned page does not share row objects with
                // dt.
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }

        /// <summary>
        /// 按编号取文档，没有时返回 null
        /// </summary>
        public Doc GetModel(string key)
        {
            return dal.GetModel(key);
        }

        /// <summary>
        /// 文档的关键字
        /// </summary>
        public string GetKeyWords(string key)
        {
            return dal.GetKeyWords(key);
        }

        /// <summary>
        /// 新增文档
        /// </summary>
        public bool Add(Doc doc)
        {
            return dal.Add(doc);
        }

        /// <summary>
        /// 修改文档
        /// </summary>
        public bool Update(Doc doc)
        {
            return dal.Update(doc);
        }

        /// <summary>
        /// 删除文档及其附件记录
        /// </summary>
        public void Delete(string key)
        {
            dal.Delete(key);
        }
    }
}
