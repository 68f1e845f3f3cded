/*
 * Edits a DocumentGeneratorProfile. Three text boxes are data-bound to its post-processing
 * properties, and a grid mirrors its escape-sequence DataTable by hand. Assigning Profile through
 * LoadProfile (on New, Open, Save and construction) rebinds the boxes, rebuilds the grid and
 * raises PropertyChanged. Cell edits reach the table through CellValueChanged, and row deletions
 * through the rows collection's change event; each grid row carries its DataRow in Tag. Saving
 * writes the profile and then reloads it from the saved path.
 */
using log4net;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TemplateProcessing;

namespace RepoDoc
{
	/// <summary>
	/// Edits the document generator profile that the DocumentGenerator uses: the post-processing command and the
	/// escape sequences of the output format.
	/// </summary>
	internal class FormProfileEditor : Form, INotifyPropertyChanged
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Announces property changes. Profile is such a property.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private DocumentGeneratorProfile _Profile;

		private TableLayoutPanel tableLayoutPanel;
		private Label labelProfilePath;
		private TextBox textBoxProfilePath;
		private FlowLayoutPanel flowLayoutPanelButtons;
		private Button buttonNew;
		private Button buttonOpen;
		private Button buttonSave;
		private Button buttonSaveAs;
		private Label labelPostprocessingCommand;
		private TextBox textBoxPostprocessingCommand;
		private Label labelPostprocessingCommandArguments;
		private TextBox textBoxPostprocessingCommandArguments;
		private Label labelPostprocessingCommandOutputFile;
		private TextBox textBoxPostprocessingCommandOutputFile;
		private Label labelEscapeSequences;
		private DataGridView dataGridViewEscapeSequences;

		internal FormPackageBrowser PackageBrowser { get; set; }

