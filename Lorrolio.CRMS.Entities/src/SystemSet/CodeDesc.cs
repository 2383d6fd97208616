/*
 * A plain data holder for one code entry: seven read/write properties, each backed by a private
 * field, with no validation and no other logic. The string fields start as empty strings and the
 * int fields start at 0, so a new instance never returns null until a caller assigns null.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSet
{
    /// <summary>
    /// 代码明细
    /// </summary>
    public class CodeDesc
    {
        private string _typeID = string.Empty;                   //代码对应类型
        private int _codeID = 0;                                 //代码对应ID
        private int _codeSortID = 0;                             //代码对应层级ID
        private string _codeDesc = string.Empty;                 //代码明细
        private int _codeState = 0;                              //代码状态。0-启用，1-未启用。
        private string _typeDesc = string.Empty;                 //代码类型描述
        /// <summary>
        /// This field has no initialiser, so CreateDate reads as DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _createDate;                            //修改时间

        public string TypeID
        {
            get { return _typeID; }
            set { _typeID = value; }
        }
        public int CodeID
        {
            get { return _codeID; }
            set { _codeID = value; }
        }
        public int CodeSortID
        {
            get { return _codeSortID; }
            set { _codeSortID = value; }
        }
        public string CodeDescription
        {
            get { return _codeDesc; }
            set { _codeDesc = value; }
        }
        public int CodeState
        {
            get { return _codeState; }
            set { _codeState = value; }
        }
        public string TypeDesc
        {
            get { return _typeDesc; }
            set { _typeDesc = value; }
        }
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

    }
}
