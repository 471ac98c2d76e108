// Stand-in for ADOX, the COM library (Microsoft ADO Ext.) that creates Access databases; there is
// no COM on these machines. It creates the database file through the OLE DB stand-in's engine.
using System.Data.OleDb;
using System.IO;
using Mono.Data.Sqlite;

namespace ADOX
{
	public class CatalogClass
	{
		/// <summary>
		/// Creates a new, empty database file at the connection string's Data Source; fails when
		/// that file is already there.
		/// </summary>
		public void Create(string ConnectString)
		{
			string file = new OleDbConnection(ConnectString).DataSource;
			if (File.Exists(file))
				throw new IOException("Database already exists: " + file);
			SqliteConnection.CreateFile(file);
		}
	}
}
