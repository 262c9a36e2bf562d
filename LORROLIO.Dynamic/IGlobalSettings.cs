/*
 * Declares settings shared by the host and plug-ins: the status bar, a form-name display flag, the
 * main MDI window and an employee id.
 */
using System.Windows.Forms;

namespace LORROLIO.Dynamic
{
    public interface IGlobalSettings
    {
        StatusStrip StatusBar { set; }

        string StatusBarText { set; }

        int ShowFormNames { get; }

        void UpdateShowFormNames(bool ShowNames);

        Form MdiMainWindow { get; set; }

        int EmployeeId { get; set; }
    }
}
