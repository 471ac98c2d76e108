namespace Peldara.Timetracker
{
	using Peldara.Timetracker.PeldaraGlobal;
	using System;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// The main window: the navigator holds the owner's projects and the activities in each.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region " Class ATTRIBUTES "
		internal frmdbAccess dbAccess;
		internal System.Windows.Forms.TreeView tvActivity;
		private Peldara.Timetracker.DotrLogon dotrLogon1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion " Class ATTRIBUTES "

		public frmMain()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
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

		#region " Windows Form Designer generated code "
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tvActivity = new System.Windows.Forms.TreeView();
			this.dotrLogon1 = new Peldara.Timetracker.DotrLogon(this.components);
			this.SuspendLayout();
			// 
			// tvActivity
			// 
			this.tvActivity.HideSelection = false;
			this.tvActivity.Location = new System.Drawing.Point(8, 8);
			this.tvActivity.Name = "tvActivity";
			this.tvActivity.Size = new System.Drawing.Size(240, 400);
			this.tvActivity.TabIndex = 0;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 416);
			this.Controls.Add(this.tvActivity);
			this.Name = "frmMain";
			this.Text = "Great Budget Time Tracker";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.ResumeLayout(false);

		}
		#endregion " Windows Form Designer generated code "

		/// <summary>
		/// The logged-on user owns the data, which lives in the data folder kept in the registry,
		/// or else in the program's own folder. A database that is not there yet is made with the
		/// owner's default data.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			TimeTrackerGlobal.userName = dotrLogon1.WhoIsLoggedOn();

			DotrRegistry registry = new DotrRegistry();
			if(registry.PathData == null)
			{
				registry.PathData = Application.StartupPath;
				registry.SetProgramRegistryValues();
			}

			bool isNew = !File.Exists(Path.Combine(registry.PathData, TimeTrackerGlobal.DBname));
			dbAccess = new frmdbAccess(registry.PathData, TimeTrackerGlobal.DBname, TimeTrackerGlobal.userName);
			if(isNew)
			{
				dbAccess.CreateDatabase();
				dbAccess.CreateTables();
				dbAccess.GetDefaultData(TimeTrackerGlobal.userName);
			}

			dbAccess.LoadOrganizeData();
			dbAccess.LoadDataToTree(tvActivity, TimeTrackerGlobal.userName);
		}
	}
}
