/*
 * Deletes products that match optional brand, season, supplier and category filters, along with
 * their transaction detail rows. Callers set the filter properties and IsDeleAll, then call
 * BatchDeleteProduct. That method builds one SQL batch and runs it through the shared DB helper
 * with IsTransaction set. With IsDeleAll, the product rows and their SKU, photo and location rows
 * are removed as well. Otherwise only the transaction rows go, and stock quantities are set to
 * zero.
 */
using System;
using BRIVETIXSoft.BLL;
using IxridexLib.DBUtility;
using IxridexLib.Function;

namespace AlbeVo
{
	public class ProductBatchDelete
	{
        private int brandSID;
        private int seasonSID;
        private int cateogrySID;
        private int supplierSID;
        private bool isDeleAll;

        /// <summary>
        /// 指定品牌
        /// </summary>
        public int BrandSID { get { return brandSID; } set { brandSID = value; } }
        /// <summary>
        /// 指定季节
        /// </summary>
        public int SeasonSID { get { return seasonSID; } set { seasonSID = value; } }
        /// <summary>
        /// 指定大类，包含所属子类
        /// </summary>
        public int CateogrySID { get { return cateogrySID; } set { cateogrySID = value; } }
        /// <summary>
        /// 指定供应商
        /// </summary>
        public int SupplierSID { get { return supplierSID; } set { supplierSID = value; } }
        /// <summary>
        /// True removes the products themselves; false keeps them and only clears transactions and
        /// stock.
        /// </summary>
        public bool IsDeleAll { get { return isDeleAll; } set { isDeleAll = value; } }

        public bool BatchDeleteProduct()
        {
            // Starting with 1=1 lets each filter be appended with " and ". A filter of zero or
            // less is skipped, so with all four at 0 every product matches. BrandSID 3 alone gives
            // "1=1 and BrandSID=3".
            string strSql = "1=1";
            //设置删除条件
            if (brandSID > 0)
                strSql += " and BrandSID=" + brandSID;
            if (seasonSID > 0)
                strSql += " and SeasonSID=" + seasonSID;
            if (supplierSID > 0)
                strSql += " and SupplierSID=" + supplierSID;
            // A product matches if its CategorySID is the SID1 of a vw_Category row where any of
            // SID1 to SID4 equals the chosen SID.
            if (cateogrySID > 0)
                strSql += " and CategorySID in(select SID1 from vw_Category where SID1="+cateogrySID +" or SID2="+cateogrySID+" or SID3="+cateogrySID+" or SID4="+cateogrySID+")";

            //开始删除
            string sql = " delete from TS_ImportTransDetail where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
            sql += " delete from TS_StockTransferDetail where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
            sql += " delete from TS_StockTransDetail where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
            sql += " delete from TS_StockCheckDetail where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
            sql += " delete from TS_SaleTransDetail where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
            if (isDeleAll)
            {//整体删除
                sql += "delete from SS_LocationStockList where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
                sql += " delete from SS_LocationProductRef where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
                sql += " delete from BA_ProductSKU where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
                sql += " delete from BA_ProductPhoto where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
                // BA_Product is deleted last because every earlier subquery selects from it;
                // deleting the products first would leave those subqueries matching nothing.
                sql += " delete from BA_Product where " + strSql;
            }
            else
            {//仅删除交易信息
                sql += "update SS_LocationStockList set StockQuantity=0 where ProductSID in(select ProductSID from BA_Product where " + strSql + ")";
            }
            try
            {
                // The whole batch goes out in a single RunSql call with the helper's transaction
                // flag on, and a return of -1 counts as failure.
                DB.IsTransaction = true;
                if (DB.RunSql(sql) == -1)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                // The exception is stored in AppError, whose Message the form shows in its failure
                // dialog.
                AppError.Exception = ex;
                return false;
            }
        }
    }
}
