namespace ValraLix
{
    /// <summary>
    /// 对齐方式枚举
    /// </summary>
    public enum Align : byte
    {
        /// <summary>
        /// Without explicit values Left is zero, so default alignment is Left.
        /// </summary>
        Left,
        Right
    }
}
