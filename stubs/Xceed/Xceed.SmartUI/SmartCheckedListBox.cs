/*
 * Stand-in for Xceed SmartUI: its licenser and the SmartCheckedListBox control (namespace
 * Xceed.SmartUI.Controls.CheckedListBox), here a System.Windows.Forms.CheckedListBox whose
 * items are CheckedListBoxItem objects (Text, Checked, Tag).
 * The licence key in the application is a placeholder: the setter keeps it, checks nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Xceed.SmartUI
{
	public sealed class Licenser
	{
		private static string key;
		public static string LicenseKey { get { return key; } set { key = value; } }
	}
}

namespace Xceed.SmartUI.Controls.CheckedListBox
{
	public class SmartCheckedListBox : System.Windows.Forms.CheckedListBox, ISupportInitialize
	{
		private readonly SmartItemCollection items;

		public SmartCheckedListBox() { items = new SmartItemCollection(this); CheckOnClick = true; }

		public SmartCheckedListBox(IContainer container) : this() { if (container != null) container.Add(this); }

		public new SmartItemCollection Items { get { return items; } }

		/// <summary>The title above the items (kept; the plain list box shows no title).</summary>
		public override string Text { get; set; }

		public void BeginInit() { }

		public void EndInit() { }

		internal System.Windows.Forms.CheckedListBox.ObjectCollection BaseItems { get { return base.Items; } }

		protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs e)
		{
			base.OnItemCheck(e);
			CheckedListBoxItem item = base.Items[e.Index] as CheckedListBoxItem;
			if (item != null) item.SetChecked(e.NewValue == System.Windows.Forms.CheckState.Checked);
		}
	}

	public class SmartItemCollection : IEnumerable
	{
		private readonly SmartCheckedListBox owner;

		internal SmartItemCollection(SmartCheckedListBox owner) { this.owner = owner; }

		public int Count { get { return owner.BaseItems.Count; } }

		public CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)owner.BaseItems[index]; } }

		public int Add(CheckedListBoxItem item)
		{
			item.owner = owner;
			int i = owner.BaseItems.Add(item, item.Checked);
			return i;
		}

		public IEnumerator GetEnumerator() { return owner.BaseItems.GetEnumerator(); }
	}

	public class CheckedListBoxItem
	{
		internal SmartCheckedListBox owner;
		private bool isChecked;

		public string Text { get; set; }
		public object Tag { get; set; }

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
				int i = owner == null ? -1 : owner.BaseItems.IndexOf(this);
				if (i >= 0 && owner.GetItemChecked(i) != value) owner.SetItemChecked(i, value);
			}
		}

		internal void SetChecked(bool value) { isChecked = value; }

		public override string ToString() { return Text ?? ""; }
	}
}
