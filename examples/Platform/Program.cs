/*
 * Prints what Platform detects about the controller, then walks the slots up to the slot count and
 * prints each card's name, its digital inputs and, where the reads succeed, its DI filter and
 * counter 1.
 */
using System;

namespace LANNOTRA
{
    // Example caller of the Platform library: detects the controller, then lists the cards in its
    // slots with their inputs, filters and counters.
    class Program
    {
        static void Main()
        {
            int os = Platform.GetPlatForm();
            Console.WriteLine("OS {0} ({1}), CPU {2}, HWID {3}", (OSType)os, Platform.OSID, Platform.CPUName, Platform.HWID);
            Console.WriteLine("Platform {0}", Platform.GetVersion());
            int count = Platform.GetSlotCount();
            for (byte slot = 0; slot < count; slot++)
            {
                string card = Platform.ChangeToSlot(slot);
                // An empty name marks a slot with no card, and that slot's inputs are not read.
                Console.WriteLine("Slot {0}: {1}", slot, card == string.Empty ? "empty" : card + ", DI 0x" + Platform.i8KDI(slot, 0).ToString("X"));
                short lpf = 0, mode = 0;
                uint cnt = 0;
                // Results above zero mean success; the switch mode is read only if the filter read
                // worked.
                if (Platform.Read_DI_LPF(slot, ref lpf) > 0 && Platform.Read_DI_LPF_Switch(slot, ref mode) > 0)
                    Console.WriteLine("  DI filter {0} ms, switch mode {1}", lpf, mode);
                if (Platform.Read_DI_Cnt(slot, 1, ref cnt) > 0)
                    Console.WriteLine("  DI counter 1: {0}", cnt);
            }
        }
    }
}
