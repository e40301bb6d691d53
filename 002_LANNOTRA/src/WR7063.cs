using System;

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
    /// The I/O handle that the host hands a plug-in.
    /// </summary>
    public class CIO
    {
        public CModule module;
    }

    public class CModule
    {
        public string ID;
        public string Firmware;
    }

    /// <summary>
    /// The hub through which a plug-in reports to the host: Raise hands each event to whoever
    /// listens on Raised.
    /// </summary>
    public static class EventCenter
    {
        public static event Action<string, string> Raised;

        public static void Raise(string title, string message)
        {
            Action<string, string> handler = Raised;
            if (handler != null)
                handler(title, message);
        }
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
