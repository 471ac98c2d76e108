namespace Peldara.Timetracker
{
	/// <summary>
	/// Summary description for DotrLogon.
	/// </summary>
	public class DotrLogon : System.ComponentModel.Component
	{

		private System.Security.Principal.WindowsIdentity thisWindowsUser;
		private System.ComponentModel.Container components=null;

		public DotrLogon(System.ComponentModel.IContainer container) {

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			// The identity is captured once, here, so later impersonation by the thread does not
			// change what WhoIsLoggedOn reports.
			thisWindowsUser=System.Security.Principal.WindowsIdentity.GetCurrent();
		}

		public DotrLogon() {

			InitializeComponent();

			thisWindowsUser=System.Security.Principal.WindowsIdentity.GetCurrent();
		}

		public string WhoIsLoggedOn() {
			return thisWindowsUser.Name;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// DotrLogon
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
