/*
 * Supplies static, read-only facts about the running program and the machine it runs on. The
 * folder paths join a system special folder with the company and product values read from the
 * executing assembly's attributes. Those attribute getters fall back to "Unknown" when the
 * attribute is absent. ComputerInfo asks WMI's Win32_BIOS class for the manufacturer and serial
 * number, caches the joined pair, and returns null on any failure. ComputerID hashes that pair
 * with SHA-256 into a hex string, so it depends on ComputerInfo and returns null whenever
 * ComputerInfo does.
 */
using System;
using System.Reflection;
using log4net;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace RepoDoc
{
	public class ProgramInfo
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Held once for the process, and every attribute getter reads from it. It is the assembly
		/// that contains ProgramInfo, which need not be the entry executable.
		/// </summary>
		private static Assembly ExecutingAssembly = Assembly.GetExecutingAssembly();

		public static string ProgramFilesX86Folder
		{
			// With company C and product P the result is <ProgramFilesX86>\C\P. A missing
			// attribute puts Unknown in its place, and the two folder properties below follow the
			// same pattern.
			get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + System.IO.Path.DirectorySeparatorChar + AssemblyCompany + System.IO.Path.DirectorySeparatorChar + AssemblyProduct; }
		}

		public static string CommonApplicationDataFolder
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + System.IO.Path.DirectorySeparatorChar + AssemblyCompany + System.IO.Path.DirectorySeparatorChar + AssemblyProduct; }
		}

		public static string LocalApplicationDataFolder
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + AssemblyCompany + System.IO.Path.DirectorySeparatorChar + AssemblyProduct; }
		}

		public static string AssemblyTitle
		{
			get
			{
				object[] attributes = ExecutingAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length > 0)
				{
					AssemblyTitleAttribute titleAttribute =
						(AssemblyTitleAttribute)attributes[0];
					// An empty title counts as absent, so the assembly's CodeBase file name,
					// without its extension, is used instead.
					if (titleAttribute.Title != "")
					{
						return titleAttribute.Title;
					}
				}
				return System.IO.Path.GetFileNameWithoutExtension(
					ExecutingAssembly.CodeBase);
			}
		}

		public static string AssemblyVersion
		{
			get { return ExecutingAssembly.GetName().Version.ToString(); }
		}

		public static string AssemblyDescription
		{
			get
			{
				object[] attributes = ExecutingAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				return attributes.Length == 0 ? "Unknown" : ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}

		public static string AssemblyProduct
		{
			get
			{
				object[] attributes = ExecutingAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				return attributes.Length == 0 ? "Unknown" : ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		public static string AssemblyCompany
		{
			get
			{
				object[] attributes = ExecutingAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				return attributes.Length == 0 ? "Unknown" : ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}

		public static string AssemblyCopyright
		{
			get
			{
				object[] attributes = ExecutingAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				return attributes.Length == 0 ? "Unknown" : ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}


		/// <summary>
		/// Stays null after a failed query, because the catch returns before assignment, so each
		/// later read queries WMI again.
		/// </summary>
		private static string _ComputerInfo;

		/// <summary>Gets platform independent computer information.</summary>
		public static string ComputerInfo
		{
			get
			{
				if (log.IsInfoEnabled) log.Info("Entering function");

				// If we already know this, just return it
				if (_ComputerInfo != null)
				{
					return _ComputerInfo;
				}

				// Platform dependent implementation retrieves the computer info.
				string manufacturer = "";
				string serialNumber = "";

				// obtain computer info from Windows WMI
				string query = "SELECT * FROM Win32_BIOS";
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);

				try
				{
					// Only the first row is read. If there are no rows, both values stay empty,
					// the checks below throw, and the catch turns that into a null result.
					using (ManagementObjectCollection results = searcher.Get())
					foreach (ManagementObject mo in results)
					{
						manufacturer = Convert.ToString(mo["Manufacturer"]);
						serialNumber = Convert.ToString(mo["SerialNumber"]);
						break;  // there can be only one row of results in this data
					}

					// Convert.ToString returns an empty string for a null property value, so the
					// empty test is what catches a missing manufacturer.
					if (manufacturer == null || manufacturer == "")
					{
						throw new Exception(
							"Could not obtain computer id, manufacturer information does not exist.");
					}

					if (serialNumber == null || serialNumber == "")
					{
						throw new Exception(
							"Could not obtain computer id, manufacturer information does not exist.");
					}

				}
				catch (Exception unexpected)
				{
					log.Error("Unexpected exception: " + unexpected.Message);
					return null;
				}
				finally
				{
					searcher.Dispose();
				}

				// With manufacturer M and serial S, the cached value is "M,S".
				_ComputerInfo = manufacturer + "," + serialNumber;

				if (log.IsInfoEnabled) log.Info("computerInfo=\"" + _ComputerInfo + "\".");

				return _ComputerInfo;
			}
		}


		public static string ComputerID
		{
			get
			{
				if (log.IsInfoEnabled) log.Info("Entering function");

				string computerInfo = ComputerInfo;

				// ComputerInfo can be null if WMI queries fail for some reason
				if (computerInfo == null)
				{
					return null;
				}

				SHA256 sha = new SHA256CryptoServiceProvider();
				// The ASCII bytes of the "M,S" string are hashed, giving a 32-byte digest.
				byte[] hash = sha.ComputeHash(Encoding.ASCII.GetBytes(computerInfo));

				StringBuilder sb = new StringBuilder();
				foreach (byte b in hash)
				{
					// Format "x2" writes two lowercase hex digits per byte, so byte 10 becomes
					// "0a". The ID is therefore always 64 characters long.
					sb.Append(b.ToString("x2"));
				}

				if (log.IsInfoEnabled) log.Info("computerID=\"" + sb.ToString() + "\".");

				return sb.ToString();
			}
		}
	}
}
