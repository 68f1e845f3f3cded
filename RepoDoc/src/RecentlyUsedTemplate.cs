using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace RepoDoc
{
	/// <summary>
	/// A template that was used to generate a document, with what it was used with. The list is kept in
	/// RecentlyUsedTemplates.xml in the local application data folder.
	/// </summary>
	public class RecentlyUsedTemplate
	{
		private static string FilePath => Path.Combine(ProgramInfo.LocalApplicationDataFolder, "RecentlyUsedTemplates.xml");

		private static List<RecentlyUsedTemplate> All;

		public string TemplatePath { get; set; }

		public string ProfilePath { get; set; }

		public string DocumentPath { get; set; }

		public string PackageGUID { get; set; }

		/// <summary>
		/// What the recently used list shows.
		/// </summary>
		public string UserFriendlyName => Path.GetFileName(TemplatePath) + " -> " + DocumentPath;

		/// <summary>
		/// The recently used templates, newest first.
		/// </summary>
		public static List<RecentlyUsedTemplate> GetAll()
		{
			if (All == null)
			{
				All = new List<RecentlyUsedTemplate>();
				if (File.Exists(FilePath))
				{
					using (var stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
					{
						All = (List<RecentlyUsedTemplate>)new XmlSerializer(typeof(List<RecentlyUsedTemplate>)).Deserialize(stream);
					}
				}
			}
			return new List<RecentlyUsedTemplate>(All);
		} // GetAll

		/// <summary>
		/// Puts the template first in the list, replacing its earlier entry, and stores the list.
		/// </summary>
		public static void Add(RecentlyUsedTemplate template)
		{
			GetAll();
			All.RemoveAll(t => t.TemplatePath == template.TemplatePath);
			All.Insert(0, template);
			Directory.CreateDirectory(ProgramInfo.LocalApplicationDataFolder);
			using (var stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write))
			{
				new XmlSerializer(typeof(List<RecentlyUsedTemplate>)).Serialize(stream, All);
			}
		} // Add
	} // RecentlyUsedTemplate
} // RepoDoc
