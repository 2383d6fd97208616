namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 产品版本
    /// </summary>
    public enum ProductVersion
    {
        AFC_V
    }
}
