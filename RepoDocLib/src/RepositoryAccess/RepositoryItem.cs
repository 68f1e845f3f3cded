namespace RepositoryAccess
{
	/// <summary>
	/// Common base of the items read from an EA repository: packages and elements.
	/// </summary>
	public abstract class RepositoryItem
	{
		public string Name { get; internal set; }

		public string GUID { get; internal set; }

		public string Notes { get; internal set; }

		/// <summary>
		/// The kind of item, as EA names it, e.g. "Package" or "Class".
		/// </summary>
		public abstract string Type { get; }

		/// <summary>
		/// Kind and name, e.g. "Package Main" or "Class Customer"; the document generator shows it as progress.
		/// </summary>
		public override string ToString() => Type + " " + Name;
	} // RepositoryItem
} // RepositoryAccess
