namespace RepoDoc
{
	partial class FormDocumentGenerator
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.labelRootPackage = new System.Windows.Forms.Label();
			this.labelTemplate = new System.Windows.Forms.Label();
			this.buttonEditTemplate = new System.Windows.Forms.Button();
			this.labelProgressCaption = new System.Windows.Forms.Label();
			this.labelGeneratorProfile = new System.Windows.Forms.Label();
			this.textBoxGeneratorProfilePath = new System.Windows.Forms.TextBox();
			this.textBoxRootPackage = new System.Windows.Forms.TextBox();
			this.textBoxDocumentPath = new System.Windows.Forms.TextBox();
			this.labelDocument = new System.Windows.Forms.Label();
			this.labelPostprocessedDocument = new System.Windows.Forms.Label();
			this.buttonViewDocument = new System.Windows.Forms.Button();
			this.buttonSelectTemplate = new System.Windows.Forms.Button();
			this.buttonSetRootPackage = new System.Windows.Forms.Button();
			this.textBoxTemplatePath = new System.Windows.Forms.TextBox();
			this.buttonSelectGeneratorProfile = new System.Windows.Forms.Button();
			this.buttonSetDocument = new System.Windows.Forms.Button();
			this.buttonVerifyTemplate = new System.Windows.Forms.Button();
			this.buttonAbort = new System.Windows.Forms.Button();
			this.buttonGenerateDocument = new System.Windows.Forms.Button();
			this.labelTemplateDescription = new System.Windows.Forms.Label();
			this.comboBoxRecentlyUsedTemplates = new System.Windows.Forms.ComboBox();
			this.textBoxPostprocessedDocumentPath = new System.Windows.Forms.TextBox();
			this.buttonViewPostprocessedDocument = new System.Windows.Forms.Button();
			this.panelPlaceholder = new System.Windows.Forms.Panel();
			this.labelProgress = new System.Windows.Forms.Label();
			this.groupBoxOutput = new System.Windows.Forms.GroupBox();
			this.textBoxOutput = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.groupBoxOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer.IsSplitterFixed = true;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Margin = new System.Windows.Forms.Padding(2);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanel);
			this.splitContainer.Panel2.Controls.Add(this.groupBoxOutput);
			this.splitContainer.Size = new System.Drawing.Size(664, 479);
			this.splitContainer.SplitterDistance = 210;
			this.splitContainer.SplitterWidth = 3;
			this.splitContainer.TabIndex = 6;
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 8;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel.Controls.Add(this.labelRootPackage, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.labelTemplate, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.buttonEditTemplate, 6, 1);
			this.tableLayoutPanel.Controls.Add(this.labelProgressCaption, 0, 7);
			this.tableLayoutPanel.Controls.Add(this.labelGeneratorProfile, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.textBoxGeneratorProfilePath, 2, 3);
			this.tableLayoutPanel.Controls.Add(this.textBoxRootPackage, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.textBoxDocumentPath, 2, 4);
			this.tableLayoutPanel.Controls.Add(this.labelDocument, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.labelPostprocessedDocument, 0, 5);
			this.tableLayoutPanel.Controls.Add(this.buttonViewDocument, 6, 4);
			this.tableLayoutPanel.Controls.Add(this.buttonSelectTemplate, 4, 1);
			this.tableLayoutPanel.Controls.Add(this.buttonSetRootPackage, 4, 0);
			this.tableLayoutPanel.Controls.Add(this.textBoxTemplatePath, 2, 1);
			this.tableLayoutPanel.Controls.Add(this.buttonSelectGeneratorProfile, 4, 3);
			this.tableLayoutPanel.Controls.Add(this.buttonSetDocument, 4, 4);
			this.tableLayoutPanel.Controls.Add(this.buttonVerifyTemplate, 6, 2);
			this.tableLayoutPanel.Controls.Add(this.buttonAbort, 3, 7);
			this.tableLayoutPanel.Controls.Add(this.buttonGenerateDocument, 6, 7);
			this.tableLayoutPanel.Controls.Add(this.labelTemplateDescription, 2, 2);
			this.tableLayoutPanel.Controls.Add(this.comboBoxRecentlyUsedTemplates, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.textBoxPostprocessedDocumentPath, 2, 5);
			this.tableLayoutPanel.Controls.Add(this.buttonViewPostprocessedDocument, 6, 5);
			this.tableLayoutPanel.Controls.Add(this.panelPlaceholder, 4, 5);
			this.tableLayoutPanel.Controls.Add(this.labelProgress, 2, 7);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 9;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(664, 210);
			this.tableLayoutPanel.TabIndex = 12;
			// 
			// labelRootPackage
			// 
			this.labelRootPackage.AutoSize = true;
			this.tableLayoutPanel.SetColumnSpan(this.labelRootPackage, 2);
			this.labelRootPackage.Location = new System.Drawing.Point(2, 0);
			this.labelRootPackage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelRootPackage.Name = "labelRootPackage";
			this.labelRootPackage.Size = new System.Drawing.Size(78, 13);
			this.labelRootPackage.TabIndex = 10;
			this.labelRootPackage.Text = "Root package:";
			// 
			// labelTemplate
			// 
			this.labelTemplate.AutoSize = true;
			this.labelTemplate.Location = new System.Drawing.Point(2, 24);
			this.labelTemplate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelTemplate.Name = "labelTemplate";
			this.labelTemplate.Size = new System.Drawing.Size(54, 13);
			this.labelTemplate.TabIndex = 5;
			this.labelTemplate.Text = "Template:";
			// 
			// buttonEditTemplate
			// 
			this.buttonEditTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.buttonEditTemplate, 2);
			this.buttonEditTemplate.Enabled = false;
			this.buttonEditTemplate.Location = new System.Drawing.Point(596, 26);
			this.buttonEditTemplate.Margin = new System.Windows.Forms.Padding(2);
			this.buttonEditTemplate.Name = "buttonEditTemplate";
			this.buttonEditTemplate.Size = new System.Drawing.Size(66, 20);
			this.buttonEditTemplate.TabIndex = 5;
			this.buttonEditTemplate.Text = "Edit";
			this.buttonEditTemplate.UseVisualStyleBackColor = true;
			this.buttonEditTemplate.Click += new System.EventHandler(this.buttonEditTemplate_Click);
			// 
			// labelProgressCaption
			// 
			this.labelProgressCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelProgressCaption.AutoSize = true;
			this.tableLayoutPanel.SetColumnSpan(this.labelProgressCaption, 2);
			this.labelProgressCaption.Location = new System.Drawing.Point(3, 157);
			this.labelProgressCaption.Name = "labelProgressCaption";
			this.labelProgressCaption.Size = new System.Drawing.Size(86, 13);
			this.labelProgressCaption.TabIndex = 15;
			this.labelProgressCaption.Text = "Progress:";
			// 
			// labelGeneratorProfile
			// 
			this.labelGeneratorProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelGeneratorProfile.AutoSize = true;
			this.tableLayoutPanel.SetColumnSpan(this.labelGeneratorProfile, 2);
			this.labelGeneratorProfile.Location = new System.Drawing.Point(2, 73);
			this.labelGeneratorProfile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelGeneratorProfile.Name = "labelGeneratorProfile";
			this.labelGeneratorProfile.Size = new System.Drawing.Size(88, 13);
			this.labelGeneratorProfile.TabIndex = 11;
			this.labelGeneratorProfile.Text = "Generator profile:";
			// 
			// textBoxGeneratorProfilePath
			// 
			this.textBoxGeneratorProfilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.textBoxGeneratorProfilePath, 2);
			this.textBoxGeneratorProfilePath.Location = new System.Drawing.Point(94, 75);
			this.textBoxGeneratorProfilePath.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxGeneratorProfilePath.Name = "textBoxGeneratorProfilePath";
			this.textBoxGeneratorProfilePath.ReadOnly = true;
			this.textBoxGeneratorProfilePath.Size = new System.Drawing.Size(448, 20);
			this.textBoxGeneratorProfilePath.TabIndex = 7;
			this.toolTip.SetToolTip(this.textBoxGeneratorProfilePath, "Document generator profile path.");
			// 
			// textBoxRootPackage
			// 
			this.textBoxRootPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.textBoxRootPackage, 2);
			this.textBoxRootPackage.Location = new System.Drawing.Point(94, 2);
			this.textBoxRootPackage.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxRootPackage.Name = "textBoxRootPackage";
			this.textBoxRootPackage.ReadOnly = true;
			this.textBoxRootPackage.Size = new System.Drawing.Size(448, 20);
			this.textBoxRootPackage.TabIndex = 0;
			this.toolTip.SetToolTip(this.textBoxRootPackage, "Starting point in the repository determining the part of your model you wish to document.");
			this.textBoxRootPackage.TextChanged += new System.EventHandler(this.textBoxRootPackage_TextChanged);
			// 
			// textBoxDocumentPath
			// 
			this.textBoxDocumentPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.textBoxDocumentPath, 2);
			this.textBoxDocumentPath.Location = new System.Drawing.Point(94, 99);
			this.textBoxDocumentPath.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxDocumentPath.Name = "textBoxDocumentPath";
			this.textBoxDocumentPath.ReadOnly = true;
			this.textBoxDocumentPath.Size = new System.Drawing.Size(448, 20);
			this.textBoxDocumentPath.TabIndex = 9;
			this.toolTip.SetToolTip(this.textBoxDocumentPath, "Path to the plain text document that will be generated during template processing.");
			this.textBoxDocumentPath.TextChanged += new System.EventHandler(this.textBoxDocumentPath_TextChanged);
			// 
			// labelDocument
			// 
			this.labelDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelDocument.AutoSize = true;
			this.tableLayoutPanel.SetColumnSpan(this.labelDocument, 2);
			this.labelDocument.Location = new System.Drawing.Point(2, 97);
			this.labelDocument.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelDocument.Name = "labelDocument";
			this.labelDocument.Size = new System.Drawing.Size(88, 13);
			this.labelDocument.TabIndex = 10;
			this.labelDocument.Text = "Document:";
			// 
			// labelPostprocessedDocument
			// 
			this.labelPostprocessedDocument.AutoSize = true;
			this.tableLayoutPanel.SetColumnSpan(this.labelPostprocessedDocument, 2);
			this.labelPostprocessedDocument.Location = new System.Drawing.Point(3, 121);
			this.labelPostprocessedDocument.Name = "labelPostprocessedDocument";
			this.labelPostprocessedDocument.Size = new System.Drawing.Size(80, 26);
			this.labelPostprocessedDocument.TabIndex = 16;
			this.labelPostprocessedDocument.Text = "Post-processed\r\ndocument:";
			this.labelPostprocessedDocument.Visible = false;
			// 
			// buttonViewDocument
			// 
			this.buttonViewDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.buttonViewDocument, 2);
			this.buttonViewDocument.Enabled = false;
			this.buttonViewDocument.Location = new System.Drawing.Point(596, 99);
			this.buttonViewDocument.Margin = new System.Windows.Forms.Padding(2);
			this.buttonViewDocument.Name = "buttonViewDocument";
			this.buttonViewDocument.Size = new System.Drawing.Size(66, 20);
			this.buttonViewDocument.TabIndex = 11;
			this.buttonViewDocument.Text = "View";
			this.buttonViewDocument.UseVisualStyleBackColor = true;
			this.buttonViewDocument.Click += new System.EventHandler(this.buttonViewDocument_Click);
			// 
			// buttonSelectTemplate
			// 
			this.buttonSelectTemplate.Location = new System.Drawing.Point(546, 26);
			this.buttonSelectTemplate.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSelectTemplate.Name = "buttonSelectTemplate";
			this.buttonSelectTemplate.Size = new System.Drawing.Size(29, 20);
			this.buttonSelectTemplate.TabIndex = 4;
			this.buttonSelectTemplate.Text = "...";
			this.buttonSelectTemplate.UseVisualStyleBackColor = true;
			this.buttonSelectTemplate.Click += new System.EventHandler(this.buttonSelectTemplate_Click);
			// 
			// buttonSetRootPackage
			// 
			this.buttonSetRootPackage.Location = new System.Drawing.Point(546, 2);
			this.buttonSetRootPackage.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSetRootPackage.Name = "buttonSetRootPackage";
			this.buttonSetRootPackage.Size = new System.Drawing.Size(29, 20);
			this.buttonSetRootPackage.TabIndex = 1;
			this.buttonSetRootPackage.Text = ">>";
			this.buttonSetRootPackage.UseVisualStyleBackColor = true;
			this.buttonSetRootPackage.Click += new System.EventHandler(this.buttonSetRootPackage_Click);
			// 
			// textBoxTemplatePath
			// 
			this.textBoxTemplatePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.textBoxTemplatePath, 2);
			this.textBoxTemplatePath.Location = new System.Drawing.Point(94, 26);
			this.textBoxTemplatePath.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxTemplatePath.Name = "textBoxTemplatePath";
			this.textBoxTemplatePath.ReadOnly = true;
			this.textBoxTemplatePath.Size = new System.Drawing.Size(448, 20);
			this.textBoxTemplatePath.TabIndex = 3;
			this.toolTip.SetToolTip(this.textBoxTemplatePath, "Liquid template path.");
			this.textBoxTemplatePath.SizeChanged += new System.EventHandler(this.textBoxTemplatePath_SizeChanged);
			this.textBoxTemplatePath.TextChanged += new System.EventHandler(this.textBoxTemplatePath_TextChanged);
			// 
			// buttonSelectGeneratorProfile
			// 
			this.buttonSelectGeneratorProfile.Location = new System.Drawing.Point(546, 75);
			this.buttonSelectGeneratorProfile.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSelectGeneratorProfile.Name = "buttonSelectGeneratorProfile";
			this.buttonSelectGeneratorProfile.Size = new System.Drawing.Size(29, 20);
			this.buttonSelectGeneratorProfile.TabIndex = 8;
			this.buttonSelectGeneratorProfile.Text = "...";
			this.buttonSelectGeneratorProfile.UseVisualStyleBackColor = true;
			this.buttonSelectGeneratorProfile.Click += new System.EventHandler(this.buttonSelectGeneratorProfile_Click);
			// 
			// buttonSetDocument
			// 
			this.buttonSetDocument.Location = new System.Drawing.Point(546, 99);
			this.buttonSetDocument.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSetDocument.Name = "buttonSetDocument";
			this.buttonSetDocument.Size = new System.Drawing.Size(29, 20);
			this.buttonSetDocument.TabIndex = 10;
			this.buttonSetDocument.Text = "...";
			this.buttonSetDocument.UseVisualStyleBackColor = true;
			this.buttonSetDocument.Click += new System.EventHandler(this.buttonSetDocument_Click);
			// 
			// buttonVerifyTemplate
			// 
			this.buttonVerifyTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.buttonVerifyTemplate, 2);
			this.buttonVerifyTemplate.Enabled = false;
			this.buttonVerifyTemplate.Location = new System.Drawing.Point(596, 51);
			this.buttonVerifyTemplate.Margin = new System.Windows.Forms.Padding(2);
			this.buttonVerifyTemplate.Name = "buttonVerifyTemplate";
			this.buttonVerifyTemplate.Size = new System.Drawing.Size(66, 20);
			this.buttonVerifyTemplate.TabIndex = 6;
			this.buttonVerifyTemplate.Text = "Verify";
			this.buttonVerifyTemplate.UseVisualStyleBackColor = true;
			this.buttonVerifyTemplate.Click += new System.EventHandler(this.buttonVerifyTemplate_Click);
			// 
			// buttonAbort
			// 
			this.buttonAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.buttonAbort, 2);
			this.buttonAbort.Location = new System.Drawing.Point(511, 159);
			this.buttonAbort.Margin = new System.Windows.Forms.Padding(2);
			this.buttonAbort.Name = "buttonAbort";
			this.buttonAbort.Size = new System.Drawing.Size(66, 38);
			this.buttonAbort.TabIndex = 14;
			this.buttonAbort.Text = "Abort";
			this.buttonAbort.UseVisualStyleBackColor = true;
			this.buttonAbort.Visible = false;
			this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
			// 
			// buttonGenerateDocument
			// 
			this.buttonGenerateDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.buttonGenerateDocument, 2);
			this.buttonGenerateDocument.Enabled = false;
			this.buttonGenerateDocument.Location = new System.Drawing.Point(596, 159);
			this.buttonGenerateDocument.Margin = new System.Windows.Forms.Padding(2);
			this.buttonGenerateDocument.Name = "buttonGenerateDocument";
			this.buttonGenerateDocument.Size = new System.Drawing.Size(66, 38);
			this.buttonGenerateDocument.TabIndex = 14;
			this.buttonGenerateDocument.Text = "Generate";
			this.buttonGenerateDocument.UseVisualStyleBackColor = true;
			this.buttonGenerateDocument.Click += new System.EventHandler(this.buttonGenerateDocument_Click);
			// 
			// labelTemplateDescription
			// 
			this.labelTemplateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTemplateDescription.AutoEllipsis = true;
			this.tableLayoutPanel.SetColumnSpan(this.labelTemplateDescription, 2);
			this.labelTemplateDescription.Location = new System.Drawing.Point(95, 49);
			this.labelTemplateDescription.Name = "labelTemplateDescription";
			this.labelTemplateDescription.Size = new System.Drawing.Size(446, 13);
			this.labelTemplateDescription.TabIndex = 14;
			// 
			// comboBoxRecentlyUsedTemplates
			// 
			this.comboBoxRecentlyUsedTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRecentlyUsedTemplates.DropDownWidth = 654;
			this.comboBoxRecentlyUsedTemplates.Enabled = false;
			this.comboBoxRecentlyUsedTemplates.Location = new System.Drawing.Point(74, 26);
			this.comboBoxRecentlyUsedTemplates.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxRecentlyUsedTemplates.Name = "comboBoxRecentlyUsedTemplates";
			this.comboBoxRecentlyUsedTemplates.Size = new System.Drawing.Size(16, 21);
			this.comboBoxRecentlyUsedTemplates.TabIndex = 2;
			this.comboBoxRecentlyUsedTemplates.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRecentlyUsedTemplates_SelectionChangeCommitted);
			// 
			// textBoxPostprocessedDocumentPath
			// 
			this.textBoxPostprocessedDocumentPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.textBoxPostprocessedDocumentPath, 2);
			this.textBoxPostprocessedDocumentPath.Location = new System.Drawing.Point(94, 123);
			this.textBoxPostprocessedDocumentPath.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxPostprocessedDocumentPath.Name = "textBoxPostprocessedDocumentPath";
			this.textBoxPostprocessedDocumentPath.ReadOnly = true;
			this.textBoxPostprocessedDocumentPath.Size = new System.Drawing.Size(448, 20);
			this.textBoxPostprocessedDocumentPath.TabIndex = 12;
			this.toolTip.SetToolTip(this.textBoxPostprocessedDocumentPath, "Path to the post-processed document (usually HTML, PDF or DOCX) that is the result of the post-processing. The value dependes on the selected generator profile.");
			this.textBoxPostprocessedDocumentPath.Visible = false;
			// 
			// buttonViewPostprocessedDocument
			// 
			this.buttonViewPostprocessedDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel.SetColumnSpan(this.buttonViewPostprocessedDocument, 2);
			this.buttonViewPostprocessedDocument.Enabled = false;
			this.buttonViewPostprocessedDocument.Location = new System.Drawing.Point(596, 123);
			this.buttonViewPostprocessedDocument.Margin = new System.Windows.Forms.Padding(2);
			this.buttonViewPostprocessedDocument.Name = "buttonViewPostprocessedDocument";
			this.buttonViewPostprocessedDocument.Size = new System.Drawing.Size(66, 20);
			this.buttonViewPostprocessedDocument.TabIndex = 13;
			this.buttonViewPostprocessedDocument.Text = "View";
			this.buttonViewPostprocessedDocument.UseVisualStyleBackColor = true;
			this.buttonViewPostprocessedDocument.Visible = false;
			this.buttonViewPostprocessedDocument.Click += new System.EventHandler(this.buttonViewPostprocessedDocument_Click);
			// 
			// panelPlaceholder
			// 
			this.panelPlaceholder.Location = new System.Drawing.Point(546, 123);
			this.panelPlaceholder.Margin = new System.Windows.Forms.Padding(2);
			this.panelPlaceholder.Name = "panelPlaceholder";
			this.panelPlaceholder.Size = new System.Drawing.Size(29, 20);
			this.panelPlaceholder.TabIndex = 19;
			// 
			// labelProgress
			// 
			this.labelProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelProgress.Location = new System.Drawing.Point(95, 157);
			this.labelProgress.Name = "labelProgress";
			this.labelProgress.Size = new System.Drawing.Size(411, 42);
			this.labelProgress.TabIndex = 20;
			// 
			// groupBoxOutput
			// 
			this.groupBoxOutput.Controls.Add(this.textBoxOutput);
			this.groupBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxOutput.Location = new System.Drawing.Point(0, 0);
			this.groupBoxOutput.Name = "groupBoxOutput";
			this.groupBoxOutput.Size = new System.Drawing.Size(664, 266);
			this.groupBoxOutput.TabIndex = 15;
			this.groupBoxOutput.TabStop = false;
			this.groupBoxOutput.Text = "Details";
			// 
			// textBoxOutput
			// 
			this.textBoxOutput.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxOutput.Location = new System.Drawing.Point(3, 16);
			this.textBoxOutput.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxOutput.Multiline = true;
			this.textBoxOutput.Name = "textBoxOutput";
			this.textBoxOutput.ReadOnly = true;
			this.textBoxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxOutput.Size = new System.Drawing.Size(658, 247);
			this.textBoxOutput.TabIndex = 15;
			this.textBoxOutput.TabStop = false;
			// 
			// FormDocumentGenerator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(664, 479);
			this.ControlBox = false;
			this.Controls.Add(this.splitContainer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "FormDocumentGenerator";
			this.Text = "Document generator";
			this.Load += new System.EventHandler(this.FormDocumentGenerator_Load);
			this.Shown += new System.EventHandler(this.FormDocumentGenerator_Shown);
			this.VisibleChanged += new System.EventHandler(this.FormDocumentGenerator_VisibleChanged);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.groupBoxOutput.ResumeLayout(false);
			this.groupBoxOutput.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.TextBox textBoxOutput;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Label labelRootPackage;
		private System.Windows.Forms.Label labelTemplate;
		private System.Windows.Forms.Label labelDocument;
		private System.Windows.Forms.Button buttonGenerateDocument;
		private System.Windows.Forms.Label labelGeneratorProfile;
		private System.Windows.Forms.Button buttonSelectTemplate;
		private System.Windows.Forms.Button buttonSetDocument;
		private System.Windows.Forms.TextBox textBoxTemplatePath;
		private System.Windows.Forms.Button buttonEditTemplate;
		private System.Windows.Forms.Button buttonVerifyTemplate;
		private System.Windows.Forms.TextBox textBoxDocumentPath;
		private System.Windows.Forms.TextBox textBoxRootPackage;
		private System.Windows.Forms.Button buttonAbort;
		private System.Windows.Forms.TextBox textBoxGeneratorProfilePath;
		private System.Windows.Forms.Button buttonSelectGeneratorProfile;
		private System.Windows.Forms.Button buttonSetRootPackage;
		private System.Windows.Forms.Button buttonViewDocument;
		private System.Windows.Forms.ComboBox comboBoxRecentlyUsedTemplates;
		private System.Windows.Forms.Label labelTemplateDescription;
		private System.Windows.Forms.Label labelProgressCaption;
		private System.Windows.Forms.Label labelPostprocessedDocument;
		private System.Windows.Forms.TextBox textBoxPostprocessedDocumentPath;
		private System.Windows.Forms.Button buttonViewPostprocessedDocument;
		private System.Windows.Forms.GroupBox groupBoxOutput;
		private System.Windows.Forms.Panel panelPlaceholder;
		private System.Windows.Forms.Label labelProgress;
		private System.Windows.Forms.ToolTip toolTip;
	}
}
