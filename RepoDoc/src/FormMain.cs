using log4net;
using RepositoryAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace RepoDoc
{
	/// <summary>
	/// Implementation of the main window / form (RepoDoc.exe).
	/// This includes all tabs; particularly, the ProfileEditor, PackageBrowser, and DocumentGenerator are always there for preserving
	/// decisions across invocations.
	/// </summary>
	public class FormMain : Form, INotifyPropertyChanged
	{
		/// <summary>
		/// Logging facility (Log4Net), shared by most components in RepoDoc application and RepoDocLib library.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Announces property changes. RootPackage is such a property.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Announces changes of RootPackage in the PropertyNameChanged pattern, which Mono's data binding listens to.
		/// </summary>
		public event EventHandler RootPackageChanged;

		/// <summary>
		/// Backing store for the root package
		/// </summary>
		private EAPackage _RootPackage;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		private SplitContainer splitContainerMain;
		private ImageList imageListMain;
		internal ListView listViewMain;

		/// <summary>
		/// Informs about property changes. This will inform listeners about the change of RootPackage.
		/// </summary>
		/// <param name="propertyName">name of the changed property</param>
		private void NotifyPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		/// <summary>
		/// Convenience property for accessing the FormDocumentGenerator view.
		/// </summary>
		internal FormDocumentGenerator FDocumentGenerator
		{
			get
			{
				// Returns the first nav item whose Tag is a FormDocumentGenerator, or null if no
				// item carries one. The constructor dereferences the result, so such an item must
				// exist by then.
				foreach (ListViewItem item in listViewMain.Items)
				{
					if (item.Tag is FormDocumentGenerator)
					{
						return item.Tag as FormDocumentGenerator;
					}
				}
				return null;
			} // get
		} // FDocumentGenerator

		/// <summary>
		/// Convenience property for accessing the FormProfileEditor view.
		/// </summary>
		internal FormProfileEditor FProfileEditor
		{
			get
			{
				foreach (ListViewItem item in listViewMain.Items)
				{
					if (item.Tag is FormProfileEditor)
					{
						return item.Tag as FormProfileEditor;
					}
				}
				return null;
			} // get
		} // FProfileEditor

		/// <summary>
		/// Convenience property for accessing the FormPackageBrowser view.
		/// </summary>
		internal FormPackageBrowser FPackageBrowser
		{
			get
			{
				foreach (ListViewItem item in listViewMain.Items)
				{
					if (item.Tag is FormPackageBrowser)
					{
						return item.Tag as FormPackageBrowser;
					}
				}
				return null;
			} // get
		} // FPackageBrowser

		/// <summary>
		/// Adapter to the EA Repository using the RepositoryAccess library.
		/// </summary>
		internal EARepository Repository { get; private set; }

		/// <summary>
		/// The EA package, whose contents will be documented.
		/// </summary>
		public EAPackage RootPackage
		{
			get { return _RootPackage; }
			internal set
			{
				// Notify only on a real change, so the bound text box does not reformat and
				// re-highlight for nothing.
				if (value != _RootPackage)
				{
					_RootPackage = value;
					// Updates dependent widgets
					NotifyPropertyChanged();
					RootPackageChanged?.Invoke(this, EventArgs.Empty);
				}
			} // set
		} // RootPackage

		/// <summary>
		/// List of model packages contained in the opened Repository
		/// </summary>
		internal IReadOnlyList<EAPackage> Models { get; private set; }

		/// <summary>
		/// Runs once per process, before the first FormMain is built. CreateDirectory does nothing
		/// if the folder already exists, so this is safe on every start.
		/// </summary>
		static FormMain()
		{
			Directory.CreateDirectory(ProgramInfo.LocalApplicationDataFolder);
			Directory.CreateDirectory(ProgramInfo.CommonApplicationDataFolder);
		} // FormMain

		/// <summary>
		/// RepoDoc.exe: the repository in the database that the config names.
		/// </summary>
		public FormMain() : this(ConfigurationManager.ConnectionStrings["EARepository"].ConnectionString)
		{
		} // FormMain

		/// <summary>
		/// The add-in: EA's open repository, with the package selected in EA (if any) as root package.
		/// </summary>
		public FormMain(EA.Repository repository, string packageGuid) : this(repository.ConnectionString)
		{
			if (packageGuid != null && Repository.IsConnected())
			{
				RootPackage = Repository.GetPackageByGUID(packageGuid);
			}
		} // FormMain

		internal FormMain(string connectionString)
		{
			InitializeComponent();
			Repository = new EARepository(connectionString);

			// Must come after InitializeComponent, because the F* properties search the nav items
			// and return null before those exist.
			FDocumentGenerator.PackageBrowser = FPackageBrowser;
			FDocumentGenerator.ProfileEditor = FProfileEditor;
			FProfileEditor.PackageBrowser = FPackageBrowser;
		} // FormMain

		/// <summary>
		/// Starts with the first view selected: the DocumentGenerator
		/// </summary>
		/// <param name="sender">identical to this object</param>
		/// <param name="e">EventArgs</param>
		private void FormMain_Load(object sender, EventArgs e)
		{
			// Selecting the first item raises ItemSelectionChanged, which shows that view and
			// hides the others. At least one item must exist.
			listViewMain.Items[0].Selected = true;
		} // FormMain_Load

		/// <summary>
		/// Called when one of the nav bar items are clicked. The default selectable includes the Document Generator,
		/// Profile Editor, and Package Browser -- but e.g. also the Window "About" entry.
		/// This shows the selected view behind the navbar.
		/// </summary>
		/// <param name="sender">listview with navbar</param>
		/// <param name="e">what item is clicked</param>
		private void listViewMain_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// With MultiSelect off, a selection change first raises a deselect event for the old
			// item. Ignoring it keeps the current view visible until the select event arrives.
			if (!e.IsSelected)
			{
				return;
			}
			// Every nav item's Tag must be a Form, otherwise this cast throws.
			foreach (ListViewItem item in listViewMain.Items)
			{
				((Form)item.Tag).Visible = item == e.Item;
			}
		} // listViewMain_ItemSelectionChanged

		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is refused while a generation or post-processing run is active, and an abort
			// is requested instead. The user has to close again once it has stopped. Both checks
			// run, so one close attempt aborts both.
			if (FDocumentGenerator.Processor != null && FDocumentGenerator.Processor.State != TemplateProcessing.TemplateProcessorState.ready)
			{
				FDocumentGenerator.Processor.RequestAbort();
				e.Cancel = true;
			}
			if (FDocumentGenerator.PostProcessor != null && !FDocumentGenerator.PostProcessor.Process.HasExited)
			{
				FDocumentGenerator.PostProcessor.Abort();
				e.Cancel = true;
			}
		} // FormMain_FormClosing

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
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
			splitContainerMain = new SplitContainer();
			listViewMain = new ListView();
			imageListMain = new ImageList(components);
			ListViewItem listViewItemDocumentGenerator = new ListViewItem("Document generator", 0);
			ListViewItem listViewItemProfileEditor = new ListViewItem("Profile editor", 1);
			ListViewItem listViewItemPackageBrowser = new ListViewItem("Package browser", 2);
			ListViewItem listViewItemSettings = new ListViewItem("Settings", 3);
			ListViewItem listViewItemAbout = new ListViewItem("About", 4);
			((ISupportInitialize)splitContainerMain).BeginInit();
			splitContainerMain.Panel1.SuspendLayout();
			splitContainerMain.SuspendLayout();
			SuspendLayout();
			// 
			// splitContainerMain
			// 
			splitContainerMain.Dock = DockStyle.Fill;
			splitContainerMain.FixedPanel = FixedPanel.Panel1;
			splitContainerMain.IsSplitterFixed = true;
			splitContainerMain.Location = new Point(0, 0);
			splitContainerMain.Margin = new Padding(2);
			splitContainerMain.Name = "splitContainerMain";
			splitContainerMain.Panel1.Controls.Add(listViewMain);
			splitContainerMain.Size = new Size(784, 561);
			splitContainerMain.SplitterDistance = 110;
			splitContainerMain.SplitterWidth = 3;
			splitContainerMain.TabIndex = 0;
			// 
			// listViewMain
			// 
			listViewMain.Dock = DockStyle.Fill;
			listViewMain.HideSelection = false;
			listViewItemDocumentGenerator.Tag = new FormDocumentGenerator(this);
			listViewItemProfileEditor.Tag = new FormProfileEditor();
			listViewItemPackageBrowser.Tag = new FormPackageBrowser(this);
			listViewItemSettings.Tag = new FormApplicationSettings();
			listViewItemAbout.Tag = new FormAbout();
			listViewMain.Items.AddRange(new ListViewItem[] { listViewItemDocumentGenerator, listViewItemProfileEditor, listViewItemPackageBrowser, listViewItemSettings, listViewItemAbout });
			// Each view is a borderless form inside the right panel.
			foreach (ListViewItem item in listViewMain.Items)
			{
				Form view = (Form)item.Tag;
				view.TopLevel = false;
				view.FormBorderStyle = FormBorderStyle.None;
				view.Dock = DockStyle.Fill;
				splitContainerMain.Panel2.Controls.Add(view);
			}
			listViewMain.LargeImageList = imageListMain;
			listViewMain.Location = new Point(0, 0);
			listViewMain.Margin = new Padding(2);
			listViewMain.MultiSelect = false;
			listViewMain.Name = "listViewMain";
			listViewMain.Size = new Size(110, 561);
			listViewMain.TabIndex = 0;
			listViewMain.UseCompatibleStateImageBehavior = false;
			listViewMain.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listViewMain_ItemSelectionChanged);
			// 
			// imageListMain
			// 
			imageListMain.ImageStream = (ImageListStreamer)resources.GetObject("imageListMain.ImageStream");
			imageListMain.Tag = "Material design icons";
			imageListMain.TransparentColor = Color.Transparent;
			imageListMain.Images.SetKeyName(0, "ic_build_black_48dp_1x.png");
			imageListMain.Images.SetKeyName(1, "ic_layers_black_48dp_1x.png");
			imageListMain.Images.SetKeyName(2, "ic_folder_open_black_48dp_1x.png");
			imageListMain.Images.SetKeyName(3, "ic_settings_black_48dp_1x.png");
			imageListMain.Images.SetKeyName(4, "ic_info_outline_black_48dp_1x.png");
			// 
			// FormMain
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(784, 561);
			Controls.Add(splitContainerMain);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Margin = new Padding(2);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(800, 600);
			Name = "FormMain";
			Text = "RepoDoc";
			StartPosition = FormStartPosition.CenterScreen;
			FormClosing += new FormClosingEventHandler(FormMain_FormClosing);
			Load += new EventHandler(FormMain_Load);
			splitContainerMain.Panel1.ResumeLayout(false);
			((ISupportInitialize)splitContainerMain).EndInit();
			splitContainerMain.ResumeLayout(false);
			ResumeLayout(false);
		} // InitializeComponent
	} // FormMain
} // RepoDoc
