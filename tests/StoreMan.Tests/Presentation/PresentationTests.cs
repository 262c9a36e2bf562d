using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer;
using StoreManApp.PresentationLayer.Forms;
using Xunit;

namespace StoreMan.Tests.Presentation
{
	public class PresentationTests
	{
		// FormGeneralDescriptionBrowseForm copies the chosen row into Properties and DisplayMember
		// inside foreach loops over those same bags.
		[Fact]
		public void PropertyBag_TakesNewValuesWhileEnumerated()
		{
			PropertyBag bag = new PropertyBag();
			bag["AreaId"] = null;
			bag["AreaName"] = null;
			foreach (DictionaryEntry de in bag)
				bag[de.Key.ToString()] = de.Key + "=set";

			Assert.Equal(2, bag.Count);
			Assert.Equal("AreaId=set", bag["AreaId"]);
			Assert.Equal(1, bag.IndexOf("AreaName"));
		}

		// A form of the presentation layer takes its texts from the StoreManPresentation string
		// table through its base form.
		[Fact]
		public void Form_ShowsTextsFromTheStringTable()
		{
			using (FormEnterSkuNumber form = new FormEnterSkuNumber())
			{
				typeof(FormEnterSkuNumber).GetMethod("FormEnterSkuNumber_Load", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(form, new object[] { form, System.EventArgs.Empty });
				Assert.Equal("Ingave artikelnummer", form.Text);
				Assert.Equal("Details inventarisatie 12, status Nieuw",
					string.Format(form.GetString("DETAILSINVENTARISATIE{0}STATUS{1}"), 12, "Nieuw"));
			}
		}

		// A correction over what is left to receive (5 ordered, 3 received, 3 corrected), ended as the grid
		// ends an edit: refused once, and the cell shows what is stored again.
		[Fact]
		public void EnterByMatrix_RefusedCorrectionShowsWhatIsStored()
		{
			using (Form host = new Form())
			{
				EnterByMatrix matrix = new EnterByMatrix();
				matrix.StateSVC = new LORROLIOWinStateSVC();
				matrix.ResourceManager = new LORROLIOResourceManager(typeof(StoreManApp.GrdReceiptViaModelMatrix).Assembly);
				host.Controls.Add(matrix);
				object[][] cells = { new object[] { 5 }, new object[] { 3 }, new object[] { 0 } };
				MatrixCellTag[,] tags = new MatrixCellTag[3, 1];
				MatrixCellTag.AmountTypes[] types = { MatrixCellTag.AmountTypes.AmtOrdered, MatrixCellTag.AmountTypes.AmtReceived, MatrixCellTag.AmountTypes.AmtCorrected };
				for (int i = 0; i < 3; i++)
					tags[i, 0] = new MatrixCellTag { AmountType = types[i], Amount = (int)cells[i][0] };
				Set(matrix, "celMatrix", cells);
				Set(matrix, "celTag", tags);
				Set(matrix, "receiptId", 1);
				Xceed.Grid.GridControl grid = matrix.InnerGrid;
				grid.DataSource = cells;
				Invoke(matrix, "GridApplyFormating", true);

				Xceed.Grid.Cell corrected = grid.DataRows[2].Cells[0];
				// The refusal shows a message box: close it when it comes up.
				int messages = 0;
				Timer closer = new Timer { Interval = 100 };
				closer.Tick += delegate { foreach (Form f in new System.Collections.ArrayList(Application.OpenForms)) if (f != host && f.Modal) { messages++; f.Close(); } };
				closer.Start();
				try
				{
					Assert.True(LeaveEdit(corrected, 3));
					corrected.Value = 3;
				}
				finally
				{
					closer.Stop();
				}
				Assert.Equal("1 0 0", messages + " " + corrected.Value + " " + tags[2, 0].Amount);
			}
		}

		// ClientBrowseForm (several clients found by FormZoekOsClient) hands back the client chosen
		// with Selecteren: Mono closes the form when the button sets its DialogResult, before Click.
		[Fact]
		public void ClientBrowse_SelecterenHandsBackTheChosenClient()
		{
			System.Data.DataTable clients = new System.Data.DataTable();
			foreach (string c in new[] { "ClientNumber", "LastName", "FirstName", "StreetName", "StreetNo", "PostalCode", "AreaName", "PhoneNumber", "Salutation" })
				clients.Columns.Add(c);
			clients.Rows.Add("1001", "Jansen", "Piet", "Oudegracht", "12", "3511 AB", "Utrecht", "030-1234567", "Dhr.");
			clients.Rows.Add("1002", "de Vries", "Anna", "Langestraat", "3", "3811 AA", "Amersfoort", "033-7654321", "Mevr.");
			using (ClientBrowseForm browse = new ClientBrowseForm())
			{
				browse.ClientView = clients.DefaultView;
				Timer choose = new Timer { Interval = 100 };
				choose.Tick += delegate
				{
					choose.Stop();
					Xceed.Grid.GridControl grid = (Xceed.Grid.GridControl)Get(browse, "grdClientBrowse");
					grid.SelectedRows.Clear();
					grid.SelectedRows.Add(grid.DataRows[1]);
					((Button)Get(browse, "btnOk")).PerformClick();
				};
				choose.Start();
				Assert.Equal(DialogResult.OK, browse.ShowDialog());
				Assert.Equal("1002", browse.SelectedClientNr);
			}
		}

		private static bool LeaveEdit(Xceed.Grid.Cell cell, int value)
		{
			object[] args = { value, false };
			return (bool)typeof(Xceed.Grid.Cell).GetMethod("OnLeavingEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cell, args);
		}

		private static object Get(object o, string field)
		{
			return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Set(object o, string field, object value)
		{
			o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
		}

		private static void Invoke(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}
	}
}
