/*
 * Reminder settings, read and written by type or by ID through one SetRemidDA created with the
 * instance.
 */
using System.Data;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.Entities.Studio;
namespace Lorrolio.CRMS.BLL.Studio
{
	/// <summary>
	/// 提醒设置
	/// </summary>
	public class SetRemid
	{
		/// <summary>
		/// Every method here shares this one data-access object.
		/// </summary>
		private SetRemidDA dal = new SetRemidDA();

        /// <summary>
        /// 得到最大值
        /// </summary>
        /// <returns>返回最大值</returns>
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		/// <param name="srType">提醒类型</param>
		/// <returns>是否存在</returns>
		public bool Exists(int srType)
		{
			return dal.Exists(srType);
		}

		/// <summary>
		/// 得到某提醒类型的信息记录
		/// </summary>
		/// <param name="srType">提醒类型</param>
		/// <returns>提醒设置表实体</returns>
		public SetRemidData GetModel(int srType)
		{			
			return dal.GetModel(srType);
		}

        /// <summary>
        /// 获取所有设置类型
        /// </summary>
        /// <returns>提醒设置表实体</returns>
		public SetRemidData SelectAll()
		{
			return dal.SelectAll();
		}

		/// <summary>
		/// 得到某提醒ID的记录
		/// </summary>
		/// <param name="awareId">提醒类型</param>
		/// <returns>提醒设置表实体</returns>
		public SetRemidData GetRecordById(int awareId)
		{
			return dal.GetRecordById(awareId);
		}

		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="remindReal">提醒设置表实体</param>
		public void Update(SetRemidData remindReal)
		{
			dal.Update(remindReal);
		}

        /// <summary>
        /// 按指定条件更新数据
        /// </summary>
        /// <param name="isAware">提醒或检查</param>
        /// <param name="preDay">预警或提前天数</param>
        /// <param name="isPeriod">是或否在登录提醒之内</param>
        /// <param name="typeId">提醒类型</param>
        public void UpdateByCondition(int isAware, int preDay, int isPeriod, int typeId)
        {
            // All four integers go to the data layer unchanged; no range is checked here.
            dal.UpdateByCondition(isAware, preDay, isPeriod, typeId);
        }

		/// <summary>
		/// 批量更新
		/// </summary>
		/// <param name="dt">DataTable</param>
		public void UpdateBatch(DataTable dt)
		{
			// The whole table is handed over in one call; which rows are written is decided by the
			// data layer.
			dal.UpdateBatch(dt);
		}
	}
}
