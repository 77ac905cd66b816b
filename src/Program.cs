/*
 * Starts the Windows Forms message loop with frmPrincipal as the main form.
 */
using System;
using System.Windows.Forms;

namespace Premier_League_Pocket_10
{
    internal static class Program
    {
		[MTAThread]
		private static void Main()
		{
			Application.Run(new frmPrincipal());
		}
    }
}
