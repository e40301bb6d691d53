/*
 * Checks which dialog the DL_302 plug-in opens for a module ID, and that a dialog failing to load
 * is reported while the host still exits normally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA
{
    public class DL302Tests
    {
        [Theory]
        [InlineData("CL212", typeof(frmCL212))]
        [InlineData("cl212", typeof(frmDL302))]
        public void ExecuteOpensTheModulesDialog(string id, Type dialog)
        {
            Type shown = null;
            Timer timer = new Timer();
            // A Windows Forms timer ticks through the thread's message loop, so it can find and
            // close the dialog while Execute is still inside it.
            timer.Tick += delegate
            {
                if (Application.OpenForms.Count > 0)
                {
                    timer.Stop();
                    shown = Application.OpenForms[0].GetType();
                    Application.OpenForms[0].Close();
                }
            };
            timer.Start();
            CIO io = new CIO();
            io.module = new CModule();
            io.module.ID = id;
            io.module.Firmware = "1.0";
            IPlugin plugin = new DL_302();
            plugin.Execute(io, false);
            timer.Dispose();
            // shown stays null if no form ever opened.
            Assert.Equal(dialog, shown);
        }

        // With no display the dialog cannot load: the host example hears of it through EventCenter.
        [Fact]
        public void FailureToLoadADialogIsRaisedNotThrown()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "PluginHost.exe CL212 1.0");
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            // Without DISPLAY, Windows Forms under Mono has no X server to open the form on.
            start.EnvironmentVariables.Remove("DISPLAY");
            using (Process host = Process.Start(start))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child.
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                Assert.Equal(0, host.ExitCode);
                Assert.StartsWith("Event: CL212Load Form Failed: ", output);
            }
        }
    }
}
