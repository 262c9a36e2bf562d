/*
 * Lets a Windows Forms button act as an Xceed Grid cell editor. The explicit ICellEditor members
 * expose the button itself as the in-place editor control. They show the cell value as the button
 * text and hand that text back as the edited value.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;

namespace LORROLIO.Support.PresentationLayer
{
	/// <summary>
	/// Make a button usable inside a grid control. This is very convient
	/// when attemptring to add rows to a grid.
	/// </summary>
	public class GridButton : Button, Xceed.Grid.ICellEditor
	{	
		public GridButton()
		{
		}

		#region ICellEditor Members

		bool Xceed.Grid.ICellEditor.IsInputChar(char charCode)
		{
			// Delegates to the button's own Control.IsInputChar.
			return IsInputChar(charCode);
		}

		void Xceed.Grid.ICellEditor.ActivateControl(Cell cell)
		{
		}

		System.Windows.Forms.Control Xceed.Grid.ICellEditor.Control
		{
			get
			{
				return this;
			}
		}

		bool Xceed.Grid.ICellEditor.IsActivationKey(System.Windows.Forms.Keys keyData)
		{
			// Left and Right are the only activation keys; no character activates the editor and
			// no key is treated as input.
			if (keyData==Keys.Left || keyData==Keys.Right)
				return true;
			else
				return false;
		}

		bool Xceed.Grid.ICellEditor.InPlace
		{
			get
			{
				return true;
			}
		}

		int Xceed.Grid.ICellEditor.GetFittedHeight(AutoHeightMode mode)
		{
			return -1;
		}

		bool Xceed.Grid.ICellEditor.HandleActivationClick
		{
			get
			{
				// Claiming the activation click lets the first click on the cell reach the button.
				return true;
			}
		}

		void Xceed.Grid.ICellEditor.SetControlValue(object value, System.IFormatProvider customFormatProvider)
		{
			Text=Convert.ToString(value);
		}

		bool Xceed.Grid.ICellEditor.IsActivationChar(char charCode)
		{
			return false;
		}

		bool Xceed.Grid.ICellEditor.IsInputKey(System.Windows.Forms.Keys keyData)
		{
			return false;
		}

		int Xceed.Grid.ICellEditor.GetFittedWidth()
		{
			return -1;
		}

		object Xceed.Grid.ICellEditor.GetControlValue()
		{
			// Hands back the current text, so the cell value becomes a string whatever type went
			// in.
			return Text;
		}

		#endregion
	}
}
