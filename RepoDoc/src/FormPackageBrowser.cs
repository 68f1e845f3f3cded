using log4net;
using RepositoryAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace RepoDoc
{
	/// <summary>
	/// Gives an overview over the structure of models in the Repository, which is contained in the database
	/// specified in the AppConfig.
	/// </summary>
	internal class FormPackageBrowser : Form
	{
		/// <summary>
		/// Logging facility (Log4Net), shared by most components in RepoDoc application and RepoDocLib library.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Reference to the main form
		/// </summary>
		private FormMain FMain;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		private TreeView treeViewPackages;
		private TableLayoutPanel tableLayoutPanel;
		private Label labelConnectionString;
		private TextBox textBoxConnectionString;
		private Label labelRootPackage;
		private TextBox textBoxRootPackage;
		private Button buttonSetNewRootPackage;
		private SplitContainer splitContainer;

		/// <summary>
		/// Constructor with dependency injection
		/// </summary>
		/// <param name="fmain">main form</param>
		/// <exception cref="ArgumentNullException">if fmain is null</exception>
		internal FormPackageBrowser(FormMain fmain)
		{
			InitializeComponent();

			FMain = fmain ?? throw new ArgumentNullException(nameof(fmain));
		} // FormPackageBrowser

		/// <summary>
		/// Highlights the root package (bold font instead of regular) when displaying model packages.
		/// </summary>
		/// <param name="nodeCollection">A node collection with model packages</param>
		/// <param name="rootPackageGUID">the GUID of the root package to be highlighted</param>
		private void highlightRootPackage(TreeNodeCollection nodeCollection, string rootPackageGUID)
		{
			// Null means start at the top-level nodes. Recursive calls pass each node's child
			// collection.
			if (nodeCollection == null)
			{
				nodeCollection = treeViewPackages.Nodes;
			}
			foreach (TreeNode node in nodeCollection)
			{
				// Nodes with a null Tag, such as the "Loading..." placeholder, always get the
				// regular font.
				if (node.Tag != null && ((TreeNodeTag)node.Tag).PackageGUID == rootPackageGUID)
				{
					node.NodeFont = new Font(treeViewPackages.Font, FontStyle.Bold);
				}
				else
				{
					node.NodeFont = new Font(treeViewPackages.Font, FontStyle.Regular);
				}
				// Reassigning Text makes the tree view remeasure the node, so a label that has
				// just turned bold is not clipped.
				node.Text = node.Text ?? "";
				highlightRootPackage(node.Nodes, rootPackageGUID);
			}
		} // highlightRootPackage

		/// <summary>
		/// Loaded the form. Establishes Data Binding for highlighting of root package as well
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		private void FormPackageBrowser_Load(object sender, EventArgs e)
		{
			if (FMain.Repository != null)
			{
				textBoxConnectionString.Text = FMain.Repository.ConnectionString;
			}
			else
			{
				textBoxConnectionString.Text = "None";
			}
			// Formatting is enabled, so the Format handler runs each time FormMain raises
			// PropertyChanged for RootPackage.
			Binding binding = new Binding("Text", FMain, "RootPackage", true, DataSourceUpdateMode.OnPropertyChanged);
			binding.Format += (s, args) =>
			{
				if (args.Value != null)
				{
					highlightRootPackage(null, ((EAPackage)args.Value).GUID);
				}
				// Displays the name, a space, then the GUID, or "None" when there is no root. This
				// is the same text VisibleChanged writes.
				args.Value = args.Value != null ? ((EAPackage)args.Value).Name + " " + ((EAPackage)args.Value).GUID : "None";
			};
			textBoxRootPackage.DataBindings.Add(binding);
		} // FormPackageBrowser_Load

		/// <summary>
		/// Set a new root package by pressing a particular button
		/// </summary>
		/// <param name="sender">button object</param>
		/// <param name="e">not used</param>
		private void buttonSetNewRootPackage_Click(object sender, EventArgs e)
		{
			// The button is only enabled after AfterSelect reports a node, so SelectedNode is
			// expected to be non-null here.
			FMain.RootPackage = FMain.Repository.GetPackageByGUID(((TreeNodeTag)treeViewPackages.SelectedNode.Tag).PackageGUID);
		} // buttonSetNewRootPackage_Click

		/// <summary>
		/// Adds all model packages to the tree view. This allows one to select a new root package, which makes
		/// the hierarchy visible.
		/// </summary>
		private void AddPackagesToTreeView(TreeNodeCollection nodeCollection, IReadOnlyList<EAPackage> packageList)
		{
			for (var i = 0; i < packageList.Count; i++)
			{
				EAPackage package = packageList[i];
				TreeNode node = new TreeNode();
				// Leaf packages keep only their GUID. Packages with children keep the object, so
				// their children can be listed when the node is first expanded.
				if (package.Packages.Count == 0)
				{
					node.Tag = new TreeNodeTag(package.GUID);
				}
				else
				{
					node.Tag = new TreeNodeTag(package); // with tag, the package needs to be preloaded, including Packages
					// The placeholder child makes the tree draw an expand glyph. BeforeExpand
					// removes it.
					node.Nodes.Add("Loading..."); // puts the little expand symbol on the bullet, for usability
				}
				ContextMenuStrip menuStrip = new ContextMenuStrip();
				menuStrip.Items.Add("Set as new root");
				menuStrip.Items.Add("Copy GUID " + package.GUID + " to clipboard");
				menuStrip.ItemClicked += NodeMenuStrip_ItemClicked;
				// The menu's Tag records its node, so the shared click handler knows which node
				// was right-clicked.
				menuStrip.Tag = node;
				node.ContextMenuStrip = menuStrip;
				nodeCollection.Add(node);
				// New nodes are bolded here because highlightRootPackage only covers nodes that
				// existed when the root last changed.
				if (FMain.RootPackage != null && package.GUID == FMain.RootPackage.GUID)
				{
					node.NodeFont = new Font(treeViewPackages.Font, FontStyle.Bold);
				}
				else
				{
					node.NodeFont = new Font(treeViewPackages.Font, FontStyle.Regular);
				}
				node.Text = package.Name;
			}
		} // AddPackagesToTreeView

		/// <summary>
		/// When a particular option is selected in the context menu (triggered by the right mouse button) of a package
		/// scribed in the tree view, then act appropriately. This does not include the expand function, which is
		/// handled by the tree view in a standard way.
		/// </summary>
		/// <param name="sender">menu strip</param>
		/// <param name="e">what item was selected</param>
		private void NodeMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			TreeNode node = (TreeNode)((ContextMenuStrip)sender).Tag;
			treeViewPackages.SelectedNode = node;
			try
			{
				// Dispatch depends on the menu item text. Renaming "Set as new root" so it no
				// longer starts with "Set" would send clicks to the clipboard branch.
				if (e.ClickedItem.Text.StartsWith("Set"))
				{
					FMain.RootPackage = FMain.Repository.GetPackageByGUID(((TreeNodeTag)node.Tag).PackageGUID);
				}
				else
				{
					Clipboard.SetText(((TreeNodeTag)node.Tag).PackageGUID);
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
		} // NodeMenuStrip_ItemClicked

		/// <summary>
		/// Initialization upon becoming visible: display the model packages of the Repository in the package tree
		/// view if not already occurred, and show the root package in the text box.
		/// </summary>
		private void FormPackageBrowser_VisibleChanged(object sender, EventArgs e)
		{
			Form form = (Form)sender;
			// VisibleChanged also fires when the view is hidden. Only showing it needs work.
			if (form.Visible)
			{
				if (FMain.RootPackage != null)
				{
					textBoxRootPackage.Text = FMain.RootPackage.Name + " " + FMain.RootPackage.GUID;
				}
				else
				{
					textBoxRootPackage.Text = "None";
				}
				// Only do this once
				if (treeViewPackages.Nodes.Count == 0)
				{
					// An empty tree triggers loading. If GetModels throws or returns no models,
					// loading is tried again the next time the view is shown.
					try
					{
						AddPackagesToTreeView(treeViewPackages.Nodes, FMain.Repository.GetModels());
					}
					catch (Exception ex)
					{
						log.Error(ex);
					}
				}
			}
		} // FormPackageBrowser_VisibleChanged

		/// <summary>
		/// Lazy loading of tree nodes (where applicable). We are loading packages only where they are
		/// expanded, and then only once expanded nodes at a time.
		/// </summary>
		/// <param name="sender">not used</param>
		/// <param name="e">node</param>
		private void treeViewPackages_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			TreeNode node = e.Node;
			TreeNodeTag tag = (TreeNodeTag)node.Tag;
			// A non-null Package marks a node whose children have not been added yet. It is
			// cleared after loading, so expanding again does not add the children twice.
			if (tag.Package != null)
			{
				try
				{
					AddPackagesToTreeView(node.Nodes, tag.Package.Packages);
					// The placeholder is at index 0 because the real children were appended after
					// it.
					node.Nodes.RemoveAt(0);
					tag.Package = null; // mark as done
				}
				catch (Exception ex)
				{
					log.Error(ex);
				}
			}
		} // treeViewPackages_BeforeExpand

		private void treeViewPackages_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The button stays disabled when no node is selected.
			buttonSetNewRootPackage.Enabled = e.Node != null;
		} // treeViewPackages_AfterSelect

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			treeViewPackages = new TreeView();
			tableLayoutPanel = new TableLayoutPanel();
			textBoxRootPackage = new TextBox();
			labelConnectionString = new Label();
			textBoxConnectionString = new TextBox();
			labelRootPackage = new Label();
			buttonSetNewRootPackage = new Button();
			splitContainer = new SplitContainer();
			tableLayoutPanel.SuspendLayout();
			((ISupportInitialize)splitContainer).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			SuspendLayout();
			// 
			// treeViewPackages
			// 
			treeViewPackages.Dock = DockStyle.Fill;
			treeViewPackages.HideSelection = false;
			treeViewPackages.Location = new Point(0, 0);
			treeViewPackages.Margin = new Padding(2);
			treeViewPackages.Name = "treeViewPackages";
			treeViewPackages.Size = new Size(664, 411);
			treeViewPackages.TabIndex = 0;
			treeViewPackages.BeforeExpand += new TreeViewCancelEventHandler(treeViewPackages_BeforeExpand);
			treeViewPackages.AfterSelect += new TreeViewEventHandler(treeViewPackages_AfterSelect);
			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.ColumnCount = 3;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel.Controls.Add(textBoxRootPackage, 1, 1);
			tableLayoutPanel.Controls.Add(labelConnectionString, 0, 0);
			tableLayoutPanel.Controls.Add(textBoxConnectionString, 1, 0);
			tableLayoutPanel.Controls.Add(labelRootPackage, 0, 1);
			tableLayoutPanel.Controls.Add(buttonSetNewRootPackage, 2, 1);
			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.Location = new Point(0, 0);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 2;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			tableLayoutPanel.Size = new Size(664, 64);
			tableLayoutPanel.TabIndex = 1;
			// 
			// textBoxRootPackage
			// 
			textBoxRootPackage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxRootPackage.Location = new Point(100, 34);
			textBoxRootPackage.Margin = new Padding(2);
			textBoxRootPackage.Name = "textBoxRootPackage";
			textBoxRootPackage.ReadOnly = true;
			textBoxRootPackage.Size = new Size(424, 20);
			textBoxRootPackage.TabIndex = 4;
			// 
			// labelConnectionString
			// 
			labelConnectionString.AutoSize = true;
			labelConnectionString.Location = new Point(3, 0);
			labelConnectionString.Name = "labelConnectionString";
			labelConnectionString.Size = new Size(92, 13);
			labelConnectionString.TabIndex = 1;
			labelConnectionString.Text = "Connection string:";
			// 
			// textBoxConnectionString
			// 
			textBoxConnectionString.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tableLayoutPanel.SetColumnSpan(textBoxConnectionString, 2);
			textBoxConnectionString.Location = new Point(100, 2);
			textBoxConnectionString.Margin = new Padding(2);
			textBoxConnectionString.Name = "textBoxConnectionString";
			textBoxConnectionString.ReadOnly = true;
			textBoxConnectionString.Size = new Size(562, 20);
			textBoxConnectionString.TabIndex = 2;
			// 
			// labelRootPackage
			// 
			labelRootPackage.AutoSize = true;
			labelRootPackage.Location = new Point(3, 32);
			labelRootPackage.Name = "labelRootPackage";
			labelRootPackage.Size = new Size(78, 13);
			labelRootPackage.TabIndex = 3;
			labelRootPackage.Text = "Root package:";
			// 
			// buttonSetNewRootPackage
			// 
			buttonSetNewRootPackage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			buttonSetNewRootPackage.AutoSize = true;
			buttonSetNewRootPackage.Enabled = false;
			buttonSetNewRootPackage.Location = new Point(528, 34);
			buttonSetNewRootPackage.Margin = new Padding(2);
			buttonSetNewRootPackage.Name = "buttonSetNewRootPackage";
			buttonSetNewRootPackage.Size = new Size(134, 23);
			buttonSetNewRootPackage.TabIndex = 5;
			buttonSetNewRootPackage.Text = "Set selected as new root";
			buttonSetNewRootPackage.UseVisualStyleBackColor = true;
			buttonSetNewRootPackage.Click += new EventHandler(buttonSetNewRootPackage_Click);
			// 
			// splitContainer
			// 
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.FixedPanel = FixedPanel.Panel1;
			splitContainer.IsSplitterFixed = true;
			splitContainer.Location = new Point(0, 0);
			splitContainer.Name = "splitContainer";
			splitContainer.Orientation = Orientation.Horizontal;
			splitContainer.Panel1.Controls.Add(tableLayoutPanel);
			splitContainer.Panel2.Controls.Add(treeViewPackages);
			splitContainer.Size = new Size(664, 479);
			splitContainer.SplitterDistance = 64;
			splitContainer.TabIndex = 2;
			// 
			// FormPackageBrowser
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(664, 479);
			ControlBox = false;
			Controls.Add(splitContainer);
			FormBorderStyle = FormBorderStyle.None;
			Margin = new Padding(2);
			Name = "FormPackageBrowser";
			Text = "Package browser";
			Load += new EventHandler(FormPackageBrowser_Load);
			VisibleChanged += new EventHandler(FormPackageBrowser_VisibleChanged);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer).EndInit();
			splitContainer.ResumeLayout(false);
			ResumeLayout(false);
		} // InitializeComponent
	} // FormPackageBrowser

	/// <summary>
	/// Tag for the package tree view node
	/// </summary>
	internal class TreeNodeTag
	{
		/// <summary>
		/// Non-null only until the node's children have been added to the tree. After that it is
		/// set to null.
		/// </summary>
		internal EAPackage Package { get; set; }

		internal string PackageGUID { get; private set; }

		/// <summary>
		/// prevent this being called
		/// </summary>
		private TreeNodeTag() { }

		/// <summary>
		/// Use when all details are loaded
		/// </summary>
		internal TreeNodeTag(EAPackage package)
		{
			if (package is null)
			{
				throw new ArgumentNullException(nameof(package));
			}
			Package = package;
			// The GUID is copied here, so it remains available after Package is cleared.
			PackageGUID = Package.GUID;
		}

		/// <summary>
		/// alternative constructor with package ID only (if not all details are available)
		/// </summary>
		internal TreeNodeTag(string packageGUID)
		{
			if (packageGUID is null)
			{
				throw new ArgumentNullException(nameof(packageGUID));
			}
			this.PackageGUID = packageGUID;
		}
	}
} // RepoDoc
