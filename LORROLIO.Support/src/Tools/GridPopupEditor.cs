/*
 * Provides an Xceed grid cell editor, drawn as a button, that opens a selection dialog instead of
 * taking typed text. A click, or any key press while the button has focus, resets the dialog and
 * lets OnPrepareForm handlers fill it. It then reads the display text and value, via reflection,
 * from the dialog properties named by DisplayMember and ValueMember, and shows the dialog modally.
 * On OK it reads both again. The grid writes into the editor through SetControlValue and reads
 * Value back through GetControlValue.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using System.ComponentModel;

namespace LORROLIO.Support.Tools
{
	[ToolboxItem(false)]
	public class GridPopupEditor : Button, ICellEditor
	{	/// <summary>
		/// Fill the information the dialog used to fill the grid.
		/// </summary>
		public delegate void PrepareForm(object sender, GridPopupEventArgs e);
		/// <summary>
		/// Raised on each click after ResetContent and before the dialog is read or shown; the
		/// event args carry the dialog form.
		/// </summary>
		public event PrepareForm OnPrepareForm;
		protected Form dlgForm;
		protected string sValueMember;
		protected string sDisplayMember;
		protected string sValue;
		public GridPopupEditor()
		{
			dlgForm = null;
			sValueMember = string.Empty;
			sDisplayMember = string.Empty;
			sValue = string.Empty;
		}
		Control ICellEditor.Control
		{
			get
			{
				return this;
			}
		}

		bool ICellEditor.InPlace
		{
			get
			{
				return true;
			}
		}

		void ICellEditor.SetControlValue(object value,IFormatProvider custemFormatProvider)
		{
			// Display text and value start out equal, until the dialog supplies separate ones.
			DisplayValue = Convert.ToString(value);
			Value = Convert.ToString(value);
		}

		object ICellEditor.GetControlValue()
		{
			return Value;
		}

		void ICellEditor.ActivateControl( Cell cell )
		{
		}

		bool ICellEditor.IsInputKey( Keys keyData )
		{
			return this.IsInputKey( keyData );
		}

		bool ICellEditor.IsInputChar( char charCode )
		{
			return this.IsInputChar( charCode );
		}

		bool ICellEditor.IsActivationChar( char charCode )
		{
			return false;
		}

		bool ICellEditor.IsActivationKey( Keys keyData )
		{
			// The cell goes into the in-place edition mode when the user presses
			// the Left or Right key while the cell is selected.
			if(keyData == Keys.Left || keyData == Keys.Right )
				return true;

			return false;
		}

		int ICellEditor.GetFittedHeight( AutoHeightMode mode )
		{
			return -1;
		}

		int ICellEditor.GetFittedWidth()
		{
			return -1;
		}

		private void InitializeComponent()
		{
		}
		bool ICellEditor.HandleActivationClick
		{
			get
			{
				return true;
			}
		}

		public string DisplayMember
		{
			set{ sDisplayMember = value; }
			get{ return sDisplayMember; }
		}
		
		public string ValueMember
		{
			set{ sValueMember = value; }
			get{ return sValueMember; }
		}
		/// <summary>
		/// Must be set before the first click and must implement ISelFormAll, because OnClick casts
		/// it without checking.
		/// </summary>
		public Form PopupForm 
		{
			set{ dlgForm = value; }
			get{ return dlgForm; }
		}
		public string DisplayValue
		{
			set{ this.Text = value; }
			get{ return this.Text; }
		}
		public string Value
		{
			set{ sValue = value; }
			get{ return sValue; }
		}
	
		protected override void OnClick(System.EventArgs e)
		{
			// Needed to manage the reset of an old (kept) selection. 
			((ISelFormAll)dlgForm).ResetContent();
			if (OnPrepareForm != null)
				OnPrepareForm(this, new GridPopupEventArgs(dlgForm));
			try
			{
				// Reading before ShowDialog means that a cancelled dialog leaves the editor with
				// the values of the freshly reset and prepared form, not the cell's earlier value.
				// Only a throwing getter is caught, and the text then becomes empty.
				DisplayValue = dlgForm.GetType().GetProperty(DisplayMember).GetValue(dlgForm, null).ToString();
				this.Update();
			}
			catch(System.Reflection.TargetInvocationException)
			{
				DisplayValue = string.Empty;
			}
			try
			{
				Value = dlgForm.GetType().GetProperty(ValueMember).GetValue(dlgForm, null).ToString();
			}
			catch(System.Reflection.TargetInvocationException)
			{
				Value = string.Empty;
			}
			try
			{
				((ISelFormAll)dlgForm).IncludeAll = true;
			}
			catch(Exception)
			{
			}
			if ( dlgForm.ShowDialog() == DialogResult.OK)
			{
				try
				{
					DisplayValue = dlgForm.GetType().GetProperty(DisplayMember).GetValue(dlgForm, null).ToString();
				}
				catch(System.Reflection.TargetInvocationException)
				{
					DisplayValue = string.Empty;
				}
				try
				{
					Value = dlgForm.GetType().GetProperty(ValueMember).GetValue(dlgForm, null).ToString();
				}
				catch(System.Reflection.TargetInvocationException)
				{
					Value = string.Empty;
				}
			}
			// The button's Click event is raised only after the dialog has closed.
			base.OnClick (e);
		}

		protected override  void OnKeyDown(System. Windows.Forms.KeyEventArgs e)
		{
			// Any key that reaches the button opens the dialog; base.OnKeyDown is not called, so
			// KeyDown handlers are not raised.
			OnClick(e);
		}
	}
	/// <summary>
	/// Carries the popup form to OnPrepareForm handlers so they can set its content before it is
	/// shown.
	/// </summary>
	public class GridPopupEventArgs : EventArgs
	{
		private Form theForm;
		public GridPopupEventArgs(Form aForm)
		{
			theForm = aForm;
		}
		public Form WinForm
		{
			get{return theForm;}
		}
	}
}
