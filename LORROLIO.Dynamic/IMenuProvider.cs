/*
 * Lets a plug-in supply top-level menu items and a menu strip to merge into the host's menu.
 */
using System.Windows.Forms;

namespace LORROLIO.Dynamic
{
    public interface IMenuProvider
    {
        ToolStripMenuItem[] GetMenuItems();
        MenuStrip GetMergeMenu();
    }
}
