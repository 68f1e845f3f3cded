/*
 * A borderless settings view that copies the shared Settings object into its controls each time it
 * is shown and copies the controls back when Save is clicked. The Settings instance is static and
 * loaded from Settings.xml on first access, so code reading FormApplicationSettings.Settings sees
 * the new values as soon as Save is clicked. A failed write is shown in a message box instead of
 * being thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RepoDoc
{
	/// <summary>
	/// The settings view: edits the Settings that the other views read, and keeps them.
	/// </summary>
	internal class FormApplicationSettings : Form
	{
		/// <summary>
		/// Null until Settings is first read. If Load throws, for example on malformed XML, nothing
		/// is assigned and the next access tries again.
		/// </summary>
		private static Settings _Settings;

		/// <summary>
		/// The user's settings, read on first use.
		/// </summary>
		internal static Settings Settings => _Settings ?? (_Settings = RepoDoc.Settings.Load());

		private TableLayoutPanel tableLayoutPanel;
		private Label labelTemplatesDirectory;
		private TextBox textBoxTemplatesDirectory;
		private Label labelProfilesDirectory;
		private TextBox textBoxProfilesDirectory;
		private Label labelDocumentsDirectory;
		private TextBox textBoxDocumentsDirectory;
		private CheckBox checkBoxPreferDocumentsDirectory;
		private CheckBox checkBoxOverrideRootPackage;
		private Label labelExternalEditor;
		private TextBox textBoxExternalEditor;
		private Label labelCustomerID;
		private TextBox textBoxCustomerID;
		private Button buttonSave;

		internal FormApplicationSettings()
		{
			InitializeComponent();
		} // FormApplicationSettings

		/// <summary>
		/// Shows the current settings whenever the view becomes visible.
		/// </summary>
		private void FormApplicationSettings_VisibleChanged(object sender, EventArgs e)
		{
			// VisibleChanged also fires on hiding, and only the show case refreshes. Values typed
			// but not saved are therefore overwritten the next time the view is shown.
			if (Visible)
			{
				textBoxTemplatesDirectory.Text = Settings.TemplatesDirectory;
				textBoxProfilesDirectory.Text = Settings.ProfilesDirectory;
				textBoxDocumentsDirectory.Text = Settings.DocumentsDirectory;
				checkBoxPreferDocumentsDirectory.Checked = Settings.PreferDocumentsDirectory;
				checkBoxOverrideRootPackage.Checked = Settings.OverrideRootPackage;
				textBoxExternalEditor.Text = Settings.ExternalEditor;
				textBoxCustomerID.Text = Settings.CustomerID;
			}
		} // FormApplicationSettings_VisibleChanged

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// The shared object changes before the file is written. If Save throws below, the new
			// values stay in effect for this session but are not on disk.
			Settings.TemplatesDirectory = textBoxTemplatesDirectory.Text;
			Settings.ProfilesDirectory = textBoxProfilesDirectory.Text;
			Settings.DocumentsDirectory = textBoxDocumentsDirectory.Text;
			Settings.PreferDocumentsDirectory = checkBoxPreferDocumentsDirectory.Checked;
			Settings.OverrideRootPackage = checkBoxOverrideRootPackage.Checked;
			Settings.ExternalEditor = textBoxExternalEditor.Text;
			Settings.CustomerID = textBoxCustomerID.Text;
			try
			{
				Settings.Save();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error saving settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		} // buttonSave_Click

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			tableLayoutPanel = new TableLayoutPanel();
			labelTemplatesDirectory = new Label();
			textBoxTemplatesDirectory = new TextBox();
			labelProfilesDirectory = new Label();
			textBoxProfilesDirectory = new TextBox();
			labelDocumentsDirectory = new Label();
			textBoxDocumentsDirectory = new TextBox();
			checkBoxPreferDocumentsDirectory = new CheckBox();
			checkBoxOverrideRootPackage = new CheckBox();
			labelExternalEditor = new Label();
			textBoxExternalEditor = new TextBox();
			labelCustomerID = new Label();
			textBoxCustomerID = new TextBox();
			buttonSave = new Button();
			tableLayoutPanel.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel.Controls.Add(labelTemplatesDirectory, 0, 0);
			tableLayoutPanel.Controls.Add(textBoxTemplatesDirectory, 1, 0);
			tableLayoutPanel.Controls.Add(labelProfilesDirectory, 0, 1);
			tableLayoutPanel.Controls.Add(textBoxProfilesDirectory, 1, 1);
			tableLayoutPanel.Controls.Add(labelDocumentsDirectory, 0, 2);
			tableLayoutPanel.Controls.Add(textBoxDocumentsDirectory, 1, 2);
			tableLayoutPanel.Controls.Add(checkBoxPreferDocumentsDirectory, 1, 3);
			tableLayoutPanel.Controls.Add(checkBoxOverrideRootPackage, 1, 4);
			tableLayoutPanel.Controls.Add(labelExternalEditor, 0, 5);
			tableLayoutPanel.Controls.Add(textBoxExternalEditor, 1, 5);
			tableLayoutPanel.Controls.Add(labelCustomerID, 0, 6);
			tableLayoutPanel.Controls.Add(textBoxCustomerID, 1, 6);
			tableLayoutPanel.Controls.Add(buttonSave, 1, 7);
			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.Location = new Point(0, 0);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 9;
			for (int row = 0; row < 8; row++)
			{
				tableLayoutPanel.RowStyles.Add(new RowStyle());
			}
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel.Size = new Size(664, 479);
			tableLayoutPanel.TabIndex = 0;
			// 
			// labelTemplatesDirectory
			// 
			labelTemplatesDirectory.AutoSize = true;
			labelTemplatesDirectory.Name = "labelTemplatesDirectory";
			labelTemplatesDirectory.Text = "Templates directory:";
			// 
			// textBoxTemplatesDirectory
			// 
			textBoxTemplatesDirectory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxTemplatesDirectory.Name = "textBoxTemplatesDirectory";
			textBoxTemplatesDirectory.TabIndex = 1;
			// 
			// labelProfilesDirectory
			// 
			labelProfilesDirectory.AutoSize = true;
			labelProfilesDirectory.Name = "labelProfilesDirectory";
			labelProfilesDirectory.Text = "Profiles directory:";
			// 
			// textBoxProfilesDirectory
			// 
			textBoxProfilesDirectory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxProfilesDirectory.Name = "textBoxProfilesDirectory";
			textBoxProfilesDirectory.TabIndex = 2;
			// 
			// labelDocumentsDirectory
			// 
			labelDocumentsDirectory.AutoSize = true;
			labelDocumentsDirectory.Name = "labelDocumentsDirectory";
			labelDocumentsDirectory.Text = "Documents directory:";
			// 
			// textBoxDocumentsDirectory
			// 
			textBoxDocumentsDirectory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxDocumentsDirectory.Name = "textBoxDocumentsDirectory";
			textBoxDocumentsDirectory.TabIndex = 3;
			// 
			// checkBoxPreferDocumentsDirectory
			// 
			checkBoxPreferDocumentsDirectory.AutoSize = true;
			checkBoxPreferDocumentsDirectory.Name = "checkBoxPreferDocumentsDirectory";
			checkBoxPreferDocumentsDirectory.TabIndex = 4;
			checkBoxPreferDocumentsDirectory.Text = "Put new documents into the documents directory, not beside their template";
			// 
			// checkBoxOverrideRootPackage
			// 
			checkBoxOverrideRootPackage.AutoSize = true;
			checkBoxOverrideRootPackage.Name = "checkBoxOverrideRootPackage";
			checkBoxOverrideRootPackage.TabIndex = 5;
			checkBoxOverrideRootPackage.Text = "A recently used template also restores its root package";
			// 
			// labelExternalEditor
			// 
			labelExternalEditor.AutoSize = true;
			labelExternalEditor.Name = "labelExternalEditor";
			labelExternalEditor.Text = "External editor:";
			// 
			// textBoxExternalEditor
			// 
			textBoxExternalEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxExternalEditor.Name = "textBoxExternalEditor";
			textBoxExternalEditor.TabIndex = 6;
			// 
			// labelCustomerID
			// 
			labelCustomerID.AutoSize = true;
			labelCustomerID.Name = "labelCustomerID";
			labelCustomerID.Text = "Customer ID:";
			// 
			// textBoxCustomerID
			// 
			textBoxCustomerID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxCustomerID.Name = "textBoxCustomerID";
			textBoxCustomerID.TabIndex = 7;
			// 
			// buttonSave
			// 
			buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonSave.Name = "buttonSave";
			buttonSave.Size = new Size(75, 23);
			buttonSave.TabIndex = 8;
			buttonSave.Text = "Save";
			buttonSave.UseVisualStyleBackColor = true;
			buttonSave.Click += new EventHandler(buttonSave_Click);
			// 
			// FormApplicationSettings
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(664, 479);
			ControlBox = false;
			Controls.Add(tableLayoutPanel);
			FormBorderStyle = FormBorderStyle.None;
			Name = "FormApplicationSettings";
			Text = "Settings";
			VisibleChanged += new EventHandler(FormApplicationSettings_VisibleChanged);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			ResumeLayout(false);
		} // InitializeComponent
	} // FormApplicationSettings
} // RepoDoc
