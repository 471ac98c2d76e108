namespace Peldara.Timetracker
{
	using Peldara.Timetracker.PeldaraGlobal;
	using System;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// The main window: the navigator holds the owner's projects and the activities in each, and
	/// Start and Stop time a task on the activity selected there.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region " Class ATTRIBUTES "
		internal frmdbAccess dbAccess;
		internal System.Windows.Forms.TreeView tvActivity;
		internal System.Windows.Forms.TextBox txtShortDesc;
		internal System.Windows.Forms.TextBox txtDetailDesc;
		internal System.Windows.Forms.Button btnStart;
		internal System.Windows.Forms.Button btnStop;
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
			this.txtShortDesc = new System.Windows.Forms.TextBox();
			this.txtDetailDesc = new System.Windows.Forms.TextBox();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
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
			// txtShortDesc
			// 
			this.txtShortDesc.Location = new System.Drawing.Point(256, 8);
			this.txtShortDesc.Name = "txtShortDesc";
			this.txtShortDesc.Size = new System.Drawing.Size(240, 20);
			this.txtShortDesc.TabIndex = 1;
			this.txtShortDesc.Text = TimeTrackerGlobal.SHORT_DESCRIPTION_TEXT;
			// 
			// txtDetailDesc
			// 
			this.txtDetailDesc.Location = new System.Drawing.Point(256, 36);
			this.txtDetailDesc.Multiline = true;
			this.txtDetailDesc.Name = "txtDetailDesc";
			this.txtDetailDesc.Size = new System.Drawing.Size(240, 120);
			this.txtDetailDesc.TabIndex = 2;
			this.txtDetailDesc.Text = TimeTrackerGlobal.DETAIL_DESCRIPTION_TEXT;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(256, 164);
			this.btnStart.Name = "btnStart";
			this.btnStart.TabIndex = 3;
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(336, 164);
			this.btnStop.Name = "btnStop";
			this.btnStop.TabIndex = 4;
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 416);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.txtDetailDesc);
			this.Controls.Add(this.txtShortDesc);
			this.Controls.Add(this.tvActivity);
			this.Name = "frmMain";
			this.Text = "Great Budget Time Tracker";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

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

		/// <summary>
		/// Starts timing the activity selected in the navigator, a node under a project.
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			TreeNode node = tvActivity.SelectedNode;
			if(node == null || node.Level != 2)
			{
				MessageBox.Show(TimeTrackerGlobal.DataErrorMessages[0]);
				return;
			}
			TimeTrackerGlobal.sProject = node.Parent.Text;
			TimeTrackerGlobal.sActivity = node.Text;
			TimeTrackerGlobal.dtStart = DateTime.Now;
		}

		/// <summary>
		/// Stops the task and saves it. SaveActivity drops the milliseconds, so the stop must fall in
		/// a later second than the start.
		/// </summary>
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			if(TimeTrackerGlobal.sActivity == "")
			{
				MessageBox.Show(TimeTrackerGlobal.DataErrorMessages[0]);
				return;
			}
			TimeTrackerGlobal.dtStop = DateTime.Now;
			if(TimeTrackerGlobal.dtStop.Ticks / TimeSpan.TicksPerSecond <= TimeTrackerGlobal.dtStart.Ticks / TimeSpan.TicksPerSecond)
			{
				MessageBox.Show(TimeTrackerGlobal.DataErrorMessages[1]);
				return;
			}
			SaveTask();
		}

		/// <summary>
		/// A task still running when the window closes is saved.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(TimeTrackerGlobal.sActivity != "")
			{
				TimeTrackerGlobal.dtStop = DateTime.Now;
				SaveTask();
			}
		}

		/// <summary>
		/// Saves the running task, with the descriptions in the boxes, and ends it.
		/// </summary>
		private void SaveTask()
		{
			DotrTask task = new DotrTask();
			task.UserName = TimeTrackerGlobal.userName;
			task.Project = TimeTrackerGlobal.sProject;
			task.Activity = TimeTrackerGlobal.sActivity;
			task.Start = TimeTrackerGlobal.dtStart;
			task.Stop = TimeTrackerGlobal.dtStop;
			task.Title = txtShortDesc.Text;
			task.Desc = txtDetailDesc.Text;
			task.Auto = 'N';
			dbAccess.SaveActivity(task);
			TimeTrackerGlobal.sProject = "";
			TimeTrackerGlobal.sActivity = "";
		}
	}
}
