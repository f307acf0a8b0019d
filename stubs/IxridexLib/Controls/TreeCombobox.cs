// Stand-in for IxridexLib.Controls.TreeCombobox, the maker's combo box whose drop-down is a tree:
// picking a node selects the item whose value is the node's Name.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxridexLib.Controls
{
    public class TreeCombobox : MComboBox
    {
        private readonly ToolStripDropDown popup = new ToolStripDropDown();
        private TreeView treeView;

        public TreeView TreeView
        {
            get { return treeView; }
            set
            {
                treeView = value;
                treeView.Font = Font;
                treeView.Size = new Size(Math.Max(Width, DropDownWidth), DropDownHeight);
                treeView.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { Pick(e.Node); };
                ToolStripControlHost host = new ToolStripControlHost(treeView);
                host.AutoSize = false;
                host.Size = treeView.Size;
                popup.Items.Clear();
                popup.Items.Add(host);
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (treeView == null)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                DroppedDown = false;
                popup.Show(this, 0, Height);
            });
        }

        /// <summary>
        /// Selects the item whose ValueMember value is the node's Name.
        /// </summary>
        private void Pick(TreeNode node)
        {
            for (int i = 0; i < Items.Count; i++)
                if (Convert.ToString(FilterItemOnProperty(Items[i], ValueMember)) == node.Name)
                    SelectedIndex = i;
            popup.Close();
        }
    }
}
