/*
 * Opens a modal settings dialog for the module carried by io. It picks the dialog by module ID,
 * passes the offline flag through, and disposes the form after it closes; any failure is reported
 * as an event.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class DL_302  : IPlugin
    {
        public void Execute(CIO io, Boolean ifOffline)                       //the interface of plugin
        {
            try
            {
                // Only the exact ID "CL212" gets frmCL212; every other ID, including unknown ones,
                // falls through to frmDL302.
                if (io.module.ID == "CL212")
                {
                    frmCL212 f = new frmCL212(io, ifOffline);
                    DialogResult dia = f.ShowDialog();
                    if (dia == DialogResult.OK)
                    {
                        f.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                    f.Dispose();
                }//if
                else
                {
                    frmDL302 f = new frmDL302(io, ifOffline);
                    DialogResult dia = f.ShowDialog();
                    if (dia == DialogResult.OK)
                    {
                        f.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                    f.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building or showing either form end here and are not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }
    }
}
