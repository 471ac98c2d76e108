/*
 * Tests drive the organizer through the window's own controls, as a user would, then compare the
 * project and activity lists, the navigator tree, and rows queried from the database. The expected
 * values show the default data: projects Personal and Other, each linked to activities Break and
 * Internet Surfing. Each test except the third starts on its own NewFolder; the third reopens one
 * folder across runs to test what persists.
 */
using System.Linq;
using Peldara.Timetracker.PeldaraGlobal;
using Xunit;

namespace Peldara.Timetracker.Tests
{
	public class OrganizerTests
	{
		/// <summary>
		/// Turns list items into their display strings, so they compare with string arrays.
		/// </summary>
		static string[] Items(System.Collections.IEnumerable items)
		{
			return items.Cast<object>().Select(i => i.ToString()).ToArray();
		}

		/// <summary>
		/// Fills the Name and Description boxes that Add Project and Add Activity read.
		/// </summary>
		static void Type(frmMain main, string name, string description)
		{
			main.txtName.Text = name;
			main.txtDesc.Text = description;
		}

		[Fact]
		public void AddedProjectsAndActivitiesAreListedOnceEach()
		{
			using (frmMain main = Running.Start(Running.NewFolder()))
			{
				Type(main, "Garden", "Outdoor work");
				main.btnAddProject.PerformClick();
				Type(main, "Digging", "With a spade");
				main.btnAddActivity.PerformClick();
				Type(main, "Personal", "Again");
				// Personal already exists in the default data, so this add is expected to raise
				// exactly one message and leave the list without a duplicate.
				Assert.Single(Running.Messages(main.btnAddProject.PerformClick));

				Assert.Equal(new[] { "Personal", "Other", "Garden" }, Items(main.lstProjects.Items));
				Assert.Equal(new[] { "Break", "Internet Surfing", "Digging" }, Items(main.clbActivities.Items));
				Assert.Equal(new[] { "Personal|Personal time off", "Other|Activities not associated with any project", "Garden|Outdoor work" },
					Running.Rows(main, "SELECT Title, Descript FROM Project"));
				Assert.Equal(new[] { "Digging|With a spade" }, Running.Rows(main, "SELECT Title, Descript FROM Activity WHERE Title = 'Digging'"));
			}
		}

		[Fact]
		public void CheckingAnActivityLinksItToTheSelectedProjectAndUncheckingUnlinksIt()
		{
			using (frmMain main = Running.Start(Running.NewFolder()))
			{
				Type(main, "Digging", "");
				main.btnAddActivity.PerformClick();
				// Selecting Personal runs ShowLinks, which checks its two default links; Digging,
				// at index 2, stays unchecked.
				main.lstProjects.SelectedItem = "Personal";
				Assert.Equal(new[] { "Break", "Internet Surfing" }, Items(main.clbActivities.CheckedItems));

				// An edit pending in the local data is written with the link.
				main.dbAccess.objdsTimeBudget.Tables["Project"].Rows[0]["Descript"] = "Days off";
				// This goes through clbActivities_ItemCheck, which stores the link and reloads the
				// tree.
				main.clbActivities.SetItemChecked(2, true);
				Assert.Equal("Great Budget Time Tracker(Personal(Break,Internet Surfing,Digging),Other(Break,Internet Surfing))", Running.Tree(main.tvActivity.Nodes));
				Assert.Equal(new[] { "Days off" }, Running.Rows(main, "SELECT Descript FROM Project WHERE Title = 'Personal'"));

				main.clbActivities.SetItemChecked(2, false);
				// Selecting away and back makes ShowLinks rebuild the checks from objdsTimeBudget,
				// so the unlink is confirmed from the data rather than the box's leftover state.
				main.lstProjects.SelectedItem = "Other";
				main.lstProjects.SelectedItem = "Personal";
				Assert.Equal(new[] { "Break", "Internet Surfing" }, Items(main.clbActivities.CheckedItems));
				Assert.Equal("Great Budget Time Tracker(Personal(Break,Internet Surfing),Other(Break,Internet Surfing))", Running.Tree(main.tvActivity.Nodes));
				Assert.Empty(Running.Rows(main, "SELECT * FROM ActivityInProject WHERE Activity = 'Digging'"));
			}
		}

		[Fact]
		public void DeletesInALaterRunTakeTheirLinksWithThem()
		{
			string folder = Running.NewFolder();
			// The first run creates the database and closes it, so the deletes below work on data
			// loaded from an existing file.
			Running.Start(folder).Dispose();
			using (frmMain main = Running.Start(folder))
			{
				main.lstProjects.SelectedItem = "Personal";
				// Deleting Personal drops its links, and deleting Break drops Break's link under
				// Other, so one link row is left.
				main.btnDeleteProject.PerformClick();
				main.clbActivities.SelectedItem = "Break";
				main.btnDeleteActivity.PerformClick();

				Assert.Equal("Great Budget Time Tracker(Other(Internet Surfing))", Running.Tree(main.tvActivity.Nodes));
				Assert.Equal(new[] { "Other" }, Items(main.lstProjects.Items));
				Assert.Equal(new[] { "Internet Surfing" }, Items(main.clbActivities.Items));
				Assert.Equal(new[] { TimeTrackerGlobal.userName + "|Other|Internet Surfing" }, Running.Rows(main, "SELECT Owner, Project, Activity FROM ActivityInProject"));
			}
			// A fresh run shows the deletes were saved.
			using (frmMain main = Running.Start(folder))
				Assert.Equal("Great Budget Time Tracker(Other(Internet Surfing))", Running.Tree(main.tvActivity.Nodes));
		}

		[Fact]
		public void ADeletedProjectOrActivityAddedAgainIsLinkedToNothing()
		{
			using (frmMain main = Running.Start(Running.NewFolder()))
			{
				main.lstProjects.SelectedItem = "Personal";
				main.btnDeleteProject.PerformClick();
				Type(main, "Personal", "");
				main.btnAddProject.PerformClick();
				main.lstProjects.SelectedItem = "Personal";
				// No checks here shows that the old project's links did not come back with the new
				// row.
				Assert.Empty(main.clbActivities.CheckedItems);

				main.clbActivities.SelectedItem = "Break";
				main.btnDeleteActivity.PerformClick();
				Type(main, "Break", "");
				main.btnAddActivity.PerformClick();
				main.lstProjects.SelectedItem = "Other";
				Assert.Equal(new[] { "Internet Surfing" }, Items(main.clbActivities.CheckedItems));
			}
		}
	}
}
