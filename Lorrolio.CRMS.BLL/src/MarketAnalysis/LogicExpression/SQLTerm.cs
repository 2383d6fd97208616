/*
 * Plain data holders for building logical SQL conditions. SQLTerm pairs a field with an operator
 * string and a value string, and SQLSign records a bracket against a field index. Neither class
 * validates or formats its values.
 */
using System;
using System.Data.SqlClient;
namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
    /// <summary>
    /// Condition
    /// </summary>
    public class SQLTerm
    {
        private SQLField _SqlField;
        private string _Operate;
        private string _FieldValue;

        /// <summary>
        /// 字段
        /// </summary>
        public SQLField SqlField
        {
            // Creates an SQLField on first read, so this getter never returns null. Assigning null
            // just makes the next read create a fresh, empty field.
            get 
            {
                if (_SqlField == null)
                {
                    _SqlField= new SQLField();
                }
                return _SqlField;
            }

            set { _SqlField = value; }
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public string Operate
        {
            get { return _Operate; }
            set { _Operate = value; }
        }

        /// <summary>
        /// 字段值
        /// </summary>
        public string FieldValue
        {
            get { return _FieldValue; }
            set { _FieldValue = value; }
        }

    }
    
    /// <summary>
    /// Sign 处理括号
    /// Index:字段索引
    /// Value: Open or Close 括号
    /// </summary>
    public class SQLSign
    {
        private string _FieldIndex;
        private string _Value; 

        public string FieldIndex
        {
            get { return _FieldIndex; }
            set { _FieldIndex = value; }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

    }

}
