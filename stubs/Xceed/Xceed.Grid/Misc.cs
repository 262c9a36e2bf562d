/*
 * Stand-in for Xceed Grid for .NET: licensers, enumerations, event arguments, delegates,
 * cell editor / viewer interfaces and the editor and viewer classes the application uses.
 * The licence keys in the application are placeholders: the setters keep the key, check nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Xceed.Grid.Reporting")]

namespace Xceed.Grid
{
	public sealed class Licenser
	{
		private static string key;
		public static string LicenseKey { get { return key; } set { key = value; } }
	}

	/// <summary>Base of the cell viewers (Xceed.Grid.Viewers); the grid paints through ICellViewer.</summary>
	public class CellViewerManager
	{
	}

	public enum HorizontalAlignment { Left, Center, Right, Default }
	public enum VerticalAlignment { Top, Center, Bottom, Default }
	public enum SortDirection { None, Ascending, Descending }
	public enum ImageStyle { Stretch, NoScaling, Tile, Tiled }
	public enum AutoHeightMode { None, Minimum, AllContent }

	public delegate void ValueChangingEventHandler(object sender, ValueChangingEventArgs e);
	public delegate void EnteringEditEventHandler(object sender, EnteringEditEventArgs e);
	public delegate void RowInsertedEventHandler(object sender, RowInsertedEventArgs e);
	public delegate void LeavingEditEventHandler(object sender, LeavingEditEventArgs e);
	public delegate void CellValidationErrorEventHandler(object sender, CellValidationErrorEventArgs e);

	public class ValueChangingEventArgs : EventArgs
	{
		public ValueChangingEventArgs(object newValue) { NewValue = newValue; }
		public object NewValue { get; set; }
		public bool Cancel { get; set; }
	}

	public class EnteringEditEventArgs : CancelEventArgs
	{
	}

	public class LeavingEditEventArgs : CancelEventArgs
	{
		public LeavingEditEventArgs(object newValue) { NewValue = newValue; }
		public object NewValue { get; private set; }
	}

	public class CellValidationErrorEventArgs : EventArgs
	{
		public CellValidationErrorEventArgs(Exception exception) { Exception = exception; }
		public Exception Exception { get; private set; }
		/// <summary>True (the default): leave edit mode, keeping the old value; false: stay in edit mode.</summary>
		public bool CancelEdit { get; set; } = true;
	}

	public class RowInsertedEventArgs : EventArgs
	{
		public RowInsertedEventArgs(DataRow row) { DataRow = row; }
		public DataRow DataRow { get; private set; }
	}

	public class GridPaintEventArgs : EventArgs
	{
		public GridPaintEventArgs(Graphics graphics, Rectangle displayRectangle)
		{
			Graphics = graphics;
			DisplayRectangle = displayRectangle;
		}
		public Graphics Graphics { get; private set; }
		public Rectangle DisplayRectangle { get; private set; }
	}

	/// <summary>A control that edits a cell's value in place of the grid's text box.</summary>
	public interface ICellEditor
	{
		Control Control { get; }
		bool InPlace { get; }
		bool HandleActivationClick { get; }
		void SetControlValue(object value, IFormatProvider customFormatProvider);
		object GetControlValue();
		void ActivateControl(Cell cell);
		bool IsInputKey(Keys keyData);
		bool IsInputChar(char charCode);
		bool IsActivationKey(Keys keyData);
		bool IsActivationChar(char charCode);
		int GetFittedHeight(AutoHeightMode mode);
		int GetFittedWidth();
	}

	/// <summary>Paints a cell's value in place of the grid's text painting.</summary>
	public interface ICellViewer
	{
		int GetFittedHeight(Cell cell, AutoHeightMode mode);
		int GetFittedWidth(Cell cell);
		bool PaintCellValue(GridPaintEventArgs e, Cell cell);
	}
}

namespace Xceed.Grid.Viewers
{
	/// <summary>Shows the cell value as plain text (the grid's default painting).</summary>
	public class TextViewer : CellViewerManager
	{
	}
}

namespace Xceed.Grid.Editors
{
	public enum Signs { Any, PositiveOrZero, NegativeOrZero }

	public class GridTextBox : TextBox
	{
	}

	public class GridComboBox : ComboBox
	{
	}

	/// <summary>A text box that takes digits only: at most Length digits, Decimals after the separator.</summary>
	public class GridNumericTextBox : TextBox
	{
		public int Length { get; set; } = 10;
		public int Decimals { get; set; }
		public Signs AllowedSigns { get; set; } = Signs.Any;

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			e.Handled = !Takes(e.KeyChar);
			base.OnKeyPress(e);
		}

		internal bool Takes(char c)
		{
			string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (char.IsControl(c))
				return true;
			else if (char.IsDigit(c))
				return Text.Length - SelectionLength < Length + (Text.Contains(sep) ? sep.Length : 0);
			else if (c.ToString() == sep)
				return Decimals != 0 && !Text.Contains(sep);
			else if (c == '-')
				return AllowedSigns != Signs.PositiveOrZero && SelectionStart == 0 && !Text.StartsWith("-");
			return false;
		}
	}
}

namespace Xceed.Grid.Columns { internal sealed class NamespaceMarker { } }
namespace Xceed.Grid.DataCardView { internal sealed class NamespaceMarker { } }
namespace Xceed.Utils { internal sealed class NamespaceMarker { } }
namespace Xceed.Utils.Collections { internal sealed class NamespaceMarker { } }

namespace Xceed.Editors
{
	public sealed class Licenser
	{
		private static string key;
		public static string LicenseKey { get { return key; } set { key = value; } }
	}
}
