/*
 * Business layer for the relation between customer managers and customers. Listing, the existence
 * check and insert all delegate to one CustCcmRelDA instance. Add resets the model's Index before
 * saving and turns any data-layer exception into a false result.
 */
using System;
using System.Data;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.BLL
{
    public class CustCcmRel
    {
        private readonly CustCcmRelDA dal = new CustCcmRelDA();
        /// <summary>
        /// 根据客户经理的ID得到客户列表
        /// </summary>
        /// <param name="ccmKey"></param>
        /// <returns></returns>
        public DataSet GetRelCustList(string ccmKey)
        {
            return dal.GetRelCustList(ccmKey);
        }

        /// <summary>
        /// 判断相应的关系客户是否存在
        /// </summary>
        /// <param name="custKey"></param>
        /// <param name="ccmKey"></param>
        /// <returns></returns>
        public bool Exists(int custKey, int ccmKey)
        {
            return dal.Exists(custKey, ccmKey);
        }

        /// <summary>
        /// 保存客户经理与客户的对应关系
        /// </summary>
        /// <param name="model"></param>
        public bool Add(CustCcmRelData model)
        {
            //客户经理与客户的对应关系表的主键为联合主键（第一部分是客户的KEY(其中包括了10位系统时间)，
            //第二部分是Index字段（将客户KEY作为索引以及其他的参数（前部分的联合主键作为赋值的依据）），
            //这样的一个作为主键．
            model.Index = 0;

            // Every exception from the insert is caught here and reported only as false, so
            // callers get no error detail and cannot tell one failure from another.
            try
            {                
                dal.Add(model);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
