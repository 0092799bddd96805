namespace trayBlueADL2WEB
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblAppVersion;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// This is the only version string the dialog shows. lblAppVersion reads "0.0.0" until the
		/// constructor copies this value in.
		/// </summary>
		private string AppVersion = "1.2.2";
		private System.ComponentModel.Container components = null;

		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This must come after InitializeComponent, because lblAppVersion is null until that
			// method creates it.
			lblAppVersion.Text = AppVersion;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(About));
			this.btnClose = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblAppVersion = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(256, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 96);
			this.label1.TabIndex = 2;
			this.label1.Text = "This system tray application is a necessary component of the BRAVIBEX Passive Software Suite.\r\n\r\nThis application is responsible for pushing your vehicle data to the " +
				"WEB.\r\n\r\n";
			// 
			// lblAppVersion
			// 
			this.lblAppVersion.Location = new System.Drawing.Point(144, 96);
			this.lblAppVersion.Name = "lblAppVersion";
			this.lblAppVersion.TabIndex = 63;
			this.lblAppVersion.Text = "0.0.0";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 62;
			this.label2.Text = "BRAVIBEX Passive Uploader";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(320, 120);
			this.label3.TabIndex = 64;
			this.label3.Text = "Copyright 2006 All Rights Reserved\r\n\r\nWarning: This computer program is protecte" +
				"d by copyright law and international treaties.\r\n\r\nSupport at www.fleet-support.ex" +
				"ample\r\n\r\nEmail: support@fleet-support.example";
			// 
			// About
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 243);
			this.ControlBox = false;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblAppVersion);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Hiding leaves the form object alive, so the same instance can be shown again. Its
			// resources are released only through Dispose.
			this.Hide();
		}
	}
}
