/*
 * Exposes department reads, inserts, updates and deletes. Each method creates its own DepartmentDa
 * and passes any exception to ExceptionManager.HandleException with "CRMS". When the handler
 * returns true the exception is rethrown, and when it returns false the method carries on with
 * whatever it had. Reads can therefore return an empty or partly filled DepartmentData. The bool
 * methods report success only when the data layer returned a row count above zero.
 */
using System;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    public class Department
    {
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DepartmentData GetDepartment()
        {
            DepartmentDa dc = new DepartmentDa();
            // The data layer fills this dataset in place, and it is returned even after a
            // swallowed exception.
            DepartmentData ds = new DepartmentData();
            try
            {
                dc.GetDepartment(ds);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            return ds;
        }
        /// <summary>
        /// 根据参数删除数据
        /// </summary>
        /// <param name="deptIds">多个主键编号</param>
        /// <param name="rowsCount">受影响的行数</param>
        /// <returns>true为成功，false为失败</returns>
        public bool DeleDepartment(string[] deptIds, out int rowsCount)
        {
            DepartmentDa dc = new DepartmentDa();
            // Must be set before the try because an out parameter has to be assigned on every
            // path. A swallowed exception therefore leaves 0 and the method returns false.
            rowsCount = 0;
            try
            {
                rowsCount = dc.DeleDepartment(deptIds);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            // A delete of two departments that returns 2 gives true. A result of 0 rows, or a
            // negative count, gives false.
            return rowsCount > 0 ? true : false;
        }

        /// <summary>
        /// 根据参数删除数据
        /// </summary>
        /// <param name="deptIds">多个主键编号</param>
        /// <returns>True为成功，False为失败</returns>
        public bool DeleDepartment(string[] deptIds)
        {
            // Starts at int.MinValue so that a swallowed exception can never look like a positive
            // row count.
            int rows = int.MinValue;
            DepartmentDa dc = new DepartmentDa();
            try
            {
                rows = dc.DeleDepartment(deptIds);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            return rows > 0 ? true : false;
        }

        /// <summary>
        /// 根据参数获得数据列表
        /// </summary>
        /// <param name="deptId">参数编号</param>
        /// <returns>数据集</returns>
        public DepartmentData GetDepartmentByDepartmentId(string deptId)
        {
            // Filled for the single deptId passed. As with GetDepartment, it is returned even if
            // loading failed.
            DepartmentDa dc = new DepartmentDa();
            DepartmentData ds = new DepartmentData();
            try
            {
                dc.GetDepartmentByDepartmentId(deptId, ds);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            return ds;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="dept">部门资料</param>
        /// <returns>True为成功，False为失败</returns>
        public bool InsertDepartment(DepartmentData dept)
        {
            // Stays 0 when the insert throws and the handler swallows the exception, which makes
            // the result false.
            int rows = 0;
            DepartmentDa dc = new DepartmentDa();
            try
            {
                rows = dc.InsertDepartment(dept);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            return rows > 0 ? true : false;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="dept">部门资料</param>
        /// <returns>True为成功，False为失败</returns>
        public bool UpdateDepartment(DepartmentData dept)
        {
            // Follows the same rule as InsertDepartment: only a positive affected-row count means
            // success.
            int rows = 0;
            DepartmentDa dc = new DepartmentDa();
            try
            {
                rows = dc.UpdateDepartment(dept);
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            return rows > 0 ? true : false;
        }
    }
}
