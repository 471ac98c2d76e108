// Stand-in for the Crystal Reports engine (CrystalDecisions.*), a report renderer that no package
// registry serves. It holds only what Missing.cs uses and renders nothing.
namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportClass
	{
		private readonly ReportDefinition reportDefinition = new ReportDefinition();

		/// <summary>
		/// The name of the embedded report layout.
		/// </summary>
		public virtual string ResourceName { get; set; }

		public ReportDefinition ReportDefinition { get { return reportDefinition; } }
	}

	public class ReportDefinition
	{
		private readonly Section[] sections = { new Section(), new Section(), new Section(), new Section(), new Section() };

		/// <summary>
		/// The report's five standard sections, by position: report header, page header, details,
		/// report footer and page footer.
		/// </summary>
		public Section[] Sections { get { return sections; } }
	}

	public class Section
	{
	}
}

namespace CrystalDecisions.CrystalReports { }
namespace CrystalDecisions.ReportSource { }
namespace CrystalDecisions.Shared { }
