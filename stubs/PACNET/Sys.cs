// Stand-in for the controller's device library PACNET (no registry serves it; a device is not
// rebuilt). It holds an I-8K backplane in memory, read at start from the plain text file named by
// the environment variable PACNET_BACKPLANE (see backplane.txt), and has only the members that
// Platform calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace PACNET
{
    public static class Sys
    {
        class Counter
        {
            public int Slot, Low, High, Count;
        }

        const int SlotMax = 8;
        static int slotCount;
        // Each slot's registers by offset; a slot with no card reads 255 as its id at offset 0.
        static readonly Dictionary<int, short>[] registers = new Dictionary<int, short>[SlotMax];
        static readonly List<Counter> counters = new List<Counter>();
        internal static readonly uint[] DI = new uint[SlotMax];
        internal static readonly uint[] DO = new uint[SlotMax];

        static Sys()
        {
            for (int slot = 0; slot < SlotMax; slot++)
                registers[slot] = new Dictionary<int, short> { { 0, 255 } };
            string path = Environment.GetEnvironmentVariable("PACNET_BACKPLANE");
            if (path == null)
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] word = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (word.Length == 0)
                    continue;
                int[] n = new int[word.Length];
                for (int i = 1; i < word.Length; i++)
                    n[i] = Convert.ToInt32(word[i], word[i].StartsWith("0x") ? 16 : 10);
                switch (word[0])
                {
                    case "slots": slotCount = n[1]; break;
                    case "reg": registers[n[1]][n[2]] = (short)n[3]; break;
                    case "di": DI[n[1]] = (uint)n[2]; break;
                    case "count": counters.Add(new Counter { Slot = n[1], Low = n[2], High = n[3], Count = n[4] }); break;
                    default: throw new FormatException(path + ": " + line);
                }
            }
        }

        public static short slot_inp(int slot, int offset)
        {
            short value;
            return registers[slot].TryGetValue(offset, out value) ? value : (short)0;
        }

        public static void slot_outp(int slot, int offset, int value)
        {
            foreach (Counter c in counters)
            {
                if (c.Slot != slot)
                    continue;
                if (offset == c.High)
                {
                    // A write to the high-byte register latches the count into both byte registers.
                    registers[slot][c.High] = (short)(c.Count >> 8);
                    registers[slot][c.Low] = (short)(c.Count & 0xFF);
                    return;
                }
                if (offset == c.Low)
                    c.Count = 0;   // a write to the low-byte register clears the count
            }
            registers[slot][offset] = (short)value;
        }

        // The plug-in status ports (0x7004 at stride 1, 0x9008 at stride 2): bit n is 0 when slot n
        // holds a card. Other ports answer 0xFF.
        public static short inp(int port)
        {
            int state = 0xFF;
            for (int slot = 0; slot < SlotMax; slot++)
                if ((port == 0x7004 || port == 0x9008) && slot_inp(slot, 0) != 255)
                    state &= ~(1 << slot);
            return (short)state;
        }

        // The device switches its bus to the slot; the stand-in's registers are kept per slot already.
        public static void ChangeSlot(byte slot)
        {
        }

        public static int GetSlotCount()
        {
            return slotCount;
        }
    }

    public static class PAC_IO
    {
        public static void WriteDO(IntPtr hPort, int slot, int channels, uint data)
        {
            Sys.DO[slot] = data;
        }

        public static void ReadDI(IntPtr hPort, int slot, int channels, ref uint data)
        {
            data = Sys.DI[slot];
        }
    }
}
