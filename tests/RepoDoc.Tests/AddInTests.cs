/*
 * Drives the add-in as its host would. The test opens the repository on the test database's
 * connection string, selects a package by its GUID, connects, and checks the top-level menu and
 * the RepoDoc submenu, including each item's enabled and checked state. It then clicks Control
 * Panel. Because FormMain is shown modally, the test cannot touch it after the click returns.
 * Instead an Application.Idle handler finds the open modal FormMain, records its root package name
 * and closes it; closing it is what lets EA_MenuClick return to the assertion.
 */
using RepoDocAddIn;
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RepoDoc.Tests
{
	public class AddInTests
	{
		private const string DesignGUID = "{6A1D0E3C-1F4B-4C59-9F0A-000000000003}";

		private static bool IsEnabled(AddIn addIn, EA.Repository repository, string item)
		{
			// isChecked starts as true, so the assertion proves the add-in writes false rather
			// than leaving the value untouched.
			bool isEnabled = false, isChecked = true;
			addIn.EA_GetMenuState(repository, "TreeView", "-&RepoDoc", item, ref isEnabled, ref isChecked);
			Assert.False(isChecked);
			return isEnabled;
		}

		[Fact]
		public void MenuOpensTheControlPanelOnTheSelectedPackage()
		{
			TestDatabase.Fill();
			var repository = new EA.Repository();
			repository.OpenFile(TestDatabase.ConnectionString);
			repository.ShowInProjectView(new EA.Package { PackageGUID = DesignGUID });
			var addIn = new AddIn();
			Assert.Equal("", addIn.EA_Connect(repository));
			// The top-level menu is one string, not an array.
			Assert.Equal("-&RepoDoc", addIn.EA_GetMenuItems(repository, "TreeView", ""));
			Assert.Equal(new[] { "&Control Panel", "-", "&About" }, addIn.EA_GetMenuItems(repository, "TreeView", "-&RepoDoc"));
			Assert.True(IsEnabled(addIn, repository, "&Control Panel") && IsEnabled(addIn, repository, "&About"));
			Assert.False(IsEnabled(addIn, repository, "-"));

			string root = null;
			EventHandler closeControlPanel = null;
			closeControlPanel = (s, e) =>
			{
				var main = Application.OpenForms.OfType<FormMain>().FirstOrDefault(f => f.Modal);
				if (main != null)
				{
					// The handler removes itself before closing the form, so later idle events
					// cannot run it again.
					Application.Idle -= closeControlPanel;
					root = main.RootPackage.Name;
					main.Close();
				}
			};
			Application.Idle += closeControlPanel;
			addIn.EA_MenuClick(repository, "TreeView", "-&RepoDoc", "&Control Panel");
			Assert.Equal("Design", root);
			addIn.EA_Disconnect();
		}
	}
}
