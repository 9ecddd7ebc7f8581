/*
 * Reads the employee's row through stp_GetUserInfo, and each getter takes one column from it.
 * Every getter call runs the procedure again, and a user code with no row gives null.
 */
using System;
using System.Data;

namespace eBuzz.Commons
{
    // The signed-in employee's details, by user code.
    public class UserInfo
    {
        static DataRow Get(string userCode)
        {
            DataTable t = DataAccess.ExecuteDataSet(DataAccess.Exec("stp_GetUserInfo", userCode)).Tables[0];
            return t.Rows.Count == 0 ? null : t.Rows[0];
        }

        static object Get(string userCode, string column)
        {
            DataRow row = Get(userCode);
            return row == null ? null : row[column];
        }

        public static object GetEmpId(string userCode) { return Get(userCode, "EmpId"); }

        public static object GetUserId(string userCode) { return Get(userCode, "UserId"); }

        public static object GetRegionId(string userCode) { return Get(userCode, "RegionId"); }

        /// <summary>
        /// When no row is found the lookup gives null, which Convert.ToInt32 turns into 0. A DBNull
        /// column value throws instead.
        /// </summary>
        public static int GetRoleId(string userCode) { return Convert.ToInt32(Get(userCode, "RoleId")); }
    }
}
