/*
 * Loads the example model into a PostgreSQL test database once per test run and drives the main
 * window on it. StartMain fills the database before showing a form, and Click and Details find
 * controls by name at any depth below a parent.
 */
using Npgsql;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RepoDoc.Tests
{
	/// <summary>
	/// The test database, filled with the example model of stubs/ea-repository.sql, and helpers to drive the forms.
	/// </summary>
	internal static class TestDatabase
	{
		/// <summary>
		/// The REPODOC_TEST_DB environment variable, when set, replaces the local default.
		/// </summary>
		internal static readonly string ConnectionString = Environment.GetEnvironmentVariable("REPODOC_TEST_DB") ?? "Host=localhost;Username=repodoc;Password=repodoc;Database=repodoc_test";

		internal const string Unreachable = "Host=127.0.0.1;Port=1;Username=none;Password=none;Database=none;Timeout=2";

		internal const string ShopGUID = "{6A1D0E3C-1F4B-4C59-9F0A-000000000001}";

		/// <summary>
		/// Set only after the script runs without throwing, so a failed fill is tried again on the
		/// next call.
		/// </summary>
		private static bool Filled;

		internal static void Fill()
		{
			if (Filled)
				return;
			using (var connection = new NpgsqlConnection(ConnectionString))
			{
				connection.Open();
				// The whole script runs as one command, read from the test output directory.
				new NpgsqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ea-repository.sql")), connection).ExecuteNonQuery();
			}
			Filled = true;
		}

		internal static string TempDirectory()
		{
			// A new GUID gives every call its own directory.
			string path = Path.Combine(Path.GetTempPath(), "repodoc-test-" + Guid.NewGuid());
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// A shown main window on the test database.
		/// </summary>
		internal static FormMain StartMain(string connectionString = null)
		{
			Fill();
			var form = new FormMain(connectionString ?? ConnectionString);
			form.Show();
			// Lets the form handle pending messages before tests inspect it.
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Single throws unless exactly one control has that name.
		/// </summary>
		internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

		internal static void Click(Control parent, string name)
		{
			Find<Button>(parent, name).PerformClick();
			Application.DoEvents();
		}

		internal static string Details(Control parent) => Find<TextBox>(parent, "textBoxOutput").Text;
	}
}
