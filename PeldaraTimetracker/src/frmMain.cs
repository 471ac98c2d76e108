namespace Peldara.Timetracker
{
	using Peldara.Timetracker.PeldaraGlobal;
	using System;
	using System.Data;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// The main window: the navigator holds the owner's projects and the activities in each, and
	/// Start and Stop time a task on the activity selected there. The organizer adds and deletes
	/// projects and activities, and links the activities checked to the selected project.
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
		private System.Windows.Forms.Label lblName;
		internal System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblDesc;
		internal System.Windows.Forms.TextBox txtDesc;
		internal System.Windows.Forms.Button btnAddProject;
		internal System.Windows.Forms.Button btnAddActivity;
		internal System.Windows.Forms.ListBox lstProjects;
		internal System.Windows.Forms.CheckedListBox clbActivities;
		internal System.Windows.Forms.Button btnDeleteProject;
		internal System.Windows.Forms.Button btnDeleteActivity;
		/// <summary>
		/// Set while the checks show the selected project's links, so that no link is changed.
		/// </summary>
		private bool bShowingLinks = false;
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
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDesc = new System.Windows.Forms.Label();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.btnAddProject = new System.Windows.Forms.Button();
			this.btnAddActivity = new System.Windows.Forms.Button();
			this.lstProjects = new System.Windows.Forms.ListBox();
			this.clbActivities = new System.Windows.Forms.CheckedListBox();
			this.btnDeleteProject = new System.Windows.Forms.Button();
			this.btnDeleteActivity = new System.Windows.Forms.Button();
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
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(504, 11);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(72, 16);
			this.lblName.TabIndex = 5;
			this.lblName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(584, 8);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 20);
			this.txtName.TabIndex = 6;
			// 
			// lblDesc
			// 
			this.lblDesc.Location = new System.Drawing.Point(504, 39);
			this.lblDesc.Name = "lblDesc";
			this.lblDesc.Size = new System.Drawing.Size(72, 16);
			this.lblDesc.TabIndex = 7;
			this.lblDesc.Text = "Description";
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(584, 36);
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.Size = new System.Drawing.Size(200, 20);
			this.txtDesc.TabIndex = 8;
			// 
			// btnAddProject
			// 
			this.btnAddProject.Location = new System.Drawing.Point(504, 64);
			this.btnAddProject.Name = "btnAddProject";
			this.btnAddProject.Size = new System.Drawing.Size(136, 23);
			this.btnAddProject.TabIndex = 9;
			this.btnAddProject.Text = "Add Project";
			this.btnAddProject.Click += new System.EventHandler(this.btnAddProject_Click);
			// 
			// btnAddActivity
			// 
			this.btnAddActivity.Location = new System.Drawing.Point(648, 64);
			this.btnAddActivity.Name = "btnAddActivity";
			this.btnAddActivity.Size = new System.Drawing.Size(136, 23);
			this.btnAddActivity.TabIndex = 10;
			this.btnAddActivity.Text = "Add Activity";
			this.btnAddActivity.Click += new System.EventHandler(this.btnAddActivity_Click);
			// 
			// lstProjects
			// 
			this.lstProjects.Location = new System.Drawing.Point(504, 96);
			this.lstProjects.Name = "lstProjects";
			this.lstProjects.Size = new System.Drawing.Size(136, 277);
			this.lstProjects.TabIndex = 11;
			this.lstProjects.SelectedIndexChanged += new System.EventHandler(this.lstProjects_SelectedIndexChanged);
			// 
			// clbActivities
			// 
			this.clbActivities.CheckOnClick = true;
			this.clbActivities.Location = new System.Drawing.Point(648, 96);
			this.clbActivities.Name = "clbActivities";
			this.clbActivities.Size = new System.Drawing.Size(136, 274);
			this.clbActivities.TabIndex = 12;
			this.clbActivities.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbActivities_ItemCheck);
			// 
			// btnDeleteProject
			// 
			this.btnDeleteProject.Location = new System.Drawing.Point(504, 384);
			this.btnDeleteProject.Name = "btnDeleteProject";
			this.btnDeleteProject.Size = new System.Drawing.Size(136, 23);
			this.btnDeleteProject.TabIndex = 13;
			this.btnDeleteProject.Text = "Delete Project";
			this.btnDeleteProject.Click += new System.EventHandler(this.btnDeleteProject_Click);
			// 
			// btnDeleteActivity
			// 
			this.btnDeleteActivity.Location = new System.Drawing.Point(648, 384);
			this.btnDeleteActivity.Name = "btnDeleteActivity";
			this.btnDeleteActivity.Size = new System.Drawing.Size(136, 23);
			this.btnDeleteActivity.TabIndex = 14;
			this.btnDeleteActivity.Text = "Delete Activity";
			this.btnDeleteActivity.Click += new System.EventHandler(this.btnDeleteActivity_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 416);
			this.Controls.Add(this.btnDeleteActivity);
			this.Controls.Add(this.btnDeleteProject);
			this.Controls.Add(this.clbActivities);
			this.Controls.Add(this.lstProjects);
			this.Controls.Add(this.btnAddActivity);
			this.Controls.Add(this.btnAddProject);
			this.Controls.Add(this.txtDesc);
			this.Controls.Add(this.lblDesc);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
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
			ShowOrganizeData();
		}

		/// <summary>
		/// Shows the owner's projects and activities as objdsTimeBudget holds them, keeps the
		/// selected project's links checked, and reloads the navigator.
		/// </summary>
		private void ShowOrganizeData()
		{
			object project = lstProjects.SelectedItem;
			lstProjects.Items.Clear();
			foreach(DataRow row in dbAccess.objdsTimeBudget.Tables["Project"].Rows)
				lstProjects.Items.Add(row["Title"]);
			clbActivities.Items.Clear();
			foreach(DataRow row in dbAccess.objdsTimeBudget.Tables["Activity"].Rows)
				clbActivities.Items.Add(row["Title"]);
			// The activities come back unchecked; selecting the project again checks its links.
			lstProjects.SelectedItem = project;
			dbAccess.LoadDataToTree(tvActivity, TimeTrackerGlobal.userName);
		}

		/// <summary>
		/// Checks the activities linked to the selected project.
		/// </summary>
		private void ShowLinks()
		{
			DataTable links = dbAccess.objdsTimeBudget.Tables["ActivityInProject"];
			bShowingLinks = true;
			for(int i = 0; i < clbActivities.Items.Count; i++)
			{
				clbActivities.SetItemChecked(i, lstProjects.SelectedItem != null &&
					links.Rows.Find(new object[] {TimeTrackerGlobal.userName, lstProjects.SelectedItem, clbActivities.Items[i]}) != null);
			}
			bShowingLinks = false;
		}

		private void lstProjects_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowLinks();
		}

		/// <summary>
		/// Links the activity checked to the selected project, or unlinks it when it is unchecked.
		/// With no project selected, the check does not change.
		/// </summary>
		private void clbActivities_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if(bShowingLinks)
				return;
			if(lstProjects.SelectedItem == null)
			{
				e.NewValue = e.CurrentValue;
				return;
			}
			dbAccess.UpdateActivityInCategory(e, (string)lstProjects.SelectedItem, (string)clbActivities.Items[e.Index]);
			dbAccess.LoadDataToTree(tvActivity, TimeTrackerGlobal.userName);
		}

		private void btnAddProject_Click(object sender, System.EventArgs e)
		{
			dbAccess.AddNewProject(txtName.Text, txtDesc.Text);
			ShowOrganizeData();
		}

		private void btnAddActivity_Click(object sender, System.EventArgs e)
		{
			dbAccess.AddNewActivity(txtName.Text, txtDesc.Text);
			ShowOrganizeData();
		}

		private void btnDeleteProject_Click(object sender, System.EventArgs e)
		{
			if(lstProjects.SelectedItem != null)
				dbAccess.DeleteProject((string)lstProjects.SelectedItem);
			ShowOrganizeData();
		}

		private void btnDeleteActivity_Click(object sender, System.EventArgs e)
		{
			if(clbActivities.SelectedItem != null)
				dbAccess.DeleteActivity((string)clbActivities.SelectedItem);
			ShowOrganizeData();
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
