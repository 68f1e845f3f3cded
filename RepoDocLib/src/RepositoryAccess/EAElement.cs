namespace RepositoryAccess
{
	/// <summary>
	/// An element of a package (a row of t_object that is not a package), e.g. a class or a use case.
	/// </summary>
	public class EAElement : RepositoryItem
	{
		private string _Type;

		public override string Type => _Type;

		internal EAElement(string name, string type, string notes, string guid)
		{
			Name = name;
			_Type = type;
			Notes = notes;
			GUID = guid;
		} // EAElement
	} // EAElement
} // RepositoryAccess
