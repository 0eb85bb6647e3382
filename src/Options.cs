/*
 * A read-only view of the emulator's 14-byte settings block. Bytes 0 to 3 are flags read as
 * nonzero, bytes 4 to 7 the cycle counter, and bytes 8 to 11 another 32-bit value. Byte 12 packs a
 * type in its low 7 bits with the mouse flag in the top bit, and byte 13 is read whole. It has no
 * setters, so it never marks itself changed.
 */
namespace dePMD85 {
    public class Options : DbgMessage {
        public const int PMD_Type1 = 0;
        public const int PMD_Type2 = 1;
        public const int PMD_Type2A = 2;
        public const int PMD_Type3 = 3;

        public const int CM_Default = 0;
        public const int CM_GrayScale = 1;
        public const int CM_Color = 2;
        public const int CM_Colorace = 3;


        public Options() {
            id = Debugger.STATE_OPTIONS;
            data = new byte[14];
        }

        public bool joyA {
            get {
                return data[0] != 0;
            }
        }

        public bool joyB {
            get {
                return data[1] != 0;
            }
        }

        public bool mif85 {
            get {
                return data[2] != 0;
            }
        }

        public bool PMDuino {
            get {
                return data[3] != 0;
            }
        }

        /// <summary>
        /// For example, byte 12 of 0x83 gives mouse true and PMDType 3.
        /// </summary>
        public bool mouse {
            get {
                return (data[12] & 0x80) != 0;
            }
        }

        public uint cycles {
            get {
                return (uint)getInt(4);
            }
        }

        public int fi2freq {
            get {
                return getInt(8);
            }
        }

        public int PMDType {
            get {
                return (data[12] & 0x7f);
            }
        }

        public int colorMode {
            get {
                return data[13];
            }
        }
    }
}
