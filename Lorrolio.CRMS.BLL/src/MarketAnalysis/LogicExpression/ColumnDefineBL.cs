/*
 * Serves the field definitions used when building customer-group conditions and chooses which
 * operator set a field offers. GetColumnDefineOperator loads the field by ID and picks the text or
 * number operator list from its COL_INT_TYP_CD code.
 */
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.DAL.MarketAnalysis;
using Lorrolio.CRMS.Entities.MarketAnalysis;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
    /// <summary>
    /// 业务逻辑类 ColumnDefineBL (客户群条件可用的字段 COLUMN_DEF)
    /// </summary>
    public class ColumnDefineBL
    {
        private readonly ColumnDefineDA dal = new ColumnDefineDA();

        /// <summary>
        /// 分类 categoryId 的字段
        /// </summary>
        public List<ColumnDefine> GetList(int categoryId)
        {
            return dal.GetList(categoryId);
        }

        public ColumnDefine GetColumnDefineByID(int columnId)
        {
            return dal.GetModel(columnId);
        }

        /// <summary>
        /// 字段可用的运算符：文字类型 (8、12、129、130、200-203) 为 ColumnDefine_Operator_Text，其余为 ColumnDefine_Operator_Number
        /// (同 LogicExpression 的运算符)
        /// </summary>
        public DataTable GetColumnDefineOperator(int columnId)
        {
            // The field is looked up again here from columnId, so each call costs one data access
            // read.
            ColumnDefine column = dal.GetModel(columnId);
            // An unknown columnId gives an empty type code, which falls to the default branch and
            // yields the number operators.
            string type = column == null ? "" : column.COL_INT_TYP_CD;
            switch (type)
            {
                case "8":
                case "12":
                case "129":
                case "130":
                case "200":
                case "201":
                case "202":
                case "203":
                    return dal.GetOperators("ColumnDefine_Operator_Text");
                default:
                    return dal.GetOperators("ColumnDefine_Operator_Number");
            }
        }
    }
}
