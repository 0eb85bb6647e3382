using System;

namespace dePMD85
{
    /// <summary>
    /// Turns one opcode plus the two bytes after it into an 8080 mnemonic and reports how many
    /// bytes the instruction uses.
    /// </summary>
    class Disasm80
    {
        /// <summary>
        /// Opcodes 0x00-0x3F, indexed by the opcode itself. A leading '#' marks an 8-bit immediate
        /// operand (2-byte instruction) and '$' marks a 16-bit operand (3-byte instruction).
        /// getInstructionName strips the marker. Entries starting with "???" are shown as they are,
        /// with length 1.
        /// </summary>
        private static string[] iname64 = {
            "NOP", // 0x00
            "$LXI  B,", // 0x01
            "STAX B", // 0x02
            "INX  B", // 0x03
            "INR  B", // 0x04
            "DCR  B", // 0x05
            "#MVI  B,", // 0x06
            "RLC", // 0x07
            "??? 0x08", // 0x08
            "DAD  B", // 0x09
            "LDAX B", // 0x0A
            "DCX  B", // 0x0B
            "INR  C", // 0x0C
            "DCR  C", // 0x0D
            "#MVI  C,", // 0x0E
            "RRC", // 0x0F
            "??? 0x10", // 0x10
            "$LXI  D,", // 0x11
            "STAX D", // 0x12
            "INX  D", // 0x13
            "INR  D", // 0x14
            "DCR  D", // 0x15
            "#MVI  D,", // 0x16
            "RAL", // 0x17
            "??? 0x18", // 0x18
            "DAD  D", // 0x19
            "LDAX D", // 0x1A
            "DCX  D", // 0x1B
            "INR  E", // 0x1C
            "DCR  E", // 0x1D
            "#MVI  E,", // 0x1E
            "RAR", // 0x1F
            "??? 0x20", // 0x20
            "$LXI  H,", // 0x21
            "$SHLD ", // 0x22
            "INX  H", // 0x23
            "INR  H", // 0x24
            "DCR  H", // 0x25
            "#MVI  H,", // 0x26
            "DAA", // 0x27
            "??? 0x28", // 0x28
            "DAD  H", // 0x29
            "$LHLD ", // 0x2A
            "DCX  H", // 0x2B
            "INR  L", // 0x2C
            "DCR  L", // 0x2D
            "#MVI  L,", // 0x2E
            "CMA", // 0x2F
            "??? 0x30", // 0x30
            "$LXI  SP,", // 0x31
            "$STA  ", // 0x32
            "INX  SP", // 0x33
            "INR  M", // 0x34
            "DCR  M", // 0x35
            "#MVI  M,", // 0x36
            "STC", // 0x37
            "??? 0x38", // 0x38
            "DAD  SP", // 0x39
            "$LDA  ", // 0x3A
            "DCX  SP", // 0x3B
            "INR  A", // 0x3C
            "DCR  A", // 0x3D
            "#MVI  A,", // 0x3E
            "CMC" // 0x3F
        };

        /// <summary>
        /// Opcodes 0xC0-0xFF, indexed by opcode - 0xC0. The '#' and '$' markers work as in iname64.
        /// </summary>
        private static string[] iname192 = {
            "RNZ", // 0xC0
            "POP  B", // 0xC1
            "$JNZ  ", // 0xC2
            "$JMP  ", // 0xC3
            "$CNZ  ", // 0xC4
            "PUSH B", // 0xC5
            "#ADI  ", // 0xC6
            "RST  0", // 0xC7
            "RZ", // 0xC8
            "RET", // 0xC9
            "$JZ   ", // 0xCA
            "??? 0xCB", // 0xCB
            "$CZ  ", // 0xCC
            "$CALL ", // 0xCD
            "#ACI  ", // 0xCE
            "RST  1", // 0xCF
            "RNC", // 0xD0
            "POP  D", // 0xD1
            "$JNC  ", // 0xD2
            "#OUT  ", // 0xD3
            "$CNC ", // 0xD4
            "PUSH D", // 0xD5
            "#SUI  ", // 0xD6
            "RST  2", // 0xD7
            "RC", // 0xD8
            "??? 0xD9", // 0xD9
            "$JC   ", // 0xDA
            "#IN   ", // 0xDB
            "$CC  ", // 0xDC
            "??? 0xDD", // 0xDD
            "#SBI  ", // 0xDE
            "RST  3", // 0xDF
            "RPO", // 0xE0
            "POP  H", // 0xE1
            "$JPO  ", // 0xE2
            "XTHL", // 0xE3
            "$CPO ", // 0xE4
            "PUSH H", // 0xE5
            "#ANI  ", // 0xE6
            "RST  4", // 0xE7
            "RPE", // 0xE8
            "PCHL", // 0xE9
            "$JPE ", // 0xEA
            "XCHG", // 0xEB
            "$CPE ", // 0xEC
            "??? 0xED", // 0xED
            "#XRI  ", // 0xEE
            "RST  5", // 0xEF
            "RP", // 0xF0
            "POP  PSW", // 0xF1
            "$JP   ", // 0xF2
            "DI", // 0xF3
            "$CP   ", // 0xF4
            "PUSH PSW", // 0xF5
            "#ORI  ", // 0xF6
            "RST  6", // 0xF7
            "RM", // 0xF8
            "SPHL", // 0xF9
            "$JM   ", // 0xFA
            "EI", // 0xFB
            "$CM ", // 0xFC
            "??? 0xFD", // 0xFD
            "#CPI  ", // 0xFE
            "RST  7" // 0xFF
        };

