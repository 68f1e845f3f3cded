// Does EA's part for RepoDocAddIn, and no more: opens the (stand-in) repository on a connection string,
// selects a package in the project browser, and drives the add-in's menu as EA would.
//   mono AddInHost.exe "<connection string>" "<package GUID>" "Control Panel"|"About"
using EA;
using RepoDocAddIn;
using System;

internal static class Program
{
	private const string MenuLocation = "TreeView";

	[STAThread]
	private static int Main(string[] args)
	{
		if (args.Length != 3)
		{
			Console.Error.WriteLine("usage: AddInHost.exe <connection string> <package GUID> \"Control Panel\"|\"About\"");
			return 2;
		}
		var repository = new Repository();
		repository.OpenFile(args[0]);
		repository.ShowInProjectView(new Package { PackageGUID = args[1] });
		var addIn = new AddIn();
		addIn.EA_Connect(repository);
		PrintMenu(addIn, repository, "");
		PrintMenu(addIn, repository, "-&RepoDoc");
		addIn.EA_MenuClick(repository, MenuLocation, "-&RepoDoc", "&" + args[2]);
		addIn.EA_Disconnect();
		return 0;
	}

	private static void PrintMenu(AddIn addIn, Repository repository, string menuName)
	{
		object items = addIn.EA_GetMenuItems(repository, MenuLocation, menuName);
		Console.WriteLine("Menu \"" + menuName + "\":");
		foreach (string item in items as string[] ?? new[] { (string)items })
		{
			bool isEnabled = false, isChecked = false;
			addIn.EA_GetMenuState(repository, MenuLocation, menuName, item, ref isEnabled, ref isChecked);
			Console.WriteLine("  " + item + (isEnabled ? " (enabled)" : " (disabled)") + (isChecked ? " (checked)" : ""));
		}
	}
}
