using System.Data;

/// <summary>
/// 客户分配的接口，需要分配客户的页面需要实现该接口
/// </summary>
public interface IAssingCustomer
{
    /// <summary>
    /// 分配的客户列表
    /// </summary>
    /// <returns>客户列表DataTable</returns>
    DataTable CustomerList();
    /// <summary>
    /// 是否进行分配
    /// </summary>
    bool Assign { get;  }
    /// <summary>
    /// 客户条件
    /// </summary>
    string CustomerWhere { get;  }
    /// <summary>
    /// 分配完成后返回的页面
    /// </summary>
    string FrontPageUrl { get;  }
}
