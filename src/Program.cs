using System;
using System.Windows.Forms;

namespace AlbeVo
{
    static class Program
    {
        /// <summary>
        /// Starts the import tool, or the batch product delete window with the argument "delete".
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0 && args[0] == "delete")
                Application.Run(new frmProductDelete());
            else
                Application.Run(new frmImport());
        }
    }
}
