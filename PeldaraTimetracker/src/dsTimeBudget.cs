namespace Peldara.Timetracker
{
	using System.Data;

	/// <summary>
	/// The owner's Activity, ActivityInProject and Project rows, as the schema dsTimeBudget.xsd
	/// (embedded in the program) lays them out, each table keyed like its index in the database.
	/// </summary>
	public class dsTimeBudget : DataSet
	{
		public dsTimeBudget()
		{
			ReadXmlSchema(typeof(dsTimeBudget).Assembly.GetManifestResourceStream("dsTimeBudget.xsd"));
		}
	}
}
