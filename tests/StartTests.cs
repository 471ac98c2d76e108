/*
 * Starts the main window once with no data folder set, and twice on one new folder, then checks
 * the database file, the stored data folder, the navigator tree and the seeded rows. The first
 * test deletes the program's registry key and restores the earlier data folder afterwards.
 */
using System.IO;
using Microsoft.Win32;
using Peldara.Timetracker.PeldaraGlobal;
using System.Windows.Forms;
using Xunit;

namespace Peldara.Timetracker.Tests
{
	public class StartTests
	{
		const string DefaultTree = "Great Budget Time Tracker(Personal(Break,Internet Surfing),Other(Break,Internet Surfing))";

		[Fact]
		public void FirstStartWithNoDataFolderMakesTheDatabaseInTheProgramsFolder()
		{
			// Read before the key is deleted, so that the finally block can write the same folder
			// back.
			string saved = new DotrRegistry().PathData;
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Bluefield Labs", false);
			string database = Path.Combine(Application.StartupPath, TimeTrackerGlobal.DBname);
			File.Delete(database);
			try
			{
				using (frmMain main = new frmMain())
				{
					main.Show();
					Assert.True(File.Exists(database));
					Assert.Equal(Application.StartupPath, new DotrRegistry().PathData);
					Assert.Equal(DefaultTree, Running.Tree(main.tvActivity.Nodes));
					Assert.Equal(new[] { TimeTrackerGlobal.userName + "|" }, Running.Rows(main, "SELECT Owner, Email FROM Owner"));
				}
			}
			finally
			{
				File.Delete(database);
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\Bluefield Labs", false);
				// Null means no data folder was stored before, so none is written back.
				if (saved != null)
					new DotrRegistry { PathData = saved }.SetProgramRegistryValues();
			}
		}

		[Fact]
		public void SecondStartCreatesNothingAgain()
		{
			string folder = Running.NewFolder();
			Running.Start(folder).Dispose();
			using (frmMain main = Running.Start(folder))
			{
				// An empty action only collects the message boxes already open, so none is pending
				// from the second start.
				Assert.Empty(Running.Messages(() => { }));
				Assert.Equal(DefaultTree, Running.Tree(main.tvActivity.Nodes));
				// One owner, two projects, two activities and four links show the seed rows were
				// written once, not twice.
				Assert.Equal(new[] { "1|2|2|4" }, Running.Rows(main, "SELECT (SELECT COUNT(*) FROM Owner), (SELECT COUNT(*) FROM Project), (SELECT COUNT(*) FROM Activity), (SELECT COUNT(*) FROM ActivityInProject)"));
				Assert.Equal(2, main.dbAccess.objdsTimeBudget.Tables["Project"].Rows.Count);
			}
		}
	}
}
