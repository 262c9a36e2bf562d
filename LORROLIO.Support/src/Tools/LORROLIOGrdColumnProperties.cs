/*
 * Declares an empty disposable class: its constructor and Dispose have no bodies, so creating or
 * disposing it has no effect.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Columns;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.Tools
{
	public class LORROLIOGrdColumnProperties : IDisposable
	{
		public LORROLIOGrdColumnProperties()
		{
		}

    #region IDisposable Members

    public void Dispose()
    {
    }

    #endregion
	}
}
