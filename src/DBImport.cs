/*
 * Copies master data from a password-protected Access file into the SQL Server tables of the
 * running program. A caller sets the file path, the location and one flag for each kind of data,
 * then calls BeginTrans. BeginTrans calls GetMDBData to read the chosen source tables over OleDb
 * into one DataSet. It then works table by table: most rows whose name or code already exists in
 * the target are skipped, and the rest are inserted with new keys counted up from the target's
 * current maximum. Categories, brands, seasons and suppliers run before products, because
 * FixProduct maps each product's names to the target keys those steps created, and VIP levels run
 * before members so members can be moved to remapped level keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using IxridexLib.DBUtility;
using IxridexLib.Function;

namespace AlbeVo
{
    /// <summary>
    /// Instance state is only the settings below. Nothing read from the source is kept between
    /// calls, because BeginTrans reads the source again each time it runs.
    /// </summary>
    public class DBImport
    {
        /// <summary>
        /// Path of the Access file, placed as it stands into the Jet connection string in
        /// GetMDBData. It must be set before BeginTrans or GetSKUStockSet runs.
        /// </summary>
        private string mdbfile = string.Empty;
        /// <summary>
        /// Written into LocationSID of each imported VIP member and of its opening bills. Product
        /// stock rows are not tied to it; they are created for every location.
        /// </summary>
        private int locationSID;
        /// <summary>
        /// Each of these flags turns one part of the import on, in both GetMDBData and BeginTrans.
        /// A flag left false means its source table is neither read nor written.
        /// </summary>
        private bool isCategory;
        private bool isBrand;
        private bool isSeason;
        private bool isSupplier;
        private bool isColor;
        private bool isSize;
        private bool isUnit;
        private bool isPorduct;
        /// <summary>
        /// Covers both VIP levels and VIP members.
        /// </summary>
        private bool isVIP;
        /// <summary>
        /// When false, only source rows with IsActive=-1, which is true in Jet, are read.
        /// </summary>
        private bool isPAllState;
        /// <summary>
        /// When false, only source SKUs with stock above zero are read. Products follow the same
        /// filter because their query joins SKUs.
        /// </summary>
        private bool isPAllStock;

        public string Mdbfile
        {
            get { return mdbfile; }
            set { mdbfile = value; }
        }

        public int LocationSID
        {
            set { locationSID = value; }
            get { return locationSID; }
        }

        public bool IsCategory
        {
            set { isCategory = value; }
            get { return isCategory; }
        }

        public bool IsBrand
        {
            set { isBrand = value; }
            get { return isBrand; }
        }

        public bool IsSeason
        {
            set { isSeason = value; }
            get { return isSeason; }
        }

        public bool IsSupplier
        {
            set { isSupplier = value; }
            get { return isSupplier; }
        }

        public bool IsColor
        {
            set { isColor = value; }
            get { return isColor; }
        }

        public bool IsSize
        {
            set { isSize = value; }
            get { return isSize; }
        }

        public bool IsUnit
        {
            set { isUnit = value; }
            get { return isUnit; }
        }

        public bool IsPorduct
        {
            set { isPorduct = value; }
            get { return isPorduct; }
        }

        public bool IsVIP
        {
            set { isVIP = value; }
            get { return isVIP; }
        }

        public bool IsPAllState
        {
            set { isPAllState = value; }
            get { return isPAllState; }
        }

        public bool IsPAllStock
        {
            set { isPAllStock = value; }
            get { return isPAllStock; }
        }

        /// <summary>
        /// Returns false when the batched insert for brands, seasons, suppliers, colors, sizes,
        /// units or VIP levels throws, or when FixProduct returns false. The message is then in
        /// AppError.Message, and no later section runs. A failing category insert is not caught
        /// here, so it leaves the method as an exception. Member and product errors only set
        /// AppError.Message and the loop goes on, so true can come back with a message set.
        /// </summary>
        public bool BeginTrans()
        {
            DataSet dsMdb = GetMDBData();
            // No tables means no flag was set or no source query returned data. This counts as
            // success.
            if (dsMdb.Tables.Count == 0)
                return true;

            // obj receives each scalar result. The existence checks below treat a null obj as no
            // match in the target.
            object obj;
            // id is reused by each section as the next key to assign. 0 means it has not been
            // fetched yet, which is why each section resets it.
            int id = 0;
            int parentID = 0;
            StringBuilder sb;

            #region 处理ImportCategory表

            // Category rows are inserted one at a time rather than batched, because a child looks
            // up its parent by name in the target and the parent has to be there already. The
            // source query orders by ParentSID, so top-level rows with ParentSID 0 come first.
            if (isCategory && dsMdb.Tables.Contains("BA_Category"))
            {
                id = 0;
                parentID = 0;
                sb = new StringBuilder();
                foreach (DataRow r in dsMdb.Tables["BA_Category"].Rows)
                {
                    // Apostrophes become ’ here and also in the insert, so the check compares
                    // against names in the form this import stores them.
                    DB.RunSql(
                          "select 1 from BA_Category where CategoryName='" +
                          r["CategoryName"].ToString().Replace("'", "’") + "'", out obj);
                    if (obj != null)
                        continue;

                    // The key is fetched once per section. If the target maximum is 7, the first
                    // new row gets 8 and later ones get 9, 10 and so on; skipped rows use no key.
                    // An empty table gives a null max whose text is empty, so numbering starts at
                    // 1.
                    if (id == 0)//第一次
                    {
                        DB.RunSql("select max(CategorySID) from BA_Category", out obj);
                        if (obj.ToString() != String.Empty)//不为空
                            id = Convert.ToInt32(obj) + 1;
                        else
                            id = 1;
                    }
                    else
                        id++;

                    //父类对应CategorySID
                    if (Convert.ToInt32(r["ParentSID"]) == 0)
                        parentID = 0;
                    else
                    {
                        // When the parent name is not found in the target, the source ParentSID is
                        // used unchanged as the parent key.
                        DB.RunSql("select CategorySID from BA_Category where CategoryName='" + r["ParentName"].ToString().Replace("'", "’") + "'", out obj);
                        if (obj == null)
                            parentID = Convert.ToInt32(r["ParentSID"]);
                        else
                            parentID = Convert.ToInt32(obj);
                    }

                    // Size group and VIP discount start at 0 for every imported category.
                    DB.RunSql(" insert into BA_Category(CategorySID,CategoryName,ParentSID,SizeGroupSID,VIPDiscount,LastModifiedDate) values("
                        + id + ",'" + r["CategoryName"].ToString().Replace("'", "’") + "'," + parentID + ",0,0,getdate())");
                }
                // Called once after the loop, and only when categories were enabled and read from
                // the source.
                Basic.FixCategory();
            }

            #endregion

            #region 处理BA_Brand表

            // Brands, seasons, suppliers, sizes and units follow the same pattern. Each new row is
            // appended to one batch, keys count up from the target maximum, and the batch runs
            // once after the loop.
            if (isBrand && dsMdb.Tables.Contains("BA_Brand"))
            {
                id = 0;
                sb = new StringBuilder();
                foreach (DataRow r in dsMdb.Tables["BA_Brand"].Rows)
                {
                    DB.RunSql(
                        "select 1 from BA_Brand where BrandName='" + r["BrandName"].ToString().Replace("'", "’") +
                        "'", out obj);
                    if (obj != null)
                        continue;

                    if (id == 0)//第一次
                    {
                        DB.RunSql("select max(BrandSID) from BA_Brand", out obj);
                        if (obj.ToString() != String.Empty)//不为空
                            id = Convert.ToInt32(obj) + 1;
                        else
                            id = 1;
                    }
                    else
                        id++;

                    // ImportDiscount starts at 1 for every imported brand.
                    sb.Append(" insert into BA_Brand(BrandSID,BrandName,ImportDiscount,LastModifiedDate)");
                    sb.Append(" values(" + id + ",'" + r["BrandName"].ToString().Replace("'", "’") +
                              "',1,getdate())");
                }
                // The builder stays empty when every source row already exists, so nothing is
                // sent.
                if (sb.Length > 1)
                {
                    try
                    {
                        DB.RunSql(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        // Returning here means the later sections never run. The prefix names the
                        // section in the message.
                        AppError.Message = "Brand:" + ex.Message;
                        return false;
                    }
                }
            }

            #endregion

            #region 处理BA_Season表

            if (isSeason && dsMdb.Tables.Contains("BA_Season"))
            {
                id = 0;
                sb = new StringBuilder();
                foreach (DataRow r in dsMdb.Tables["BA_Season"].Rows)
                {
                    DB.RunSql(
                        "select 1 from BA_Season where SeasonName='" + r["SeasonName"].ToString().Replace("'", "’") +
                        "'", out obj);
                    if (obj != null)
                        continue;

                    if (id == 0)//第一次
                    {
                        DB.RunSql("select max(SeasonSID) from BA_Season", out obj);
                        if (obj.ToString() != String.Empty)//不为空
                            id = Convert.ToInt32(obj) + 1;
                        else
                            id = 1;
                    }
                    else
                        id++;

                    sb.Append(" insert into BA_Season(SeasonSID,SeasonName,YearName,LastModifiedDate)");
                    // YearName goes through SqlText, which doubles quotes. SeasonName instead
                    // swaps them for ’. A null YearName is stored as an empty string.
                    sb.Append(" values(" + id + ",'" + r["SeasonName"].ToString().Replace("'", "’") + "','" +
                              SqlText(r["YearName"]) + "',getdate())");
                }
                if (sb.Length > 1)
                {
                    try
                    {
                        DB.RunSql(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        AppError.Message = "Season:" + ex.Message;
                        return false;
                    }
                }
            }

            #endregion

            #region 处理BA_Supplier表

            if (isSupplier && dsMdb.Tables.Contains("BA_Supplier"))
            {
                id = 0;
                sb = new StringBuilder();
                foreach (DataRow r in dsMdb.Tables["BA_Supplier"].Rows)
                {
                    // Suppliers are matched by name only, so a supplier with a different name in
                    // the source is imported as a new one.
                    DB.RunSql("select 1 from BA_Supplier where SupplierName='" + r["SupplierName"].ToString().Replace("'", "’") + "'", out obj);
                    if (obj != null)
                        continue;

                    if (id == 0)//第一次
                    {
                        DB.RunSql("select max(SupplierSID) from BA_Supplier", out obj);
                        if (obj.ToString() != String.Empty)//不为空
                            id = Convert.ToInt32(obj) + 1;
                        else
                            id = 1;
                    }
                    else
                        id++;

                    sb.Append(
                        " insert into BA_Supplier(SupplierSID,SupplierName,Linkman,Address,Telephone,Mobilephone,Fax,BandName,BandAccountCode,Reamrk,LastModifiedDate)");
                    // Only the name, contact person, address and phone numbers are copied. The
                    // bank fields and the remark are stored empty.
                    sb.Append(" values(" + id + ",'" + r["SupplierName"].ToString().Replace("'", "’") + "','" +
                              r["Linkman"].ToString().Replace("'", "’") + "','" + r["Address"].ToString().Replace("'", "’") +
                              "','" + SqlText(r["Telephone"]) + "','" + SqlText(r["Mobilephone"]) + "','" + SqlText(r["Fax"]) +
                              "','','','',getdate())");
                }
                if (sb.Length > 1)
                {
                    try
                    {
                        DB.RunSql(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        AppError.Message = "Supplier:" + ex.Message;
                        return false;
                    }
                }
            }

            #endregion

            #region 处理BA_Color表

            // Colors carry their own code, so no key is generated here. A row is skipped when
            // either its code or its name is already in the target.
            if (isColor && dsMdb.Tables.Contains("BA_Color"))
            {
                sb = new StringBuilder();
                foreach (DataRow r in dsMdb.Tables["BA_Color"].Rows)
                {
                    DB.RunSql("select 1 from BA_Color where ColorID='" + SqlText(r["ColorID"]) + "' or ColorName='" + SqlText(r["ColorName"]) + "'", out obj);
                    if (obj != null)
                        continue;

                    sb.Append(" insert into BA_Color(ColorID,ColorName,LastModifiedDate)");
                    // Both values go through SqlText, so an apostrophe is stored as written rather
                    // than as ’.
                    sb.Append(" values('" + SqlText(r["ColorID"]) + "','" + SqlText(r["ColorName"]) + "',getdate())");
                }
                if (sb.Length > 1)
                {
                    try
                    {
                        DB.RunSql(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        AppError.Message = "Color:" + ex.Message;
                        return false;
                    }
                }
            }

            #endregion

            #region 处理BA_Size表

            if (isSize && dsMdb.Tables.Contains("BA_Size"))
            {
                id = 0;
                sb = new StringBuilder();
                foreach (DataRow r in dsMdb.Tables["BA_Size"].Rows)
                {
                    DB.RunSql(
                        "select 1 from BA_Size where SizeID='" + SqlText(r["SizeID"]) + "' or SizeName='" + SqlText(r["SizeName"]) + "'",
                        out obj);
                    if (obj != null)
                        continue;

                    if (id == 0)//第一次
                    {
                        // Here the counter is the Sequence sort order, not a key. If the largest
                        // Sequence is 12, new sizes get 13, 14 and on, after the existing ones.
                        DB.RunSql("select max(Sequence) from BA_Size", out obj);
                        if (obj.ToString() != String.Empty)//不为空
                            id = Convert.ToInt32(obj) + 1;
                        else
                            id = 1;
                    }
                    else
                        id++;

                    sb.Append(" insert into BA_Size(SizeID,SizeName,Sequence,LastModifiedDate)");
                    sb.Append(" values('" + SqlText(r["SizeID"]) + "','" + SqlText(r["SizeName"]) + "'," + id + ",getdate())");
                }
                if (sb.Length > 1)
                {
                    try
                    {
                        DB.RunSql(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        AppError.Message = "Size:" + ex.Message;
                        return false;
                    }
                }
            }

            #endregion

            #region 处理BA_Unit表

            if (isUnit && dsMdb.Tables.Contains("BA_Unit"))
            {
                id = 0;
                sb = new StringBuilder();
                foreach (DataRow r in dsMdb.Tables["BA_Unit"].Rows)
                {
                    DB.RunSql("select 1 from BA_Unit where UnitName='" + SqlText(r["UnitName"]) + "'", out obj);
                    if (obj != null)
                        continue;

                    if (id == 0)//第一次
                    {
                        // Units also get Sequence values after the current largest one. UnitName
                        // is the only thing used to match a unit.
                        DB.RunSql("select max(Sequence) from BA_Unit", out obj);
                        if (obj.ToString() != String.Empty)//不为空
                            id = Convert.ToInt32(obj) + 1;
                        else
                            id = 1;
                    }
                    else
                        id++;

                    sb.Append(" insert into BA_Unit(UnitName,Sequence,LastModifiedDate)");
                    sb.Append(" values('" + SqlText(r["UnitName"]) + "'," + id + ",getdate())");
                }
                if (sb.Length > 1)
                {
                    try
                    {
                        DB.RunSql(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        AppError.Message = "Unit:" + ex.Message;
                        return false;
                    }
                }
            }

            #endregion

            #region 处理BA_VIP

            // Levels are imported before members so that levelSIDs is filled before any member
            // picks its level. Each of the two loops checks that its own source table was read.
            if (isVIP)
            {
                // vipID counts member keys up from the target maximum. transSID and valueSID count
                // opening bill keys down.
                int vipID, transSID, valueSID;
                // The target VipLevelSID of each source level, by the source VipLevelSID as text.
                Dictionary<string, object> levelSIDs = new Dictionary<string, object>();
                id = 0;
                sb = new StringBuilder();
                if (dsMdb.Tables.Contains("BA_VIPLevel"))
                foreach (DataRow r in dsMdb.Tables["BA_VIPLevel"].Rows)
                {
                    // A level whose name is already taken is skipped, and its members go to the
                    // level of that name. A level whose SID is taken by another level gets a new
                    // SID above those of both files; the others keep their source VipLevelSID.
                    DB.RunSql("select VipLevelSID from BA_VIPLevel where VipLevelName='" + SqlText(r["VipLevelName"]) + "'", out obj);
                    if (obj != null)
                    {
                        levelSIDs[r["VipLevelSID"].ToString()] = obj;
                        continue;
                    }

                    object levelSID = r["VipLevelSID"];
                    DB.RunSql("select 1 from BA_VIPLevel where VipLevelSID=" + SqlNumber(r["VipLevelSID"]), out obj);
                    if (obj != null)
                    {
                        if (id == 0)//第一次
                        {
                            DB.RunSql("select max(VipLevelSID) from BA_VIPLevel", out obj);
                            // The new key has to be above both files, because later source levels
                            // keep their own SIDs. With a target maximum of 5 and a source maximum
                            // of 7, the first clashing level gets 8 and the next gets 9.
                            id = Math.Max(Convert.ToInt32(obj), Convert.ToInt32(dsMdb.Tables["BA_VIPLevel"].Compute("max(VipLevelSID)", ""))) + 1;
                        }
                        else
                            id++;
                        levelSID = id;
                    }
                    // Levels inserted under their source SID are mapped too, so every imported
                    // level has an entry, whether new or matched by name.
                    levelSIDs[r["VipLevelSID"].ToString()] = levelSID;

                    sb.Append(" insert into BA_VipLevel(VipLevelSID,VipLevelName,UnitiveDiscount,UpgradePoint,CreditRate,LastModifiedDate)");
                    // CreditRate is fixed at 1 for imported levels.
                    sb.Append(" values(" + SqlNumber(levelSID) + ",'" + SqlText(r["VipLevelName"]) + "'," + SqlNumber(r["UnitiveDiscount"]) + "," + SqlNumber(r["UpgradePoint"]) +
                        ",1,getdate())");
                }
                // If this batch fails, the method returns before any member is written.
                if (sb.Length > 1)
                {
                    try
                    {
                        DB.RunSql(sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        AppError.Message = "VIPLevel:" + ex.Message;
                        return false;
                    }
                }


                vipID = 0;
                transSID = 0;
                valueSID = 0;
                // GetMDBData reads only members whose VIPSID is above 0.
                if (dsMdb.Tables.Contains("BA_VIP"))
                foreach (DataRow r in dsMdb.Tables["BA_VIP"].Rows)
                {
                    // Members are matched by VIPCode alone. A member already in the target is left
                    // untouched, along with its totals.
                    DB.RunSql("select 1 from BA_VIP where VIPCode='" + SqlText(r["VIPCode"]) + "'", out obj);
                    if (obj != null)
                        continue;

                    if (vipID == 0)//第一次
                    {
                        DB.RunSql("select max(VIPSID) from BA_VIP", out obj);
                        if (obj.ToString() != String.Empty)//不为空
                            vipID = Convert.ToInt32(obj) + 1;
                        else
                            vipID = 1;
                    }
                    else
                        vipID++;

                    // Each member gets a fresh builder and its own call, because the parameters
                    // belong to one member. The member insert and its opening bills go to the
                    // server together in that call.
                    sb = new StringBuilder();
                    sb.Append(
                        " insert into BA_VIP(VIPSID,VIPCode,VIPName,Telephone,TotalPrice,TotalCredit,ValueCardPrice,VipLevelSID,BirthYear,Birthday,IsLunarBirth,IsMan,EffectiveDate,ExpiryDate,ThisYearBirthday,LastConsumedDate,Remark,QQ,LocationSID,IsActive,LastModifiedDate)");
                    // Several columns are fixed rather than copied: BirthYear and IsMan are 0, QQ
                    // is empty and IsActive is 1.
                    sb.Append(
                        " values(@VIPSID,@VIPCode,@VIPName,@Telephone,@TotalPrice,@TotalCredit,@ValueCardPrice,@VipLevelSID,0,@Birthday,@IsLunarBirth,0,@EffectiveDate,@ExpiryDate,@ThisYearBirthday,@LastConsumedDate,@Remark,'',@LocationSID,1,getdate())");

                    // The member's total price and total credit are written as one bill of
                    // TranType 2. The bill is written only when one of them is positive.
                    if (Convert.ToDecimal(r["TotalPrice"]) > 0 || Convert.ToInt32(r["TotalCredit"]) > 0)
                    {
                        if (transSID == 0)
                        {
                            // Bill keys count down from one below the current minimum. With a
                            // minimum of -3 the first bill gets -4 and the next -5. An empty table
                            // gives isnull 0, so the first bill gets -1.
                            DB.RunSql("select isnull(min(BillSID),0)-1 from SS_VIPTransDetail", out obj);
                            transSID = Convert.ToInt32(obj);
                        }
                        else
                            transSID--;
                        sb.Append(" insert into SS_VIPTransDetail(BillSID,BillDate,BillCode,TranType,VIPSID,Credit,Price,Remark,LocationSID,UserSID,LastModifiedDate)");
                        // BillDate is today as a yyyy/mm/dd string from CONVERT style 111, and the
                        // member code is reused as BillCode. UserSID is fixed at 1.
                        sb.Append(" values(" + transSID + ",CONVERT(varchar(100),GETDATE(),111),'" + SqlText(r["VIPCode"]) + "',2,@VIPSID,@TotalCredit,@TotalPrice,'',@LocationSID,1,getdate())");
                    }

                    // Any nonzero balance, negative ones included, gets a value card bill with
                    // ValueCardSID 0. It uses its own downward counter.
                    if (Convert.ToDecimal(r["ValueCardPrice"]) != 0)
                    {
                        if (valueSID == 0)
                        {
                            DB.RunSql("select isnull(min(BillSID),0)-1 from SS_ValueCardTransDetail", out obj);
                            valueSID = Convert.ToInt32(obj);
                        }
                        else
                            valueSID--;
                        sb.Append(" insert into SS_ValueCardTransDetail(BillSID,BillDate,BillCode,ValueCardSID,VIPSID,Price,Remark,LocationSID,UserSID,LastModifiedDate)");
                        sb.Append(" values(" + valueSID + ",CONVERT(varchar(100),GETDATE(),111),'" + SqlText(r["VIPCode"]) + "',0,@VIPSID,@ValueCardPrice,'',@LocationSID,1,getdate())");
                    }

                    // @VipLevelSID takes the mapped level when the source level was imported or
                    // matched by name, and the source value unchanged otherwise. ExpiryDate is
                    // always 2999-12-30, and null dates pass through as NULL.
                    SqlParameter[] para = new[]{
                    DB.MakeInParam("@VIPSID", SqlDbType.Int, 4, vipID),
                    DB.MakeInParam("@VIPCode", SqlDbType.VarChar, 20, r["VIPCode"]),
                    DB.MakeInParam("@VIPName", SqlDbType.NVarChar, 20, r["VIPName"].ToString().Replace("'", "’")),
                    DB.MakeInParam("@Telephone", SqlDbType.VarChar, 20, r["Telephone"]),
                    DB.MakeInParam("@TotalPrice", SqlDbType.Decimal, 9, r["TotalPrice"]),
                    DB.MakeInParam("@ValueCardPrice", SqlDbType.Decimal, 9, r["ValueCardPrice"]),
                    DB.MakeInParam("@TotalCredit", SqlDbType.Int, 4, r["TotalCredit"]),
                    DB.MakeInParam("@VipLevelSID", SqlDbType.SmallInt, 2, levelSIDs.ContainsKey(r["VipLevelSID"].ToString()) ? levelSIDs[r["VipLevelSID"].ToString()] : r["VipLevelSID"]),
                    DB.MakeInParam("@Birthday", SqlDbType.VarChar, 10, r["Birthday"] ),
                    DB.MakeInParam("@IsLunarBirth", SqlDbType.Bit, 1, r["IsLunarBirth"]),
                    DB.MakeInParam("@EffectiveDate", SqlDbType.DateTime, 8, r["EffectiveDate"]),
                    DB.MakeInParam("@ExpiryDate", SqlDbType.DateTime, 8, "2999-12-30"),
                    r["ThisYearBirthday"] == DBNull.Value
                        ? DB.MakeInParam("@ThisYearBirthday", SqlDbType.DateTime, 8, DBNull.Value)
                        : DB.MakeInParam("@ThisYearBirthday", SqlDbType.DateTime, 8, r["ThisYearBirthday"]),
                    r["LastConsumedDate"] == DBNull.Value
                        ? DB.MakeInParam("@LastConsumedDate", SqlDbType.DateTime, 8, DBNull.Value)
                        : DB.MakeInParam("@LastConsumedDate", SqlDbType.DateTime, 8, r["LastConsumedDate"]),
                    DB.MakeInParam("@Remark", SqlDbType.NVarChar, 50, r["Remark"]),
                    DB.MakeInParam("@LocationSID", SqlDbType.Int, 4, locationSID)
                };
                        DB.IsTransaction = true;
                        try
                        {
                            DB.RunSql(sb.ToString(), para);
                        }
                        catch (Exception ex)
                        {
                            // A failed member only records its message and the loop moves on. The
                            // next failure overwrites that message, and the method can still
                            // return true.
                            AppError.Message = "VIP:" + ex.Message;
                        }
                }
            }

            #endregion

            #region 处理商品数据

            // Both product tables are needed. GetMDBData reads them only when isPorduct is set.
            if (isPorduct && dsMdb.Tables.Contains("BA_Product") && dsMdb.Tables.Contains("BA_ProductSKU"))
            {
                // FixProduct replaces the zero placeholder keys of the source products with target
                // keys, so it has to run before any product row is written.
                if (!FixProduct(dsMdb))
                    return false;

                // id and id2 are read once below and then only incremented; they hold the product
                // and SKU keys.
                int id2 = 0;
                int sid = 0;

                //获取商品最大id
                DB.RunSql("select max(ProductSID) from BA_Product", out obj);
                if (obj.ToString() != String.Empty)//不为空
                    id = Convert.ToInt32(obj) + 1;
                else
                    id = 1;
                //获取SKU最大id
                DB.RunSql("select max(SKUSID) from BA_ProductSKU", out obj);
                if (obj.ToString() != String.Empty)//不为空
                    id2 = Convert.ToInt32(obj) + 1;
                else
                    id2 = 1;

                foreach (DataRow r in dsMdb.Tables["BA_Product"].Rows)
                {
                    // CategorySID is still 0 when FixProduct found no target category with the
                    // product's category name, and such products are not imported. A zero brand,
                    // season or supplier key is imported as it stands.
                    if (Convert.ToInt32(r["CategorySID"]) == 0)
                        continue;
                    // A product whose ProductID already exists in the target is not inserted
                    // again. Only its SKUs that are missing from the target are added, under the
                    // existing ProductSID.
                    DB.RunSql("select ProductSID from BA_Product where ProductID='" + r["ProductID"].ToString().Replace("'", "’") + "'", out obj);
                    if (obj != null)//该商品已存在也插入SKU
                    {
                        sb = new StringBuilder();
                        sid = Convert.ToInt32(obj);
                        // SKUs are found by the source ProductSID, which stays in the source row.
                        // The matching target product key is held in sid.
                        DataRow[] sRows =
                                dsMdb.Tables["BA_ProductSKU"].Select("ProductSID=" + r["ProductSID"].ToString().Replace("'", "’"));
                        foreach (DataRow r2 in sRows)
                        {
                            // SKUs are matched by ProductSKU across all products in the target,
                            // not only this one.
                            DB.RunSql("select SKUSID from BA_ProductSKU where ProductSKU='" + r2["ProductSKU"].ToString().Replace("'", "’") + "'", out obj);
                            if (obj == null)
                            {
                                sb.Append(" insert into BA_ProductSKU(SKUSID,ProductSID,ProductSKU,BarCode,ColorName,SizeName,MinStock,IsActive,LastModifiedDate)");
                                // id2++ passes the current key and then advances it, so each
                                // queued SKU gets the next key in turn.
                                sb.Append(" values(" + (id2++) + "," + sid + ",'" + r2["ProductSKU"].ToString().Replace("'", "’") + "','" +
                                          r2["BarCode"].ToString().Replace("'", "’") + "','" + SqlText(r2["ColorName"]) + "','" + SqlText(r2["SizeName"]) + "'," +
                                          SqlNumber(r2["MinStock"]) + ",1,getdate())");
                            }
                        }
                        // If there are no new SKUs, neither the SKU inserts nor the stock
                        // statement run for this product.
                        if (sb.ToString() != String.Empty)
                        {
                            // Adds a stock row with zero quantity and zero cost for every location
                            // and every SKU of the product that has none yet. The right join with
                            // the null check keeps only location and SKU pairs that are missing
                            // from SS_LocationStockList.
                            sb.Append(" insert into SS_LocationStockList(LocationSID,SKUSID,ProductSID,StockQuantity,UnitCost,LastModifiedDate) \r\n");
                            sb.Append("select b.LocationSID,b.SKUSID,b.ProductSID,0,0,Getdate() from SS_LocationStockList a right join\r\n");
                            sb.Append("(select LocationSID,SKUSID,ProductSID from BA_ProductSKU a cross join BA_Location where ProductSID=" + sid + ")b\r\n");
                            sb.Append("on a.LocationSID=b.LocationSID and a.SKUSID=b.SKUSID\r\n");
                            sb.Append("where a.LocationSID is null");
                            DB.IsTransaction = true;
                            try
                            {
                                DB.RunSql(sb.ToString());
                            }
                            catch (Exception ex)
                            {
                                AppError.Message = "Product:" + ex.Message;
                            }
                        }

                        continue;
                    }

                    // A new product, its SKUs and their stock rows go to the server in one call,
                    // so the SKU and stock statements can use @ProductSID.
                    sb = new StringBuilder();
                    sb.Append(
                        " insert into BA_Product(ProductSID,ProductID,ProductName,Unit,CategorySID,BrandSID,SeasonSID,SupplierSID,TagPrice,TradePrice,VIPPrice,ImportPrice,Discount,Price,UnitCost,RefCost,IsActive,IsOnSale,Material,Remark,UserSID,VIPCredit,IsPhoto,LastModifiedDate)");
                    sb.Append(
                        " values(@ProductSID,@ProductID,@ProductName,@Unit,@CategorySID,@BrandSID,@SeasonSID,@SupplierSID,@TagPrice,@TradePrice,@VIPPrice,@ImportPrice,@Discount,@Price,@UnitCost,@RefCost,@IsActive,@IsOnSale,@Material,@Remark,@UserSID,@VIPCredit,@IsPhoto,Getdate())");
                    //插入sku
                    DataRow[] rows =
                        dsMdb.Tables["BA_ProductSKU"].Select("ProductSID=" + r["ProductSID"].ToString().Replace("'", "’"));
                    foreach (DataRow r2 in rows)
                    {
                        sb.Append(" insert into BA_ProductSKU(SKUSID,ProductSID,ProductSKU,BarCode,ColorName,SizeName,MinStock,IsActive,LastModifiedDate)");
                        sb.Append(" values(" + (id2++) + ",@ProductSID,'" + r2["ProductSKU"].ToString().Replace("'", "’") + "','" + r2["BarCode"].ToString().Replace("'", "’") +
                                  "','" + SqlText(r2["ColorName"]) + "','" + SqlText(r2["SizeName"]) + "'," + SqlNumber(r2["MinStock"]) + ",1,getdate())");
                    }

                    // The same stock fill as for existing products, limited to the new product
                    // key.
                    sb.Append(" insert into SS_LocationStockList(LocationSID,SKUSID,ProductSID,StockQuantity,UnitCost,LastModifiedDate) \r\n");
                    sb.Append("select b.LocationSID,b.SKUSID,b.ProductSID,0,0,Getdate() from SS_LocationStockList a right join\r\n");
                    sb.Append("(select LocationSID,SKUSID,ProductSID from BA_ProductSKU a cross join BA_Location where ProductSID=@ProductSID)b\r\n");
                    sb.Append("on a.LocationSID=b.LocationSID and a.SKUSID=b.SKUSID\r\n");
                    sb.Append("where a.LocationSID is null");

                    // id++ hands out the current key and advances it, even if the call later
                    // fails. Trade, VIP and reference prices start at 0, the product is always
                    // active, Material and Remark are empty, and a null IsPhoto becomes 0.
                    SqlParameter[] para =
                    {
                            DB.MakeInParam("@ProductSID", SqlDbType.Int, 4, id++),
                            DB.MakeInParam("@ProductID", SqlDbType.VarChar, 20, r["ProductID"].ToString().Replace("'", "’")),
                            DB.MakeInParam("@ProductName", SqlDbType.NVarChar, 50, r["ProductName"].ToString().Replace("'", "’")),
                            DB.MakeInParam("@Unit", SqlDbType.NVarChar, 4, r["Unit"]),
                            DB.MakeInParam("@CategorySID", SqlDbType.Int, 4, r["CategorySID"]),
                            DB.MakeInParam("@BrandSID", SqlDbType.Int, 4, r["BrandSID"]),
                            DB.MakeInParam("@SeasonSID", SqlDbType.Int, 4, r["SeasonSID"]),
                            DB.MakeInParam("@SupplierSID", SqlDbType.Int, 4, r["SupplierSID"]),
                            DB.MakeInParam("@TagPrice", SqlDbType.Decimal, 5, r["TagPrice"]),
                            DB.MakeInParam("@TradePrice", SqlDbType.Decimal, 5, 0),
                            DB.MakeInParam("@VIPPrice", SqlDbType.Decimal, 5, 0),
                            DB.MakeInParam("@ImportPrice", SqlDbType.Decimal, 5, r["ImportPrice"]),
                            DB.MakeInParam("@Discount", SqlDbType.Real, 4, r["Discount"]),
                            DB.MakeInParam("@Price", SqlDbType.Decimal, 5, r["Price"]),
                            DB.MakeInParam("@UnitCost", SqlDbType.Decimal, 5, r["UnitCost"]),
                            DB.MakeInParam("@RefCost", SqlDbType.Decimal, 5, 0),
                            DB.MakeInParam("@IsActive", SqlDbType.Bit, 1, true),
                            DB.MakeInParam("@IsOnSale", SqlDbType.Bit, 1, r["IsOnSale"]),
                            DB.MakeInParam("@Material", SqlDbType.NVarChar, 50, ""),
                            DB.MakeInParam("@Remark", SqlDbType.NVarChar, 50, ""),
                            DB.MakeInParam("@UserSID", SqlDbType.Int, 4, 1),
                            DB.MakeInParam("@VIPCredit", SqlDbType.Int, 4, 0),
                            r["IsPhoto"] == DBNull.Value
                                ? DB.MakeInParam("@IsPhoto", SqlDbType.Bit, 1, 0)
                                : DB.MakeInParam("@IsPhoto", SqlDbType.Bit, 1, r["IsPhoto"])
                        };
                    DB.IsTransaction = true;
                    try
                    {
                        DB.RunSql(sb.ToString(), para);
                    }
                    catch (Exception ex)
                    {
                        // As with members, a failed product only records its message and the loop
                        // continues.
                        AppError.Message = "Product:" + ex.Message;
                    }
                }

                // After the loop, one pass fills stock rows for every SKU at every location. This
                // also covers SKUs that were already in the target before this import.
                try
                {
                    DB.RunSql("insert into SS_LocationStockList(LocationSID,SKUSID,ProductSID,StockQuantity,UnitCost,LastModifiedDate) \r\n" +
                        "select b.LocationSID,b.SKUSID,b.ProductSID,0,0,Getdate() from SS_LocationStockList a right join\r\n" +
                       "(select LocationSID,ProductSID,SKUSID from ba_location cross join ba_productsku)b on a.LocationSID=b.LocationSID and a.SKUSID=b.SKUSID\r\n" +
                       "where a.LocationSID is null");
                }
                catch (Exception ex)
                {
                    AppError.Message = "Product:" + ex.Message;
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Replaces the zero placeholder keys in the source product rows with target keys found by
        /// name. It walks the category, brand, season and supplier names supplied by Basic, and
        /// looks each one up in the target using the same ’ swap used when those names were
        /// inserted. It writes the found key into every source product with that name. Only the
        /// in-memory DataSet changes; a name with no target match leaves its rows at 0. It returns
        /// true in every path shown.
        /// </summary>
        private bool FixProduct(DataSet dsMdb)
        {
            object obj;
            int id;
            // A null table skips that kind of name and leaves its keys at 0.
            DataTable table = Basic.GetProductCategorys();
            if (table != null)
            foreach (DataRow r in table.Rows)
            {
                DB.RunSql("select CategorySID from BA_Category where CategoryName='" + r["CategoryName"].ToString().Replace("'", "’") + "'", out obj);
                if (obj != null)
                {
                    id = Convert.ToInt32(obj);
                    // DataTable.Select needs quotes doubled inside its string literals, which
                    // SqlText does, so names with an apostrophe still match.
                    DataRow[] rs = dsMdb.Tables["BA_Product"].Select("CategoryName='" + SqlText(r["CategoryName"]) + "'");
                    foreach (DataRow r2 in rs)
                    {
                        r2["CategorySID"] = id;
                    }
                }
            }


            // Brands, seasons and suppliers use the same lookup. Products whose name came back
            // null from the source's left joins never match and keep 0.
            table = Basic.GetProductBrands();
            if (table != null)
            foreach (DataRow r in table.Rows)
            {
                DB.RunSql("select BrandSID from BA_Brand where BrandName='" + r["BrandName"].ToString().Replace("'", "’") + "'", out obj);
                if (obj != null)
                {
                    id = Convert.ToInt32(obj);
                    DataRow[] rs = dsMdb.Tables["BA_Product"].Select("BrandName='" + SqlText(r["BrandName"]) + "'");
                    foreach (DataRow r2 in rs)
                    {
                        r2["BrandSID"] = id;
                    }
                }
            }


            table = Basic.GetProductSeasons();
            if (table != null)
            foreach (DataRow r in table.Rows)
            {
                DB.RunSql("select SeasonSID from BA_Season where SeasonName='" + r["SeasonName"].ToString().Replace("'", "’") + "'", out obj);
                if (obj != null)
                {
                    id = Convert.ToInt32(obj);
                    DataRow[] rs = dsMdb.Tables["BA_Product"].Select("SeasonName='" + SqlText(r["SeasonName"]) + "'");
                    foreach (DataRow r2 in rs)
                    {
                        r2["SeasonSID"] = id;
                    }
                }
            }


            table = Basic.GetProductSuppliers();
            if (table != null)
            foreach (DataRow r in table.Rows)
            {
                DB.RunSql("select SupplierSID from BA_Supplier where SupplierName='" + r["SupplierName"].ToString().Replace("'", "’") + "'", out obj);
                if (obj != null)
                {
                    id = Convert.ToInt32(obj);
                    DataRow[] rs = dsMdb.Tables["BA_Product"].Select("SupplierName='" + SqlText(r["SupplierName"]) + "'");
                    foreach (DataRow r2 in rs)
                    {
                        r2["SupplierSID"] = id;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads each enabled source table into one DataSet and names each result after the target
        /// table, so BeginTrans can find it by name. A query that returns no data set leaves its
        /// table out, which BeginTrans checks with Contains.
        /// </summary>
        private DataSet GetMDBData()
        {
            // Points the shared OleDb connection at the chosen file through the Jet 4.0 provider.
            // GetSKUStockSet uses this connection afterwards.
            OleDb.DB.ConnectionString = "Provider=Microsoft.jet.oledb.4.0 ;data source=" + mdbfile + ";Jet oledb:Database Password='MDB_PASSWORD_PLACEHOLDER'";
            DataSet dsMdb = new DataSet();
            DataSet ds;
            #region 处理ImportCategory表

            if (isCategory)
            {
                // The self join adds ParentName, so BeginTrans can find the parent in the target
                // by name; source keys are not carried over.
                OleDb.DB.RunSql("select a.*,b.CategoryName as ParentName from BA_Category a left join BA_Category b on a.ParentSID=b.CategorySID order by a.ParentSID,a.CategorySID", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Category";
                    // Merging into the empty set copies the table in under its new name.
                    dsMdb.Merge(ds);
                }
            }

            #endregion

            #region 处理BA_Brand表

            if (isBrand)
            {
                OleDb.DB.RunSql("select * from BA_Brand", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Brand";
                    dsMdb.Merge(ds);
                }
            }

            #endregion

            #region 处理BA_Season表

            if (isSeason)
            {
                OleDb.DB.RunSql("select * from BA_Season", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Season";
                    dsMdb.Merge(ds);
                }
            }

            #endregion

            #region 处理BA_Supplier表

            if (isSupplier)
            {
                OleDb.DB.RunSql("select * from BA_Supplier", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Supplier";
                    dsMdb.Merge(ds);
                }
            }

            #endregion

            #region 处理BA_Color表

            if (isColor)
            {
                OleDb.DB.RunSql("select * from BA_Color", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Color";
                    dsMdb.Merge(ds);
                }
            }

            #endregion

            #region 处理BA_Size表

            if (isSize)
            {
                OleDb.DB.RunSql("select * from BA_Size", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Size";
                    dsMdb.Merge(ds);
                }

            }

            #endregion

            #region 处理BA_Unit表

            if (isUnit)
            {
                OleDb.DB.RunSql("select * from BA_Unit", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Unit";
                    dsMdb.Merge(ds);
                }
            }

            #endregion

            #region 处理BA_VIP
            if (isVIP)
            {
                OleDb.DB.RunSql("select * from BA_VIP where VIPSID>0", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_VIP";
                    dsMdb.Merge(ds);
                }
                OleDb.DB.RunSql("select * from BA_VIPLevel", out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_VIPLevel";
                    dsMdb.Merge(ds);
                }
            }
            #endregion

            #region 处理商品数据

            if (isPorduct)
            {
                // Products are joined to SKUs so the filters below can act on SKU state and stock,
                // and then grouped back to one row per product. The inner join with BA_Category
                // drops products whose category is missing in the source, while brand, season and
                // supplier use left joins. The four key columns are 0 placeholders for FixProduct,
                // and the names are read for its lookups. Jet needs each extra join nested in
                // parentheses.
                string sql =
                    "select a.ProductSID,ProductID,ProductName,Unit,TagPrice,ImportPrice,a.Discount,Price,UnitCost,IsOnSale,IsPhoto,\r\n0 as CategorySID,0 as BrandSID,0 as SeasonSID,0 as SupplierSID,CategoryName,BrandName,SeasonName,SupplierName from (((((ba_product a inner join ba_productsku b on a.productsid=b.productsid) \r\ninner join BA_Category c on a.CategorySID=c.CategorySID) left join BA_Brand d on a.BrandSID=d.BrandSID)\r\nleft join BA_Season e on a.SeasonSID=e.SeasonSID) left join BA_Supplier f on a.SupplierSID=f.SupplierSID) \r\nwhere 1=1";
                // With this flag off, a product is read only if at least one of its SKUs is
                // active.
                if (!isPAllState)
                    sql += " and b.IsActive=-1";
                if (!isPAllStock)
                    sql += " and stockquantity>0";
                sql += " group by a.ProductSID,ProductID,ProductName,Unit,TagPrice,ImportPrice,a.Discount,Price,UnitCost,IsOnSale,IsPhoto,CategoryName,BrandName,SeasonName,SupplierName";
                //所有大类小类的商品
                OleDb.DB.RunSql(sql, out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_Product";
                    dsMdb.Merge(ds);
                }

                // The SKU query uses the same filters, so the SKUs kept here match the products
                // kept above.
                sql = "select * from ba_productsku where 1=1";
                if (!isPAllState)
                    sql += " and IsActive=-1";
                if (!isPAllStock)
                    sql += " and stockquantity>0";
                OleDb.DB.RunSql(sql, out ds);
                if (ds != null)
                {
                    ds.Tables[0].TableName = "BA_ProductSKU";
                    dsMdb.Merge(ds);
                }
            }

            #endregion

            return dsMdb;
        }

        /// <summary>
        /// Reads SKU code, stock quantity and unit cost from the source file, with the column names
        /// aliased for display. It uses the same state and stock filters, and here the filter also
        /// checks that the product itself is active. It uses the connection string set by
        /// GetMDBData, so that method must run first. It returns null when the query gives no data
        /// set.
        /// </summary>
        public DataTable GetSKUStockSet()
        {
            // The inner join leaves out SKUs that have no product row in the source.
            string sql =
                "select ProductSKU as [条码],StockQuantity as [库存数],UnitCost as [成本] from BA_Product a inner join BA_ProductSKU b on a.ProductSID=b.ProductSID\r\n" +
                "where 1=1";

            if (!isPAllState)
                sql += " and a.IsActive=-1 and b.IsActive=-1";
            if (!isPAllStock)
                sql += " and stockquantity>0";

            DataSet ds;
            OleDb.DB.RunSql(sql, out ds);
            return ds == null ? null : ds.Tables[0];
        }

        /// <summary>
        /// Returns the value as text for a single-quoted SQL literal or a DataTable filter, with
        /// each quote doubled, so O'Neil becomes O''Neil. Null gives an empty string, and so does
        /// DBNull, because its text is empty.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Formats with the invariant culture, so 12.5 always becomes "12.5" and never "12,5". Null
        /// or DBNull gives null, so an empty source value is stored as NULL.
        /// </summary>
        private static string SqlNumber(object value)
        {
            if (value == null || value == DBNull.Value)
                return "null";
            // The decimal keeps the scale it was converted with, so 12.50m gives "12.50" and an
            // int 3 gives "3". Text that is not a number throws FormatException.
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
