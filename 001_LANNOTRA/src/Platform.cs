/*
 * Works out which controller platform the program runs on from registry values, then uses that
 * result to reach I/O modules in numbered slots through the PACNET library. GetPlatForm reads the
 * CPU name and HWID, then one or two OS-type values, and sets OSID and the private Diff
 * multiplier. Every later slot register offset is scaled by Diff, so GetPlatForm must run before
 * IsSlot, ChangeSlot or the filter and counter helpers. ChangeToSlot calls ChangeSlot, which
 * checks the slot's plug-in bit, selects the slot and turns its ID register into a model number
 * that ChangeToSlot names. The remaining helpers drive digital outputs and inputs, the input
 * low-pass filter and the input counters.
 */
using System;
using PACNET;

namespace LANNOTRA
{
    /// <summary>
    /// GetPlatForm stores these values in OSID as plain ints, and the other methods compare OSID
    /// against them after a cast.
    /// </summary>
    public enum OSType
    {
        PC = 0,
        CE5 = 1,
        CE6 = 2,
        XPE = 3,
        CE7_X86 = 4,
        CE7_ARM = 5
    }

    public static class Platform
    {
        /// <summary>
        /// Holds the int value of an OSType member; it stays 0 (PC) until GetPlatForm assigns it.
        /// </summary>
        public static int OSID = 0;
        /// <summary>
        /// Scales every slot register offset and the plug-in register offset. GetPlatForm sets it
        /// to 2 for CE5 and CE7_ARM and to 1 otherwise, so a module register 8 is read at offset 16
        /// when Diff is 2.
        /// </summary>
        private static ushort Diff = 1;
        /// <summary>
        /// The assembly name and version below are read once, when the class is first used.
        /// </summary>
        private static System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
        private static System.Reflection.AssemblyName assemN = assem.GetName();
        public static string assemName = assemN.Name;
        public static string assemVer = assemN.Version.ToString();
        /// <summary>
        /// Indexed by the ID byte that ChangeSlot reads from slot register 0. An entry of 255 means
        /// the ID has no mapping; any other entry is added to 8000 or 9000 to form a model number.
        /// </summary>
        private static byte[] ID_8K_Table = new byte[] { 255, 255, 255, 17, 26, 24, 255, 255, 14, 255, 255, 255, 255, 90, 91, 92, 60, 68, 52, 58, 57, 54, 55, 51, 53, 64, 65, 66, 56, 63, 50, 69, 172, 112, 142, 142, 30, 114, 144, 255, 74, 34, 211, 210, 40, 37, 42, 41, 72, 73, 93, 255, 255, 255, 255, 77, 61, 62, 255, 255, 255, 255, 255, 255, 255, 255, 114, 255, 94, 94, 54, 255, 48, 75, 255, 255, 255, 255, 255, 255, 81, 255, 92, 94, 255, 94, 44, 255, 255, 59, 255, 255, 255, 255, 255, 255, 255, 80, 46, 135, 88, 114, 255, 67, 255, 255, 255, 255, 255, 255, 255, 255, 255, 84, 123, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 };

        /// <summary>
        /// Filled by GetPlatForm from the registry. A value of "WP9000" moves most model numbers
        /// from the 8000 range into the 9000 range.
        /// </summary>
        public static string HWID = string.Empty;
        public static string PlatformType = string.Empty;
        public static string CPUName = string.Empty;

