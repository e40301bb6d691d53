namespace LANNOTRA
{
    /// <summary>
    /// The data logger dialog of a module.
    /// </summary>
    public class frmDL302 : frmModule
    {
        public frmDL302(CIO io, bool ifOffline) : base("DL302 data logger", io, ifOffline)
        {
        }
    }
}
