namespace Lorrolio.CRMS.BLL.CustomerServiceCenter
{
    /// <summary>
    /// 服务状态
    /// </summary>
    public enum ServiceState
    {
        /// <summary>
        /// 待受理
        /// </summary>
        NewRequest = 0, 
       /// <summary>
        /// 已受理
       /// </summary>
        HasSubmit=1,
        /// <summary>
        /// 处理中
        /// </summary>
        NeedExecute=2,
       /// <summary>
        /// 完结
       /// </summary>
        Finished = 3,
        // The names NewComplain uses: saved only, handed to an employee, handled at once.
        Todo = NewRequest,
        NoDeal = HasSubmit,
        Processed = Finished,
        // The names the consultation form uses: saved, handed to an employee to answer (the
        // SMS to that employee goes for status 1), answered at once.
        NeedProcess = NewRequest,
        Process = HasSubmit,
        Solved = Finished
    }
     
}
