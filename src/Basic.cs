/*
 * Static data-access helpers for product setup: distinct brand, category, season and supplier
 * names, active locations, a product SID lookup, storing a product photo, and repairing the
 * category parent tree. Most methods build SQL text and pass it to a shared DB helper. The
 * connection string comes from GetSQLDBString, which reads the configuration of an executable in
 * the startup folder. GetActiveLocSet and GetProductSID set that connection string themselves, and
 * FixCategory sets it only when it is empty. AddProductPoto uses whatever is already set, so it
 * depends on an earlier call that sets it. The four name-list methods go through OleDb.DB instead
 * and return null on any exception.
 */
using System;
using System.Data;
using IxridexLib.DBUtility;

namespace AlbeVo
{
	public class Basic
	{
		public Basic()
		{

		}

		#region 通过SQL链接字符配置获取商品信息
		/// <summary>
		/// 获取品牌信息
		/// </summary>
		/// <returns>返回数据表 BrandName</returns>
		public static System.Data.DataTable GetProductBrands()
		{
            // Grouping by the name returns each distinct name once. Any exception, such as a
            // failed query, is caught and the method returns null, so callers must check for it.
            string sql = "select BrandName from BA_Brand group by BrandName";
            try
            {
                DataSet ds;
                OleDb.DB.RunSql(sql, out ds);
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }
		}

		/// <summary>
		/// 获取商品类别资料
		/// </summary>
		/// <returns>返回数据表 CategoryName</returns>
		public static System.Data.DataTable GetProductCategorys()
		{
            // Same pattern as GetProductBrands: distinct names, or null on any exception.
            string sql = "select CategoryName from BA_Category group by CategoryName";
            try
            {
                DataSet ds;
                OleDb.DB.RunSql(sql, out ds);
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }
		}

		/// <summary>
		/// 获取商品季节
		/// </summary>
		/// <returns>返回数据表 SeasonName</returns>
		public static System.Data.DataTable GetProductSeasons()
		{
            string sql = "select SeasonName from BA_Season group by SeasonName";
            try
            {
                DataSet ds;
                OleDb.DB.RunSql(sql, out ds);
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }
		}

		/// <summary>
		/// 获取供应商
		/// </summary>
		/// <returns>返回数据表 SupplierName</returns>
		public static System.Data.DataTable GetProductSuppliers()
		{
            string sql = "select SupplierName from BA_Supplier group by SupplierName";
            try
            {
                DataSet ds;
                OleDb.DB.RunSql(sql, out ds);
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }

		}
	  
		#endregion

		public static DataTable GetActiveLocSet()
		{
            // The connection string is reassigned from the configuration on every call, before the
            // query runs.
            IxridexLib.DBUtility.DB.ConnectionString = GetSQLDBString();

            // Code and name are joined with a space into one display column, so LocationID A1 and
            // LocationName Store become "A1 Store". Only rows with IsActive=1 are returned.
            string sql = "select LocationSID,(LocationID +' '+ LocationName)as LocationName from BA_Location where IsActive=1";
            try
            {
                DataSet ds;
                DB.RunSql(sql, out ds);
                return ds.Tables[0];
            }
            catch
            {
                return null;
            }
		}

		/// <summary>
		/// 取得当前商品ID的商品SID
		/// 如果无此商品，则返回0
		/// 如果商品图片信息已经存在，则返回-1
		/// </summary>
		public static int GetProductSID(string productID)
		{
            // In the query below, single quotes in productID are doubled and a null ID is treated
            // as empty, so O'Neil is sent as 'O''Neil'.
            IxridexLib.DBUtility.DB.ConnectionString = GetSQLDBString();
			//检查商品是否已经存在
			string sql="select ProductSID from BA_Product where ProductID='"+(productID ?? "").Replace("'", "''") + "'";

			object obj;
			DB.RunSql(sql,out obj);
			if(obj!=null)
			{
				int result=Convert.ToInt32(obj);
		        // The second query reuses obj, so a null here now means that no photo row exists
		        // for the SID.
		        sql="select ProductSID from BA_ProductPhoto where ProductSID=" + result;
				DB.RunSql(sql,out obj);
				if(obj==null)
					return result;
				else
					return -1;
			}
			else
			{
				return 0;
			}

		}

