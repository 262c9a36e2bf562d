/*
 * Base of the LORROLIO screens: ACARM holds the string resources of the assembly of the derived
 * form, GetString reads one of them and NC marks a text that is not translated.
 */
using System.Windows.Forms;
using LORROLIO.Support.Tools;

namespace LORROLIO.Support.PresentationLayer
{
	public class LORROLIOFormBase : Form
	{
		private LORROLIOResourceManager rcManager;

		public LORROLIOFormBase()
		{
			rcManager = new LORROLIOResourceManager(GetType().Assembly);
		}

		public LORROLIOResourceManager ACARM
		{
			get { return rcManager; }
		}

		public string GetString(string sName)
		{
			return rcManager.GetString(sName);
		}

		public string NC(string sName)
		{
			return sName;
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			GlobalSettings.GetInstance().ShowFormName(this);
		}
	}
}
