/*
 * At page compile time, turns each Lang expression into a runtime call that looks up its text.
 */
using System.CodeDom;
using System.Web.Compilation;
using System.Web.UI;
using Lorrolio.CRMS.Common;

/// <summary>
/// 标记中的语言字串：&lt;%$ Lang:KEY %&gt; 取该语言KEY在目前语系的文字 (MutiLanguageHelper.GetMutillanguage)
/// </summary>
[ExpressionPrefix("Lang")]
public class LangExpressionBuilder : ExpressionBuilder
{
    public override CodeExpression GetCodeExpression(BoundPropertyEntry entry, object parsedData, ExpressionBuilderContext context)
    {
        // The key is trimmed, so spaces around it inside the expression are ignored.
        return new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(MutiLanguageHelper)), "GetMutillanguage", new CodePrimitiveExpression(entry.Expression.Trim()));
    }
}
