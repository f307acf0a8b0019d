// Stand-in for IxridexLib.Controls.MButton, the maker's styled button: a plain Button.
using System.Drawing;
using System.Windows.Forms;

namespace IxridexLib.Controls.emunType
{
    public enum XPStyle
    {
        关闭
    }
}

namespace IxridexLib.Controls
{
    public enum ControlBorderStyle
    {
        Style1,
        FixedSingle
    }

    public class MButton : Button
    {
        public emunType.XPStyle BtnStyle { get; set; }

        public Color CustomBackColor2 { get; set; }
    }
}
