using System;
using Lorrolio.CRMS.Common.Resources;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 异常统一简单管理类
    /// 该管理类统一维护系统中自定义异常：
    /// 该相关异常只是定义,异常处理对异常类型内容进行判断
    /// </summary>
	public class CustomException
	{
		public CustomException()
		{
		}
	}

    /// <summary>
    /// 无相关审核操作异常
    /// 可用于相关类型操作审核等问题，记录审核人员为空时异常、记录审核人没有该操作权限等
    /// 需求描述：
    /// 维护审核相关操作，审核过程中记录审核人或相关记录问题导致不能进行后续操作时抛出异常
    /// 具体功能：
    /// 进行相关审核操作前检验相关记录状态
    /// </summary>
    public class NoReviewException:ApplicationException
    {
        /// <summary>
        /// The message is looked up by key when the exception is constructed, so the key must exist
        /// in that resource set.
        /// </summary>
        public NoReviewException()
            : base(ResourceManager.Resource.GetString("SYSTEM_EXCEPTION_NOREVIEW"))
        { 
        
        }
    }

  


    /// <summary>
    /// 无维护资源异常
    /// 可用于相关类型操作维护人员、维护者部门等维护人员分配不正确无法进行相关维护操作异常等
    /// 需求描述：
    /// 维护相关资源分配，资源分配过程中，权限提及后续查看、修改异常
    /// 具体功能：
    /// 相关记录修改操作时检验权限相关资源分配情况
    /// </summary>
    public class NoRourceAssignException : ApplicationException
    {
        /// <summary>
        /// As above, this message also comes from a resource key, so the key must exist.
        /// </summary>
        public NoRourceAssignException()
            : base(ResourceManager.Resource.GetString("SYSTEM_EXCEPTION_NORESOURCEASSIGN"))
        { 

        }
    }
}
