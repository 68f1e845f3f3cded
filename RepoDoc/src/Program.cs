using System;
using System.Windows.Forms;

namespace RepoDoc
{
	internal static class Program
	{
		/// <summary>
		/// The start of RepoDoc.exe: the main window on the repository that the config names.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			ApplicationSettings.ConfigureLogger();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		} // Main
	} // Program
} // RepoDoc
