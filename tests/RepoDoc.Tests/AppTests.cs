/*
 * GUI tests of FormMain and its views. They use StartMain, Find, Click, Details, TempDirectory and
 * the database constants imported from TestDatabase. Tests act as a user would: they set a
 * control's Text or click its button, then check labels, the Details output, written files and the
 * static settings. Views are reached by their index in listViewMain, whose Tag holds the view's
 * form. FormApplicationSettings.Settings is static and changed by several tests, so a value one
 * test sets is seen by tests that run after it unless it is put back.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static RepoDoc.Tests.TestDatabase;

namespace RepoDoc.Tests
{
	public class AppTests
	{
		private static void Select(FormMain main, int view)
		{
			// Selecting a nav-bar item switches the view; DoEvents lets queued window messages run
			// before the caller checks visibility.
			main.listViewMain.Items[view].Selected = true;
			Application.DoEvents();
		}

		/// <summary>
		/// Also used to write the editor script, not only templates.
		/// </summary>
		private static string WriteTemplate(string directory, string name, string text)
		{
			string path = Path.Combine(directory, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Selects the template, which also loads its profile; returns that profile.
		/// </summary>
		private static DocumentGeneratorProfile SetTemplate(FormMain main, string template)
		{
			Find<TextBox>(main.FDocumentGenerator, "textBoxTemplatePath").Text = template;
			// This is the profile the editor holds, so tests that change its properties change
			// what the next Generate uses.
			return main.FProfileEditor.Profile;
		}

		/// <summary>
		/// Sets document and root package of the generator, then clicks Generate.
		/// </summary>
		private static void Generate(FormMain main, string document)
		{
			var generator = main.FDocumentGenerator;
			Find<TextBox>(generator, "textBoxDocumentPath").Text = document;
			// Sets the root directly to the Shop package read from the repository, bypassing the
			// package browser.
			main.RootPackage = main.Repository.GetPackageByGUID(ShopGUID);
			Click(generator, "buttonGenerateDocument");
		}

		[Fact]
		public void StartShowsTheGeneratorAndTheNavBarSwitchesViews()
		{
			using (var main = StartMain())
			{
				// Five nav-bar entries; the tests use 1 for the profile editor, 2 for the package
				// browser, 3 for settings and 4 for About.
				Assert.Equal(5, main.listViewMain.Items.Count);
				Assert.True(main.FDocumentGenerator.Visible);
				Select(main, 2);
				Assert.True(main.FPackageBrowser.Visible);
				Assert.False(main.FDocumentGenerator.Visible);
			}
			// With an unreachable database no root package can be read, so the root text shows its
			// placeholder.
			using (var main = StartMain(Unreachable))
			{
				Assert.StartsWith("None (please connect", Find<TextBox>(main.FDocumentGenerator, "textBoxRootPackage").Text);
			}
		}

		[Fact]
		public void LicenseServerRefusalLandsInDetails()
		{
			using (var main = StartMain())
			{
				// The asserted text is the start of the message that
				// LicenseKeyEngine.DownloadLicenseKey throws, prefixed with "Error: ".
				Assert.Contains("Error: The license server refused", Details(main.FDocumentGenerator));
			}
		}

		[Fact]
		public void PackageBrowserExpandsLazilyAndSetsTheRoot()
		{
			using (var main = StartMain())
			{
				Select(main, 2);
				var browser = main.FPackageBrowser;
				Assert.Equal(ConnectionString, Find<TextBox>(browser, "textBoxConnectionString").Text);
				var tree = Find<TreeView>(browser, "treeViewPackages");
				Assert.Equal(new[] { "Shop", "Library" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				// Before expansion each model node holds a single "Loading..." child; expanding
				// replaces it with the children read from the repository, in tpos and name order.
				Assert.Equal("Loading...", tree.Nodes[0].Nodes[0].Text);
				tree.Nodes[0].Expand();
				Assert.Equal(new[] { "Requirements", "Design" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
				tree.SelectedNode = tree.Nodes[0].Nodes[1];
				Click(browser, "buttonSetNewRootPackage");
				Assert.Equal("Design", main.RootPackage.Name);
				// The generator shows the root as its name followed by " {".
				Assert.StartsWith("Design {", Find<TextBox>(main.FDocumentGenerator, "textBoxRootPackage").Text);
				// Mono raises ItemClicked only for a real mouse click, so the test raises it as a click would.
				var menu = tree.Nodes[1].ContextMenuStrip;
				// The first item of the Library node's context menu makes that package the root.
				typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items[0]) });
				Assert.Equal("Library", main.RootPackage.Name);
			}
		}

		[Fact]
		public void TemplateChoiceSetsDescriptionProfileAndDocumentPath()
		{
			string directory = TempDirectory();
			FormApplicationSettings.Settings.ProfilesDirectory = directory;
			FormApplicationSettings.Settings.PreferDocumentsDirectory = false;
			// Two profiles are saved so that the assertion below pins which one the template's
			// choice picks: Custom.html.rdg, not HTML.rdg.
			DocumentGeneratorProfile.SaveToFile(new DocumentGeneratorProfile(), Path.Combine(directory, "HTML.rdg"));
			DocumentGeneratorProfile.SaveToFile(new DocumentGeneratorProfile(), Path.Combine(directory, "Custom.html.rdg"));
			// The leading comment block becomes the description, its line break turned into a
			// space, giving "Lists the model.".
			string template = WriteTemplate(directory, "report.html.liquid", "  {%- comment -%}\nLists\nthe model.{% endcomment %}{{ RootPackage.Name }}");
			using (var main = StartMain())
			{
				var generator = main.FDocumentGenerator;
				Find<TextBox>(generator, "textBoxTemplatePath").Text = template;
				Assert.Equal("Lists the model.", Find<Label>(generator, "labelTemplateDescription").Text);
				Assert.Equal(Path.Combine(directory, "Custom.html.rdg"), Find<TextBox>(generator, "textBoxGeneratorProfilePath").Text);
				// With PreferDocumentsDirectory off, the document goes beside the template, named
				// by dropping ".liquid": report.html.liquid becomes report.html.
				Assert.Equal(Path.Combine(directory, "report.html"), Find<TextBox>(generator, "textBoxDocumentPath").Text);
				Assert.True(Find<Button>(generator, "buttonVerifyTemplate").Enabled);
			}
		}

		[Fact]
		public void VerifyReportsSyntaxErrors()
		{
			// The for block is never closed, so parsing fails and Verify reports the error instead
			// of throwing.
			string template = WriteTemplate(TempDirectory(), "broken.html.liquid", "{% for p in RootPackage.Packages %}");
			using (var main = StartMain())
			{
				Find<TextBox>(main.FDocumentGenerator, "textBoxTemplatePath").Text = template;
				Click(main.FDocumentGenerator, "buttonVerifyTemplate");
				Assert.Contains("Error: ", Details(main.FDocumentGenerator));
				Assert.Equal("Done, but with errors.", Find<Label>(main.FDocumentGenerator, "labelProgress").Text);
			}
		}

		[Fact]
		public void GenerateWritesTheDocumentAndTheRecentlyUsedEntryRestoresIt()
		{
			// Points the profiles directory at the build output so that the HTML.rdg profile
			// expected below can be found.
			FormApplicationSettings.Settings.ProfilesDirectory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Profiles");
			string template = Path.Combine(FormApplicationSettings.Settings.TemplatesDirectory, "UML-model-documentation.html.liquid");
			string document = Path.Combine(TempDirectory(), "model.html");
			using (var main = StartMain())
			{
				SetTemplate(main, template);
				Generate(main, document);
				// The repository note comes out escaped, so the profile loaded for this template
				// escapes &, < and >.
				Assert.Contains("Classes &amp; components &lt;core&gt;.", File.ReadAllText(document));
				Assert.Contains("<li><b>Class Order</b>: Items a customer buys together.</li>", File.ReadAllText(document));
				Assert.Equal("Done.", Find<Label>(main.FDocumentGenerator, "labelProgress").Text);
				var recentlyUsed = Find<ComboBox>(main.FDocumentGenerator, "comboBoxRecentlyUsedTemplates");
				Assert.Equal(document, ((RecentlyUsedTemplate)recentlyUsed.Items[0]).DocumentPath);
			}
			// A second start restores the root package, template, document and profile from the
			// recently used entry written by the first.
			using (var main = StartMain())
			{
				Assert.Equal(ShopGUID, main.RootPackage.GUID);
				Assert.Equal(template, Find<TextBox>(main.FDocumentGenerator, "textBoxTemplatePath").Text);
				Assert.Equal(document, Find<TextBox>(main.FDocumentGenerator, "textBoxDocumentPath").Text);
				Assert.EndsWith("HTML.rdg", main.FProfileEditor.Profile.Path);
			}
		}

		[Fact]
		public void GenerationErrorsAreReportedAndSkipPostProcessing()
		{
			string directory = TempDirectory();
			// The template parses but fails when rendered, so the error comes from generation
			// itself.
			string template = WriteTemplate(directory, "bad.txt.liquid", "{{ 1 | divided_by: 0 }}");
			using (var main = StartMain())
			{
				var profile = SetTemplate(main, template);
				profile.PostprocessingCommand = "/bin/echo";
				profile.PostprocessingCommandArguments = "post-processed";
				Generate(main, Path.Combine(directory, "bad.txt"));
				Assert.Contains("Error: ", Details(main.FDocumentGenerator));
				// The echo command would print "post-processed"; its absence shows post-processing
				// is skipped after a failed generation.
				Assert.DoesNotContain("post-processed", Details(main.FDocumentGenerator));
				Assert.Equal("Done, but with errors.", Find<Label>(main.FDocumentGenerator, "labelProgress").Text);
			}
		}

		[Fact]
		public void PostProcessingStreamsOutputAndShowsTheResult()
		{
			string directory = TempDirectory();
			string template = WriteTemplate(directory, "name.txt.liquid", "{{ RootPackage.Name }}");
			string document = Path.Combine(directory, "name.txt");
			using (var main = StartMain())
			{
				var profile = SetTemplate(main, template);
				profile.PostprocessingCommand = "/bin/sh";
				// The arguments and the output-file path are Liquid templates themselves: {{
				// DocumentPath }} becomes the document's path. Both stdout and stderr reach
				// Details.
				profile.PostprocessingCommandArguments = "-c \"echo converting {{ DocumentPath }}; echo careful >&2; cp {{ DocumentPath }} {{ DocumentPath }}.out\"";
				profile.PostprocessingCommandOutputFile = "{{ DocumentPath }}.out";
				Generate(main, document);
				Assert.Contains("converting " + document, Details(main.FDocumentGenerator));
				Assert.Contains("careful", Details(main.FDocumentGenerator));
				Assert.Equal("Shop", File.ReadAllText(document + ".out"));
				// The post-processed document path is filled in, and its view button enabled, from
				// PostprocessingCommandOutputFile.
				Assert.Equal(document + ".out", Find<TextBox>(main.FDocumentGenerator, "textBoxPostprocessedDocumentPath").Text);
				Assert.True(Find<Button>(main.FDocumentGenerator, "buttonViewPostprocessedDocument").Enabled);
			}
		}

		[Fact]
		public void AbortStopsPostProcessing()
		{
			string directory = TempDirectory();
			string template = WriteTemplate(directory, "name.txt.liquid", "{{ RootPackage.Name }}");
			// A Windows Forms timer ticks through the message loop, so the Abort click only
			// happens if the form keeps processing messages while the command runs.
			using (var main = StartMain())
			using (var timer = new Timer { Interval = 500 })
			{
				var profile = SetTemplate(main, template);
				profile.PostprocessingCommand = "/bin/sleep";
				profile.PostprocessingCommandArguments = "30";
				timer.Tick += (s, e) => Click(main.FDocumentGenerator, "buttonAbort");
				timer.Start();
				var watch = Stopwatch.StartNew();
				Generate(main, Path.Combine(directory, "name.txt"));
				// The command would sleep 30 s; finishing within 20 s shows that abort killed it.
				Assert.InRange(watch.Elapsed.TotalSeconds, 0, 20);
				Assert.Contains("Error: Post-processing aborted.", Details(main.FDocumentGenerator));
			}
		}

		[Fact]
		public void EditOpensTheTemplateInTheExternalEditor()
		{
			string directory = TempDirectory();
			string template = WriteTemplate(directory, "edit.html.liquid", "x");
			string editor = WriteTemplate(directory, "editor.sh", "#!/bin/sh\necho \"$1\" > \"$1.edited\"\n");
			// The script must be executable to run as the editor; it writes the path it received
			// into a ".edited" file.
			Process.Start("chmod", "+x " + editor).WaitForExit();
			FormApplicationSettings.Settings.ExternalEditor = editor;
			using (var main = StartMain())
			{
				Find<TextBox>(main.FDocumentGenerator, "textBoxTemplatePath").Text = template;
				Click(main.FDocumentGenerator, "buttonEditTemplate");
				var watch = Stopwatch.StartNew();
				// The editor runs as a separate process that the click does not wait for, so the
				// test polls for its file for up to 10 s.
				while (!File.Exists(template + ".edited") && watch.Elapsed.TotalSeconds < 10)
					System.Threading.Thread.Sleep(100);
				Assert.Equal(template, File.ReadAllText(template + ".edited").Trim());
			}
		}

		/// <summary>
		/// Enters text into a cell as a user's typing does: the cell becomes current, its edit begins and ends.
		/// </summary>
		private static void TypeIntoCell(DataGridView grid, int row, int column, string text)
		{
			grid.CurrentCell = grid.Rows[row].Cells[column];
			grid.BeginEdit(true);
			grid.EditingControl.Text = text;
			grid.EndEdit();
		}

		/// <summary>
		/// Deletes a row as the Delete key on that selected row does.
		/// </summary>
		private static void DeleteRow(DataGridView grid, int row)
		{
			grid.ClearSelection();
			grid.Rows[row].Selected = true;
			// ProcessDeleteKey is not public, so it is invoked by reflection.
			typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Keys.Delete });
		}

		[Fact]
		public void ProfileEditorSavesAndOpensProfiles()
		{
			string path = Path.Combine(TempDirectory(), "mine.rdg");
			using (var main = StartMain())
			{
				Select(main, 1);
				var editor = main.FProfileEditor;
				Click(editor, "buttonNew");
				Find<TextBox>(editor, "textBoxPostprocessingCommand").Text = "pandoc";
				var grid = Find<DataGridView>(editor, "dataGridViewEscapeSequences");
				// Typing into the grid's new-row line adds a row to the profile's EscapeSequences
				// table; the next assertion checks the table, not the grid.
				TypeIntoCell(grid, 0, 0, "#");
				TypeIntoCell(grid, 0, 1, "\\#");
				TypeIntoCell(grid, 1, 0, "%");
				TypeIntoCell(grid, 1, 1, "\\%");
				var table = editor.Profile.ProcessingOptions.EscapeSequences;
				Assert.Equal(new object[] { "%", "\\%" }, table.Rows[1].ItemArray);
				DeleteRow(grid, 1);
				Assert.Equal(new object[] { "#", "\\#" }, table.Rows.Cast<System.Data.DataRow>().Single().ItemArray);
				editor.SaveProfile(path);
				// Saving also updates the generator's profile path.
				Assert.Equal(path, Find<TextBox>(main.FDocumentGenerator, "textBoxGeneratorProfilePath").Text);
				Click(editor, "buttonNew");
				Assert.Equal("", editor.Profile.PostprocessingCommand);
				// A new profile is shown as "<Untitled>" until it is saved.
				Assert.Equal("<Untitled>", Find<TextBox>(main.FDocumentGenerator, "textBoxGeneratorProfilePath").Text);
				editor.LoadProfile(path);
				Assert.Equal("pandoc", Find<TextBox>(editor, "textBoxPostprocessingCommand").Text);
				Assert.Equal(new object[] { "#", "\\#" }, editor.Profile.ProcessingOptions.EscapeSequences.Rows.Cast<System.Data.DataRow>().Single().ItemArray);
				Assert.Equal("\\#", grid.Rows[0].Cells[1].Value);
				// Deleting a row changes the loaded profile; saving makes it the file's profile, unchanged.
				var profile = editor.Profile;
				Assert.False(profile.Dirty);
				DeleteRow(grid, 0);
				Assert.True(profile.Dirty);
				DocumentGeneratorProfile.SaveToFile(profile, path + ".copy");
				Assert.Equal(path + ".copy", profile.Path);
				Assert.False(profile.Dirty);
			}
		}

		[Fact]
		public void SettingsAreKept()
		{
			using (var main = StartMain())
			{
				// The settings view has no field on FormMain, so it is read from the nav-bar
				// item's Tag.
				Select(main, 3);
				var view = main.listViewMain.Items[3].Tag as Form;
				Find<TextBox>(view, "textBoxCustomerID").Text = "C-42";
				Find<CheckBox>(view, "checkBoxOverrideRootPackage").Checked = true;
				Click(view, "buttonSave");
				// Saving stores the customer ID in ApplicationSettings and persists
				// OverrideRootPackage, as reloading the Settings shows.
				Assert.Equal("C-42", ApplicationSettings.CustomerID);
				Assert.True(Settings.Load().OverrideRootPackage);
				// The settings are static and persisted, so the test resets the override to keep
				// it from reaching later tests.
				FormApplicationSettings.Settings.OverrideRootPackage = false;
			}
		}

		[Fact]
		public void AboutShowsProgramAndLicenseState()
		{
			using (var main = StartMain())
			{
				Select(main, 4);
				var about = main.listViewMain.Items[4].Tag as Form;
				Assert.Equal("RepoDoc", Find<Label>(about, "labelTitle").Text);
				// LicenseKeyEngine.StoredLicenseKey is null, so About shows the no-key text.
				Assert.Equal("No license key is stored.", Find<Label>(about, "labelLicense").Text);
			}
		}
	}
}