		/// <summary>
		/// The profile being edited; an untitled new one at first.
		/// </summary>
		internal DocumentGeneratorProfile Profile
		{
			get { return _Profile; }
			private set
			{
				// This must be set before Bind, which reads Profile as the data source.
				_Profile = value;
				// A null Path marks a profile that was never saved; buttonSave_Click uses the same
				// null to route to Save as.
				textBoxProfilePath.Text = value.Path ?? "<Untitled>";
				Bind(textBoxPostprocessingCommand, nameof(DocumentGeneratorProfile.PostprocessingCommand));
				Bind(textBoxPostprocessingCommandArguments, nameof(DocumentGeneratorProfile.PostprocessingCommandArguments));
				Bind(textBoxPostprocessingCommandOutputFile, nameof(DocumentGeneratorProfile.PostprocessingCommandOutputFile));
				// The grid is unbound (Mono's bound DataGridView fails on new rows); each grid row holds its table row in Tag.
				dataGridViewEscapeSequences.Rows.Clear();
				// CreateCells takes the row's values in column order, so the table's first two
				// columns fill the grid's two columns.
				foreach (DataRow row in value.ProcessingOptions.EscapeSequences.Rows)
				{
					var gridRow = new DataGridViewRow { Tag = row };
					gridRow.CreateCells(dataGridViewEscapeSequences, row.ItemArray);
					dataGridViewEscapeSequences.Rows.Add(gridRow);
				}
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Profile)));
			} // set
		} // Profile

		internal FormProfileEditor()
		{
			InitializeComponent();
			// Gives the editor a profile at once, so handlers that read Profile.Path never meet a
			// null Profile.
			LoadProfile(null);
		} // FormProfileEditor

		/// <summary>
		/// Profile is replaced on every load, so the old binding must be removed first; the
		/// collection rejects a second binding to Text. OnPropertyChanged pushes each keystroke
		/// into the profile immediately.
		/// </summary>
		private void Bind(TextBox textBox, string propertyName)
		{
			textBox.DataBindings.Clear();
			textBox.DataBindings.Add("Text", Profile, propertyName, false, DataSourceUpdateMode.OnPropertyChanged);
		} // Bind

		/// <summary>
		/// Loads the profile stored at path; null gives a new untitled profile.
		/// </summary>
		internal void LoadProfile(string path)
		{
			Profile = path == null ? new DocumentGeneratorProfile() : DocumentGeneratorProfile.LoadFromFile(path);
		} // LoadProfile

		/// <summary>
		/// Lets the user open a profile, starting in the profiles directory.
		/// </summary>
		internal void SelectProfile()
		{
			var fileDialog = new OpenFileDialog();
			fileDialog.Filter = "Generator profiles (*.rdg)|*.rdg|All files (*.*)|*.*";
			// The dialog opens beside the current profile once it has a path, otherwise in the
			// configured profiles directory.
			fileDialog.InitialDirectory = Profile.Path == null ? FormApplicationSettings.Settings.ProfilesDirectory : Path.GetDirectoryName(Profile.Path);
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// If LoadFromFile throws, the Profile setter is never reached and the previous
					// profile stays loaded.
					LoadProfile(fileDialog.FileName);
				}
				catch (Exception ex)
				{
					log.Warn(ex.Message);
					MessageBox.Show(ex.Message, "Error reading profile", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		} // SelectProfile

		/// <summary>
		/// Stores the profile at path and reloads it from there, so it is titled and unchanged.
		/// </summary>
		internal void SaveProfile(string path)
		{
			try
			{
				// If SaveToFile throws, LoadProfile is skipped, so the editor keeps the current
				// profile with its edits.
				DocumentGeneratorProfile.SaveToFile(Profile, path);
				LoadProfile(path);
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message);
				MessageBox.Show(ex.Message, "Error saving profile", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		} // SaveProfile

		private void buttonNew_Click(object sender, EventArgs e)
		{
			LoadProfile(null);
		} // buttonNew_Click

		private void buttonOpen_Click(object sender, EventArgs e)
		{
			SelectProfile();
		} // buttonOpen_Click

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (Profile.Path == null)
			{
				// An untitled profile goes through the Save as dialog; cancelling that dialog
				// saves nothing.
				buttonSaveAs_Click(sender, e);
			}
			else
			{
				SaveProfile(Profile.Path);
			}
		} // buttonSave_Click

		private void buttonSaveAs_Click(object sender, EventArgs e)
		{
			var fileDialog = new SaveFileDialog();
			fileDialog.Filter = "Generator profiles (*.rdg)|*.rdg";
			fileDialog.DefaultExt = "rdg";
			// Unlike Open, Save as always starts in the profiles directory, even for a titled
			// profile.
			fileDialog.InitialDirectory = FormApplicationSettings.Settings.ProfilesDirectory;
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				SaveProfile(fileDialog.FileName);
			}
		} // buttonSaveAs_Click

		/// <summary>
		/// Writes a value the user entered into the profile's escape-sequence table; a new grid row gets a new table row.
		/// </summary>
		private void dataGridViewEscapeSequences_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// The grid columns are named after the table's columns in InitializeComponent, so the
			// edited column's Name indexes the DataRow directly.
			var gridRow = dataGridViewEscapeSequences.Rows[e.RowIndex];
			// A null Tag marks a grid row the user added. Its table row is created on the first
			// cell edit and kept in Tag, so later edits of that row reuse it.
			if (gridRow.Tag == null)
			{
				gridRow.Tag = Profile.ProcessingOptions.EscapeSequences.Rows.Add();
			}
			// EditedFormattedValue: while the edit of a new row is committed, Mono's Value still reads empty.
			((DataRow)gridRow.Tag)[dataGridViewEscapeSequences.Columns[e.ColumnIndex].Name] = gridRow.Cells[e.ColumnIndex].EditedFormattedValue;
		} // dataGridViewEscapeSequences_CellValueChanged

		/// <summary>
		/// Removes a grid row's table row when the user deletes the grid row (Mono raises no UserDeletedRow for it).
		/// </summary>
		private void dataGridViewEscapeSequences_RowsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			// Only rows that carry a DataRow touch the table. A new grid row deleted before any
			// edit has no Tag and is ignored.
			if (e.Action == CollectionChangeAction.Remove && (e.Element as DataGridViewRow)?.Tag is DataRow row)
			{
				Profile.ProcessingOptions.EscapeSequences.Rows.Remove(row);
			}
		} // dataGridViewEscapeSequences_RowsCollectionChanged

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			tableLayoutPanel = new TableLayoutPanel();
			labelProfilePath = new Label();
			textBoxProfilePath = new TextBox();
			flowLayoutPanelButtons = new FlowLayoutPanel();
			buttonNew = new Button();
			buttonOpen = new Button();
			buttonSave = new Button();
			buttonSaveAs = new Button();
			labelPostprocessingCommand = new Label();
			textBoxPostprocessingCommand = new TextBox();
			labelPostprocessingCommandArguments = new Label();
			textBoxPostprocessingCommandArguments = new TextBox();
			labelPostprocessingCommandOutputFile = new Label();
			textBoxPostprocessingCommandOutputFile = new TextBox();
			labelEscapeSequences = new Label();
			dataGridViewEscapeSequences = new DataGridView();
			tableLayoutPanel.SuspendLayout();
			flowLayoutPanelButtons.SuspendLayout();
			((ISupportInitialize)dataGridViewEscapeSequences).BeginInit();
			SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel.Controls.Add(labelProfilePath, 0, 0);
			tableLayoutPanel.Controls.Add(textBoxProfilePath, 1, 0);
			tableLayoutPanel.Controls.Add(flowLayoutPanelButtons, 1, 1);
			tableLayoutPanel.Controls.Add(labelPostprocessingCommand, 0, 2);
			tableLayoutPanel.Controls.Add(textBoxPostprocessingCommand, 1, 2);
			tableLayoutPanel.Controls.Add(labelPostprocessingCommandArguments, 0, 3);
			tableLayoutPanel.Controls.Add(textBoxPostprocessingCommandArguments, 1, 3);
			tableLayoutPanel.Controls.Add(labelPostprocessingCommandOutputFile, 0, 4);
			tableLayoutPanel.Controls.Add(textBoxPostprocessingCommandOutputFile, 1, 4);
			tableLayoutPanel.Controls.Add(labelEscapeSequences, 0, 5);
			tableLayoutPanel.Controls.Add(dataGridViewEscapeSequences, 1, 5);
			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.Location = new Point(0, 0);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 6;
			tableLayoutPanel.RowStyles.Add(new RowStyle());
			tableLayoutPanel.RowStyles.Add(new RowStyle());
			tableLayoutPanel.RowStyles.Add(new RowStyle());
			tableLayoutPanel.RowStyles.Add(new RowStyle());
			tableLayoutPanel.RowStyles.Add(new RowStyle());
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel.Size = new Size(664, 479);
			tableLayoutPanel.TabIndex = 0;
			// 
			// labelProfilePath
			// 
			labelProfilePath.AutoSize = true;
			labelProfilePath.Name = "labelProfilePath";
			labelProfilePath.Text = "Generator profile:";
			// 
			// textBoxProfilePath
			// 
			textBoxProfilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxProfilePath.Name = "textBoxProfilePath";
			textBoxProfilePath.ReadOnly = true;
			textBoxProfilePath.TabIndex = 0;
			// 
			// flowLayoutPanelButtons
			// 
			flowLayoutPanelButtons.AutoSize = true;
			flowLayoutPanelButtons.Controls.Add(buttonNew);
			flowLayoutPanelButtons.Controls.Add(buttonOpen);
			flowLayoutPanelButtons.Controls.Add(buttonSave);
			flowLayoutPanelButtons.Controls.Add(buttonSaveAs);
			flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
			flowLayoutPanelButtons.TabIndex = 1;
			// 
			// buttonNew
			// 
			buttonNew.Name = "buttonNew";
			buttonNew.Size = new Size(75, 23);
			buttonNew.TabIndex = 0;
			buttonNew.Text = "New";
			buttonNew.UseVisualStyleBackColor = true;
			buttonNew.Click += new EventHandler(buttonNew_Click);
			// 
			// buttonOpen
			// 
			buttonOpen.Name = "buttonOpen";
			buttonOpen.Size = new Size(75, 23);
			buttonOpen.TabIndex = 1;
			buttonOpen.Text = "Open ...";
			buttonOpen.UseVisualStyleBackColor = true;
			buttonOpen.Click += new EventHandler(buttonOpen_Click);
			// 
			// buttonSave
			// 
			buttonSave.Name = "buttonSave";
			buttonSave.Size = new Size(75, 23);
			buttonSave.TabIndex = 2;
			buttonSave.Text = "Save";
			buttonSave.UseVisualStyleBackColor = true;
			buttonSave.Click += new EventHandler(buttonSave_Click);
			// 
			// buttonSaveAs
			// 
			buttonSaveAs.Name = "buttonSaveAs";
			buttonSaveAs.Size = new Size(75, 23);
			buttonSaveAs.TabIndex = 3;
			buttonSaveAs.Text = "Save as ...";
			buttonSaveAs.UseVisualStyleBackColor = true;
			buttonSaveAs.Click += new EventHandler(buttonSaveAs_Click);
			// 
			// labelPostprocessingCommand
			// 
			labelPostprocessingCommand.AutoSize = true;
			labelPostprocessingCommand.Name = "labelPostprocessingCommand";
			labelPostprocessingCommand.Text = "Post-processing command:";
			// 
			// textBoxPostprocessingCommand
			// 
			textBoxPostprocessingCommand.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxPostprocessingCommand.Name = "textBoxPostprocessingCommand";
			textBoxPostprocessingCommand.TabIndex = 2;
			// 
			// labelPostprocessingCommandArguments
			// 
			labelPostprocessingCommandArguments.AutoSize = true;
			labelPostprocessingCommandArguments.Name = "labelPostprocessingCommandArguments";
			labelPostprocessingCommandArguments.Text = "Arguments (Liquid):";
			// 
			// textBoxPostprocessingCommandArguments
			// 
			textBoxPostprocessingCommandArguments.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxPostprocessingCommandArguments.Name = "textBoxPostprocessingCommandArguments";
			textBoxPostprocessingCommandArguments.TabIndex = 3;
			// 
			// labelPostprocessingCommandOutputFile
			// 
			labelPostprocessingCommandOutputFile.AutoSize = true;
			labelPostprocessingCommandOutputFile.Name = "labelPostprocessingCommandOutputFile";
			labelPostprocessingCommandOutputFile.Text = "Output file (Liquid):";
			// 
			// textBoxPostprocessingCommandOutputFile
			// 
			textBoxPostprocessingCommandOutputFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxPostprocessingCommandOutputFile.Name = "textBoxPostprocessingCommandOutputFile";
			textBoxPostprocessingCommandOutputFile.TabIndex = 4;
			// 
			// labelEscapeSequences
			// 
			labelEscapeSequences.AutoSize = true;
			labelEscapeSequences.Name = "labelEscapeSequences";
			labelEscapeSequences.Text = "Escape sequences:";
			// 
			// dataGridViewEscapeSequences
			// 
			dataGridViewEscapeSequences.Columns.Add(TemplateProcessingOptions.CharacterColumn, TemplateProcessingOptions.CharacterColumn);
			dataGridViewEscapeSequences.Columns.Add(TemplateProcessingOptions.EscapeSequenceColumn, TemplateProcessingOptions.EscapeSequenceColumn);
			dataGridViewEscapeSequences.Dock = DockStyle.Fill;
			dataGridViewEscapeSequences.Name = "dataGridViewEscapeSequences";
			dataGridViewEscapeSequences.TabIndex = 5;
			dataGridViewEscapeSequences.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewEscapeSequences_CellValueChanged);
			dataGridViewEscapeSequences.Rows.CollectionChanged += new CollectionChangeEventHandler(dataGridViewEscapeSequences_RowsCollectionChanged);
			// 
			// FormProfileEditor
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(664, 479);
			ControlBox = false;
			Controls.Add(tableLayoutPanel);
			FormBorderStyle = FormBorderStyle.None;
			Name = "FormProfileEditor";
			Text = "Profile editor";
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			flowLayoutPanelButtons.ResumeLayout(false);
			((ISupportInitialize)dataGridViewEscapeSequences).EndInit();
			ResumeLayout(false);
		} // InitializeComponent
	} // FormProfileEditor
} // RepoDoc
