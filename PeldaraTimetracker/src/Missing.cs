/*
 * Missing is a Crystal Reports report class tied to the Missing.rpt report definition. It exposes
 * the report's first five sections by position, so code can reach each section as a typed property
 * instead of indexing ReportDefinition.Sections itself.
 */
using System.ComponentModel;

using CrystalDecisions;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
namespace Peldara.Timetracker
{
	public class Missing : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public Missing()
		{
		}

		public override string ResourceName
		{
			get
			{
				// The name is fixed and always returned, whatever was assigned.
				return "Missing.rpt";
			}
			// Assignments are ignored, so the resource name cannot be changed at run time.
			set
			{
				// do nothing
			}
		}

        /// <summary>
        /// These attributes keep the section out of the property grid and out of designer-generated
        /// code.
        /// </summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				// Section1 through Section5 read indexes 0 through 4, so the report needs at least
				// that many sections.
				return this.ReportDefinition.Sections[0];
			}
		}

        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return this.ReportDefinition.Sections[1];
			}
		}

        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return this.ReportDefinition.Sections[2];
			}
		}

		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return this.ReportDefinition.Sections[3];
			}
		}

        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return this.ReportDefinition.Sections[4];
			}
		}
	}
}
