using System;
using System.Windows.Forms;

namespace UCExport
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      // Blocks until the main form closes, which ends the process.
      Application.Run(new FormMain());
    }

  }
}
