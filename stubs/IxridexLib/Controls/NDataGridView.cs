// Stand-in for IxridexLib.Controls.NDataGridView, the maker's grid: a DataGridView that exports its
// data to an Excel XML spreadsheet.
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace IxridexLib.Controls
{
    public class NDataGridView : DataGridView
    {
        private const string SheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

        public class SpanInfo
        {
        }

        public SpanInfo[] HeaderSpanInfo { get; set; }

        public int[] IncorporateColumns { get; set; }

        public string Title { get; set; }

        public string SubTitle1 { get; set; }

        public string SubTitle2 { get; set; }

        public string SubTitle3 { get; set; }

        public string SubTitle4 { get; set; }

        public string TextTip { get; set; }

        /// <summary>
        /// Writes the table the grid is bound to (a hidden grid makes no rows of its own), with a
        /// first row of column names when withHeader is true, as an Excel XML spreadsheet.
        /// Returns false when it can't.
        /// </summary>
        public bool ExportToExcelByXml(string fileName, bool withHeader)
        {
            try
            {
                DataTable table = (DataTable)DataSource;
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(fileName, settings))
                {
                    writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                    writer.WriteStartElement("", "Workbook", SheetNamespace);
                    writer.WriteAttributeString("xmlns", "ss", null, SheetNamespace);
                    writer.WriteStartElement("", "Worksheet", SheetNamespace);
                    writer.WriteAttributeString("ss", "Name", SheetNamespace, "Sheet1");
                    writer.WriteStartElement("", "Table", SheetNamespace);
                    if (withHeader)
                    {
                        object[] names = new object[table.Columns.Count];
                        for (int i = 0; i < names.Length; i++)
                            names[i] = table.Columns[i].ColumnName;
                        WriteRow(writer, names);
                    }
                    foreach (DataRow row in table.Rows)
                        WriteRow(writer, row.ItemArray);
                    writer.WriteEndDocument();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static void WriteRow(XmlWriter writer, object[] values)
        {
            writer.WriteStartElement("", "Row", SheetNamespace);
            foreach (object value in values)
            {
                bool number = value is int || value is long || value is short || value is decimal || value is double || value is float;
                writer.WriteStartElement("", "Cell", SheetNamespace);
                writer.WriteStartElement("", "Data", SheetNamespace);
                writer.WriteAttributeString("ss", "Type", SheetNamespace, number ? "Number" : "String");
                writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
