// Stand-in for IxridexLib.Controls.MComboBox, the maker's combo box: it draws its own items, a
// bound row's columns side by side in the widths that ColumnWidths lists ("25;105").
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IxridexLib.Controls
{
    public class MComboBox : ComboBox
    {
        public string ColumnWidths { get; set; }

        public Color LineColor { get; set; }

        public Color ActiveBackColor { get; set; }

        public ControlBorderStyle ControlBorderStyle { get; set; }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = ItemHeight;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                DataRowView row = Items[e.Index] as DataRowView;
                string[] widths = (ColumnWidths ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                Brush brush = (e.State & DrawItemState.Selected) != 0 ? SystemBrushes.HighlightText : SystemBrushes.WindowText;
                if (row == null || widths.Length == 0 || (e.State & DrawItemState.ComboBoxEdit) != 0)
                    e.Graphics.DrawString(GetItemText(Items[e.Index]), e.Font, brush, e.Bounds);
                else
                {
                    int x = e.Bounds.X;
                    for (int i = 0; i < widths.Length && i < row.Row.Table.Columns.Count; i++)
                    {
                        int width = int.Parse(widths[i]);
                        e.Graphics.DrawString(row[i].ToString(), e.Font, brush, new RectangleF(x, e.Bounds.Y, width, e.Bounds.Height));
                        x += width;
                    }
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
