/*
 * Holds SQLTable items in a CollectionBase and wraps its inner List, so that callers add, find and
 * read SQLTable values without casting.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
    /// <remarks>
    ///  SQLTable结构集合
    /// </remarks>
    public class colSQLSign : CollectionBase
    {
        /// <summary>
        ///  索引器
        /// </summary>
        public SQLTable this[int index]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
            get { return ((SQLTable)List[index]); }
            set { List[index] = value; }
        }

        /// <summary>
        /// 添加项
        /// </summary>
        public int Add(SQLTable value)
        {
            // Returns the zero-based position of the new item, so the first Add on an empty
            // collection returns 0.
            return (List.Add(value));
        }

        /// <summary>
        /// 根据索引取得项
        /// </summary>
        public int IndexOf(SQLTable value)
        {
            // Compares with Equals and returns -1 when no item matches.
            return (List.IndexOf(value));
        }

        /// <summary>
        /// 插入项
        /// </summary>
        public void Insert(int index, SQLTable value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// 删除项
        /// </summary>
        public void Remove(SQLTable value)
        {
            // Removes only the first item equal to the value.
            List.Remove(value);
        }

        /// <summary>
        /// 判断是否包含项
        /// </summary>
        public bool Contains(SQLTable value)
        {
            return (List.Contains(value));
        }
    }
}
