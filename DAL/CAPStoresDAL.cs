/*
 * Lists one department's labs as id and name, sorted by name, through the base class's GetTable
 * query helper.
 */
using System.Data;

namespace NsCAPDAL
{
    /// <summary>Data access for stores: the labs.</summary>
    public class CAPStoresDAL : CAPDALBase
    {
        public DataTable GetLabsByDepartment(int departmentId)
        {
            return GetTable("select LabId, LabName from tblLabs where DepartmentId=@p0 order by LabName", departmentId);
        }
    }
}
