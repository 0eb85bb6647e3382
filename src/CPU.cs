/*
 * Keeps an 8080-style register snapshot as a 19-byte state block that Debugger exchanges with the
 * emulator. Each property reads or writes fixed offsets in the inherited array, with words stored
 * little-endian, and every setter marks the block changed.
 */
namespace dePMD85 {
    public class CPU : DbgMessage {
        public CPU() {
            id = Debugger.STATE_CPU;
            data = new byte[19];
        }

        public int A {
            get {
                return getByte(0);
            }
            set {
                setByte(0, (byte)(value));
            }
        }

        public int PSW {
            get {
                return getByte(1);
            }
            set {
                // Bit 1 is forced on and bits 3 and 5 off, so writing 0xFF stores 0xD7.
                value = (value & 0xD7) | 0x02;
                setByte(1, (byte)value);
            }
        }


        public int BC {
            get {
                return getWord(2);
            }
            set {
                setWord(2, value);
            }
        }

        public int DE {
            get {
                return getWord(4);
            }
            set {
                setWord(4, value);
            }
        }

        public int HL {
            get {
                return getWord(6);
            }
            set {
                setWord(6, value);
            }
        }

        public int PC {
            get {
                return getWord(8);
            }
            set {
                setWord(8, value);
            }
        }

        public int SP {
            get {
                return getWord(10);
            }
            set {
                setWord(10, value);
            }
        }

        /// <summary>
        /// Stored as 0xFF or 0; any nonzero byte reads as true.
        /// </summary>
        public bool EI {
            get {
                return getByte(12) != 0;
            }
            set {
                setByte(12, value ? (byte)0xff : (byte)0);
            }
        }

        /// <summary>
        /// Has no setter, so it only reports what the emulator last sent.
        /// </summary>
        public byte tickToNext {
            get {
                return getByte(18);
            }
        }
    }
}
