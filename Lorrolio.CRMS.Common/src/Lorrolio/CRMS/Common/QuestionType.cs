using System;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// Zero is Single, so an unset value reads as single-choice.
    /// </summary>
    public enum QuestionType : int
    {
        Single = 0,
        Multi = 1,
        Text = 2,
        SingleQuestion = Single,
        MultiQuestion = Multi,
        TextQuestion = Text,
        // The names the question form (AddQuestion) uses.
        单选 = Single,
        多选 = Multi,
        文本 = Text
    }
}
