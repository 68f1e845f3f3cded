using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using System;
using System.IO;
using System.Xml.Serialization;

namespace RepoDoc
{
	/// <summary>
	/// Program-wide settings of RepoDoc and the add-in: logging and the license.
	/// </summary>
	public static class ApplicationSettings
	{
		/// <summary>
		/// The license key; null until one is downloaded.
		/// </summary>
		public static string LicenseKey { get; set; }

		public static string CustomerID => FormApplicationSettings.Settings.CustomerID;

		/// <summary>
		/// Logs (log4net) to RepoDoc.log in the local application data folder.
		/// </summary>
		public static void ConfigureLogger()
		{
			var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
			layout.ActivateOptions();
			var appender = new FileAppender
			{
				File = Path.Combine(ProgramInfo.LocalApplicationDataFolder, "RepoDoc.log"),
				AppendToFile = true,
				Layout = layout
			};
			appender.ActivateOptions();
			BasicConfigurator.Configure(appender);
		} // ConfigureLogger
	} // ApplicationSettings

	/// <summary>
	/// The user's settings, edited in FormApplicationSettings and kept in Settings.xml in the local application data folder.
	/// </summary>
	public class Settings
	{
		private static string FilePath => Path.Combine(ProgramInfo.LocalApplicationDataFolder, "Settings.xml");

		public string TemplatesDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");

		public string ProfilesDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profiles");

		public string DocumentsDirectory { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		/// <summary>
		/// Whether new documents go to DocumentsDirectory rather than beside their template.
		/// </summary>
		public bool PreferDocumentsDirectory { get; set; }

		/// <summary>
		/// Whether a recently used template also restores its root package when one is already selected.
		/// </summary>
		public bool OverrideRootPackage { get; set; }

		public string ExternalEditor { get; set; } = "notepad.exe";

		public string CustomerID { get; set; } = "";

		/// <summary>
		/// The stored settings, or the defaults when none are stored.
		/// </summary>
		internal static Settings Load()
		{
			if (!File.Exists(FilePath))
			{
				return new Settings();
			}
			using (var stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
			{
				return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
			}
		} // Load

		internal void Save()
		{
			Directory.CreateDirectory(ProgramInfo.LocalApplicationDataFolder);
			using (var stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write))
			{
				new XmlSerializer(typeof(Settings)).Serialize(stream, this);
			}
		} // Save
	} // Settings
} // RepoDoc