        /// <summary>
        /// Gives four uppercase hex digits, high byte first. For example, high 0x12 and low 0xAB
        /// give "12AB". Both arguments must be 0..255, or the table lookup goes out of range.
        /// </summary>
        public static string toHex(int high, int low)
        {
            String tmp = "";
            tmp += hex[high >> 4];
            tmp += hex[high & 0x0F];
            tmp += hex[low >> 4];
            tmp += hex[low & 0x0F];
            return tmp;
        }

        /// <summary>
        /// Gives two uppercase hex digits. b must be 0..255.
        /// </summary>
        public static string toHex(int b)
        {
            String tmp = "";
            tmp += hex[b >> 4];
            tmp += hex[b & 0x0F];
            return tmp;
        }

        /// <summary>
        /// Order follows the 3-bit register field of the 8080 encoding. Code 6 is M, the memory
        /// byte at HL.
        /// </summary>
        private static char[] reg = { 'B', 'C', 'D', 'E', 'H', 'L', 'M', 'A' };
        private static char[] hex = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };


        /// <summary>
        /// ins must be 0..255. b1 and b2 are read only when the table entry asks for an operand.
        /// length is set to 1, 2 or 3.
        /// </summary>
        public static string getInstructionName(int ins, int b1, int b2, out int length)
        {
            length = 1;
            string iname;
            if (ins < 0x40 || ins >= 0xC0)
            {
                if (ins < 0x40)
                {
                    iname = iname64[ins];
                }
                else
                {
                    iname = iname192[ins - 0xC0];
                }
                if (iname.StartsWith("#"))
                {
                    // For example, 0x3E with b1 = 0x05 gives "MVI  A,05".
                    iname = iname.Substring(1) + Disasm80.toHex(b1);
                    length = 2;
                }
                if (iname.StartsWith("$"))
                {
                    // The operand is little-endian, b1 low and b2 high. For example, C3 00 80
                    // gives "JMP  8000".
                    iname = iname.Substring(1) + Disasm80.toHex(b2, b1);
                    length = 3;
                }
                return iname;
            }
            else
            {
                // 0x76 falls inside the MOV block, where it would encode MOV M,M, so it must be
                // tested first.
                if (ins == 0x76) return "HLT";
                if (ins >= 0x40 && ins < 0x80)
                {
                    // Bits 5..3 hold the destination and bits 2..0 the source. For example, 0x78
                    // gives "MOV  A,B".
                    return "MOV  " + reg[(ins >> 3) & 7] + "," + reg[ins & 7];
                }
                if (ins < 0xC0)
                {
                    iname = "";
                    // For 0x80-0xBF, bits 5..3 select the ALU operation and bits 2..0 the
                    // register. For example, 0xBE gives "CMP  M".
                    switch ((ins >> 3) & 7)
                    {
                        case 0:
                            iname = "ADD  ";
                            break;
                        case 1:
                            iname = "ADC  ";
                            break;
                        case 2:
                            iname = "SUB  ";
                            break;
                        case 3:
                            iname = "SBB  ";
                            break;
                        case 4:
                            iname = "ANA  ";
                            break;
                        case 5:
                            iname = "XRA  ";
                            break;
                        case 6:
                            iname = "ORA  ";
                            break;
                        case 7:
                            iname = "CMP  ";
                            break;
                    }
                    return iname + reg[(ins) & 7];
                }

            }

            return "Co???";

        }
    }
}
