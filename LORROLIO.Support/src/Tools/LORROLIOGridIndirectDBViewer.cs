using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Xceed.Grid;
using LORROLIO.Support.BusinessLayer;


namespace LORROLIO.Support.Tools
{
	/// <summary>
	/// Cell viewer control providing indirect load by id ability for ComboBoxes.
	/// </summary>
	[ToolboxItem(false),
	DefaultProperty("Value"), DefaultEvent("ValueChanged")]
	public class LORROLIOGridIndirectDBViewer : Xceed.Grid.ICellViewer
	{
		#region Data Members
		
		protected IGridIndirectDBViewer dataObject;
		protected string sDisplayMemberName;
		protected string sValueMemberName;
		protected object currentValue;
		protected string sCurrentDisplayValue;

		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public LORROLIOGridIndirectDBViewer()
		{
			dataObject = null;
			sDisplayMemberName = string.Empty;
			sValueMemberName = string.Empty;
			sCurrentDisplayValue = string.Empty;
			currentValue = null;
		}
		#endregion // Constructor

		#region Event Handling

		[Category("Property Changed"), 
		Description("Raised when the value property is changed.")]
		public event EventHandler ValueChanged;

		/// <summary>
		/// Processes the onValueChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnValueChanged(EventArgs e)
		{
			if ( this.currentValue == null )
			{
				sCurrentDisplayValue = "*";
				return;
			}
			else if ( currentValue.ToString() == string.Empty )
			{
				sCurrentDisplayValue = "*";
				return;
			}
			else if ( currentValue.ToString() == "-1" )
			{
				sCurrentDisplayValue = "*";
			}
			else if ( dataObject != null )
			{
				PropertyInfo pi = dataObject.GetType().GetProperty(this.sValueMemberName);
				if ( pi == null )
				{
					throw new LORROLIOBusinessLogicException(
						string.Format("Property {0} not defined on {1}",
						this.sValueMemberName, dataObject.GetType().ToString()));
				}

				// set the property of the loadable data object for the Load() method to use
				object o;
				if ( pi.PropertyType != Value.GetType() )
				{
					o = null;
					try
					{
						o = Convert.ChangeType( Value, pi.PropertyType );
					}
					catch ( Exception )
					{
						sCurrentDisplayValue = "";
						return;
					}
					if ( o == null )
					{
						sCurrentDisplayValue = "";
					}
				}
				else
				{
					o = Value;
				}
				pi.SetValue( dataObject, o, null );

				// call the loader
				if ( dataObject.LoadById() )
				{
					pi = dataObject.GetType().GetProperty(this.sDisplayMemberName);
					if ( pi == null )
					{
						throw new LORROLIOBusinessLogicException(
							string.Format("Property {0} not defined on {1}",
							this.sDisplayMemberName, dataObject.GetType().ToString()));
					}
					sCurrentDisplayValue = Convert.ToString( pi.GetValue( dataObject, null ) );

				}
				else
				{
					// load failed
					sCurrentDisplayValue = "*";
				}
			}
			else
			{
				sCurrentDisplayValue = "<NO BUSINESSOBJECT>";
			}
			if (ValueChanged != null)
			{
				this.ValueChanged(this, e);
			}
		}

		#endregion // Event Handling

		#region Properties

		/// <summary>
		/// Gets the current display response.
		/// </summary>
		public string CurrentDisplayValue
		{
			get
			{
				return sCurrentDisplayValue;
			}
		}

		/// <summary>
		/// Gets or sets the business object for future load.
		/// </summary>
		public IGridIndirectDBViewer BusinessObjectForLoad
		{
			get
			{
				return dataObject;
			}
			set
			{
				dataObject = value;
			}
		}

		/// <summary>
		/// Gets or sets the display member for viewing purposes.
		/// </summary>
		public string DisplayMember
		{
			get
			{
				return sDisplayMemberName;
			}
			set
			{
				sDisplayMemberName = value;
			}
		}

		/// <summary>
		/// Gets or sets the value member for injection purposes.
		/// </summary>
		public string ValueMember
		{
			get
			{
				return sValueMemberName;
			}
			set
			{
				sValueMemberName = value;
			}
		}

		/// <summary>
		/// Gets or sets the current value and raises the OnValueChange event.
		/// </summary>
		public object Value
		{
			get
			{
				return currentValue;
			}
			set
			{
				if ( this.currentValue != null )
				{
					if ( value != null )
					{
						if ( !currentValue.Equals( value ) )
						{
							this.currentValue = value;
							this.OnValueChanged( EventArgs.Empty );
						}
					}
					else
					{
						this.currentValue = null;
						sCurrentDisplayValue = string.Empty;
					}
				}
				else
				{
					if ( value != null )
					{
						this.currentValue = value;
						this.OnValueChanged( EventArgs.Empty );
					}
					else
					{
						this.sCurrentDisplayValue = string.Empty;
					}
				}
			}
		}
		#endregion // Properties

		#region Cell Accesor Methods

		#region ICellViewer Members

		/// <summary>
		/// Gets the fitting height.
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="mode"></param>
		/// <returns></returns>
		public int GetFittedHeight(Xceed.Grid.Cell cell, Xceed.Grid.AutoHeightMode mode)
		{
			int result = 0;
			Graphics graphics = cell.GridControl.CreateGraphics();
			try
			{
				result = Size.Ceiling(graphics.MeasureString("W", cell.Font)).Height;
			}
			finally
			{
				graphics.Dispose();
			}
			return result;
		}

		/// <summary>
		/// Gets the fitting width.
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public int GetFittedWidth(Xceed.Grid.Cell cell)
		{
			int result = 0;
			this.Value = cell.Value;
			string label = this.CurrentDisplayValue;
			if (label.Length > 0)
			{
				Graphics graphics = cell.GridControl.CreateGraphics();
				try
				{
					result = Size.Ceiling(graphics.MeasureString (label, cell.Font)).Width;
				}
				finally
				{
					graphics.Dispose();
				}
			}
			return result;
		}

		/// <summary>
		/// Paints the cell's value.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="cell"></param>
		/// <returns></returns>
		public bool PaintCellValue(Xceed.Grid.GridPaintEventArgs e, Xceed.Grid.Cell cell)
		{
			object value = cell.Value;
			this.Value = value;
			value = this.CurrentDisplayValue;
			if (value == null)
			{
				value = string.Empty;
			}
			string text = value.ToString();
			
			using( Brush textBrush = new SolidBrush(cell.GetForeColorToPaint()))
			using( StringFormat strFormat = new StringFormat() )
			{
				strFormat.FormatFlags = StringFormatFlags.NoWrap;
				strFormat.Trimming = StringTrimming.EllipsisCharacter;
				e.Graphics.DrawString (text, cell.Font, textBrush, e.DisplayRectangle, strFormat);
			}
			return true;
		}

		#endregion

		#endregion // Cell Accessor Methods
	}
}
