/*
 * Form for the sync interval in minutes: the constructor fills the box from Auth.GetSyncInterval,
 * Save parses the text and writes it with Auth.SetSyncInterval before closing, and Cancel closes
 * without writing anything.
 */
namespace trayBlueADL2WEB
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Shows the sync interval in minutes and stores a new one. SystemTray reads it at the next
	/// sync.
	/// </summary>
	public class SyncInterval : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMinutes;
		private System.Windows.Forms.TextBox txtMinutes;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public SyncInterval()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The box shows -1 when GetSyncInterval cannot reach the database.
			txtMinutes.Text = Auth.GetSyncInterval().ToString();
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
			this.lblMinutes = new System.Windows.Forms.Label();
			this.txtMinutes = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMinutes
			// 
			this.lblMinutes.Location = new System.Drawing.Point(8, 16);
			this.lblMinutes.Name = "lblMinutes";
			this.lblMinutes.Size = new System.Drawing.Size(120, 23);
			this.lblMinutes.TabIndex = 3;
			this.lblMinutes.Text = "Sync every (minutes)";
			// 
			// txtMinutes
			// 
			this.txtMinutes.Location = new System.Drawing.Point(136, 16);
			this.txtMinutes.Name = "txtMinutes";
			this.txtMinutes.Size = new System.Drawing.Size(64, 20);
			this.txtMinutes.TabIndex = 0;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(40, 48);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(125, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SyncInterval
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(216, 83);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtMinutes);
			this.Controls.Add(this.lblMinutes);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SyncInterval";
			this.Text = "Set Sync Interval";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			int minutes;
			try
			{
				// int.Parse throws on empty text, non-digits or a value beyond Int32, and all of
				// these end at the message below; zero and negative whole numbers pass and are
				// stored.
				minutes = int.Parse(txtMinutes.Text);
			}
			catch (Exception)
			{
				MessageBox.Show("Enter the interval as a whole number of minutes.", this.Text);
				return;
			}
			Auth.SetSyncInterval(minutes);
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
