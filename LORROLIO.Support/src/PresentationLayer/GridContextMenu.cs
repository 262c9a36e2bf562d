/*
 * A context menu that, as it pops up over an Xceed grid, first selects the row under the mouse, so
 * menu commands act on the row the user right-clicked. On Popup it turns the screen mouse position
 * into grid coordinates and finds the visual element there. If that element is a data cell or a
 * selectable row selector, it replaces the grid's selection with that row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace LORROLIO.Support.PresentationLayer
{
	/// <summary>
	/// Summary description for GridContextMenu.
	/// </summary>
	public class GridContextMenu : ContextMenu
	{
		private System.ComponentModel.Container components = null;

		public GridContextMenu()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()			
		{
			components = new System.ComponentModel.Container();
			// Event handler added
			this.Popup += new EventHandler(this.GridContextMenu_Popup);
		}
		#endregion


		private void GridContextMenu_Popup(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Control	mySourceControl;
			GridControl						myActiveGrid; 
			Point							myPoint;
			VisualGridElement				myVisualGridElement;
			DataCell						myDataCell;

			mySourceControl					=	SourceControl;
			// The cast assumes the menu is attached to a GridControl; attached to any other
			// control it throws InvalidCastException.
			myActiveGrid					=	(Xceed.Grid.GridControl)mySourceControl;
			// Control.MousePosition is in screen coordinates and must be converted before the grid
			// can hit-test it.
			myPoint							=	myActiveGrid.PointToClient(Control.MousePosition);
			myVisualGridElement				=	myActiveGrid.GetVisualGridElementAtPoint(myPoint);

			if (myVisualGridElement != null)
			{
				// Compares exact type names, so subclasses of DataCell or RowSelector fall through
				// and leave the selection as it was.
				if (myVisualGridElement.GetType().ToString() == "Xceed.Grid.DataCell")
				{
					myDataCell				=	(Xceed.Grid.DataCell)myVisualGridElement;
					myActiveGrid.SelectedRows.Clear();
					myActiveGrid.SelectedRows.Add( myDataCell.ParentRow);
				}
				else if (myVisualGridElement.GetType().ToString() == "Xceed.Grid.RowSelector")
				{
					RowSelector myRowSelector	=	(Xceed.Grid.RowSelector)myVisualGridElement;
					// Rows that cannot be selected are skipped, leaving the existing selection
					// intact.
					if (myRowSelector.Row.CanBeSelected)
					{
						myActiveGrid.SelectedRows.Clear();
						myActiveGrid.SelectedRows.Add(myRowSelector.Row);
					} //end if (myRowSelector.Row.CanBeSelected)
				} //end if row selector
			} //end if element found
		}
	}
}
