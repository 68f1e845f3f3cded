using LicenseKeyManagement;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RepoDoc
{
	/// <summary>
	/// Program information and the license state. A view of the main window, and a dialog of its own for the add-in.
	/// </summary>
	public class FormAbout : Form
	{
		private Label labelTitle;
		private Label labelVersion;
		private Label labelDescription;
		private Label labelCopyright;
		private Label labelCustomerID;
		private Label labelLicense;

		public FormAbout()
		{
			InitializeComponent();
			labelTitle.Text = ProgramInfo.AssemblyTitle;
			labelVersion.Text = "Version " + ProgramInfo.AssemblyVersion;
			labelDescription.Text = ProgramInfo.AssemblyDescription;
			labelCopyright.Text = ProgramInfo.AssemblyCopyright;
		} // FormAbout

		/// <summary>
		/// The license state may change while RepoDoc runs, so it is read whenever the view is shown.
		/// </summary>
		private void FormAbout_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				labelCustomerID.Text = "Customer ID: " + ApplicationSettings.CustomerID;
				LicenseKey key = LicenseKeyEngine.StoredLicenseKey;
				labelLicense.Text = key == null ? "No license key is stored." : "License key is valid until " + key.ExpirationDate.ToShortDateString() + ".";
			}
		} // FormAbout_VisibleChanged

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			labelTitle = new Label();
			labelVersion = new Label();
			labelDescription = new Label();
			labelCopyright = new Label();
			labelCustomerID = new Label();
			labelLicense = new Label();
			SuspendLayout();
			// 
			// labelTitle
			// 
			labelTitle.AutoSize = true;
			labelTitle.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
			labelTitle.Location = new Point(12, 12);
			labelTitle.Name = "labelTitle";
			// 
			// labelVersion
			// 
			labelVersion.AutoSize = true;
			labelVersion.Location = new Point(12, 48);
			labelVersion.Name = "labelVersion";
			// 
			// labelDescription
			// 
			labelDescription.Location = new Point(12, 72);
			labelDescription.Name = "labelDescription";
			labelDescription.Size = new Size(420, 40);
			// 
			// labelCopyright
			// 
			labelCopyright.AutoSize = true;
			labelCopyright.Location = new Point(12, 116);
			labelCopyright.Name = "labelCopyright";
			// 
			// labelCustomerID
			// 
			labelCustomerID.AutoSize = true;
			labelCustomerID.Location = new Point(12, 152);
			labelCustomerID.Name = "labelCustomerID";
			// 
			// labelLicense
			// 
			labelLicense.AutoSize = true;
			labelLicense.Location = new Point(12, 176);
			labelLicense.Name = "labelLicense";
			// 
			// FormAbout
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(444, 210);
			Controls.Add(labelTitle);
			Controls.Add(labelVersion);
			Controls.Add(labelDescription);
			Controls.Add(labelCopyright);
			Controls.Add(labelCustomerID);
			Controls.Add(labelLicense);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormAbout";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "About";
			VisibleChanged += new EventHandler(FormAbout_VisibleChanged);
			ResumeLayout(false);
			PerformLayout();
		} // InitializeComponent
	} // FormAbout
} // RepoDoc
