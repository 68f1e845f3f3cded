/*
 * Generates a document from a repository package through a Liquid template, then optionally
 * post-processes it with an external command, writing progress and errors to textBoxOutput. The
 * selected paths live in the text boxes. FMain holds the repository, the root package and the
 * profile editor whose current profile supplies the processing options and the post-processing
 * command. Changing the template path sets off a chain of updates: the description label, a
 * matching profile, a default document path, and finally whether Generate is enabled.
 * profile_ValueOrAttributeChanged recomputes the post-processed document path whenever the
 * template, document or profile changes. Generation runs on the UI thread and keeps the window
 * responsive by pumping messages, which is how Abort can be clicked mid-run.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using RepositoryAccess;
using TemplateProcessing;
using Microsoft.Win32;
using LicenseKeyManagement;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace RepoDoc
{
	internal partial class FormDocumentGenerator : Form
	{
		/// <summary>
		/// Main form that owns the repository, RootPackage, FProfileEditor, FPackageBrowser and
		/// listViewMain. This form reads all of them and toggles listViewMain while generating.
		/// </summary>
		private FormMain FMain;

		/// <summary>
		/// Created once in the constructor and reused for every generation. Its OnProgress events
		/// update labelProgress, and buttonAbort asks it to stop.
		/// </summary>
		internal TemplateProcessor Processor { get; private set; }
		/// <summary>
		/// Assigned only after the post-processing process has started, so Abort targets a running
		/// process. It keeps referring to the last post-processor after the run ends.
		/// </summary>
		internal DocumentPostProcessor PostProcessor { get; private set; }
		internal FormPackageBrowser PackageBrowser { get; set; }
		internal FormProfileEditor ProfileEditor { get; set; }

		/// <summary>
		/// The combo box is bound to the shared recently-used list, showing UserFriendlyName and
		/// using TemplatePath as its value.
		/// </summary>
		internal FormDocumentGenerator(FormMain fmain)
		{
			InitializeComponent();
			if (fmain == null)
				throw new ArgumentNullException("fmain");
			FMain = fmain;
			Processor = new LiquidTemplateProcessor();
			Processor.OnProgress += TemplateProcessor_OnProgress;
			this.comboBoxRecentlyUsedTemplates.DataSource = RecentlyUsedTemplate.GetAll();
			this.comboBoxRecentlyUsedTemplates.ValueMember = "TemplatePath";
			this.comboBoxRecentlyUsedTemplates.DisplayMember = "UserFriendlyName";
			// The combo box stays disabled, as set in the designer, while the recently-used list
			// is empty.
			if (RecentlyUsedTemplate.GetAll().Count != 0)
				this.comboBoxRecentlyUsedTemplates.Enabled = true;
		}

		private void FormDocumentGenerator_Load(object sender, EventArgs e)
		{
			// Configure DataBindings
			Binding binding = new Binding(
				propertyName: "Text",
				dataSource: FMain,
				dataMember: "RootPackage",
				formattingEnabled: true,
				dataSourceUpdateMode: DataSourceUpdateMode.OnPropertyChanged);
			// Turns the bound EAPackage into display text "Name GUID". When no package is set, the
			// hint text depends on whether the repository is connected. Because the binding
			// updates on property change, textBoxRootPackage follows FMain.RootPackage, and its
			// TextChanged handler re-evaluates the Generate button.
			binding.Format += (s, args) =>
			{
				var rootPackage = (EAPackage)args.Value;
				if (rootPackage != null)
					args.Value = rootPackage.Name + " " + rootPackage.GUID;
				else if (FMain.Repository.IsConnected())
					args.Value = "None (please select a root package first using the button on the right)";
				else
					args.Value = "None (please connect to a repository first and then start again)";
			};
			textBoxRootPackage.DataBindings.Add(binding);
			// The rendered post-processed output path may depend on the template and document
			// paths, so edits to either recompute it.
			textBoxTemplatePath.TextChanged += new EventHandler(profile_ValueOrAttributeChanged);
			textBoxDocumentPath.TextChanged += new EventHandler(profile_ValueOrAttributeChanged);
            // When the editor reports a change, such as another profile being loaded, refresh the
            // view. Then also listen to the current profile itself, so edits to its attributes
            // refresh it too.
            FMain.FProfileEditor.PropertyChanged += (s, args) =>
            {
                profile_ValueOrAttributeChanged(s, args);
                FMain.FProfileEditor.Profile.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(profile_ValueOrAttributeChanged);
            };
			// Restores the most recent entry only if its template file still exists. That entry's
			// root package replaces the current one only when none is set or the override setting
			// is on. Otherwise a default template path is set, whose TextChanged handler then
			// picks a profile and a document path.
			if (RecentlyUsedTemplate.GetAll().Count > 0 && File.Exists(RecentlyUsedTemplate.GetAll()[0].TemplatePath))
				FillFormWithRecentlyUsedTemplate(RecentlyUsedTemplate.GetAll()[0], FMain.RootPackage == null || FormApplicationSettings.Settings.OverrideRootPackage);
			else
				this.textBoxTemplatePath.Text = FormApplicationSettings.Settings.TemplatesDirectory + Path.DirectorySeparatorChar + "UML-model-documentation.html.liquid";
		}

		/// <summary>
		/// Each time the form becomes visible, the post-processed path is refreshed. The three
		/// selection buttons are usable only once FMain has a package browser.
		/// </summary>
		private void FormDocumentGenerator_VisibleChanged(object sender, EventArgs e)
		{
			if (((Form)sender).Visible)
			{
				profile_ValueOrAttributeChanged(this, EventArgs.Empty);
				if (FMain.FPackageBrowser == null)
				{
					buttonSetDocument.Enabled = false;
					buttonSelectGeneratorProfile.Enabled = false;
					buttonSetRootPackage.Enabled = false;
				}
				else
				{
					buttonSetDocument.Enabled = true;
					buttonSelectGeneratorProfile.Enabled = true;
					buttonSetRootPackage.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Runs only when no license key is stored. FMain.Update repaints the main window before
		/// the download blocks the UI thread. Any failure is reported in the output box instead of
		/// being thrown, so the form stays usable.
		/// </summary>
		private void FormDocumentGenerator_Shown(object sender, EventArgs e)
		{
			if (ApplicationSettings.LicenseKey == null)
			{
				try
				{
					FMain.Update();

					OutputAppendLine("License key not found, attempting to download a license key.");
					ApplicationSettings.LicenseKey = LicenseKeyEngine.DownloadLicenseKey(
						ProgramInfo.AssemblyProduct.ToLower(),
						ApplicationSettings.CustomerID);
					OutputAppendLine("Storing the downloaded license key.");
					LicenseKeyEngine.StoreLicenseKey(
						ProgramInfo.AssemblyProduct.ToLower(),
						ApplicationSettings.CustomerID,
						ApplicationSettings.LicenseKey);
					// A new key may change what the profile can render, so the post-processed path
					// is recomputed.
					profile_ValueOrAttributeChanged(this, EventArgs.Empty);
					OutputAppendLine("License key is valid until " + LicenseKeyEngine.StoredLicenseKey.ExpirationDate.ToShortDateString() + ".");
					OutputAppendLine("Done.");
				}
				catch (Exception ex)
				{
					OutputAppendLine("Error: " + ex.Message + " Please check the license key details in the About dialog and request a new license key if necessary.");
					OutputAppendLine("Done, but with errors.");
				}
			}
		}

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Called with true at the start of generation and with false at the end. When re-enabling,
		/// the View buttons depend on their files existing and the combo box on the list having
		/// entries, while the other buttons, including Generate, are re-enabled unconditionally.
		/// </summary>
		private void DisableControls(bool disable)
		{
			buttonAbort.Visible = disable;
			FMain.listViewMain.Enabled = !disable;
			this.comboBoxRecentlyUsedTemplates.Enabled = !disable && RecentlyUsedTemplate.GetAll().Count != 0;
			this.buttonSelectTemplate.Enabled = !disable;
			this.buttonVerifyTemplate.Enabled = !disable;
			this.buttonEditTemplate.Enabled = !disable;
			this.buttonSetDocument.Enabled = !disable;
			this.buttonSelectGeneratorProfile.Enabled = !disable;
			this.buttonSetRootPackage.Enabled = !disable;
			this.buttonViewDocument.Enabled = !disable && File.Exists(textBoxDocumentPath.Text);
			this.buttonViewPostprocessedDocument.Enabled = !disable && File.Exists(textBoxPostprocessedDocumentPath.Text);
			this.buttonGenerateDocument.Enabled = !disable;
			if (disable)
				// At the beginning of the document generation process, button buttonGenerateDocument
				// may have had the focus. Because that button is disabled now, set the 
				// focus to another button.
				buttonAbort.Focus();
			else
				// At the end of the document generation process, button buttonGenerateDocument
				// will have to get the focus. Otherwise, if the focus stays at button buttonAbort,
				// pressing Enter will invoke buttonAbort_Click again, leading to a crash.
				buttonGenerateDocument.Focus();
			this.Update();  // Process changes made above, i.e. disable button immediately
		}

		private void ClearOutput()
		{
			textBoxOutput.Text = "";
		}

		private void OutputAppendLine(string text)
		{
			textBoxOutput.AppendText(text + Environment.NewLine);
		}

		/// <summary>
		/// Selects the third item of the main form's list view. What appears as a result is handled
		/// by FMain.
		/// </summary>
		private void buttonSetRootPackage_Click(object sender, EventArgs e)
		{
			FMain.listViewMain.Items[2].Selected = true;
		}

		/// <summary>
		/// Generate requires an existing template file, a non-empty document path and a root
		/// package. textBoxDocumentPath_TextChanged applies the same rule, so the two must stay in
		/// sync.
		/// </summary>
		private void textBoxRootPackage_TextChanged (object sender, EventArgs e)
		{
			if (File.Exists(textBoxTemplatePath.Text) && textBoxDocumentPath.Text != "" && FMain.RootPackage != null)
				buttonGenerateDocument.Enabled = true;
			else
				buttonGenerateDocument.Enabled = false;
		}

		/// <summary>
		/// Keeps the drop-down list spanning from the combo box's left edge to the select button's
		/// right edge when the table layout resizes the text box.
		/// </summary>
		private void textBoxTemplatePath_SizeChanged(object sender, EventArgs e)
		{
			comboBoxRecentlyUsedTemplates.DropDownWidth = buttonSelectTemplate.Right - comboBoxRecentlyUsedTemplates.Left;
		}

		private void buttonSelectTemplate_Click(object sender, EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "Templates (*.liquid)|*.liquid|All files (*.*)|*.*";
			fileDialog.FilterIndex = 1;
			try
			{
				// Path.GetDirectoryName throws on malformed paths; the catch then falls back to
				// the personal folder.
				if (String.IsNullOrEmpty(textBoxTemplatePath.Text))
					fileDialog.InitialDirectory = FormApplicationSettings.Settings.TemplatesDirectory;
				else
					fileDialog.InitialDirectory = Path.GetDirectoryName(textBoxTemplatePath.Text);
			}
			catch
			{
				fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			if (fileDialog.ShowDialog() == DialogResult.OK)
				try
				{
					// Opening and closing the chosen file checks that it is readable before the
					// path is accepted. On failure the old path stays.
					fileDialog.OpenFile().Close();
					this.textBoxTemplatePath.Text = fileDialog.FileName;
				}
				catch (Exception ex)
				{
					log.Warn(ex.Message);
					MessageBox.Show(ex.Message, "Error reading template", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
		}

		/// <summary>
		/// Setting this text drives a chain: description label, Verify and Edit buttons, profile
		/// choice and default document path. The last step in turn fires
		/// textBoxDocumentPath_TextChanged.
		/// </summary>
		private void textBoxTemplatePath_TextChanged(object sender, EventArgs e)
		{
			if (File.Exists(textBoxTemplatePath.Text))
			{
				string contents = File.ReadAllText(textBoxTemplatePath.Text);

				// Matches a Liquid comment block only at the start of the file, allowing leading
				// whitespace and optional trim dashes. Singleline lets the capture span lines, and
				// the lazy group stops at the first endcomment.
				Regex regex = new Regex(@"^\s*{%-? comment -?%}(.*?){%-? endcomment -?%}", RegexOptions.Singleline);
				Match match = regex.Match(contents);
				if (match.Success)
				{
					var comment = match.Groups[1].Value;
					labelTemplateDescription.Text = comment.Replace("\r", "").Replace("\n", " ").Trim();
					// The label shows the comment flattened to one line, while the tooltip keeps
					// the line breaks. For example, a 600-character comment gets the first 512
					// characters followed by " ...".
					toolTip.SetToolTip(labelTemplateDescription, comment.Trim().Length <= 512 ? comment.Trim() : comment.Trim().Substring(0, 512) + " ...");
				}
				else
				{
					labelTemplateDescription.Text = "";
					toolTip.SetToolTip(labelTemplateDescription, "");
				}
			}
			else
			{
				labelTemplateDescription.Text = "";
				toolTip.SetToolTip(labelTemplateDescription, "");
			}
			buttonVerifyTemplate.Enabled = buttonEditTemplate.Enabled = File.Exists(textBoxTemplatePath.Text);

			string profileToLoad = null;
			// Maps a template's double suffix to its default profiles, in order of preference. A
			// custom profile is tried first: for ".adoc.liquid", the Replace gives ".adoc.rdg", so
			// "Custom.adoc.rdg" in the profiles directory is tried before the two defaults. The
			// first existing file wins. If the suffix is unknown or no file exists, profileToLoad
			// stays null and is passed along as is.
			Dictionary<string, string[]> mapping = new Dictionary<string, string[]>();
			mapping.Add(".adoc.liquid", new[] { "AsciiDoc-to-DOCX.rdg", "AsciiDoc-to-PDF.rdg" });
			mapping.Add(".html.liquid", new[] { "HTML.rdg" });
			mapping.Add(".latex.liquid", new[] { "LaTeX-to-DOCX.rdg" });
			mapping.Add(".gv.liquid", new[] { "DOT-to-Graphviz.rdg" });
			foreach (var suffix in mapping.Keys)
            {
				if (textBoxTemplatePath.Text.EndsWith(suffix))
                {
					string filename = FormApplicationSettings.Settings.ProfilesDirectory + Path.DirectorySeparatorChar + "Custom" + suffix.Replace("liquid", "rdg");
					if (File.Exists(filename))
                    {
						profileToLoad = filename;
						break;
                    }
					foreach (var defaultProfile in mapping[suffix])
                    {
						filename = FormApplicationSettings.Settings.ProfilesDirectory + Path.DirectorySeparatorChar + defaultProfile;
						if (File.Exists(filename))
                        {
							profileToLoad = filename;
							break;
                        }
                    }
					if (profileToLoad != null)
						break;
                }
			}
			try
			{
				// Profile load failures are only logged, so a template can still be selected.
				this.FMain.FProfileEditor.LoadProfile(profileToLoad);
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
			}

			// Set default document path
			if (textBoxTemplatePath.Text.EndsWith(".liquid"))
			{
				// Only the last extension is removed, so "report.html.liquid" yields the document
				// name "report.html".
				string rawFilename = Path.GetFileNameWithoutExtension(textBoxTemplatePath.Text);	// Cut .liquid
				string directory;
				if (FormApplicationSettings.Settings.PreferDocumentsDirectory)
					directory = FormApplicationSettings.Settings.DocumentsDirectory;
				else
					directory = Path.GetDirectoryName(textBoxTemplatePath.Text);
				// Documents are never placed under the program files folder; the personal folder
				// is used instead.
				if (directory.Contains(ProgramInfo.ProgramFilesX86Folder))
					directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				this.textBoxDocumentPath.Text = directory + Path.DirectorySeparatorChar + rawFilename;
			}
			else
				this.textBoxDocumentPath.Text = "";
		}

		/// <summary>
		/// The order matters. Setting the template path first lets its TextChanged handler guess a
		/// profile and a document path, which the stored profile and document path then overwrite.
		/// A failed or empty package lookup leaves the current root package unchanged.
		/// </summary>
		private void FillFormWithRecentlyUsedTemplate(RecentlyUsedTemplate rut, bool overrideRootPackage)
		{
			if (overrideRootPackage)
			{
				try
				{
					var rootPackage = FMain.Repository.GetPackageByGUID(rut.PackageGUID);
					if (rootPackage != null)
						FMain.RootPackage = rootPackage;
				}
				catch
				{
				}
			}
			this.textBoxTemplatePath.Text = rut.TemplatePath;
			try
			{
				this.FMain.FProfileEditor.LoadProfile(rut.ProfilePath);
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message);
			}
			this.textBoxDocumentPath.Text = rut.DocumentPath;
		}

		private void comboBoxRecentlyUsedTemplates_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			// The index is checked against the list's count before it is used. If the template
			// file is missing, the user must confirm the selection.
			if (cb.SelectedIndex >= 0 && cb.SelectedIndex < RecentlyUsedTemplate.GetAll().Count)
			{
				var rut = RecentlyUsedTemplate.GetAll()[cb.SelectedIndex];
				if (File.Exists(rut.TemplatePath) || MessageBox.Show("Recently used template \"" + rut.TemplatePath + "\" does not exist. Select anyway?",
					null, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					FillFormWithRecentlyUsedTemplate(rut, FMain.RootPackage == null || FormApplicationSettings.Settings.OverrideRootPackage);
					this.Show();
				}
			}
		}

		private void buttonEditTemplate_Click(object sender, EventArgs e)
		{
			try
			{
				// The path is quoted so that a path with spaces reaches the editor as a single
				// argument.
				Process.Start(FormApplicationSettings.Settings.ExternalEditor, "\"" + textBoxTemplatePath.Text + "\"");
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message);
				MessageBox.Show("Could not start editor. Please check if file \"" + FormApplicationSettings.Settings.ExternalEditor + "\" exists and if it's executable.", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Uses a fresh LiquidTemplateProcessor, so verification is independent of Processor and
		/// its progress handler. License errors come with advice, template errors are shown without
		/// logging, and any other error is logged.
		/// </summary>
		private void buttonVerifyTemplate_Click(object sender, EventArgs e)
		{
			ClearOutput();
			try
			{
				labelProgress.Text = "Verifying template \"" + Path.GetFileName(textBoxTemplatePath.Text) + "\".";
				OutputAppendLine(labelProgress.Text);
				var processor = new LiquidTemplateProcessor();
				processor.VerifyTemplate(textBoxTemplatePath.Text);
				OutputAppendLine("Template is valid");
				labelProgress.Text = "Done.";
				OutputAppendLine(labelProgress.Text);
			}
			catch (LicenseKeyException ex)
			{
				log.Warn(ex);
				OutputAppendLine("Error: " + ex.Message + " Please check the license key details in the About dialog and request a new license key if necessary.");
				labelProgress.Text = "Done, but with errors.";
				OutputAppendLine(labelProgress.Text);
			}
			catch (TemplateProcessingException ex)
			{
				OutputAppendLine("Error: " + ex.Message);
				labelProgress.Text = "Done, but with errors.";
				OutputAppendLine(labelProgress.Text);
			}
			catch (Exception ex)
			{
				log.Error(ex);
				OutputAppendLine("Error: " + ex.Message);
				labelProgress.Text = "Done, but with errors.";
				OutputAppendLine(labelProgress.Text);
			}
		}

		/// <summary>
		/// Runs the template first. Post-processing runs only if generation succeeded and the
		/// profile has a command. The final status line, the post-processed path refresh and
		/// re-enabling the controls always follow, whatever the outcome.
		/// </summary>
		private void buttonGenerateDocument_Click(object sender, EventArgs e)
		{
			ClearOutput();
			DisableControls(true);
			var profile = FMain.FProfileEditor.Profile;
			bool generated = false;
			try
			{
				labelProgress.Text = "Generating document ...";
				OutputAppendLine(labelProgress.Text);
				var variables = new Dictionary<VariableName, object>();
				variables[VariableName.TemplatePath] = textBoxTemplatePath.Text;
				// An unsaved profile has no path, so templates receive the placeholder
				// "<Untitled>".
				variables[VariableName.ProfilePath] = (profile.Path == null) ? "<Untitled>" : profile.Path;
				variables[VariableName.DocumentPath] = textBoxDocumentPath.Text;
				variables[VariableName.RootPackage] = FMain.RootPackage;
				Processor.GenerateDocument(textBoxTemplatePath.Text, textBoxDocumentPath.Text, profile.ProcessingOptions, variables);
				OutputAppendLine("Document \"" + textBoxDocumentPath.Text + "\" generated.");
				// Only a successful generation is recorded. The combo box is then rebound to the
				// updated list.
				RecentlyUsedTemplate.Add(new RecentlyUsedTemplate
				{
					TemplatePath = textBoxTemplatePath.Text,
					ProfilePath = profile.Path,
					DocumentPath = textBoxDocumentPath.Text,
					PackageGUID = FMain.RootPackage.GUID
				});
				this.comboBoxRecentlyUsedTemplates.DataSource = RecentlyUsedTemplate.GetAll();
				generated = true;
				labelProgress.Text = "Done.";
			}
			catch (LicenseKeyException ex)
			{
				log.Warn(ex);
				OutputAppendLine("Error: " + ex.Message + " Please check the license key details in the About dialog and request a new license key if necessary.");
				labelProgress.Text = "Done, but with errors.";
			}
			catch (TemplateProcessingException ex)
			{
				OutputAppendLine("Error: " + ex.Message);
				labelProgress.Text = "Done, but with errors.";
			}
			catch (Exception ex)
			{
				log.Error(ex);
				OutputAppendLine("Error: " + ex.Message);
				labelProgress.Text = "Done, but with errors.";
			}
			if (generated && profile.PostprocessingCommand != "")
			{
				try
				{
					labelProgress.Text = "Post-processing document ...";
					OutputAppendLine(labelProgress.Text);
					// Handlers are attached before Start, and reading begins after Start, so no
					// output line is missed.
					var postProcessor = new DocumentPostProcessor(profile, new LiquidTemplateProcessor(), textBoxTemplatePath.Text, textBoxDocumentPath.Text);
					postProcessor.Process.OutputDataReceived += PostProcess_OutputDataReceived;
					postProcessor.Process.ErrorDataReceived += PostProcess_ErrorDataReceived;
					postProcessor.Process.Start();
					PostProcessor = postProcessor;
					postProcessor.Process.BeginOutputReadLine();
					postProcessor.Process.BeginErrorReadLine();
					// Waits for the exit and the end of both streams on another thread, so the output handlers
					// can reach this thread and Abort can be clicked meanwhile.
					var exited = System.Threading.Tasks.Task.Run(() => postProcessor.Process.WaitForExit());
					// Polls in 50 ms slices and processes pending UI messages in between. This
					// lets the Invoke calls from the output handlers and clicks on Abort get
					// handled until the process and both streams are done.
					while (!exited.Wait(50))
						Application.DoEvents();
					// An abort takes precedence over the exit code, so an aborted run is reported
					// as aborted rather than as a failed exit.
					if (postProcessor.Aborted)
					{
						OutputAppendLine("Error: Post-processing aborted.");
						labelProgress.Text = "Done, but with errors.";
					}
					else if (postProcessor.Process.ExitCode != 0)
					{
						OutputAppendLine("Error: Post-processing command exited with code " + postProcessor.Process.ExitCode + ".");
						labelProgress.Text = "Done, but with errors.";
					}
					else
						labelProgress.Text = "Done.";
				}
				catch (Exception ex)
				{
					log.Error(ex);
					OutputAppendLine("Error: " + ex.Message);
					labelProgress.Text = "Done, but with errors.";
				}
			}
			OutputAppendLine(labelProgress.Text);
			// The post-processed file may exist now, so its View button is re-evaluated.
			profile_ValueOrAttributeChanged(this, EventArgs.Empty);
			DisableControls(false);
		}

		private void buttonSelectGeneratorProfile_Click(object sender, EventArgs e)
		{
			// The resulting profile change arrives here through the PropertyChanged subscription
			// set up in Load.
			FMain.FProfileEditor.SelectProfile();
		}

		/// <summary>
		/// Renders the profile's output file name with the template, profile and document paths.
		/// The result is rejected if it is not rooted or equals the template or document path. A
		/// path that does not exist is created and immediately deleted to confirm it can be
		/// written. Any exception clears the path, and the three related controls are shown only
		/// while a path is set.
		/// </summary>
		private void profile_ValueOrAttributeChanged(object sender, EventArgs e)
		{
			var gp = FMain.FProfileEditor.Profile;
			textBoxGeneratorProfilePath.Text = gp.Path == null ? "<Untitled>" : gp.Path;

			if (gp.PostprocessingCommand != "" && gp.PostprocessingCommandOutputFile != "")
			{
				try
				{
					string path = DocumentPostProcessor.RenderString(FMain.FProfileEditor.Profile.PostprocessingCommandOutputFile,
						new LiquidTemplateProcessor(), textBoxTemplatePath.Text, gp.Path, textBoxDocumentPath.Text);
					if (!Path.IsPathRooted(path))
						throw new ArgumentException("Rendered path " + path + " is not rooted.");
					else if (path == textBoxTemplatePath.Text)
						throw new ArgumentException("Rendered path " + path + " is equal to template path.");
					else if (path == textBoxDocumentPath.Text)
						throw new ArgumentException("Rendered path " + path + " is equal to document path.");
					else if (File.Exists(path))
						this.textBoxPostprocessedDocumentPath.Text = path;
					else
					{
						using (File.Create(path))
						{
						}
						File.Delete(path);
						this.textBoxPostprocessedDocumentPath.Text = path;
					}
				}
				catch (Exception ex)
				{
					log.Warn("Cannot use path " + gp.PostprocessingCommandOutputFile + " as post-processed document path. Reason: " + ex.Message);
					this.textBoxPostprocessedDocumentPath.Text = "";
				}
			}
			else
				this.textBoxPostprocessedDocumentPath.Text = "";

			labelPostprocessedDocument.Visible = this.textBoxPostprocessedDocumentPath.Text != "";
			textBoxPostprocessedDocumentPath.Visible = this.textBoxPostprocessedDocumentPath.Text != "";
			buttonViewPostprocessedDocument.Visible = this.textBoxPostprocessedDocumentPath.Text != "";
			buttonViewPostprocessedDocument.Enabled = File.Exists(this.textBoxPostprocessedDocumentPath.Text);
		}

		/// <summary>
		/// Without a document path, the start folder is the documents directory if preferred,
		/// otherwise the templates directory or the template's folder. With a path, the dialog
		/// starts at that file. Malformed paths fall back to the personal folder.
		/// </summary>
		private void buttonSetDocument_Click(object sender, EventArgs e)
		{
			var fileDialog = new SaveFileDialog();
			fileDialog.Filter = "All files (*.*)|*.*";
			fileDialog.FilterIndex = 1;
			fileDialog.OverwritePrompt = true;
			fileDialog.ValidateNames = true;
			try
			{
				if (String.IsNullOrEmpty(textBoxDocumentPath.Text))
				{
					if (FormApplicationSettings.Settings.PreferDocumentsDirectory)
						fileDialog.InitialDirectory = FormApplicationSettings.Settings.DocumentsDirectory;
					else if (String.IsNullOrEmpty(textBoxTemplatePath.Text))
						fileDialog.InitialDirectory = FormApplicationSettings.Settings.TemplatesDirectory;
					else
						fileDialog.InitialDirectory = Path.GetDirectoryName(textBoxTemplatePath.Text);
				}
				else
				{
					fileDialog.InitialDirectory = Path.GetDirectoryName(textBoxDocumentPath.Text);
					fileDialog.FileName = Path.GetFileName(textBoxDocumentPath.Text);
				}
			}
			catch
			{
				fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			if (fileDialog.ShowDialog() == DialogResult.OK)
				this.textBoxDocumentPath.Text = fileDialog.FileName;
		}

		/// <summary>
		/// Same rule for Generate as in textBoxRootPackage_TextChanged. In addition, View is
		/// enabled only if the document already exists.
		/// </summary>
		private void textBoxDocumentPath_TextChanged(object sender, EventArgs e)
		{
			if (File.Exists(textBoxTemplatePath.Text) && textBoxDocumentPath.Text != "" && FMain.RootPackage != null)
				buttonGenerateDocument.Enabled = true;
			else
				buttonGenerateDocument.Enabled = false;
			if (File.Exists(textBoxDocumentPath.Text))
				buttonViewDocument.Enabled = true;
			else
				buttonViewDocument.Enabled = false;
		}

		/// <summary>
		/// Generation runs on the UI thread, so DoEvents repaints the window and lets Abort be
		/// clicked. For repository items, the label keeps its first line, the current step, and
		/// replaces the second line with the item being processed.
		/// </summary>
		private void TemplateProcessor_OnProgress(object sender, TemplateProcessorEventArgs e)
		{
			if (e.Message is RepositoryItem)
			{
				StringReader reader = new StringReader(this.labelProgress.Text);
				this.labelProgress.Text = reader.ReadLine() + Environment.NewLine + e.Message.ToString();
			}
			Application.DoEvents();
		}

		/// <summary>
		/// Raised on a worker thread, so Invoke marshals the line to the UI thread. A null Data
		/// marks the end of the stream and is skipped.
		/// </summary>
		private void PostProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
		{
			if (e.Data != null)
			{
				this.Invoke(new MethodInvoker(() =>
				{
					OutputAppendLine(e.Data);
				}));
			}
		}

		/// <summary>
		/// Error output goes to the same box as standard output, in the order the lines arrive.
		/// </summary>
		private void PostProcess_ErrorDataReceived(object sender, DataReceivedEventArgs e)
		{
			if (e.Data != null)
			{
				this.Invoke(new MethodInvoker(() =>
				{
					OutputAppendLine(e.Data);
				}));
			}
		}

		/// <summary>
		/// Opens the file with its associated application. If the native error code checked here
		/// occurs, the Windows "open with" dialog is started through rundll32 instead. Any other
		/// failure is logged, shown to the user and disables buttonViewDocument.
		/// </summary>
		private void ViewDocument(string path)
		{
			try
			{
				Process.Start(path);
			}
			catch (Exception ex)
			{
				if (ex is System.ComponentModel.Win32Exception && ((System.ComponentModel.Win32Exception)ex).NativeErrorCode == 1155)
				{
					try
					{
						// There is no Windows dialog to select an application for this file. Present
						// our own dialog window instead.
						Process displayWith = new Process();
						displayWith.StartInfo.FileName = @"rundll32.exe";
						displayWith.StartInfo.Arguments = "shell32.dll,OpenAs_RunDLL " + path;
						displayWith.Start();
					}
					catch (Exception ex2)
					{
						log.Error(ex2);
						MessageBox.Show(ex2.Message, "Error opening \"" + Path.GetFileName(path) + "\"", MessageBoxButtons.OK, MessageBoxIcon.Error);
						buttonViewDocument.Enabled = false;
					}
				}
				else
				{
					log.Error(ex);
					MessageBox.Show(ex.Message, "Error opening \"" + Path.GetFileName(path) + "\"", MessageBoxButtons.OK, MessageBoxIcon.Error);
					buttonViewDocument.Enabled = false;
				}
			}
		}

		private void buttonViewDocument_Click(object sender, EventArgs e)
		{
			ViewDocument(textBoxDocumentPath.Text);
		}

		private void buttonViewPostprocessedDocument_Click(object sender, EventArgs e)
		{
			ViewDocument(textBoxPostprocessedDocumentPath.Text);
		}

		/// <summary>
		/// Requests an abort of both stages. The post-processor is only present once a
		/// post-processing run has started.
		/// </summary>
		private void buttonAbort_Click(object sender, EventArgs e)
		{
			if (Processor != null)
				Processor.RequestAbort();
			if (this.PostProcessor != null)
				this.PostProcessor.Abort();
		}
	}
}
