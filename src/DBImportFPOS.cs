namespace AlbeVo
{
    /// <summary>
    /// Imports a shop till's EEEData.dat: every kind of data, off-sale products and stock &lt;= 0
    /// included, whatever the form's options say.
    /// </summary>
    public class DBImportFPOS : DBImport
    {
        public DBImportFPOS()
        {
            IsCategory = IsBrand = IsSeason = IsSupplier = IsColor = IsSize = IsUnit = IsVIP = IsPorduct = true;
            IsPAllState = IsPAllStock = true;
        }
    }
}
