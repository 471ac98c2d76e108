/*
 * Drives timing through the main window's buttons and reads the Task table back. The first test
 * ends one task with Stop and another by closing the window, then restarts on the same folder to
 * check both saved rows. The second test checks the messages shown for Stop with nothing running,
 * for Start on a project node, and for a start and stop within one second, and checks that no row
 * is saved.
 */
using System;
using System.Threading;
using Peldara.Timetracker.PeldaraGlobal;
using Xunit;

namespace Peldara.Timetracker.Tests
{
	public class TimingTests
	{
		/// <summary>
		/// Descending project order puts the Personal row before the Other row, matching the
		/// expected list.
		/// </summary>
		const string Tasks = "SELECT Owner, Project, Activity, CAST(Start AS TEXT), CAST(Stop AS TEXT), Title, Descript, Auto FROM Task ORDER BY Project DESC";

		[Fact]
		public void StopAndClosingTheWindowSaveTheTimedTasks()
		{
			string folder = Running.NewFolder();
			frmMain main = Running.Start(folder);
			main.tvActivity.SelectedNode = main.tvActivity.Nodes[0].Nodes[0].Nodes[0];
			main.txtShortDesc.Text = "Planning";
			main.txtDetailDesc.Text = "The week ahead";
			main.btnStart.PerformClick();
			DateTime start = TimeTrackerGlobal.dtStart;
			Thread.Sleep(1000);
			main.btnStop.PerformClick();
			DateTime stop = TimeTrackerGlobal.dtStop;

			// With the placeholder texts left in, the task is saved with an empty title and
			// description, as the second expected row shows.
			main.txtShortDesc.Text = TimeTrackerGlobal.SHORT_DESCRIPTION_TEXT;
			main.txtDetailDesc.Text = TimeTrackerGlobal.DETAIL_DESCRIPTION_TEXT;
			main.tvActivity.SelectedNode = main.tvActivity.Nodes[0].Nodes[1].Nodes[1];
			main.btnStart.PerformClick();
			DateTime start2 = TimeTrackerGlobal.dtStart;
			main.Close();
			DateTime stop2 = TimeTrackerGlobal.dtStop;

			using (main = Running.Start(folder))
				Assert.Equal(new[] {
					TimeTrackerGlobal.userName + "|Personal|Break|" + Seconds(start) + "|" + Seconds(stop) + "|Planning|The week ahead|N",
					TimeTrackerGlobal.userName + "|Other|Internet Surfing|" + Seconds(start2) + "|" + Seconds(stop2) + "|||N" },
					Running.Rows(main, Tasks));
		}

		[Fact]
		public void StartAndStopOutOfTurnShowTheirMessagesAndSaveNothing()
		{
			using (frmMain main = Running.Start(Running.NewFolder()))
			{
				Assert.Equal(new[] { TimeTrackerGlobal.DataErrorMessages[0] }, Running.Messages(main.btnStop.PerformClick));

				// A project is not an activity.
				main.tvActivity.SelectedNode = main.tvActivity.Nodes[0].Nodes[0];
				Assert.Equal(new[] { TimeTrackerGlobal.DataErrorMessages[0], TimeTrackerGlobal.DataErrorMessages[0] },
					Running.Messages(() => { main.btnStart.PerformClick(); main.btnStop.PerformClick(); }));

				main.tvActivity.SelectedNode = main.tvActivity.Nodes[0].Nodes[0].Nodes[0];
				// Waits for the next whole second so that the start and stop times fall in the
				// same second.
				Thread.Sleep(1000 - DateTime.Now.Millisecond);
				Assert.Equal(new[] { TimeTrackerGlobal.DataErrorMessages[1] },
					Running.Messages(() => { main.btnStart.PerformClick(); main.btnStop.PerformClick(); }));
				Assert.Empty(Running.Rows(main, Tasks));
			}
		}

		/// <summary>
		/// A time as SaveActivity stores it: without its milliseconds, in the current culture.
		/// </summary>
		static string Seconds(DateTime time)
		{
			// Drops the sub-second ticks, so 10:15:07.730 becomes 10:15:07.
			return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond).ToString();
		}
	}
}
