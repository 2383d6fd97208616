namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 页面操作 (the op query value: 0 view, 2 edit)
    /// </summary>
    public enum Opration
    {
        edit = 2
    }
}
