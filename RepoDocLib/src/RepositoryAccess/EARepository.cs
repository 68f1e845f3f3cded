using log4net;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RepositoryAccess
{
	/// <summary>
	/// Reads an EA repository straight from its PostgreSQL database.
	/// </summary>
	public class EARepository
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private const string PackageColumns = "SELECT package_id, name, notes, ea_guid FROM t_package ";

		private readonly bool Connected;

		public string ConnectionString { get; private set; }

		/// <summary>
		/// Opens a connection once to find out whether the database can be reached; does not throw when it can't.
		/// </summary>
		public EARepository(string connectionString)
		{
			ConnectionString = connectionString;
			try
			{
				using (Open())
				{
					Connected = true;
				}
			}
			catch (Exception ex)
			{
				log.Error("Cannot connect to repository: " + ex.Message);
			}
		} // EARepository

		public bool IsConnected() => Connected;

		/// <summary>
		/// The models: the packages at the top of the tree.
		/// </summary>
		public IReadOnlyList<EAPackage> GetModels() => GetPackages(0);

		/// <summary>
		/// The package with the given GUID, or null if there is none.
		/// </summary>
		public EAPackage GetPackageByGUID(string guid)
		{
			var packages = ReadPackages(PackageColumns + "WHERE ea_guid = @value", guid);
			return packages.Count == 0 ? null : packages[0];
		} // GetPackageByGUID

		internal IReadOnlyList<EAPackage> GetPackages(int parentID) => ReadPackages(PackageColumns + "WHERE parent_id = @value ORDER BY tpos, name", parentID);

		internal IReadOnlyList<EAElement> GetElements(int packageID)
		{
			var result = new List<EAElement>();
			using (var connection = Open())
			using (var command = new NpgsqlCommand("SELECT name, object_type, note, ea_guid FROM t_object WHERE package_id = @value AND object_type <> 'Package' ORDER BY tpos, name", connection))
			{
				command.Parameters.AddWithValue("value", packageID);
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						result.Add(new EAElement(Text(reader, 0), Text(reader, 1), Text(reader, 2), Text(reader, 3)));
					}
				}
			}
			return result;
		} // GetElements

		private List<EAPackage> ReadPackages(string sql, object value)
		{
			var result = new List<EAPackage>();
			using (var connection = Open())
			using (var command = new NpgsqlCommand(sql, connection))
			{
				command.Parameters.AddWithValue("value", value);
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						result.Add(new EAPackage(this, reader.GetInt32(0), Text(reader, 1), Text(reader, 2), Text(reader, 3)));
					}
				}
			}
			return result;
		} // ReadPackages

		private static string Text(NpgsqlDataReader reader, int ordinal) => reader.IsDBNull(ordinal) ? "" : reader.GetString(ordinal);

		private NpgsqlConnection Open()
		{
			var connection = new NpgsqlConnection(ConnectionString);
			connection.Open();
			return connection;
		} // Open
	} // EARepository
} // RepositoryAccess
