using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using eBuzz.Commons;

namespace eBuzz.Engines
{
    // eBuzz's common engine: error reports, grid binding, masters.
    public class eBuzzEngine
    {
        public enum UserRoles { FinanceHO = 2 }

        // Records an error for the administrators (table error_log).
        public static void SendMessage(string message, string stackTrace, string userCode, string method, string page, string source)
        {
            DataAccess.ExecuteScalar(DataAccess.Exec("stp_InsertErrorLog", message, stackTrace, userCode, method, page, source));
        }

        public static void BindDataSet2GridView(DataTable table, Control grid) { Bind(table, grid); }

        public static void BindDataTable2GridView(DataTable table, Control grid) { Bind(table, grid); }

        public static void BindDataView2GridView(DataView view, Control grid) { Bind(view, grid); }

        // A DataGrid (BaseDataList) or a GridView (BaseDataBoundControl).
        static void Bind(object source, Control grid)
        {
            BaseDataList list = grid as BaseDataList;
            if (list != null) { list.DataSource = source; list.DataBind(); return; }
            BaseDataBoundControl view = (BaseDataBoundControl)grid;
            view.DataSource = source;
            view.DataBind();
        }

        public DataSet GetAllStates()
        {
            return DataAccess.ExecuteDataSet(DataAccess.Exec("stp_GetAllStates"));
        }
    }

    // Payment gateway: products, fund allocations between regions, periodicity allocations.
    public class PGEngine
    {
        public enum PGModuleList { ReleaseFrom = 1, ReleaseTo = 2 }

        // Tables: 0 product types, 1 products (a negative product id: all), 2 regions, 3 periodicities, 4 the role, 5 the employee's product types.
        public static DataSet GetPGProducts(string productId, string productName, string units, int roleId, int empId)
        {
            return DataAccess.ExecuteDataSet(DataAccess.Exec("stp_PGGetProducts", productId, productName, units, roleId, empId));
        }

        // Tables: 0 current allocations, 1 products, 2 regions, 3 funds released, 4 message, 5 periodicity balances, 6 periodicity allocations.
        public static DataSet GetPGAllocationFromTables(int empId, int regionId, string productType)
        {
            return DataAccess.ExecuteDataSet(DataAccess.Exec("stp_PGGetAllocationFromTables", empId, regionId, productType));
        }

        // Tables: 0 the product's opening balance in the region, 1 funds released to it, 2 funds released from it.
        public static DataSet GetAllocatedProductDetails(string productId, int regionId, int statusFlag, int empId, string roleFlag, int selectedRegionId)
        {
            return DataAccess.ExecuteDataSet(DataAccess.Exec("stp_PGGetAllocatedProductDetails", productId, regionId, statusFlag, empId, roleFlag, selectedRegionId));
        }

        // Table 0: ToBalance, the balance of the periodicity funds move to.
        public static DataSet GetPGFundPeriodicity(int empId, int regionId, string productType, string toPeriodicity)
        {
            return DataAccess.ExecuteDataSet(DataAccess.Exec("stp_PGGetFundPeriodicity", empId, regionId, productType, toPeriodicity));
        }

        // 1 = done; requestedBy 0 (Finance HO) moves the balances at once, otherwise the request waits for Finance HO.
        public int InsertPartialPGFundPeriodicity(int empId, int regionId, string productType, string fromPeriodicity, string toPeriodicity, decimal amount, int requestedBy)
        {
            return Convert.ToInt32(DataAccess.ExecuteScalar(DataAccess.Exec("stp_PGInsertPartialFundPeriodicity",
                empId, regionId, productType, fromPeriodicity, toPeriodicity, amount, requestedBy)));
        }
    }
}
