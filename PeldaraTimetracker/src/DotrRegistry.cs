/*
 * Keeps the data, help and report folder paths and stores them under a per-user registry key. The
 * constructor loads any saved values. The properties only read or write fields, so nothing is
 * written until SetProgramRegistryValues is called.
 */
using System;


using Microsoft.Win32;

using System.Windows.Forms;


namespace Peldara.Timetracker
{

	/// <summary>
	/// Summary description for DotrRegistry.
	/// </summary>
	public class DotrRegistry
	{
		private const string VERSION="Elite";

		private const string tbUserPath = @"Software\Bluefield Labs\Time Tracker";

		private const string REG_PATH_SUBKEY="Path";

		private string FPathData;
		protected string getPathData() {
			return FPathData;
		}
		protected void setPathData(string aStr){
			FPathData=aStr;
		}

		private string FPathHelp;
		protected string getPathHelp() {
			return FPathHelp;
		}
		protected void setPathHelp(string aStr){
			FPathHelp=aStr;
		}

		private string FPathReport;
		protected string getPathReports() {
			return FPathReport;
		}
		protected void setPathReports(string aStr){
			FPathReport=aStr;
		}

		public string PathData {
			get { return getPathData();}
			set { setPathData(value);}
		}

		public string PathHelp {
			get { return getPathHelp();}
			set { setPathHelp(value);}
		}

		public string PathReport {
			get { return getPathReports();}
			set { setPathReports(value);}
		}

		public DotrRegistry()
		{
			LoadProgramRegistryValues();
		}

		public void SetProgramRegistryValues() {
			RegistryKey rkU = null;
			try
			{
				// The path contains a backslash followed by a space before VERSION, giving a
				// segment that starts with a space. LoadProgramRegistryValues builds the identical
				// string, so both must change together or saved values won't be found.
				string sPath=tbUserPath+@"\ "+VERSION+@"\"+REG_PATH_SUBKEY;

				rkU = Registry.CurrentUser.CreateSubKey(sPath);

				// Null fields are skipped, so an unset path leaves an earlier stored value in
				// place rather than deleting it.
				if(FPathData!=null)
					rkU.SetValue("Data",FPathData);
				if(FPathHelp!=null)
					rkU.SetValue("Help",FPathHelp);
				if(FPathReport!=null)
					rkU.SetValue("Report",FPathReport);
			}
			catch
			{
				MessageBox.Show("Could not set registry.");
			}
			finally
			{
				if(rkU != null)
					rkU.Close();
			}
		}

		private void LoadProgramRegistryValues() {
			string sPath=tbUserPath+@"\ "+VERSION+@"\"+REG_PATH_SUBKEY;
			// OpenSubKey returns null when the key is absent, as on first run; the fields then
			// stay null.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(sPath);
      if(rk != null) {
        // A missing value yields null; a non-string value would throw on the cast, and nothing
        // here catches it.
        FPathData=(string)rk.GetValue("Data");
        FPathHelp=(string)rk.GetValue("Help");
        FPathReport=(string)rk.GetValue("Report");
        rk.Close();
      }
		}

	}
}
