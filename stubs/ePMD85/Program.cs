// Stand-in for the ePMD85 emulator, which can't be had here. It serves the debugger's pipe
// protocol over a 64 KiB memory, but executes nothing: advancing moves PC past one instruction
// by its 8080 length and counts 4 cycles.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;

namespace ePMD85
{
    static class Program
    {
        static Stream pipe;
        static byte[] memory = new byte[65536];
        static byte[] cpu = new byte[19];
        static byte[] options = new byte[14];
        static HashSet<int> breaks = new HashSet<int>();

        /// <summary>
        /// args[0] is "-debug". The next argument names a binary loaded at 0x0000.
        /// </summary>
        static void Main(string[] args) {
            if (args.Length > 1) {
                byte[] image = File.ReadAllBytes(args[1]);
                Array.Copy(image, memory, Math.Min(image.Length, memory.Length));
            }
            using (var client = new NamedPipeClientStream(".", "PMD85DebugPipe", PipeDirection.InOut)) {
                client.Connect();
                pipe = client;
                try {
                    pause();
                    while (true) {
                        int id = pipe.ReadByte();
                        if (id == -1) {
                            return;
                        }
                        byte[] data = read(4);
                        data = read(data[0] | data[1] << 8 | data[2] << 16 | data[3] << 24);
                        switch (id) {
                            case 130:
                                cpu = data;
                                break;
                            case 128:
                                memory = data;
                                break;
                            case 4:
                                breaks.Clear();
                                for (int i = 0; i + 1 < data.Length; i += 2) {
                                    breaks.Add(data[i] | data[i + 1] << 8);
                                }
                                break;
                            case 3:
                                advance();
                                pause();
                                break;
                            case 1:
                                // 65,536 instructions without a breakpoint stand in for the user
                                // breaking in.
                                send(1, new byte[0]);
                                for (int n = 0; n < 65536 && !breaks.Contains(advance()); n++) {
                                }
                                pause();
                                break;
                        }
                    }
                }
                catch (IOException) {
                    // The debugger closed the pipe.
                }
            }
        }

        static byte[] read(int length) {
            byte[] data = new byte[length];
            for (int pos = 0; pos < length;) {
                int n = pipe.Read(data, pos, length - pos);
                if (n <= 0) {
                    throw new EndOfStreamException();
                }
                pos += n;
            }
            return data;
        }

        static void send(int id, byte[] data) {
            int length = data.Length;
            pipe.Write(new byte[] { (byte)id, (byte)length, (byte)(length >> 8), (byte)(length >> 16), (byte)(length >> 24) }, 0, 5);
            pipe.Write(data, 0, length);
        }

        /// <summary>
        /// Sends options, registers, memory and the monitor image (memory from 0x8000), then
        /// EMU_PAUSED.
        /// </summary>
        static void pause() {
            byte[] monitor = new byte[16384];
            Array.Copy(memory, 0x8000, monitor, 0, monitor.Length);
            send(129, options);
            send(130, cpu);
            send(128, memory);
            send(138, monitor);
            send(127, new byte[0]);
            pipe.Flush();
        }

        /// <summary>
        /// Moves PC past the instruction at PC and returns the new PC.
        /// </summary>
        static int advance() {
            int pc = cpu[8] | cpu[9] << 8;
            pc = (pc + length(memory[pc])) & 0xFFFF;
            cpu[8] = (byte)pc;
            cpu[9] = (byte)(pc >> 8);
            BitConverter.GetBytes(BitConverter.ToUInt32(options, 4) + 4).CopyTo(options, 4);
            return pc;
        }

        /// <summary>
        /// 2 bytes: MVI, immediate ALU, IN, OUT. 3 bytes: LXI, SHLD, LHLD, STA, LDA, jumps and calls.
        /// </summary>
        static int length(int op) {
            if ((op & 0xC7) == 0x06 || (op & 0xC7) == 0xC6 || op == 0xD3 || op == 0xDB) {
                return 2;
            }
            if ((op & 0xCF) == 0x01 || (op & 0xE7) == 0x22 || (op & 0xC7) == 0xC2 || (op & 0xC7) == 0xC4 || op == 0xC3 || op == 0xCD) {
                return 3;
            }
            return 1;
        }
    }
}
