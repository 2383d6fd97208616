/*
 * Typed list built on CollectionBase that stores colSQLField items, with each call forwarding to
 * the inner List. CollectionBase validates through OnValidate, so adding, inserting or setting
 * null throws ArgumentNullException. Removing an item that is not in the list throws
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
    /// <summary>
    /// SQL Term 集合
    /// </summary>
    public class colSQLTerm : System.Collections.CollectionBase
    {
        public colSQLField this[int index]
        {
            get
            {
                return ((colSQLField)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(colSQLField value)
        {
            // Returns the position the item was stored at, which equals the count before the add.
            return (List.Add(value));
        }

        public int IndexOf(colSQLField value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, colSQLField value)
        {
            List.Insert(index, value);
        }

        public void Remove(colSQLField value)
        {
            List.Remove(value);
        }

        public void Remove(int index)
        {
            List.RemoveAt(index);
        }

        public bool Contains(colSQLField value)
        {
            return (List.Contains(value));
        }

    }
}
