// Stand-in for Enterprise Architect's automation interface (Interop.EA), the host program that loads
// RepoDocAddIn. EA does not run here; this holds only what the add-in reads and what a host needs to
// open a repository and select a package. It does not read the repository itself.
using System;
using System.Collections.Generic;

namespace EA
{
	public class Package
	{
		public string PackageGUID { get; set; }
	} // Package

	public class Repository
	{
		private Package SelectedPackage;

		/// <summary>
		/// The connection string of the open repository, or null when none is open.
		/// </summary>
		public string ConnectionString { get; private set; }

		/// <summary>
		/// Throws when no repository is open, as EA does.
		/// </summary>
		public List<Package> Models
		{
			get
			{
				if (ConnectionString == null)
				{
					throw new InvalidOperationException("No repository is open.");
				}
				return new List<Package>();
			}
		} // Models

		/// <summary>
		/// Opens the repository that the connection string names.
		/// </summary>
		public bool OpenFile(string connectionString)
		{
			ConnectionString = connectionString;
			return true;
		} // OpenFile

		/// <summary>
		/// Selects a package in the project browser.
		/// </summary>
		public void ShowInProjectView(object item)
		{
			SelectedPackage = item as Package;
		} // ShowInProjectView

		public Package GetTreeSelectedPackage() => SelectedPackage;
	} // Repository
} // EA
