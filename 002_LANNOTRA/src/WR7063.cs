namespace LANNOTRA
{
    public interface IPlugin
    {
        /// <summary>
        /// ifOffline true means the device is not connected.
        /// </summary>
        void Execute(CIO io, bool ifOffline);
    }

    /// <summary>
    /// Settings for a serial bus module scan; each bool enables one parity and stop-bit framing.
    /// </summary>
    public struct SearchTrace
    {
        public short[] baud;
        public short[] protocol;
        public bool checksmDisable;
        public bool checkEnable;
        public bool NoParity81;
        public bool EvenParity81;
        public bool OddParity81;
        public bool NoParity82;
    }
}
