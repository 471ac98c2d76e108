/*
 * Checks that report lookup gives the joined path for a file that exists and null for one that
 * does not.
 */
using System.IO;
using Peldara.ReportLoader;
using Xunit;

namespace Peldara.Timetracker.Tests
{
	public class ReportLoaderTests
	{
		[Fact]
		public void ValidateReportGivesThePathOfAReportThatIsThereAndNullElse()
		{
			string folder = Running.NewFolder();
			File.WriteAllText(Path.Combine(folder, "Missing.rpt"), "");
			Assert.Equal(folder + "\\Missing.rpt", CReportLoader.ValidateReport(folder, "Missing.rpt"));
			Assert.Null(CReportLoader.ValidateReport(folder, "Other.rpt"));
		}
	}
}
