/*
 * Runs ePMD85.exe in debug mode and talks to it from a background thread over the named pipe
 * PMD85DebugPipe. Every message is one id byte, a 4-byte little-endian length and that many
 * payload bytes. Incoming state blocks are loaded into the CPU, RAM and peripheral objects, while
 * EMU_RUN and EMU_PAUSED notify the subscriber. The UI calls run, step or stepOver while paused.
 * These set flags that the pipe thread polls while it waits for input, and it then sends the
 * changed CPU and RAM blocks, the breakpoint list and a command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO.Pipes;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace dePMD85
{
    public class Debugger
    {
        /// <summary>
        /// Its callbacks are called on the pipe thread, or from the process Exited event, not on
        /// the UI thread.
        /// </summary>
        public IDbgEvent subscriber;

        private Process p;
        private Thread pipeServer = null;

        /// <summary>
        /// Plain flags shared by the UI thread and the pipe thread: readDone is set by the read
        /// callback, abort ends the loop, and sendRun and sendStep request a command.
        /// </summary>
        private bool readDone = false;
        private bool abort = false;
        private bool sendRun = false;
        private bool sendStep = false;

        public readonly CPU cpu;
        public readonly RAM ram;
        public readonly Monitor monitor;
        public readonly Options options;
        public readonly Key8255 key8255;
        public readonly GPIO8255 gpio;
        public readonly IMS8255 ims;
        public bool romPresent;
        public readonly ROM8255 rommodul;
        public readonly i8253 timer;
        public readonly i8251 usart;
        /// <summary>
        /// Holds options.cycles as it was when the last run or step was sent.
        /// </summary>
        private uint lastcycles = 0;
        /// <summary>
        /// Set when EMU_PAUSED arrives and cleared by run and step, so each pause allows only one
        /// command.
        /// </summary>
        private bool isPaused = false;

        /// <summary>
        /// While set, sendBPList adds temporary breakpoints at PC+1 to PC+3; a pause clears it.
        /// </summary>
        private bool stepOverBP = true;

        /// <summary>
        /// Uses unsigned subtraction, so 100 at send and 350 now gives 250, even if the counter
        /// wrapped once past 2^32.
        /// </summary>
        public uint elapsedCycles
        {
            get
            {
                return options.cycles - lastcycles;
            }
        }

        public const int EMU_RUN = 1;
        public const int EMU_STEP = 3;

        public const int EMU_BREAKS = 4;
        public const int EMU_PAUSED = 127;

        public const int STATE_MEMORY = 128;
        public const int STATE_OPTIONS = 129;
        public const int STATE_CPU = 130;
        public const int STATE_KEY8255 = 131;
        public const int STATE_PMDOBJ = 132;
        public const int STATE_8251 = 133;
        public const int STATE_8253 = 134;
        public const int STATE_GPIO = 135;
        public const int STATE_IMS2 = 136;
        public const int STATE_MOUSE = 137;
        public const int STATE_MONITOR = 138;
        public const int STATE_ROMMODUL = 139;

        /// <summary>
        /// One flag per 16-bit address, indexed by the address itself.
        /// </summary>
        public readonly bool[] breakPoints;


        public Debugger(IDbgEvent sb) {
            subscriber = sb;
            cpu = new CPU();
            ram = new RAM();
            monitor = new Monitor();
            options = new Options();
            key8255 = new Key8255();
            gpio = new GPIO8255();
            ims = new IMS8255();
            timer = new i8253();
            usart = new i8251();
            romPresent = false;
            rommodul = new ROM8255();
            breakPoints = new bool[65536];
        }

        ~Debugger() {
            stop();
        }


        /// <summary>
        /// 0x8000 to 0x8FFF inclusive, a 4 KiB range served from the monitor image.
        /// </summary>
        public bool isRom(int address) {
            if (address >= 0x8000 && address <= 0x8FFF) {
                return true;
            }
            return false;
        }


        public byte readMemory(int address) {
            if (isRom(address)) { 
                return monitor[address]; 
            }
            return ram[address];
        }


        /// <summary>
        /// Writes into the ROM range are dropped, so ram's copy of that range is never changed
        /// here.
        /// </summary>
        public void writeToMemory(int address, byte value) {
            if (isRom(address)) { 
                return; 
            }
            ram[address] = value;
        }

        /// <summary>
        /// Any running session is stopped first, and the pipe thread is started before the emulator
        /// process.
        /// </summary>
        public void start() {
            if (pipeServer != null) { 
                stop(); 
            }
            abort = false;
            pipeServer = new Thread(pipeServerThread);
            pipeServer.IsBackground = true;
            pipeServer.Start();
            ProcessStartInfo psi = new ProcessStartInfo();

            // The emulator gets "-debug" followed by every argument of this program except
            // args[0], the executable path, each quoted so that spaces stay inside it.
            psi.Arguments = "-debug";

            var args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                psi.Arguments += " \"" + args[i] + "\"";
            }

            psi.WorkingDirectory = Application.StartupPath;
            psi.FileName = Application.StartupPath + "\\ePMD85.exe";

            if (!File.Exists(psi.FileName))
            {
                MessageBox.Show("Chybí ePMD85.exe. Musí být ve stejném adresáři jako dePMD85.exe!", "Chyba", MessageBoxButtons.OK);
                Application.Exit();
                return;
            }

            try
            {
                p = new Process();
                p.StartInfo = psi;
                p.EnableRaisingEvents = true;
                p.Exited += processExited;
                p.Start();
            }
            catch (Exception e)
            {
                // Without the emulator there is nothing to debug, as when it is missing.
                MessageBox.Show("Nelze spustit ePMD85.exe: " + e.Message, "Chyba", MessageBoxButtons.OK);
                Application.Exit();
                p = null;
            }
        }


        /// <summary>
        /// With no session, each part is skipped by its null check. Otherwise abort is set so the
        /// loop ends, the thread is aborted, and Join waits for it to finish.
        /// </summary>
        public void stop() {
            if (p != null && !p.HasExited) {
                // A killed emulator's exit is not reported, so it can't end a session started
                // after it.
                p.Exited -= processExited;
                p.Kill();
                p = null;
            }

            if (pipeServer != null) {
                abort = true;
                pipeServer.Abort();
                if (pipeServer != null) {
                    pipeServer.Join();
                }
                pipeServer = null;
            }
        }

        /// <summary>
        /// Does nothing unless paused; clearing isPaused means a second call before the next pause
        /// is ignored.
        /// </summary>
        public void run() {
            if (isPaused) {
                isPaused = false;
                sendRun = true;
            }
        }

        /// <summary>
        /// Uses the same gate as run, but requests a single instruction.
        /// </summary>
        public void step() {
            if (isPaused) {
                isPaused = false;
                sendStep = true;
            }
        }
        /// <summary>
        /// The opcode masks work as follows: 0xCF/0xCD matches 0xCD, 0xDD, 0xED and 0xFD, 0xC7/0xC4
        /// matches the conditional calls 0xC4 to 0xFC, and 0xC7/0xC7 matches RST 0xC7 to 0xFF. For
        /// these it runs with temporary breakpoints, so at PC 0x1000 a 3-byte CALL stops on return
        /// at 0x1003 and RST at 0x1001. Returns false when it ran and true when it single-stepped.
        /// </summary>
        public bool stepOver()
        {
            byte opcode = readMemory(cpu.PC);
            if ((opcode & 0xcf) == 0xCD || // call
                (opcode & 0xc7) == 0xC4 || // call cc
                (opcode & 0xc7) == 0xC7)  // rst n
            {
                stepOverBP = true;
                run();
                return false;
            }

            step();
            return true;
        }

        /// <summary>
        /// The pipe thread polls readDone instead of blocking on the read.
        /// </summary>
        private void readComplete(IAsyncResult o) {
            readDone = true;
        }


        /// <summary>
        /// Accepts a single client. Each loop starts an asynchronous one-byte read for the next id
        /// and, until it completes, spins on sendRun and sendStep. A command sends the state and
        /// then a 5-byte header with zero length. romPresent is reset on each send and set again
        /// only when a ROM-module block arrives.
        /// </summary>
        protected void pipeServerThread() {
            using (NamedPipeServerStream pipe = new NamedPipeServerStream("PMD85DebugPipe", PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                pipe.WaitForConnection();
                while (!abort) {
                    byte[] idByte = new byte[1];
                    readDone = false;
                    var o = pipe.BeginRead(idByte, 0, 1, new AsyncCallback(readComplete), null);
                    while (!readDone && !abort) {
                        if (sendRun) {
                            sendRun = false;
                            romPresent = false;
                            lastcycles = options.cycles;
                            sendState(pipe);
                            pipe.Write(new byte[] { EMU_RUN, 0, 0, 0, 0 }, 0, 5);
                        }
                        else if (sendStep) {
                            lastcycles = options.cycles;
                            sendState(pipe);
                            pipe.Write(new byte[] { EMU_STEP, 0, 0, 0, 0 }, 0, 5);
                            sendStep = false;
                            romPresent = false;
                        }
                    }
                    // Zero bytes means the emulator closed the pipe, and nothing more will come.
                    int n = pipe.EndRead(o);

                    if (abort || n == 0) {
                        return;
                    }
                    // State ids are consumed by processMessage. For other ids, loadData reads and
                    // drops the payload, which keeps the stream aligned on the next id.
                    int id = idByte[0];
                    if (!processMessage(id, pipe)) {
                        switch (id) {
                            case EMU_RUN: 
                                if (subscriber != null) {
                                    subscriber.OnDebugRun();
                                }
                                loadData(pipe);
                                break;
                            case EMU_PAUSED: 
                                // isPaused is set before OnDebugPause so the handler can call run
                                // or step at once. stepOverBP is cleared so the temporary
                                // breakpoints are not sent again.
                                isPaused = true;
                                stepOverBP = false;
                                if (subscriber != null) {
                                    subscriber.OnDebugPause();
                                }
                                loadData(pipe);
                                break;
                            default: 
                                loadData(pipe); 
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// cpu and ram write themselves only when changed, while the breakpoint list is always
        /// sent; all of it reaches the emulator before the command header.
        /// </summary>
        public void sendState(System.IO.Stream s) {
            cpu.sendTo(s);
            ram.sendTo(s);
            sendBPList(s);
        }

        private void sendBPList(System.IO.Stream s) {
            var bpl = new List<byte>(32);

            for (int i = 0; i < breakPoints.Length; i++) {
                // Each hit adds two bytes, low then high, and the header length counts bytes:
                // breakpoints at 0x1234 and 0x2000 send 34 12 00 20 with length 4. The temporary
                // range excludes PC and does not wrap, so PC 0xFFFE adds only 0xFFFF.
                if (breakPoints[i] || (stepOverBP && i > cpu.PC && i < cpu.PC + 4)) {
                    bpl.Add((byte)(i & 0xFF));
                    bpl.Add((byte)(i >> 8));
                }
            }

            int length = bpl.Count;
            byte[] head = new byte[] { EMU_BREAKS, (byte)(length & 0xFF), (byte)((length >> 8) & 0xFF), (byte)((length >> 16) & 0xFF), (byte)((length >> 24) & 0xFF) };

            s.Write(head, 0, 5);
            s.Write(bpl.ToArray(), 0, length);
        }




        /// <summary>
        /// Reads the 4-byte little-endian length, so bytes 00 01 00 00 mean 256, then copies the
        /// payload in chunks of at most 64 KiB. The result is an empty array if the stream ends
        /// inside the length or the length has its top bit set. A stream that ends mid-payload
        /// returns what was read.
        /// </summary>
        public static byte[] loadData(System.IO.Stream s) {
            int b1 = s.ReadByte();
            int b2 = s.ReadByte();
            int b3 = s.ReadByte();
            int b4 = s.ReadByte();

            if (b1 == -1 || b2 == -1 || b3 == -1 || b4 == -1) 
            { 
                return new byte[0]; 
            }

            int length = b1 + (b2 << 8) + (b3 << 16) + (b4 << 24);

            if (length < 0)
            {
                return new byte[0];
            }

            using (var buffer = new MemoryStream())
            {
                var chunk = new byte[Math.Min(length, 65536)];
                int pos = length;
                while (pos > 0) {
                    int n = s.Read(chunk, 0, Math.Min(pos, chunk.Length));
                    if (n <= 0) {
                        break;
                    }
                    buffer.Write(chunk, 0, n);
                    pos -= n;
                }

                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Returns true only for the ids listed, after loading the block. Any other id,
        /// STATE_PMDOBJ and STATE_MOUSE included, returns false with its payload still unread.
        /// </summary>
        protected bool processMessage(int id, System.IO.Stream s) {
            bool retval = true;
            switch (id) {
                case STATE_CPU: 
                    cpu.loadFrom(id, s);
                    break;
                case STATE_MEMORY: 
                    ram.loadFrom(id, s);
                    break;
                case STATE_KEY8255: 
                    key8255.loadFrom(id, s);
                    break;
                case STATE_GPIO: 
                    gpio.loadFrom(id, s);
                    break;
                case STATE_IMS2: 
                    ims.loadFrom(id, s);
                    break;

                case STATE_ROMMODUL: 
                    rommodul.loadFrom(id, s);
                    // ROM8255 reads its image from offset 17, so a block no longer than 17 bytes
                    // holds no image.
                    romPresent = rommodul.dataLength > 17;
                    break;

                case STATE_8253: 
                    timer.loadFrom(id, s);
                    break;
                case STATE_8251: 
                    usart.loadFrom(id, s);
                    break;
                case STATE_MONITOR: 
                    monitor.loadFrom(id, s);
                    break;

                case STATE_OPTIONS: 
                    options.loadFrom(id, s);
                    break;

                default: 
                    retval = false;
                    break;
            }



            return retval;
        }


        /// <summary>
        /// Runs on the Process component's event thread; stop ends the pipe thread before the
        /// subscriber is told.
        /// </summary>
        protected void processExited(object o, EventArgs e) {
            stop();
            if (subscriber != null) { 
                subscriber.OnDebugExit(); 
            }
        }


    }
}
