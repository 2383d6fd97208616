/*
 * Lets a questionnaire control be filled from a Question, read back with its type, validated and
 * cleared.
 */
namespace Lorrolio.CRMS.Common
{
    public interface IQuestionnaire
    {
        Question GetQuestion();

        /// <summary>
        /// 获得问题类型
        /// </summary>
        /// <returns></returns>
        QuestionType GetQuestionType();

        void SetValue(Question ques);
        string Validate();

        void ClearContext();
    }
}
