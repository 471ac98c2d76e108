using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Peldara.Timetracker.PeldaraGlobal;
using Xunit;

// The program's state is static and its windows share one message loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Peldara.Timetracker.Tests
{
	/// <summary>
	/// Runs the program as a user does: its data folder in the registry, its main window shown, and
	/// each message box that it shows read and closed.
	/// </summary>
	static class Running
	{
		/// <summary>
		/// A new, empty folder.
		/// </summary>
		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "tt-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Starts the program on the data folder, as Main does, and gives its main window.
		/// </summary>
		public static frmMain Start(string dataFolder)
		{
			new DotrRegistry { PathData = dataFolder }.SetProgramRegistryValues();
			// As in a new process, no task is running.
			TimeTrackerGlobal.sProject = TimeTrackerGlobal.sActivity = "";
			frmMain main = new frmMain();
			main.Show();
			return main;
		}

		/// <summary>
		/// Runs the action and gives the texts of the message boxes that it showed, each closed.
		/// </summary>
		public static List<string> Messages(Action action)
		{
			List<string> texts = new List<string>();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// A box is closed once its modal loop runs; closed before, it would not be shown.
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Modal && f.Visible).ToList())
				{
					// Mono's message box keeps its text in this field.
					texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
					box.Close();
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return texts;
		}

		/// <summary>
		/// The navigator as text: each node followed by its children in parentheses.
		/// </summary>
		public static string Tree(TreeNodeCollection nodes)
		{
			return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Tree(n.Nodes) + ")" : "")));
		}

		/// <summary>
		/// The rows of a query on the main window's database, each as its values joined by '|'.
		/// </summary>
		public static List<string> Rows(frmMain main, string sql)
		{
			DbConnection connection = main.dbAccess.connAccess;
			List<string> rows = new List<string>();
			connection.Open();
			try
			{
				DbCommand command = connection.CreateCommand();
				command.CommandText = sql;
				using (DbDataReader reader = command.ExecuteReader())
					while (reader.Read())
						rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
			}
			finally { connection.Close(); }
			return rows;
		}
	}
}