        private static System.IO.StreamWriter ALog;
        public static void MiniMize(IntPtr handle)
        {
        }
        /// <summary>
        /// DateTime ticks are 100 ns units, so dividing by 10000 gives milliseconds. The cast to
        /// uint keeps only the low 32 bits, so the value wraps roughly every 49.7 days.
        /// </summary>
        public static uint Ticks()
        {
            return (uint)(System.DateTime.Now.Ticks / 10000);
        }
        private static void Append(string msg)
        {
        }
        /// <summary>
        /// Reads the version at call time rather than using the cached assemVer; both come from the
        /// same assembly.
        /// </summary>
        public static string GetVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        /// <summary>
        /// Returns the folder that holds the running assembly, taken from its CodeBase.
        /// </summary>
        public static string GetAppPath()
        {
            string fullpath = string.Empty;
            if (OSID == (int)OSType.PC || OSID == (int)OSType.XPE)
            {
                fullpath = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Substring(8);
            }
            else
            {
                fullpath = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            }
            return System.IO.Path.GetDirectoryName(fullpath);
        }
        /// <summary>
        /// Reads the CPU and HWID first, because the CE7 split and the XPE check both rely on
        /// CPUName. It then sets OSID and Diff and also returns OSID.
        /// </summary>
        public static int GetPlatForm()
        {
            string rStr = "0";
            string rStr2 = "0";
            CPUName = GetCPU();
            HWID = GetHWID();
            Append("CPU Name " + CPUName + "  HWID " + HWID);

            // If GetOSType throws, rStr stays "0", so the code falls through to the second
            // registry key and the CPU checks.
            try
            {
                rStr = GetOSType();

            }
            catch (Exception ex)
            {
                Append("GetOSType Exception " + ex.Message);
            }
            if (rStr == "CE5")
            {
                OSID = (int)OSType.CE5;
                Append("PC");
                Diff = 2;
            }
            else if (rStr == "CE7")
            {
                // A CE7 report with an AM33 CPU is CE7_ARM; any other CPU is CE7_X86.
                if (CPUName.IndexOf("AM33") >= 0)
                {
                    OSID = (int)OSType.CE7_ARM;
                    Append("CE7_ARM");
                    Diff = 2;
                }
                else
                {
                    OSID = (int)OSType.CE7_X86;
                    Append("CE7_X86");
                    Diff = 1;
                }
            }
            else
            {
                // The second key is only consulted when the first one reports neither CE5 nor CE7.
                try
                {
                    rStr2 = GetOSType1();
                }
                catch (Exception ex)
                {
                    Append("GetOSType1 Exception " + ex.Message);
                }
                if (rStr2 == "CE6")
                {
                    OSID = (int)OSType.CE6;
                    Append("CE6");
                    Diff = 1;
                }
                else if (CPUName == "ATOM" ||
                    CPUName == "LX800" ||
                    CPUName == "N2600" ||
                    CPUName == "E3827" ||
                    CPUName == "R3600")
                {
                    OSID = (int)OSType.XPE;
                    Append("WES");
                    Diff = 1;
                }
                else
            {
                Append("PC");
                OSID = (int)OSType.PC;
                Diff = 1;
            }
            }
            return OSID;
        }
        /// <summary>
        /// Reads the CPU value from HKLM\HARDWARE\MODULETYPE. It returns "0" when the key is
        /// missing, and null when the key exists but the value does not, because the cast passes
        /// null through.
        /// </summary>
        public static string GetCPU()
        {
            string rStr = "0";
            string RegPath = string.Empty;
            Append("GetCPU");
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
            RegPath = "HARDWARE\\MODULETYPE";
            Microsoft.Win32.RegistryKey key = rKey.OpenSubKey(RegPath);
            if (key != null)
            {
                rStr = (string)key.GetValue("CPU");
                Append(rStr);
                key.Close();
            }

            return rStr;
        }
        /// <summary>
        /// Reads OSType from HKLM\LANNOTRA\OS, while GetOSType1 reads the same value name under
        /// HKLM\SOFTWARE\LANNOTRA\OS. Both return "0" when the key is absent.
        /// </summary>
        public static string GetOSType()
        {
            string rStr = "0";
            string RegPath = string.Empty;
            Append("GetOSType");
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
            RegPath = "LANNOTRA\\OS";
            Microsoft.Win32.RegistryKey key = rKey.OpenSubKey(RegPath);
            if (key != null)
            {
                rStr = (string)key.GetValue("OSType");
                Append(rStr);
                key.Close();
            }
            return rStr;
        }
        public static string GetOSType1()
        {
            string rStr = "0";
            string RegPath = string.Empty;
            Append("GetOSType1");
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
            RegPath = "SOFTWARE\\LANNOTRA\\OS";
            Microsoft.Win32.RegistryKey key = rKey.OpenSubKey(RegPath);
            if (key != null)
            {
                rStr = (string)key.GetValue("OSType");
                Append(rStr);
                key.Close();
            }
            return rStr;
        }
        /// <summary>
        /// Reads HWID from the same key as GetCPU and uses the same "0" and null fallbacks.
        /// </summary>
        public static string GetHWID()
        {
            string rStr = "0";
            string RegPath = string.Empty;
            Append("GetHWID");
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
            RegPath = "HARDWARE\\MODULETYPE";
            Microsoft.Win32.RegistryKey key = rKey.OpenSubKey(RegPath);
            if (key != null)
            {
                rStr = (string)key.GetValue("HWID");
                Append(rStr);
                key.Close();
            }

            return rStr;
        }
        public static string GetMCUModelName()
        {
            string RtnStr = String.Empty;
            return RtnStr;
        }
        /// <summary>
        /// Turns ChangeSlot's code into a model name. -1 gives an empty string, and the eight
        /// special codes below give fixed names. Any other code above 8000 is returned as its
        /// decimal text, so 9028 becomes "9028", and anything else gives an empty string.
        /// </summary>
        public static string ChangeToSlot(byte slot)
        {
            int id = ChangeSlot(slot);
            String Msg = "ChangeSlot " + slot.ToString() + " " + id.ToString();
            Append(Msg);
            if (id == -1)
            {
                return String.Empty;
            }

            if (id == 112)
            {
                return "8017H";
            }

            if (id == 124)
            {
                return "8017C";
            }

            if (id == 125)
            {
                return "8017D";
            }

            if (id == 2327)  // 9K edition
            {
                return "9017";
            }

            if (id == 2068)
            {
                return "8014";
            }

            if (id == 2324) // 9K edition
            {
                return "9014";
            }

            if (id == 33100)
            {
                return "8014C";
            }

            if (id == 37196)  // 9K edition
            {
                return "9014C";
            }

            if (id > 8000)
            {
                return id.ToString();
            }
            return String.Empty;
        }
        /// <summary>
        /// Returns -1 when the slot is empty, when the ID is 254 or 255, or when its table entry is
        /// 255. Otherwise it returns either a special code or 8000 or 9000 plus the table entry.
        /// The slot is selected in both the occupied and the empty branch.
        /// </summary>
        public static int ChangeSlot(byte slot)
        {
            // The ID register at offset 0 is read before the slot is selected. Offset 0 is never
            // scaled by Diff.
            short inp_id = PACNET.Sys.slot_inp(slot, 0);
            String Msg = String.Format("inp {0}  id {1}", slot, Sys.slot_inp(slot, 0));
            Append(Msg);
            if (IsSlot(slot) == true)
            {
                PACNET.Sys.ChangeSlot(slot);
                Msg = String.Format("change to slot {0}   id {1}\n", slot, inp_id);
                Append(Msg);
                // 254 and 255 are rejected before they are used as an index. Any other ID whose
                // table entry is 255 also gives -1.
                if (inp_id != 255 && inp_id != 254 && ID_8K_Table[inp_id] != 255)
                {

                    if (inp_id == 3)  //8017
                    {
                        switch (HWID)
                        {
                            case "WP9000":   // 9K edition
                                return 2327;
                            default:
                                // On non-WP9000 hardware, bit 0x20 of register 3 picks the H
                                // variants, and a nonzero register 7 then picks 125 over 124. With
                                // the bit clear the result is 112.
                                if ((Sys.slot_inp(slot, 3 * Diff) & 0x20) != 0)   //8017H
                                {
                                    if (Sys.slot_inp(slot, 7 * Diff) != 0)       // 8Ch  8017-8CH version
                                        return 125;   // 8017D
                                    else
                                        return 124;   // 8017C
                                }
                                else
                                {
                                    return 112;       // 8017
                                }
                        }

                    }
                    else if (inp_id == 8)  //8014D , 8014
                    {
                        // The high nibble of register 10 equal to 1 selects the D-variant codes.
                        // For example, 0x1F shifted right by 4 gives 1.
                        if (((Sys.slot_inp(slot, 10 * Diff) & 0xf0) >> 4) == 1)//for 8014D
                        {
                            switch (HWID)
                            {
                                // 9K Edition
                                case "WP9000":  // 9K
                                    return 37196;
                                default:        // 8K
                                    return 33100;
                            }
                        }
                        else //for 8014
                        {
                            switch (HWID)
                            {
                                // 9K Edition
                                case "WP9000":  // 9K
                                    return 2324;
                                default:        // 8K
                                    return 2068;
                            }
                        }
                    }
                    else if (inp_id == 5)
                    {
                        // Register 4 reading 128 gives 9028 whatever the HWID is.
                        if (Sys.slot_inp(slot, 4 * Diff) == 128)// for I-8028H
                        {
                            return 9028;
                        }
                        else
                        {
                            switch (HWID)
                            {
                                // 9K Edition
                                case "WP9000":
                                    return 9000 + ID_8K_Table[inp_id];
                                default:
                                    return 8000 + ID_8K_Table[inp_id];
                            }
                        }
                    }
                    else if (inp_id == 50)
                    {
                        // Register 59 equal to 1 forces the 9000-range number even on non-WP9000
                        // hardware.
                        if (Sys.slot_inp(slot, 59 * Diff) == 1)  // 8092F
                        {
                            return 9000 + ID_8K_Table[inp_id];
                        }
                        else
                        {
                            switch (HWID)
                            {
                                // 9K Edition
                                case "WP9000":
                                    return 9000 + ID_8K_Table[inp_id];
                                default:
                                    return 8000 + ID_8K_Table[inp_id];
                            }
                        }
                    }
                    else
                    {
                        // Generic IDs: a table entry of N gives 9000 + N on WP9000 hardware and
                        // 8000 + N elsewhere.
                        switch (HWID)
                        {
                            // 9K Edition
                            case "WP9000":
                                return 9000 + ID_8K_Table[inp_id];
                            default:
                                return 8000 + ID_8K_Table[inp_id];
                        }
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                PACNET.Sys.ChangeSlot(slot);
                return -1;
            }

        }
        /// <summary>
        /// Reads the plug-in register at 0x7000 or 0x9000 plus 4*Diff and inverts it, so a 0 bit in
        /// hardware means the slot is occupied. For example, a read of 0x00FA inverts to 0xFF05, so
        /// slots 0 and 2 test true. On PC, tmpVal stays 0, so every slot tests false. The slot
        /// number indexes an 8-entry mask.
        /// </summary>
        public static bool IsSlot(int slot)
        {
            ushort[] plugIn = { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80 }; //PlugIn BitMask
            ushort tmpVal = 0;
            if (OSID == (int)OSType.CE6 || OSID == (int)OSType.XPE ||
        OSID == (int)OSType.CE7_X86) // XPE x86
            {
                tmpVal = (ushort)~Sys.inp(0x7000 + 4 * Diff);  //0x7000 = 28672  in C#
            }
            else if (OSID == (int)OSType.CE5 || OSID == (int)OSType.CE7_ARM) // CE7_ARM
            {
                tmpVal = (ushort)~Sys.inp(0x9000 + 4 * Diff);  //0x9000 = 36864  in C#
            }
            String Msg = String.Format("plugIn[{0}] ={1:X} , {2:X} \n", slot, tmpVal, tmpVal & plugIn[slot]);
            Append(Msg);
            if ((tmpVal & plugIn[slot]) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Passes the count straight through from the library.
        /// </summary>
        public static int GetSlotCount()
        {
            int CNT = Sys.GetSlotCount();
            string Msg = string.Format("slot cnt {0}", CNT);
            Append(Msg);
            return CNT;
        }

        /// <summary>
        /// Writes the outputs, then caches the value by slot, because i8KReadDO answers from this
        /// cache and not from hardware.
        /// </summary>
        public static void i8KWriteDO(short slot, int DO_Ch, uint lData)
        {
            PAC_IO.WriteDO(IntPtr.Zero, slot, DO_Ch, lData);
            i8KDOVal[slot] = lData;
        }

        /// <summary>
        /// Returns 0 for a slot that has never been written through i8KWriteDO.
        /// </summary>
        public static uint i8KReadDO(short slot)
        {
                return i8KDOVal[slot];
        }

        /// <summary>
        /// Returns 0 if ReadDI leaves RetVal untouched.
        /// </summary>
        public static uint i8KDI(short slot, int DI_Ch)
        {
            uint RetVal = 0;
            PAC_IO.ReadDI(IntPtr.Zero, slot, DI_Ch, ref RetVal);
            return RetVal;
        }

        /// <summary>
        /// One cached output word per slot, for slots 0 to 7.
        /// </summary>
        private static uint[] i8KDOVal = new uint[8];
        /*For I-8090/8096/8097 DI_LPF Support Function Start  */
        //Set DI_LPF Function
        private static short[] LPF_mode = { 0xFE, 0xF7, 0xEF, 0xDF, 0xBF, 0x7F, 0xFF, 0xFF };

        //For I-8090/8096/8097 DI_LPF Support Function End  */
        public static int Read_DI_LPF(int slot, ref short lpf_ms)
        {
            //For I-8090/8096/8097 DI_LPF Support Start  */
            int rtn; //0: no LPF function,  1: LPF exist
            // Filter time is stored in hundredths of a millisecond, with the high byte in register
            // 6 and the low byte in register 5. For example, 0x03 and 0xE8 give 1000 / 100 = 10
            // ms. lpf_ms is left unchanged when the module has no filter.
            short tmp0 = 0, tmp1 = 0;
            rtn = Has_DI_LPF(slot);
            if (rtn > 0)
            {
                tmp0 = Sys.slot_inp(slot, 6 * Diff);
                tmp1 = Sys.slot_inp(slot, 5 * Diff);
                // The high byte is shifted up and added to the low byte before the division, and
                // the integer division drops any remainder.
                lpf_ms = (short)(((tmp0 << 8) + tmp1) / 100);
            }
            return rtn;

            //For I-8090/8096/8097 DI_LPF Support End  */
        }

        /// <summary>
        /// Returns Has_DI_LPF's result and writes only when it is positive.
        /// </summary>
        public static int Set_DI_LPF(int slot, ushort LPF_value)
        {
            int rtn;
            rtn = Has_DI_LPF(slot);
            if (rtn > 0)
            {
                // Values above 100 are capped at 100, so the scaled value never exceeds 10000 and
                // fits in a ushort.
                if (LPF_value > 100)
                    LPF_value = 100;

                // For example, 25 becomes 2500 = 0x09C4, so 0xC4 goes to register 5 and 0x09 to
                // register 6, matching what Read_DI_LPF reads back.
                LPF_value = (ushort)(LPF_value * 100);
                Int32 a1 = LPF_value & 0xFF; //LB Byte;
                Int32 a2 = (LPF_value & 0xFF00) >> 8; //HB Byte;
                Sys.slot_outp(slot, 5 * Diff, a1); //LPF LB
                Sys.slot_outp(slot, 6 * Diff, a2);  //LPF HB
            }
            return rtn;

            //For I-8090/8096/8097 DI_LPF Support End  */
        }

        /// <summary>
        /// Returns 1 only for ID codes 0x15, 0x18 and 0x2C when register 8 reads 1, and -1 in every
        /// other case.
        /// </summary>
        public static int Has_DI_LPF(int slot)
        {
            switch (Sys.slot_inp(slot, 0))
            {
                case 0x0015: //8160     (21)
                    if ((Sys.slot_inp(slot, 8 * Diff) == 1))//HW Rev. >= A2   //8090
                        return 1;
                    else
                        return -1;
                case 0x0018: //8161    (24)
                    if ((Sys.slot_inp(slot, 8 * Diff) == 1))//HW Rev. >= A2   //8096,8097
                        return 1;
                    else
                        return -1;
                case 0x002c: //8092F  (44)
                    if ((Sys.slot_inp(slot, 8 * Diff) == 1))//HW Rev. >= A2
                        return 1;
                    else
                        return -1;
                default:
                    return -1;
            }
        }
        public static int Read_DI_LPF_Switch(int slot, ref short lpf)
        {
            int rtn;
            short tmp;
            rtn = Has_DI_LPF(slot);
            if (rtn > 0)
            {
                // Register 9 is matched against LPF_mode, and the matching index is the switch
                // setting. Indexes 0 to 5 are used directly. Index 6 (0xFF) uses register 10 to
                // choose 6 or 7.
                short tmp0 = Sys.slot_inp(slot, 9 * Diff);
                short tmp1 = Sys.slot_inp(slot, 10 * Diff);
                // The first seven LPF_mode entries are all different, so at most one matches. With
                // no match, or with register 10 other than 0 or 1, lpf keeps the caller's value.
                for (tmp = 0; tmp < 7; tmp++)
                {
                    if (tmp0 == LPF_mode[tmp])
                    {
                        if (tmp <= 5)
                            lpf = tmp;
                        else
                        {
                            if (tmp1 == 0)
                                lpf = 6;
                            else if (tmp1 == 1)
                                lpf = 7;
                        }
                    }
                }
            }
            return rtn;
        }

        //For I-8093 DI_CNT Support Function Start  */
        public static int Has_DI_Cnt(int slot)
        {
            // Same test as Has_DI_LPF, but ID 0x2C is not accepted here.
            switch (Sys.slot_inp(slot, 0))
            {
                case 0x0015: //8160     (21)
                    if ((Sys.slot_inp(slot, 8 * Diff) == 1))//HW Rev. >= A2
                        return 1;
                    else
                        return -1;
                case 0x0018: //8161    (24)
                    if ((Sys.slot_inp(slot, 8 * Diff) == 1))//HW Rev. >= A2
                        return 1;
                    else
                        return -1;
                default:
                    return -1;
            }
        }
        //For I-8093 DI_CNT Support Function End */
        public static int Read_DI_Cnt(int slot, int ch, ref uint cnt)
        {
            // Channel ch uses register pair 16+2ch (low byte) and 17+2ch (high byte), both times
            // Diff. For ch = 1 and Diff = 1, these are registers 18 and 19.
            int rtn = 0;
            uint tmp, tmp1;
            rtn = Has_DI_Cnt(slot);
            // Set to 0 first, so unsupported modules report a count of 0.
            cnt = 0;
            if (rtn > 0)
            {
                // Writing 1 to the high register latches the count before either byte is read, so
                // the two bytes belong to the same reading.
                Sys.slot_outp(slot, (17 + ch * 2) * Diff, 1); //for latch DI_CNTi
                tmp = (uint)(Sys.slot_inp(slot, (17 + ch * 2) * Diff) & 0xFF); //for latch DI_CNTi
                tmp1 = (uint)Sys.slot_inp(slot, (16 + ch * 2) * Diff);
                // For example, a high byte of 0x01 and a low byte of 0x2C give 300, which is then
                // masked to 16 bits.
                cnt = ((tmp << 8) + tmp1) & 0xFFFF;
            }
            return rtn;
        }

        /// <summary>
        /// Writes 1 to the channel's low register to reset the count, and returns Has_DI_Cnt's
        /// result.
        /// </summary>
        public static int Clear_DI_Cnt(int slot, int ch)
        {
            int rtn = 0;
            rtn = Has_DI_Cnt(slot);
            if (rtn > 0)
                Sys.slot_outp(slot, (16 + ch * 2) * Diff, 1); //for clear DI_CNT
            return rtn;
        }
        /// <summary>
        /// Same millisecond value and 32-bit wrap as Ticks.
        /// </summary>
        public static uint TicksCount()
        {
            return (uint)(System.DateTime.Now.Ticks / 10000);
        }
    }
}
