using System.Collections.Generic;

namespace RepositoryAccess
{
	/// <summary>
	/// A package of an EA repository (a row of t_package). Its child packages and elements are read when first asked for.
	/// </summary>
	public class EAPackage : RepositoryItem
	{
		private readonly EARepository Repository;
		private readonly int PackageID;
		private IReadOnlyList<EAPackage> _Packages;
		private IReadOnlyList<EAElement> _Elements;

		public override string Type => "Package";

		/// <summary>
		/// Child packages in EA's tree order.
		/// </summary>
		public IReadOnlyList<EAPackage> Packages => _Packages ?? (_Packages = Repository.GetPackages(PackageID));

		/// <summary>
		/// Elements contained in this package, in EA's tree order.
		/// </summary>
		public IReadOnlyList<EAElement> Elements => _Elements ?? (_Elements = Repository.GetElements(PackageID));

		internal EAPackage(EARepository repository, int packageID, string name, string notes, string guid)
		{
			Repository = repository;
			PackageID = packageID;
			Name = name;
			Notes = notes;
			GUID = guid;
		} // EAPackage
	} // EAPackage
} // RepositoryAccess
