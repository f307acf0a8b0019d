// Stand-in for IxridexLib.Controls.ButtonTextBox, the maker's text box with a browse button that
// raises ExClick.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxridexLib.Controls
{
    public class ButtonTextBox : TextBox
    {
        public enum ExpandButtonStyle
        {
            Browser
        }

        private readonly Button button = new Button();
        private readonly ToolTip toolTip = new ToolTip();
        private string textTip;

        public event EventHandler ExClick;

        public ButtonTextBox()
        {
            button.Text = "...";
            button.Dock = DockStyle.Right;
            button.Width = 24;
            button.Cursor = Cursors.Hand;
            button.BackColor = SystemColors.Control;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font(FontFamily.GenericSansSerif, 6f);
            button.Click += delegate
            {
                if (ExClick != null)
                    ExClick(this, EventArgs.Empty);
            };
            Controls.Add(button);
        }

        public ExpandButtonStyle ExpandButton { get; set; }

        public bool IsEnterJump { get; set; }

        public Color LineColor { get; set; }

        public ControlBorderStyle ControlBorderStyle { get; set; }

        public string TextTip
        {
            get { return textTip; }
            set
            {
                textTip = value;
                toolTip.SetToolTip(this, value);
            }
        }
    }
}
