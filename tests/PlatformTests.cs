/*
 * Runs Platform on a controller detected through Detect and a backplane shared by all tests. That
 * state is static, so tests run one at a time, and a card written into a slot stays there for
 * later tests. The assertions fix how cards are named, how stride moves registers, how the DI
 * filter is scaled and limited, and how counters are read and cleared.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using PACNET;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANNOTRA
{
    // Platform on the PACNET stand-in's sample backplane (slots 0 to 3); slots 4 to 7 are free for
    // cards that a test puts in. The registry keys go into a folder of the test run.
    public class PlatformTests
    {
        /// <summary>
        /// Must run before Sys is first touched, since its type initializer reads PACNET_BACKPLANE
        /// once; without the variable every slot reads as empty.
        /// </summary>
        static PlatformTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
            Environment.SetEnvironmentVariable("PACNET_BACKPLANE", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backplane.txt"));
        }

        /// <summary>
        /// xUnit makes a new instance per test, so each test begins on an XPE controller with no OS
        /// type set.
        /// </summary>
        public PlatformTests()
        {
            Detect("ATOM");
        }

        /// <summary>
        /// All four values are written each time, so an empty string overwrites any OS type an
        /// earlier test left.
        /// </summary>
        static int Detect(string cpu, string hwid = "PAC8K", string osType = "", string osType1 = "")
        {
            Set("HARDWARE\\MODULETYPE", "CPU", cpu);
            Set("HARDWARE\\MODULETYPE", "HWID", hwid);
            Set("LANNOTRA\\OS", "OSType", osType);
            Set("SOFTWARE\\LANNOTRA\\OS", "OSType", osType1);
            return Platform.GetPlatForm();
        }

        static void Set(string key, string name, string value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                k.SetValue(name, value);
        }

        // Puts a card into a slot: its id, then register offsets and values.
        static void Card(int slot, int id, params int[] registers)
        {
            // After the id at offset 0, registers come as offset, value pairs: Card(5, 0x2C, 8, 1,
            // 9, 0xBF) sets offset 8 to 1 and offset 9 to 0xBF.
            Sys.slot_outp(slot, 0, id);
            for (int i = 0; i < registers.Length; i += 2)
                Sys.slot_outp(slot, registers[i], registers[i + 1]);
        }

        [Fact]
        public void DetectsTheController()
        {
            Assert.Equal((int)OSType.XPE, Detect("ATOM", "PAC8K"));
            Assert.Equal((int)OSType.XPE, Platform.OSID);
            Assert.Equal("ATOM", Platform.CPUName);
            Assert.Equal("PAC8K", Platform.HWID);
        }

        [Theory]
        [InlineData("ARM9", "CE5", "", OSType.CE5, true)]
        [InlineData("AM3354", "CE7", "", OSType.CE7_ARM, true)]
        [InlineData("E3845", "CE7", "", OSType.CE7_X86, true)]
        [InlineData("PXA270", "", "CE6", OSType.CE6, true)]
        [InlineData("N2600", "", "", OSType.XPE, true)]
        [InlineData("Core i5", "", "", OSType.PC, false)]
        public void OSDecidesWhereCardsAreFound(string cpu, string osType, string osType1, OSType os, bool finds)
        {
            Assert.Equal((int)os, Detect(cpu, "PAC8K", osType, osType1));
            // On a PC no card is found even in slot 0, which the backplane fills.
            Assert.Equal(finds, Platform.IsSlot(0));
        }

        [Fact]
        public void CE5StrideOfTwoMovesRegisterAddresses()
        {
            // An ARM9 with OS type CE5 is a CE5 controller, whose card registers are two apart.
            Detect("ARM9", "PAC8K", "CE5");
            Card(6, 0x15, 16, 1);
            Assert.Equal("8054", Platform.ChangeToSlot(6));
            Assert.Equal(1, Platform.Set_DI_LPF(6, 30));   // 3000 = 0x0BB8
            // The low byte of 3000 lands at offset 10 and the high byte at 12.
            Assert.Equal(0xB8, Sys.slot_inp(6, 10));
            Assert.Equal(0x0B, Sys.slot_inp(6, 12));
            short lpf = 0;
            Platform.Read_DI_LPF(6, ref lpf);
            Assert.Equal(30, lpf);
        }

        [Fact]
        public void ReportsProgramInformation()
        {
            Assert.Equal(typeof(Platform).Assembly.GetName().Version.ToString(), Platform.GetVersion());
            Assert.Equal("Platform", Platform.assemName);
            Assert.Equal(Platform.GetVersion(), Platform.assemVer);
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.Trim('/'), Platform.GetAppPath());
            uint start = Platform.Ticks();
            Thread.Sleep(100);
            // After a 100 ms sleep the two tick counts must be at least 90 apart.
            Assert.InRange(Platform.TicksCount() - start, 90u, 5000u);
        }

        [Fact]
        public void NamesTheCardsInTheSlots()
        {
            Assert.Equal(4, Platform.GetSlotCount());
            Assert.Equal("8017C", Platform.ChangeToSlot(0));
            Assert.Equal("8014C", Platform.ChangeToSlot(1));
            Assert.Equal("8054", Platform.ChangeToSlot(2));
            Assert.False(Platform.IsSlot(3));
            // Slot 3 holds no card, so its name is empty.
            Assert.Equal(string.Empty, Platform.ChangeToSlot(3));
        }

        /// <summary>
        /// Each row sets slot 4 to a card id and offset, value pairs. For id 3 on a PAC8K, offset 3
        /// at 0 names an 8017H, offset 3 at 0x20 with offset 7 at 0 an 8017C and with offset 7 at 1
        /// an 8017D; on a WP9000 the id alone names a 9017.
        /// </summary>
        [Theory]
        [InlineData("PAC8K", "8017H", 3, 3, 0)]
        [InlineData("PAC8K", "8017C", 3, 3, 0x20, 7, 0)]
        [InlineData("PAC8K", "8017D", 3, 3, 0x20, 7, 1)]
        [InlineData("WP9000", "9017", 3)]
        [InlineData("PAC8K", "8014", 8, 10, 0)]
        [InlineData("PAC8K", "8014C", 8, 10, 0x10)]
        [InlineData("WP9000", "9014", 8, 10, 0)]
        [InlineData("WP9000", "9014C", 8, 10, 0x10)]
        [InlineData("PAC8K", "9028", 5, 4, 128)]
        [InlineData("PAC8K", "8024", 5, 4, 0)]
        [InlineData("PAC8K", "9093", 50, 59, 1)]
        [InlineData("PAC8K", "8093", 50, 59, 0)]
        [InlineData("PAC8K", "8054", 0x15)]
        [InlineData("WP9000", "9054", 0x15)]
        [InlineData("PAC8K", "", 0)]
        public void NamesACardByIdRegistersAndEdition(string hwid, string name, int id, params int[] registers)
        {
            Detect("ATOM", hwid);
            Card(4, id, registers);
            Assert.Equal(name, Platform.ChangeToSlot(4));
        }

        [Fact]
        public void WritesAndReadsDigitalIO()
        {
            Platform.i8KWriteDO(1, 0, 0x3);
            Assert.Equal(0x3u, Platform.i8KReadDO(1));
            // Slot 2's inputs, 0x5A, come from the backplane file.
            Assert.Equal(0x5Au, Platform.i8KDI(2, 0));
        }

        [Fact]
        public void ReadsAndSetsTheDIFilter()
        {
            short lpf = 0, mode = 0;
            // Slot 2 starts with filter 25 and switch mode 7 from the backplane file.
            Assert.Equal(1, Platform.Has_DI_LPF(2));
            Assert.Equal(1, Platform.Read_DI_LPF(2, ref lpf));
            Assert.Equal(25, lpf);
            Assert.Equal(1, Platform.Read_DI_LPF_Switch(2, ref mode));
            Assert.Equal(7, mode);
            Assert.Equal(1, Platform.Set_DI_LPF(2, 40));
            Platform.Read_DI_LPF(2, ref lpf);
            Assert.Equal(40, lpf);
        }

        [Fact]
        public void FilterRules()
        {
            short lpf = 0, mode = 0;
            Card(5, 0x2C, 8, 1, 9, 0xBF);
            // 250 is stored as 100, and the switch mode then reads 4.
            Assert.Equal(1, Platform.Set_DI_LPF(5, 250));
            Platform.Read_DI_LPF(5, ref lpf);
            Assert.Equal(100, lpf);
            Platform.Read_DI_LPF_Switch(5, ref mode);
            Assert.Equal(4, mode);
            Card(5, 0x18, 8, 0);
            // With id 0x18 and offset 8 at 0, both filter calls return -1, and the failed read
            // leaves lpf at 100.
            Assert.Equal(-1, Platform.Set_DI_LPF(5, 50));
            Assert.Equal(-1, Platform.Read_DI_LPF(5, ref lpf));
            Assert.Equal(100, lpf);
        }

        [Fact]
        public void ReadsAndClearsADICounter()
        {
            uint cnt = 0;
            // In Sys a write to a counter's high-byte register latches its count into both byte
            // registers, and a write to its low-byte register sets the count to 0.
            Assert.Equal(1, Platform.Has_DI_Cnt(2));
            Assert.Equal(1, Platform.Read_DI_Cnt(2, 1, ref cnt));
            Assert.Equal(1234u, cnt);
            Assert.Equal(1, Platform.Clear_DI_Cnt(2, 1));
            Platform.Read_DI_Cnt(2, 1, ref cnt);
            Assert.Equal(0u, cnt);
        }

        [Fact]
        public void CardWithoutCounters()
        {
            // cnt starts at 7 because a failed counter read is expected to set it to 0, unlike a
            // failed filter read.
            uint cnt = 7;
            Card(7, 0x2C, 8, 1);
            Assert.Equal(-1, Platform.Read_DI_Cnt(7, 1, ref cnt));
            Assert.Equal(0u, cnt);
            Assert.Equal(-1, Platform.Clear_DI_Cnt(7, 1));
        }
    }
}
