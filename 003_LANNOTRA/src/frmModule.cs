using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The dialog that DL_302 opens for a module: its ID, firmware and whether it is offline, with
    /// OK and Cancel buttons that close it.
    /// </summary>
    public class frmModule : Form
    {
        public frmModule(string title, CIO io, bool ifOffline)
        {
            Text = title;
            Label info = new Label();
            info.Text = "Module " + io.module.ID + "  Firmware " + io.module.Firmware + (ifOffline ? "  (offline)" : "  (online)");
            info.SetBounds(12, 12, 360, 20);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(216, 44, 75, 25);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(297, 44, 75, 25);
            Controls.AddRange(new Control[] { info, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(384, 81);
        }
    }
}
