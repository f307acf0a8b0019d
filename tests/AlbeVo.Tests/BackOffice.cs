using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxridexLib.DBUtility;
using Xunit;

// The tool's DB and AppError are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlbeVo.Tests
{
    /// <summary>
    /// Gives each test a new back-office database: the file that the back-office config names
    /// (|DataDirectory|BRIVETIX.db), in a folder of its own, with BRIVETIXSoft.exe and its config
    /// beside the running program, where the tool looks for them.
    /// </summary>
    public abstract class BackOffice : IDisposable
    {
        protected const string SourceRows = @"
insert into BA_Category(CategorySID,CategoryName,ParentSID) values(1,'服装',0),(2,'上衣',1),(3,'T恤',2),(4,'裤子',1);
insert into BA_Brand(BrandSID,BrandName) values(1,'BrandA'),(2,'O''Neil');
insert into BA_Season(SeasonSID,SeasonName,YearName) values(1,'春季','2026');
insert into BA_Supplier(SupplierSID,SupplierName,Linkman,Address,Telephone,Mobilephone,Fax) values(1,'SupA','Li','Road 1','123','456','789');
insert into BA_Color(ColorID,ColorName) values('01','红');
insert into BA_Size(SizeID,SizeName,Sequence) values('S','小',1);
insert into BA_Unit(UnitName,Sequence) values('件',1);
insert into BA_VIPLevel(VipLevelSID,VipLevelName,UnitiveDiscount,UpgradePoint) values(1,'金卡',0.9,100);
insert into BA_VIP(VIPSID,VIPCode,VIPName,Telephone,TotalPrice,TotalCredit,ValueCardPrice,VipLevelSID,Birthday,IsLunarBirth,EffectiveDate,Remark)
  values(1,'V001','张三','138',500.5,50,200,1,'1990-01-01',0,'2020-01-01 00:00:00','r'),
        (2,'V002','李四','139',0,0,0,1,'1991-02-02',0,'2021-01-01 00:00:00',''),
        (0,'V000','x','',0,0,0,1,'',0,'2021-01-01 00:00:00','');
insert into BA_Product(ProductSID,ProductID,ProductName,Unit,CategorySID,BrandSID,SeasonSID,SupplierSID,TagPrice,ImportPrice,Discount,Price,UnitCost,IsActive,IsOnSale,IsPhoto)
  values(1,'P001','衬衫','件',3,1,1,1,99,50,1,99,40,-1,-1,0),(2,'P002','旧裤','件',4,2,1,1,59,30,0.8,59,25,0,0,0);
insert into BA_ProductSKU(SKUSID,ProductSID,ProductSKU,BarCode,ColorName,SizeName,MinStock,IsActive,StockQuantity)
  values(1,1,'P001-01-S','B1','红','小',0,-1,5),(2,1,'P001-01-M','B2','红','中',0,-1,0),(3,2,'P002-01-S','B3','红','小',0,0,3);";

        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "albevo-" + Guid.NewGuid().ToString("N"));
        private readonly bool placed;

        protected BackOffice()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            BRIVETIXSoft.Program.CreateDatabase(Path.Combine(Folder, "BRIVETIX.db"));
            placed = !File.Exists(Exe);
            if (placed)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BRIVETIXSoft.exe"), Exe);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BRIVETIXSoft.exe.config"), Exe + ".config");
            }
            DB.ConnectionString = Basic.GetSQLDBString();
        }

        protected static string Exe
        {
            get { return Path.Combine(Application.StartupPath, "BRIVETIXSoft.exe"); }
        }

        public void Dispose()
        {
            if (placed)
            {
                File.Delete(Exe);
                File.Delete(Exe + ".config");
            }
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Runs SQLite SQL on the back-office database.
        /// </summary>
        protected void Run(string sql)
        {
            BRIVETIXSoft.Program.Run(Path.Combine(Folder, "BRIVETIX.db"), sql);
        }

        protected static DataTable Query(string sql)
        {
            DataSet ds;
            DB.RunSql(sql, out ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// The first column of the query's rows, as text.
        /// </summary>
        protected static string[] Column(string sql)
        {
            return Query(sql).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])).ToArray();
        }

        protected static long Count(string table)
        {
            object count;
            DB.RunSql("select count(*) from " + table, out count);
            return Convert.ToInt64(count);
        }

        /// <summary>
        /// A source file (Master.dat) with the source rows above, made on the first call.
        /// </summary>
        protected string Source()
        {
            string file = Path.Combine(Folder, "Master.dat");
            if (!File.Exists(file))
            {
                BRIVETIXSoft.Program.CreateDatabase(file);
                BRIVETIXSoft.Program.Run(file, SourceRows);
            }
            return file;
        }
    }
}
