using System;
using System.Windows.Forms;

namespace ethFlash {
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Visual styles must be enabled before the form is created for controls to pick them
			// up.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Application.Run(new Form1());
		}
	}
}
