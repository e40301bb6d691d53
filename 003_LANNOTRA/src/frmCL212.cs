namespace LANNOTRA
{
    /// <summary>
    /// The channel I/O dialog of a CL212 module.
    /// </summary>
    public class frmCL212 : frmModule
    {
        public frmCL212(CIO io, bool ifOffline) : base("CL212 channel I/O", io, ifOffline)
        {
        }
    }
}
