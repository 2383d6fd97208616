/*
 * Enums for a selection mode and a yes/no choice.
 */
using System;

namespace ValraLix
{
    public enum type_Mode : int
    {
        Single = 0,
        Multi = 1
    }

    public enum type_Ran : int
    {
        /// <summary>
        /// Yes is 0, so default(type_Ran) is Yes.
        /// </summary>
        Yes = 0,
        No = 1
    }
}