		/// <summary>
		/// 添加商品图片至数据库中并关联
		/// </summary>
		/// <param name="filePath">商品图片的虚拟路径，如：picturepath\5000112549600.jpg</param>
		/// <param name="productSID">商品SID</param>
		/// <returns>成功返回 True，否则返回 False</returns>
		public static bool AddProductPoto(string filePath,int productSID)
		{//插入图片信息
			byte[] photo=null;
			// File and decoding errors are not caught and reach the caller. Whatever format the
			// image decoder reads is re-encoded below as JPEG bytes.
			using(System.IO.Stream sr=System.IO.File.Open(filePath,System.IO.FileMode.Open))
			using(System.Drawing.Image img=System.Drawing.Image.FromStream(sr))
			{
				System.IO.MemoryStream ms=new System.IO.MemoryStream();
				img.Save(ms,System.Drawing.Imaging.ImageFormat.Jpeg);//转换为Jpeg
				photo=new byte[ms.Length];
				// The stream is rewound after Save; otherwise Read would start at the end and copy
				// nothing.
				ms.Position=0;
				ms.Read(photo,0,(int)ms.Length);
				ms.Close();
			}
			// Delete and insert run as one batch, so after success the product has exactly one
			// photo row. The connection string is not set here, so DB.ConnectionString must
			// already hold it.
			string sql=" delete from BA_ProductPhoto where ProductSID=@ProductSID insert into BA_ProductPhoto(ProductSID,Photo,LastModifiedDate) values(@ProductSID,@Photo,getdate())";
			System.Data.SqlClient.SqlParameter[] parms=
				{
					DB.MakeInParam("@ProductSID",System.Data.SqlDbType.Int,4,productSID),
					DB.MakeInParam("@Photo",System.Data.SqlDbType.Image,0,photo)
				};
			// A return of -1 from RunSql is treated as failure; any other value counts as success.
			if(DB.RunSql(sql,parms)!=-1)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 前台修复商品大类(修复数据库中的数据关系，仅修复后台数据库)
		/// </summary>
		public static bool FixCategory()
		{
			// First statement: a category with a nonzero ParentSID whose left join to its parent
			// yields a null ParentSID, as when the parent row is missing, is reattached under the
			// smallest CategorySID.
			string sql="update ba_category  set ParentSID=(select min(categorysid) from ba_category),LastModifiedDate=getdate()\r\nfrom ba_category where categorysid in(select a.categorysid  from ba_category a left join ba_category b on a.parentsid=b.categorysid\r\nwhere a.parentsid<>0 and b.parentsid is null)";
			// This must run after the first statement. If the smallest category was itself
			// orphaned, it now points at itself (for example SID 1 with ParentSID 1), and this
			// turns it into a root with ParentSID 0.
			sql+=" update ba_category set parentSID=0 where categorysid=parentSID";
            // Unlike GetActiveLocSet, an already set connection string is kept here.
            if (DB.ConnectionString == "")
                DB.ConnectionString = GetSQLDBString();
			if(DB.RunSql(sql)!=-1)
				return true;
			else
				return false;
		}

        #region 获取系统配置中的数据连接字符
        /// <summary>
        /// Returns an empty string when BRIVETIXSoft.exe is missing from the startup folder or has
        /// no DBConnectionString entry.
        /// </summary>
        public static string GetSQLDBString()
        {
            if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\BRIVETIXSoft.exe"))
                return "";
            System.Configuration.Configuration myConfiguration;
            // The connection string is read from the configuration file of that executable, not
            // from this program's own config.
            myConfiguration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Windows.Forms.Application.StartupPath + "\\BRIVETIXSoft.exe");
            if (myConfiguration.ConnectionStrings.ConnectionStrings["DBConnectionString"] == null)
                return "";
            return myConfiguration.ConnectionStrings.ConnectionStrings["DBConnectionString"].ConnectionString;
        } 
        #endregion
    }
}
