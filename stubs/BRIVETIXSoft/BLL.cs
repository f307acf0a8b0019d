// Stand-in for the back-office program's BRIVETIXSoft.BLL classes that the tool calls: each reads
// its table through IxridexLib's DB, on the connection string the caller set.
using System.Data;
using IxridexLib.DBUtility;

namespace BRIVETIXSoft.BLL
{
    public static class Brand
    {
        public static DataTable GetBrandSet()
        {
            return Sys.GetTable("select BrandSID,BrandName from BA_Brand order by BrandSID");
        }
    }

    public static class Season
    {
        public static DataTable GetSeasonSet()
        {
            return Sys.GetTable("select SeasonSID,SeasonName from BA_Season order by SeasonSID");
        }
    }

    public static class Supplier
    {
        public static DataTable GetSupplierList()
        {
            return Sys.GetTable("select SupplierSID,SupplierName from BA_Supplier order by SupplierSID");
        }
    }

    public static class Category
    {
        public static DataTable GetCategorySet()
        {
            return Sys.GetTable("select CategorySID,CategoryName,ParentSID,SizeGroupSID from BA_Category order by CategorySID");
        }
    }

    public static class Sys
    {
        /// <summary>
        /// The back-office program's name, the caption of its message boxes.
        /// </summary>
        public static string POSID
        {
            get { return "BRIVETIXSoft"; }
        }

        internal static DataTable GetTable(string sql)
        {
            DataSet ds;
            DB.RunSql(sql, out ds);
            return ds == null ? null : ds.Tables[0];
        }
    }
}
