using System;
using System.Data;

namespace NsCAPDAL
{
    /// <summary>Data access for employees and their sign-ins.</summary>
    public class CAPEmpDAL : CAPDALBase
    {
        /// <summary>Employees of a department (0 = all) in table 0: EmployeeId, EmployeeCode, EmployeeName.</summary>
        public DataSet GetEmployeesList(int departmentId)
        {
            return GetDataSet("select EmployeeId, EmployeeCode, EmployeeName from tblEmployees where @p0=0 or DepartmentId=@p0 order by EmployeeCode", departmentId);
        }

        /// <summary>Records a sign-in of the employee at the given time.</summary>
        public string InsertStaffLogin(int employeeId, DateTime time)
        {
            return Execute("insert into tblStaffLogins(EmployeeId, LogDate, LogTime) values(@p0,@p1,@p2)", employeeId, time.Date, time.TimeOfDay);
        }

        /// <summary>Sign-ins from fromDate up to toDate (dd-MMM-yyyy, toDate may carry a time), of a department and employee (0 = all).</summary>
        public DataTable GetStaffLogins(int departmentId, string fromDate, string toDate, int employeeId)
        {
            return GetTable("select e.EmployeeCode, e.EmployeeName, e.DepartmentId, to_char(l.LogDate,'DD/MM/YYYY') as LogDate, to_char(l.LogTime,'HH24:MI:SS') as LogTime from tblStaffLogins l join tblEmployees e on e.EmployeeId=l.EmployeeId" +
                " where l.LogDate + l.LogTime between @p0 and @p1 and (@p2=0 or e.DepartmentId=@p2) and (@p3=0 or e.EmployeeId=@p3) order by l.LogDate, l.LogTime", ToDate(fromDate), ToDate(toDate), departmentId, employeeId);
        }
    }
}
