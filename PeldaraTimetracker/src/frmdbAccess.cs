namespace Peldara.Timetracker
{
	using Peldara.Timetracker.PeldaraGlobal;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Data.OleDb;
	using System.Windows.Forms;

	/// <summary>
	/// This class is an interface between the tables in the db access database.
	/// </summary>
	public class frmdbAccess : System.Windows.Forms.Form
	{
		#region " Class ATTRIBUTES "
		internal dsTimeBudget objdsTimeBudget;
		private string m_owner;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter1;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter2;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter3;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand3;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand3;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand3;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand3;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		internal System.Data.OleDb.OleDbConnection connAccess;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion " Class ATTRIBUTES "

		#region " CLASS CONSTRUCTORS "
		/// <summary>
		/// Steps in order: the connection object, its connection string, the shared connection for
		/// every command, then the owner parameter values.
		/// </summary>
		public frmdbAccess(string aPath,string aFileName,string aOwner)
		{
			objdsTimeBudget = new dsTimeBudget();

			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Initialize connAccess
			connAccess = new System.Data.OleDb.OleDbConnection();
			//Get Connection string starting at aFileName
			this.MakeConnString(aPath, aFileName);

			//****************************
			//* NOTE: This MUST be after the call to MakConnString().
			//****************************
			//Set the connection for each command
			SetConnections(connAccess);
			
			//*********************
			//Set the owner parameter alues in the sql statements
			//**************************
			this.SetParams(aOwner);
			m_owner = aOwner;
		}
		#endregion " CLASS CONSTRUCTORS "


		#region " WINDOWS METHODS "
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
		#endregion "WINDOWS METHODS "


		#region " Windows Form Designer generated code "
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.oleDbDataAdapter1 = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDataAdapter2 = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbDeleteCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbSelectCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDataAdapter3 = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbDeleteCommand3 = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommand3 = new System.Data.OleDb.OleDbCommand();
			this.oleDbSelectCommand3 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand3 = new System.Data.OleDb.OleDbCommand();
			// 
			// oleDbDataAdapter1
			// 
			this.oleDbDataAdapter1.DeleteCommand = this.oleDbDeleteCommand1;
			this.oleDbDataAdapter1.InsertCommand = this.oleDbInsertCommand1;
			this.oleDbDataAdapter1.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapter1.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																										 new System.Data.Common.DataTableMapping("Table", "Activity", new System.Data.Common.DataColumnMapping[] {
																																																					  new System.Data.Common.DataColumnMapping("Title", "Title"),
																																																					  new System.Data.Common.DataColumnMapping("Owner", "Owner"),
																																																					  new System.Data.Common.DataColumnMapping("Descript", "Descript")})});
			this.oleDbDataAdapter1.UpdateCommand = this.oleDbUpdateCommand1;
			// 
			// oleDbDeleteCommand1
			// 
			this.oleDbDeleteCommand1.CommandText = "DELETE FROM Activity WHERE (Owner = ?) AND (Title = ?)";
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar));
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Title", System.Data.OleDb.OleDbType.VarWChar));
			// 
			// oleDbInsertCommand1
			// 
			this.oleDbInsertCommand1.CommandText = "INSERT INTO Activity(Title, Owner, Descript, Creation ) VALUES (?, ?, ?, ?)";
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Title", System.Data.OleDb.OleDbType.VarWChar, 50, "Title"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Descript", System.Data.OleDb.OleDbType.VarWChar, 50, "Descript"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Creation", System.Data.OleDb.OleDbType.VarWChar));
			// 
			// oleDbSelectCommand1
			// 
			this.oleDbSelectCommand1.CommandText = @"SELECT Title, Owner, Descript FROM Activity WHERE (Owner LIKE ?) ";
			this.oleDbSelectCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			// 
			// oleDbUpdateCommand1
			// 
			this.oleDbUpdateCommand1.CommandText = @"UPDATE Activity SET Title = ?, Owner = ?, Descript = ? WHERE (Owner = ?) AND (Title = ?) AND (Descript = ? OR ? IS NULL AND Descript IS NULL)";
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Title", System.Data.OleDb.OleDbType.VarWChar, 50, "Title"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Descript", System.Data.OleDb.OleDbType.VarWChar, 50, "Descript"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Owner", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Owner", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Title", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Title", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Descript", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Descript", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Descript1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Descript", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbDataAdapter2
			// 
			this.oleDbDataAdapter2.DeleteCommand = this.oleDbDeleteCommand2;
			this.oleDbDataAdapter2.InsertCommand = this.oleDbInsertCommand2;
			this.oleDbDataAdapter2.SelectCommand = this.oleDbSelectCommand2;
			this.oleDbDataAdapter2.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																										 new System.Data.Common.DataTableMapping("Table", "ActivityInProject", new System.Data.Common.DataColumnMapping[] {
																																																								new System.Data.Common.DataColumnMapping("Owner", "Owner"),
																																																								new System.Data.Common.DataColumnMapping("Project", "Project"),
																																																								new System.Data.Common.DataColumnMapping("Activity", "Activity")})});
			this.oleDbDataAdapter2.UpdateCommand = this.oleDbUpdateCommand2;
			// 
			// oleDbDeleteCommand2
			// 
			this.oleDbDeleteCommand2.CommandText = "DELETE FROM ActivityInProject WHERE (Activity = ?) AND (Owner = ?) AND (Project =" +
				" ?)";
			this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Activity", System.Data.OleDb.OleDbType.VarWChar, 0, "Activity"));
			this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 0, "Owner"));
			this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Project", System.Data.OleDb.OleDbType.VarWChar, 0, "Project"));
			// 
			// oleDbInsertCommand2
			// 
			this.oleDbInsertCommand2.CommandText = "INSERT INTO ActivityInProject(Owner, Project, Activity, Creation) VALUES (?, ?, ?" +
				", ?)";
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Project", System.Data.OleDb.OleDbType.VarWChar, 50, "Project"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Activity", System.Data.OleDb.OleDbType.VarWChar, 50, "Activity"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Creation", System.Data.OleDb.OleDbType.VarWChar));
			// 
			// oleDbSelectCommand2
			// 
			this.oleDbSelectCommand2.CommandText = "SELECT Owner, Project, Activity FROM ActivityInProject WHERE (Owner LIKE ?)";
			this.oleDbSelectCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			// 
			// oleDbUpdateCommand2
			// 
			this.oleDbUpdateCommand2.CommandText = "UPDATE ActivityInProject SET Owner = ?, Project = ?, Activity = ? WHERE (Activity" +
				" = ?) AND (Owner = ?) AND (Project = ?)";
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Project", System.Data.OleDb.OleDbType.VarWChar, 50, "Project"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Activity", System.Data.OleDb.OleDbType.VarWChar, 50, "Activity"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Activity", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Activity", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Owner", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Owner", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Project", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Project", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbDataAdapter3
			// 
			this.oleDbDataAdapter3.DeleteCommand = this.oleDbDeleteCommand3;
			this.oleDbDataAdapter3.InsertCommand = this.oleDbInsertCommand3;
			this.oleDbDataAdapter3.SelectCommand = this.oleDbSelectCommand3;
			this.oleDbDataAdapter3.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																										 new System.Data.Common.DataTableMapping("Table", "Project", new System.Data.Common.DataColumnMapping[] {
																																																				   new System.Data.Common.DataColumnMapping("Owner", "Owner"),
																																																				   new System.Data.Common.DataColumnMapping("Title", "Title"),
																																																				   new System.Data.Common.DataColumnMapping("Descript", "Descript")})});
			this.oleDbDataAdapter3.UpdateCommand = this.oleDbUpdateCommand3;
			// 
			// oleDbDeleteCommand3
			// 
			this.oleDbDeleteCommand3.CommandText = "DELETE FROM Project WHERE (Owner = ?) AND (Title = ?)";
			this.oleDbDeleteCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar));
			this.oleDbDeleteCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Title", System.Data.OleDb.OleDbType.VarWChar));
			// 
			// oleDbInsertCommand3
			// 
			this.oleDbInsertCommand3.CommandText = "INSERT INTO Project(Owner, Title, Descript, Creation) VALUES (?, ?, ?,?)";
			this.oleDbInsertCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			this.oleDbInsertCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Title", System.Data.OleDb.OleDbType.VarWChar, 50, "Title"));
			this.oleDbInsertCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Descript", System.Data.OleDb.OleDbType.VarWChar, 50, "Descript"));
			this.oleDbInsertCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Creation", System.Data.OleDb.OleDbType.VarWChar));
			// 
			// oleDbSelectCommand3
			// 
			this.oleDbSelectCommand3.CommandText = "SELECT Owner, Title, Descript FROM Project WHERE (Owner LIKE ?)";
			this.oleDbSelectCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			// 
			// oleDbUpdateCommand3
			// 
			this.oleDbUpdateCommand3.CommandText = @"UPDATE Project SET Owner = ?, Title = ?, Descript = ? WHERE (Owner = ?) AND (Title = ?) AND (Descript = ? OR ? IS NULL AND Descript IS NULL)";
			this.oleDbUpdateCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Owner", System.Data.OleDb.OleDbType.VarWChar, 50, "Owner"));
			this.oleDbUpdateCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Title", System.Data.OleDb.OleDbType.VarWChar, 50, "Title"));
			this.oleDbUpdateCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Descript", System.Data.OleDb.OleDbType.VarWChar, 50, "Descript"));
			this.oleDbUpdateCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Owner", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Owner", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Title", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Title", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Descript", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Descript", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand3.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Descript1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Descript", System.Data.DataRowVersion.Original, null));
			// 
			// frmdbAccess
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "frmdbAccess";
			this.Text = "frmdbAccess";

		}
		#endregion "Windows Form Designer generated code "


		#region " DATABASE METHODS "
		public bool CreateDatabase()
		{
			bool ret = true;
			try
			{
				//Create the table in this database
				ADOX.CatalogClass newCatClass = new ADOX.CatalogClass();
				// Creates a new database file from the connection string built in the constructor.
				newCatClass.Create(connAccess.ConnectionString);
				newCatClass = null;
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Build the connection string to the file.
		/// </summary>
		private void MakeConnString(string aPath, string aFileName)
		{
			string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Password=\"\";User ID=Admin;Data Source=";
			// The path and file are joined with one backslash: "dir" and "file.mdb" give Data
			// Source=dir\file.mdb.
			connStr = connStr + aPath + @"\" + aFileName;
			connStr = connStr +  @";Mode=Share Deny None;Extended Properties="""";Jet OLEDB:System database="""";Jet OLEDB:Registry Path="""";Jet OLEDB:Database Password="""";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password="""";Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";

			connAccess.ConnectionString = connStr;
		}//private void MakeConnString() 


		/// <summary>
		/// This method use an OpenFileDialog item to get the file name .  It is not called.  It is here in case of a future application.
		/// </summary>
		private void GetFileNameFromDialog(string aPath,string aFileName)
		{
			// Present the open file dialog as modal.
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.FileName = aFileName;
			dlg.Filter = "Time Budget Database (*.mdb)|*.mdb|All files (*.*)|*.*";
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;

			DialogResult ret = dlg.ShowDialog();
			if(ret == DialogResult.OK)
			{
				MakeConnString(aPath,dlg.FileName);
			}
		}// private string GetFilenameFromDialog() 


		/// <summary>
		/// Text value of a command parameter; null gives an empty string.
		/// </summary>
		private static string ToParamText(object aValue)
		{
			return Convert.ToString(aValue);
		}

		/// <summary>
		/// We need a master tree for the user.  Database structure 1.0 supports one master tree.  THE MASTER TREE IS LOADED ONTO THE ACTIVITIES TAB.
		/// </summary>
		public void LoadDataToTree(TreeView tvActivity, string aUserName)
		{
			//Create a new command object for this connection.
			OleDbCommand myCommand = new OleDbCommand();

			try
			{
				//Set the command
				myCommand.Connection = connAccess;
				// Rows are read in table order. Several rows with the same project title are
				// grouped under one project node.
				myCommand.CommandText = "Select Project, Activity " + 
					"from ActivityInProject Where Owner like ?";
				myCommand.Parameters.AddWithValue("Owner", ToParamText(aUserName));

				connAccess.Open();
				//Create a datareader for this command.
				OleDbDataReader myreader =
					myCommand.ExecuteReader(CommandBehavior.CloseConnection);

				try
				{
					//Don't show the tree updating.
					tvActivity.BeginUpdate();

					//Set some flags.
					bool bIsFound = false;
					//Delete th contents of the tree.
					tvActivity.Nodes.Clear();

					// The root is always Nodes[0], and every project node hangs under it.
					tvActivity.Nodes.Add("Great Budget Time Tracker");
                    
					//Add the top level to the tree being the Great Budget
					while(myreader.Read())
					{
						int numProjectsInTree = tvActivity.Nodes[0].GetNodeCount(false);

						if(numProjectsInTree == 0)
						{
							//Add the 1st project
							//This adds 1st project and 1st activity in project
							TreeNode newNode = tvActivity.Nodes[0].Nodes.Add(myreader.GetString(0));
							newNode.Nodes.Add(myreader.GetString(1));
						}
						else
						{
							string projectTitle = myreader.GetString(0);
							// Every project node is compared, so a title already in the tree gets
							// the activity as a new child.
							for(int i = 0; i<numProjectsInTree; i++)
							{
								//Check to see if there are any other projects in this one.
								//This adds project and it's activity
								if(tvActivity.Nodes[0].Nodes[i].Text == projectTitle)
								{
									tvActivity.Nodes[0].Nodes[i].Nodes.Add(myreader.GetString(1));
									bIsFound = true;
								}
							}
							if(!bIsFound)
							{
								//Add it since the project isn't in the tree.
								TreeNode newNode2 = tvActivity.Nodes[0].Nodes.Add(myreader.GetString(0));
								newNode2.Nodes.Add(myreader.GetString(1));
							}
							// The flag is reset for each row. Otherwise one match would stop all
							// later new projects from being added.
							bIsFound = false;
						}
					}//while(myreader.Read())
				}//Inner try
				finally  //inner catch
				{
					//Close the reader.
					myreader.Close();
					//Set tree to normal view.
					tvActivity.EndUpdate();
				}//finally--inner to get proj/act in categories
			} //outer try
			catch (OleDbException e)//outer catch
			{
				System.Windows.Forms.MessageBox.Show("Could not open the database");
				return;
			}
			finally  //final catch
			{
				// Close the connection.
				connAccess.Close();
			}//outer finally
		}//public void LoadDataToTree(TreeView tvActivity, string aUserName) 

		#region " TASK TABLE METHODS "
		/// <summary>
		/// When the user stops the program the current active task needs to be saved.
		/// </summary>
		public bool SaveActivity(DotrTask aTask)
		{
			//Create an OleDbCommand object and set it's connection string to
			//open the right database file.
			OleDbCommand cmd = new OleDbCommand();
			bool ret = false;
			string desc ="";
			string title = "";
			try
			{
				title = aTask.Title;
				desc = aTask.Desc;
			}
			catch
			{
				// Used when reading the title or description throws.
				title = "End Time Budget";
				desc = "Time Budget shut down";
			}
			// The placeholder texts count as no title or description and are stored as empty
			// strings.
			if(title == TimeTrackerGlobal.SHORT_DESCRIPTION_TEXT)
			{
				title = "";
			}
			if(desc == TimeTrackerGlobal.DETAIL_DESCRIPTION_TEXT)
			{
				desc = "";
			}
			
			//Remove the milliseconds.
			aTask.Start = aTask.Start.AddMilliseconds(-aTask.Start.Millisecond);
			aTask.Stop = aTask.Stop.AddMilliseconds(-aTask.Stop.Millisecond);
			
			// Open the connection.
			connAccess.Open();

			try
			{
				//Set the insert command to use always
				cmd.CommandText = "Insert into Task (Owner, Project, Activity, Start, Stop," +
					" Title, Descript, Auto) " +
					"Values(?, ?, ?, ?, ?, ?, ?, ?)";
				// OleDb binds ? parameters by position, so the order of these Adds must match the
				// column list.
				cmd.Parameters.AddWithValue("Owner", ToParamText(aTask.UserName));
				cmd.Parameters.AddWithValue("Project", ToParamText(aTask.Project));
				cmd.Parameters.AddWithValue("Activity", ToParamText(aTask.Activity));
				// Convert.ToString formats the date with the current culture, so the stored text
				// depends on it.
				cmd.Parameters.AddWithValue("Start", ToParamText(aTask.Start));
				cmd.Parameters.AddWithValue("Stop", ToParamText(aTask.Stop));
				cmd.Parameters.AddWithValue("Title", ToParamText(title));
				cmd.Parameters.AddWithValue("Descript", ToParamText(desc));
				cmd.Parameters.AddWithValue("Auto", ToParamText(aTask.Auto));
				
				cmd.Connection = connAccess;

				//Execute the command.
				cmd.ExecuteNonQuery();
				ret = true;
			}
			catch (OleDbException e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
			finally
			{
				// Close the connection.
				connAccess.Close();
			}
            
			return ret;
		}//public bool SaveActivity(DotrTask aTask) 

		
		#endregion " TASK TABLE METHODS "
		
		/// <summary>
		/// Connector for the commands for the dataadapter to the connected database.
		/// </summary>
		/// <param name="aConn">The OleDb connection to  the database</param>
		private void SetConnections(OleDbConnection aConn)
		{
			// Every command shares connAccess, so opening any command's Connection opens
			// connAccess for the adapters too.
			this.oleDbDeleteCommand1.Connection = aConn;
			this.oleDbDeleteCommand2.Connection = aConn;
			this.oleDbDeleteCommand3.Connection = aConn;
			this.oleDbInsertCommand1.Connection = aConn;
			this.oleDbInsertCommand2.Connection = aConn;
			this.oleDbInsertCommand3.Connection = aConn;
			this.oleDbSelectCommand1.Connection = aConn;
			this.oleDbSelectCommand2.Connection = aConn;
			this.oleDbSelectCommand3.Connection = aConn;
			this.oleDbUpdateCommand1.Connection = aConn;
			this.oleDbUpdateCommand2.Connection = aConn;
			this.oleDbUpdateCommand3.Connection = aConn;
		}//SetConnections(aConn)

		#endregion " DATABASE METHODS "


		#region " OWNER ORGANIZER METHODS "
		/// <summary>
		/// Returns false and shows the message on any load or merge failure.
		/// </summary>
		public bool LoadOrganizeData()
		{
			bool ret = false;
			try
			{
				LoadDataSet();
				ret = true;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
			return ret;
		}// public bool LoadOrganizeData() 

		/// <summary>
		/// Used to update the local data set from the database file using the connection to
		/// database file.
		/// </summary>
		private void LoadDataSet()
		{
			//Get the first set of data and merge it with a local data set.
			//Filling the dataset with connection to the new database.
			// Create a distinct database data set to the new database.
			dsTimeBudget objdsServerSide = new dsTimeBudget();
			// A separate dataset is filled first, so a failed fill leaves objdsTimeBudget
			// unchanged.
			try
			{
				//Fill the local data set from database  
				FillDataSet(objdsServerSide);
			}
			catch 
			{
				throw;
			}
			//Update the local objdsTimeBudget file from the server
			try
			{
				// Merge adds and updates rows but keeps rows that are no longer in the database.
				objdsTimeBudget.Merge(objdsServerSide);
			}
			catch
			{
				throw;
			}
		}//private void LoadDataSet() 


		/// <summary>
		/// Fill the given data set from the three tables.
		/// </summary>
		/// <param name="dataSet"></param>
		private void FillDataSet(dsTimeBudget dataSet)
		{
			//PeldaraGlobal.TimeTrackerGlobal.userName is the owner
			this.SetParams(PeldaraGlobal.TimeTrackerGlobal.userName);

			// Fill leaves an already open connection open, so one Open covers all three fills. A
			// closed one would be opened and closed on each Fill.
			try
			{
				//Connect to database
				connAccess.Open();
				//Open the three tables we need:  Activity, ActForProject, Project
				this.oleDbDataAdapter1.Fill(dataSet);
				this.oleDbDataAdapter2.Fill(dataSet);
				this.oleDbDataAdapter3.Fill(dataSet);
			}
			catch 
			{
				throw;
			}
			finally
			{
				//Close the connection.
				connAccess.Close();//global conn
			}
		}// FillDataSet(dsTimeBudget dataSet)

		/// <summary>
		/// Set the database dataadapters
		/// </summary>
		/// <param name="aName">The owner name</param>
		private void SetParams(string aName)
		{
			try
			{
				//***********
				//Set the Select parameter
				//***********
				// Set the SelectCommand text.
				this.oleDbDataAdapter1.SelectCommand.Parameters["Owner"].Value = aName;
				this.oleDbDataAdapter2.SelectCommand.Parameters["Owner"].Value = aName;
				this.oleDbDataAdapter3.SelectCommand.Parameters["Owner"].Value = aName;

				//***********
				//Set the Delete parameter
				//***********
				this.oleDbDeleteCommand1.Parameters["Owner"].Value = aName;

				//***********
				//Set the Insert parameter
				//***********
				this.oleDbInsertCommand1.Parameters["Owner"].Value = aName;

				//**********
				//Set the Update parameter
				//**********
				this.oleDbUpdateCommand1.Parameters["Owner"].Value = aName;
				this.oleDbUpdateCommand2.Parameters["Owner"].Value = aName;
				this.oleDbDeleteCommand2.Parameters["Owner"].Value = aName;
				this.oleDbInsertCommand2.Parameters["Owner"].Value = aName;

				this.oleDbDeleteCommand3.Parameters["Owner"].Value = aName;
				this.oleDbInsertCommand3.Parameters["Owner"].Value = aName;
				this.oleDbUpdateCommand3.Parameters["Owner"].Value = aName;
			}
			catch
			{}// Skip any error d/t late error checking for user creation
		}// private void SetParams() 

		public bool AddNewProject(string aName, string aDesc)
		{
			bool ret = false;
			dsTimeBudget objds = this.objdsTimeBudget;

			//Set the values for the insert parameters  owner set already
			this.oleDbInsertCommand3.Parameters["Title"].Value = aName;
			this.oleDbInsertCommand3.Parameters["Descript"].Value = aDesc;
			//The person is adding this 
			this.oleDbInsertCommand3.Parameters["Creation"].Value = DateTime.Now;
			// Any failure in the insert or the refill is shown and returns false.
			try
			{
				// Open the connection.
				this.oleDbInsertCommand3.Connection.Open();
				//Execute the DML query with no return value
				this.oleDbInsertCommand3.ExecuteNonQuery();
				
				//Fill the DataSet. NOTE:  ENFORCE CONSTRAINT MUST BE SET TO FALSE
				// WHEN PULLING DATA INTO THE DATASET.  CANT' GENERATE A COLUMN FOR
				//THE TREE VIEW.
				objds.EnforceConstraints = false;
				try
				{
					//b/c In dsTimeBudget.  
					//Fill Project
					//So the new Title added above is displayed.
					this.oleDbDataAdapter3.Fill(objds);
					ret = true;
				}
				catch
				{
					throw;
				}
				finally
				{
					// to remove the constraints flag.  ALWAYS USE THIS TO REMOVE THE CONSTRAINTS
					objds.EnforceConstraints = true;
				}
				
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
			finally
			{
				// Close the connection.
				this.oleDbInsertCommand3.Connection.Close();
			}
			return ret;
		}

		public bool AddNewActivity(string aName, string aDesc)
		{
			bool ret = false;
			dsTimeBudget objds = this.objdsTimeBudget;

			//Set the values for the insert parameters
			this.oleDbInsertCommand1.Parameters["Title"].Value = aName;
			this.oleDbInsertCommand1.Parameters["Descript"].Value = aDesc;
			//The person is adding this 
			this.oleDbInsertCommand1.Parameters["Creation"].Value = DateTime.Now;

			try
			{
				// Open the connection.
				this.oleDbInsertCommand1.Connection.Open();
				//Execute the DML query with no return value
				this.oleDbInsertCommand1.ExecuteNonQuery();
				
				//Fill the DataSet. NOTE:  ENFORCE CONSTRAINT MUST BE SET TO FALSE
				// WHEN PULLING DATA INTO THE DATASET.  CANT' GENERATE A COLUMN FOR
				//THE TREE VIEW.
				objds.EnforceConstraints = false;
				try
				{
					//b/c In dsTimeBudget.Xsd.  
					//Fill Activity
					//So the new Title added above is displayed.
					this.oleDbDataAdapter1.Fill(objds);
					ret = true;
				}
				catch
				{
					throw;
				}
				finally
				{
					// to remove the constraints flag.  ALWAYS USE THIS TO REMOVE THE CONSTRAINTS
					objds.EnforceConstraints = true;
				}
				
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
			finally
			{
				// Close the connection.
				this.oleDbInsertCommand1.Connection.Close();
			}
			return ret;
		}

		/// <summary>
		/// To update the activities belonging to the project.
		/// </summary>
		/// <param name="e">The item being selected from the checked list box.</param>
		/// <param name="aProjectName">The Project Name</param>
		/// <param name="aActivityName">The Activity Name</param>
		public void UpdateActivityInCategory(ItemCheckEventArgs e, string aProjectName, string aActivityName)
		{
			// CurrentValue is the state before the click, so a box that was Checked is being
			// cleared and its link is deleted; any other state adds the link.
			if (e.CurrentValue == CheckState.Checked)
			{
				this.oleDbDeleteCommand2.Parameters["Project"].Value = aProjectName;
				this.oleDbDeleteCommand2.Parameters["Activity"].Value = aActivityName;
				
				try
				{
					// Open the connection.
					this.oleDbDeleteCommand2.Connection.Open();
					//Execute the DML command.
					this.oleDbDeleteCommand2.ExecuteNonQuery();
					//**********
					//Update the datasets in the database to the local database.
					this.UpdateDataSet("ActivityInProject");
					//**********
					// Refills ActivityInProject so the deleted link leaves the local table.
					this.objdsTimeBudget.Tables["ActivityInProject"].Clear();
					this.oleDbDataAdapter2.Fill(this.objdsTimeBudget);
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("Error Deleting: " + ex.Message);
				}
				finally
				{
					// Close the connection.
					this.oleDbDeleteCommand2.Connection.Close();
				}
			}// otherwise add it to the database
			else
			{
				// The owner value was already set by SetParams.
				this.oleDbInsertCommand2.Parameters["Project"].Value = aProjectName;
				this.oleDbInsertCommand2.Parameters["Activity"].Value = aActivityName;
				this.oleDbInsertCommand2.Parameters["Creation"].Value = DateTime.Now;

				try
				{
					//Update to database
					// Open the connection.
					this.oleDbInsertCommand2.Connection.Open();
					//Execute the DML query with no return value
					this.oleDbInsertCommand2.ExecuteNonQuery();
				
					//**********
					//Update the datasets in the database to the local database.
					this.UpdateDataSet("ActivityInProject");
					//**********
				
					//************
					//Update the local table.
					// Refills ActivityInProject so the new link appears in the local table.
					this.oleDbDataAdapter2.Fill(this.objdsTimeBudget);
					//*********
				
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("Error Inserting:" + ex.Message);
				}
				finally
				{
					// Close the connection.
					this.oleDbInsertCommand2.Connection.Close();
				}//*************************************
			}//else--not checked

		}//public void UpdateActivityInCategory(ItemCheckEventArgs e

		/// <summary>
		/// This method gets any changes from the local dataset to the actual database.
		/// </summary>
		/// <param name="aTableName">The Database table name to update.</param>
		public void UpdateDataSet(string aTableName)
		{
			//Create a local dataset
			dsTimeBudget changes = new dsTimeBudget();
			//First check to see if there are any pending edits--to end them all
			this.BindingContext[this.objdsTimeBudget, aTableName].EndCurrentEdit();
			//now flush out any non changes
			changes = (dsTimeBudget)this.objdsTimeBudget.GetChanges();
			//if there are changes changes has data inside it to start the update.
			if(changes!=null)
			{
				try
				{
					//Get the changes into the local recordset
					//MUST DO THIS TO GET ANY AUTONUMBERED COLUMNS BELONGING TO THE DATABASE THAT
					//WERE GENERATED BECAUSE OF THE INSERTS AND THE CHANGES ARE NOW IN THE:
					//objdsTimeBudget.xsd file for the next dataadapter.update() to work
					//If you do not do this you'll get a primary key violation when you try 
					//to do an update (the data doesn't match the generated schema in the Xsd
					//file.  The changes show that there are 6 columns but there weren't where the
					//file was generated.
					//Write the changes to the database first, or they are lost when accepted below.
					this.oleDbDataAdapter1.Update(changes);
					this.oleDbDataAdapter2.Update(changes);
					this.oleDbDataAdapter3.Update(changes);
					objdsTimeBudget.Merge(changes);
					//Clear the local changes
					this.objdsTimeBudget.AcceptChanges();
				}
				catch
				{
					throw;
				}
			}
		}//public void UpdateDataSet(string aTableName) 

		/// <summary>
		/// Used only once for initial setup of the installation.
		/// </summary>
		public void CreateTables()
		{
			// Each string is run on its own open and close. A failing statement is shown and the
			// loop moves on to the next one.
			foreach(string createSQL in CCreateTables.sp)
			{
				OleDbCommand cmd = new OleDbCommand(createSQL, connAccess);
				try
				{
					connAccess.Open();
					try
					{
						cmd.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(ex.Message);
					}
					catch
					{
						System.Windows.Forms.MessageBox.Show("Database error, non CLS compliant code error.");
					}
					finally
					{
						connAccess.Close();
					}
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message);
				}
			}
		}//public void CreateTables() 
		#endregion " OWNER ORGANIZER METHODS "
		/// <summary>
		/// Used to insert default data into a fresh database
		/// </summary>
		/// <param name="owner">new user's name</param>
		public void GetDefaultData (string owner)
		{
			// m_owner is first set by the constructor. DeleteActInCatOfCat and DeleteActInCatOfAct
			// read it, so they match the owner given to the constructor or to the last
			// GetDefaultData call on this instance.
			m_owner = owner;
			//Add the new owner to the Owner table
			string cmdStr = "INSERT INTO Owner (Owner, Creation) VALUES (?, ?)";
			OleDbCommand cmd = new OleDbCommand(cmdStr, connAccess);
			cmd.Parameters.AddWithValue("Owner", ToParamText(owner));
			cmd.Parameters.AddWithValue("Creation", ToParamText(DateTime.Now));
			connAccess.Open();

			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				// A failed owner insert is only reported, and the defaults below are still added.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
			finally
			{
				connAccess.Close();
			}

			//Add default activities.
			string newP = "Personal";
			string newP1 = "Other";
			string newA = "Break";
			string newA1 = "Internet Surfing";
			
			//Create the two project names.
			AddNewProject(newP, "Personal time off");
			AddNewProject(newP1, "Activities not associated with any project");

			//Add two activities.
			AddNewActivity(newA, "Time that does not need to be accounted for");
			AddNewActivity(newA1, "Browsing the internet");
			
			//Associate the project, activities.
			ItemCheckEventArgs e = new ItemCheckEventArgs(0, CheckState.Checked, CheckState.Unchecked);

			// This creates four links: Personal/Break, Other/Break, Personal/Internet Surfing and
			// Other/Internet Surfing. The projects and activities must be added first.
			UpdateActivityInCategory(e, newP, newA);
			UpdateActivityInCategory(e, newP1, newA);
			UpdateActivityInCategory(e, newP, newA1);
			UpdateActivityInCategory(e, newP1, newA1);

		}// GetDefaultData()

		public bool DeleteProject(string aTitle)
		{

			bool ret = false;
			//Must delete in the ActivityInProject table first.
			if(!DeleteActInCatOfCat(aTitle))
			{
				MessageBox.Show("Error deleting from Table ActivityInProject and can not complete deletion.");
			}
			else
			{
				this.oleDbDeleteCommand3.Parameters["Title"].Value = aTitle;

				try
				{
					// Open the connection.
					this.oleDbDeleteCommand3.Connection.Open();
					//Execute the DML query with no return value
					this.oleDbDeleteCommand3.ExecuteNonQuery();
					//Clear out the local dataset
					
					//Now add the local data
					//Fill the DataSet.
					this.objdsTimeBudget.EnforceConstraints = false;
					try
					{
						// The table is emptied before the refill so the deleted title does not
						// stay in the local rows.
						this.objdsTimeBudget.Tables["Project"].Clear();
						//b/c In dsTimeBudget.xsd.  
						//Fill Project
						//So the remaining Titles are displayed.
						this.oleDbDataAdapter3.Fill(this.objdsTimeBudget);
						// Its links were deleted too, so they leave the local rows as well.
						this.objdsTimeBudget.Tables["ActivityInProject"].Clear();
						this.oleDbDataAdapter2.Fill(this.objdsTimeBudget);
						ret = true;
					}
					catch
					{
						throw;
					}
					finally
					{
						// to remove the constraints flag.  ALWAYS USE THIS TO REMOVE THE CONSTRAINTS
						this.objdsTimeBudget.EnforceConstraints = true;
					}

				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					// Close the connection.
					this.oleDbDeleteCommand3.Connection.Close();
				}				
			}//Else all of the entries arein the ActivityInProject table deleted.

			return ret;
		}//Delete Project

		/// <summary>
		/// Removes every activity association of the given project for the owner.
		/// </summary>
		/// <param name="aTitle">The project title</param>
		/// <returns>False if the deletion failed</returns>
		public bool DeleteActInCatOfCat(string aTitle)
		{
			bool ret = true;
			//To delete the category it must be unassociated with any activities.
			//*****************************
			string cmdStr = "DELETE FROM ActivityInProject WHERE (Owner LIKE ? AND Project LIKE ?)";
			OleDbCommand cmd = new OleDbCommand(cmdStr, connAccess);
			cmd.Parameters.AddWithValue("Owner", ToParamText(this.m_owner));
			cmd.Parameters.AddWithValue("Project", ToParamText(aTitle));
			//*****************************

			//Open
			connAccess.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch
			{
				ret = false;
			}
			finally
			{
				connAccess.Close();
			}
			return ret;
		}//DeleteActInCatOfCat(string aTitle)

		/// <summary>
		/// Removes every project association of the given activity for the owner.
		/// </summary>
		/// <param name="aTitle">The activity title</param>
		/// <returns>False if the deletion failed</returns>
		public bool DeleteActInCatOfAct(string aTitle)
		{
			bool ret = true;
			//To delete the activity it must be unassociated with any projects.
			//*****************************
			string cmdStr = "DELETE FROM ActivityInProject WHERE (Owner LIKE ? AND Activity LIKE ?)";
			OleDbCommand cmd = new OleDbCommand(cmdStr, connAccess);
			cmd.Parameters.AddWithValue("Owner", ToParamText(this.m_owner));
			cmd.Parameters.AddWithValue("Activity", ToParamText(aTitle));
			//*****************************

			//Open
			connAccess.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch
			{
				ret = false;
			}
			finally
			{
				connAccess.Close();
			}
			return ret;

		}//DeleteActInCatOfAct(string aTitle)

		/// <summary>
		/// Deletes the activity and its project associations.
		/// </summary>
		/// <param name="aTitle">The activity title</param>
		/// <returns>True if the activity was deleted</returns>
		public bool DeleteActivity(string aTitle)
		{
			bool ret = false;
			// The links go first. If they cannot be removed, the activity row is left untouched.
			if(!DeleteActInCatOfAct(aTitle))
			{
				MessageBox.Show("Error deleting from Table ActivityInProject and can not complete deletion.");
			}
			else
			{
				//Get reference to local dataset
				dsTimeBudget objds = this.objdsTimeBudget;
				this.oleDbDeleteCommand1.Parameters["Title"].Value = aTitle;

				try
				{
					// Open the connection.
					this.oleDbDeleteCommand1.Connection.Open();
					//Execute the DML query with no return value
					this.oleDbDeleteCommand1.ExecuteNonQuery();
					//Clear out the local dataset
					//Now add the local data
					//Fill the DataSet.
					objds.EnforceConstraints = false;
					try
					{
						// The table is emptied before the refill so the deleted title does not
						// stay in the local rows.
						objds.Tables["Activity"].Clear();
						//b/c In dsTimeBudget.Xsd.  
						//Fill Activity
						//So the remaining Titles are displayed.
						this.oleDbDataAdapter1.Fill(objds);
						// Its links were deleted too, so they leave the local rows as well.
						objds.Tables["ActivityInProject"].Clear();
						this.oleDbDataAdapter2.Fill(objds);
						ret = true;
					}
					catch
					{
						throw;
					}
					finally
					{
						// to remove the constraints flag.  ALWAYS USE THIS TO REMOVE THE CONSTRAINTS
						objds.EnforceConstraints = true;
					}

				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					// Close the connection.
					this.oleDbDeleteCommand1.Connection.Close();
				}				
			}//Else all of the entries arein the ActivityInProject table deleted.

			return ret;
		}//DeleteActivity(string aTitle)
	}// class
}//namespace
