using System.Collections;
using System.Reflection;
using LORROLIO.Support.Tools;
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
	}
}
