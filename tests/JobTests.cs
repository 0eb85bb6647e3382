/*
 * Drives the whole program through Session. Each test opens a window whose Debugger launches the
 * ePMD85.exe script and serves the pipe. The test then connects as the emulator, sends state
 * blocks and EMU_PAUSED, and checks the panel's controls and the messages the debugger writes
 * back. Session.pause waits for the paused title and Session.read waits up to five seconds for an
 * expected id, so every assertion runs after the UI thread has handled the message it depends on.
 */
using System;
using System.Drawing;
using Process = System.Diagnostics.Process;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using dePMD85;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, each through the main window and the Debugger's own pipe
/// thread.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Expects the first pause to fill the PC box and the emulator to get -debug plus the host's
    /// own arguments. A second start must swap the emulator without closing the window.
    /// </summary>
    [Fact]
    public void startLaunchesEmulatorWithDebugAndFillsPanelOnFirstPause() {
        using (var s = new Session()) {
            s.pause(Session.registers(0x0005));
            Assert.Equal("#0005", s.control<TextBox>("hexBoxPC").Text);
            // Skip(1) on the host drops its own path, and Skip(1) on emulatorArgs drops the pid
            // line the script writes first.
            string args = string.Join(" ", Environment.GetCommandLineArgs().Skip(1));
            Assert.Equal("-debug " + args, string.Join(" ", Session.emulatorArgs().Skip(1)));
            // Starting again kills the old emulator, whose end must not stop the new session.
            var old = Process.GetProcessById(int.Parse(Session.emulatorArgs()[0]));
            // With the old args file gone, emulatorArgs waits for the new script's pid instead of
            // reading the old one.
            File.Delete(Session.argsFile);
            s.debugger.start();
            // The script sleeps for 60 seconds, so an exit within five shows that start ended it.
            Assert.True(old.WaitForExit(5000));
            var emulator = Process.GetProcessById(int.Parse(Session.emulatorArgs()[0]));
            // Pumps messages for about half a second so that a late OnDebugExit from the killed
            // emulator would already have closed the form.
            for (int i = 0; i < 50; i++) {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.False(emulator.HasExited || s.form.IsDisposed);
        }
        // An argument with a space reaches the emulator as one argument.
        File.Delete(Session.argsFile);
        // The space in the path checks that it reaches the script as one quoted argument.
        string program = Path.Combine(Application.StartupPath, "my program.bin");
        // A separate dePMD85 process under mono, so its own command line carries the quoted path.
        var debugger = Process.Start("mono", "\"" + Path.Combine(Application.StartupPath, "dePMD85.exe") + "\" \"" + program + "\"");
        string[] got = Session.emulatorArgs();
        // Both processes are ended before the assertion, so a failure leaves nothing running.
        debugger.Kill();
        Process.GetProcessById(int.Parse(got[0])).Kill();
        Assert.Equal(new[] { "-debug", program }, got.Skip(1));
    }

    /// <summary>
    /// With ePMD85.exe deleted, the window is expected to show a box captioned Chyba and then close
    /// itself.
    /// </summary>
    [Fact]
    public void startWithoutEmulatorShowsMessageAndEnds() {
        File.Delete(Session.emulator);
        var form = new MainForm();
        string caption = null;
        // The message box runs its own modal loop, which still dispatches this timer's ticks. Each
        // tick closes every form other than the main one and records its caption.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (o, e) => {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) {
                caption = f.Text;
                f.Close();
            }
        };
        timer.Start();
        form.Show();
        // waitFor pumps events, which lets OnShown call start and raise the box.
        Session.waitFor(() => form.IsDisposed);
        timer.Dispose();
        // The pipe thread still waits for a connection; the process ends only if it is a
        // background thread.
        var pipeThread = (Thread)typeof(Debugger).GetField("pipeServer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.debugger);
        // The flag is read before stop runs, so it reflects the thread as it was while waiting.
        bool background = pipeThread.IsBackground;
        form.debugger.stop();
        Assert.Equal("Chyba", caption);
        Assert.True(background);
    }

    /// <summary>
    /// Covers the register boxes, their character hints, the memory view behind BC, the stack list
    /// and the time label.
    /// </summary>
    [Fact]
    public void cpuViewShowsRegistersStackAndTime() {
        using (var s = new Session()) {
            var options = new byte[14];
            // Bytes 4 to 7 of the options block hold the T-state count. Here it is 2048, which is
            // expected to read as 1.00 ms.
            BitConverter.GetBytes(2048).CopyTo(options, 4);
            s.send(Debugger.STATE_OPTIONS, options);
            // A is 0x41, so its hint is 'A'. BC is 3 and points at the MVI A,41 in program().
            s.pause(Session.registers(0x0005, a: 0x41, bc: 0x0003, ei: true));
            Assert.Equal("#4000", s.control<TextBox>("hexBoxSP").Text);
            Assert.Equal("#41", s.control<TextBox>("hexBoxA").Text);
            Assert.Equal("'A'", s.control<Label>("labelA").Text);
            Assert.Equal("EI", s.control<Label>("labelIF").Text);
            var bc = s.control<Label>("labelBC");
            // The bytes of BC, 03 00, are unprintable and show as ▫. After the arrow come the nine
            // bytes from address 3: 3E 41 CD 10 00 00 C3 00 00.
            Assert.Equal("'▫▫' → 3E 41 CD 10 00 00 C3 00 00", bc.Text);
            // A left click switches to characters over 24 bytes from address 3. 3E shows as '>',
            // 41 as 'A', and the 21 34 at 0x10 as '!4'.
            Session.raise(bc, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal("'▫▫' → \">A▫▫▫▫▫▫▫▫▫▫▫!4▫▫▫▫▫▫▫▫▫\"", bc.Text);
            var stack = s.control<ListBox>("lbStack");
            // 13 rows with SP on the middle row, index 6, where the word at 4000 is the return
            // address 0008.
            Assert.Equal(13, stack.Items.Count);
            Assert.Equal("#4000: 0008", stack.Items[6]);
            // With SP at 0, the first row sits six words lower: 0 − 12 wraps to #FFF4.
            s.pause(Session.registers(0x0005, sp: 0));
            Assert.Equal("#FFF4: 0000", stack.Items[0]);
            var time = s.control<Label>("labelElapsed");
            // ΔT counts since the last pause and T counts in total. Both are 2048 T, shown as 1.00
            // ms.
            Assert.Equal("ΔT: 2048 (1.00 ms) | T: 2048 (1.00 ms)", time.Text);
            // A click resets only the total T. At zero, T is shown in μs.
            Session.raise(time, "OnClick", EventArgs.Empty);
            Assert.Equal("ΔT: 2048 (1.00 ms) | T: 0 (0.00 μs)", time.Text);
        }
    }

    /// <summary>
    /// Expects the 13-row listing to put PC on row 6 and the wheel to move one whole instruction
    /// per notch.
    /// </summary>
    [Fact]
    public void disassemblyCentresOnPcAndWheelScrollsByInstruction() {
        using (var s = new Session()) {
            s.pause(Session.registers(0x0005));
            var asm = s.control<ListBox>("lbAsm");
            Assert.Equal(13, asm.Items.Count);
            Assert.Equal("#0003: 3E41   MVI  A,41", asm.Items[5]);
            // The row above PC is the full two-byte MVI at #0003, not a byte inside it.
            Assert.Equal("#0005: CD1000 CALL 0010", asm.Items[6]);
            // A delta of −120 is one notch down. The three-byte CALL at #0005 gives way to #0008.
            Session.raise(asm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Assert.Equal("#0008: 00     NOP", asm.Items[6]);
            // From here, decoding LXI B,0101 rows from 32 bytes above #00FE runs across #00FE.
            s.pause(Session.registers(0x0100), Enumerable.Repeat((byte)0x01, 65536).ToArray());
            // One notch up from PC #0100 lands on #00FE. An LXI there would run past PC, so its
            // two bytes are expected as DB data.
            Session.raise(asm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal("#00FE: 0101   DB   01, 01", asm.Items[6]);
        }
    }

    /// <summary>
    /// Row 8 is #0009, the JMP, since PC #0005 is on row 6 and #0008 is on row 7. The y offset is
    /// just past 8 item heights. Run must send the list before EMU_RUN.
    /// </summary>
    [Fact]
    public void doubleClickTogglesBreakpointThatGoesOutBeforeRun() {
        using (var s = new Session()) {
            s.pause(Session.registers(0x0005));
            var asm = s.control<ListBox>("lbAsm");
            Session.raise(asm, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 8 * asm.ItemHeight + 1, 0));
            Assert.True(s.debugger.breakPoints[0x0009]);
            s.debugger.run();
            // Each breakpoint goes out as a little-endian 16-bit address, so #0009 becomes 09 00.
            Assert.Equal(new byte[] { 0x09, 0x00 }, s.read(Debugger.EMU_BREAKS));
            s.read(Debugger.EMU_RUN);
        }
    }

    /// <summary>
    /// Edits change only the mirror. They reach the pipe in a STATE_CPU block sent by the next
    /// step, ahead of EMU_BREAKS and EMU_STEP.
    /// </summary>
    [Fact]
    public void registerAndFlagEditsGoOutWithNextStep() {
        using (var s = new Session()) {
            s.pause(Session.registers(0x0005));
            var hl = s.control<TextBox>("hexBoxHL");
            hl.Select();
            hl.SelectionStart = 0;
            // Expected result: the non-hex x is dropped, the digits end up in upper case, and
            // Enter commits #ABCD.
            foreach (char c in "xabcd\r") {
                Session.raise(hl, "OnKeyPress", new KeyPressEventArgs(c));
            }
            Assert.Equal("#ABCD", hl.Text);
            // A click at the left edge of the flags label sets bit 7, turning 02 into 82.
            Session.raise(s.control<Label>("labelPSW"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Session.raise(s.control<Label>("labelIF"), "OnClick", EventArgs.Empty);
            s.debugger.step();
            byte[] cpu = s.read(Debugger.STATE_CPU);
            // HL sits in bytes 6 and 7 of the block, the flags in byte 1, and EI in byte 12, which
            // becomes FF when switched on.
            Assert.Equal(0xABCD, cpu[6] + (cpu[7] << 8));
            Assert.Equal(0x82, cpu[1]);
            Assert.Equal(0xFF, cpu[12]);
            s.read(Debugger.EMU_BREAKS);
            s.read(Debugger.EMU_STEP);
        }
    }

    /// <summary>
    /// Covers typing in the hex editor, the read-only monitor range, the Tab switch to characters,
    /// cursor keys, the jump buttons and the address box.
    /// </summary>
    [Fact]
    public void hexEditorEditsMemoryButNotMonitorAndJumps() {
        using (var s = new Session()) {
            s.pause(Session.registers(0x0005, bc: 0x0123));
            HexEditor he = s.panel.hexEdit;
            int changed = 0;
            he.MemoryChanged += (o, address, value) => changed = address << 8 | value;
            he.setAddress(0x0020);
            // Two hex digits make one byte: a then B write 0xAB at 0x0020. The handler packs the
            // address and value into 0x20AB.
            Session.raise(he, "OnKeyPress", new KeyPressEventArgs('a'));
            Session.raise(he, "OnKeyPress", new KeyPressEventArgs('B'));
            Assert.Equal(0xAB, s.debugger.ram[0x0020]);
            Assert.Equal(0x20AB, changed);
            // 0x8000 lies in the monitor range, so typing there leaves RAM unchanged.
            he.setAddress(0x8000);
            Session.raise(he, "OnKeyPress", new KeyPressEventArgs('a'));
            Assert.Equal(0, s.debugger.ram[0x8000]);
            // Tab switches to character entry, so Z is stored as its character code.
            Session.raise(he, "ProcessCmdKey", new Message(), Keys.Tab);
            he.setAddress(0x0030);
            Session.raise(he, "OnKeyPress", new KeyPressEventArgs('Z'));
            Assert.Equal((byte)'Z', s.debugger.ram[0x0030]);
            // After the byte typed at 0x0030, Down is expected to land on 0x0039, and Ctrl+End on
            // the last address.
            Session.raise(he, "ProcessCmdKey", new Message(), Keys.Down);
            Assert.Equal(0x0039, he.Address);
            Session.raise(he, "ProcessCmdKey", new Message(), Keys.End | Keys.Control);
            Assert.Equal(0xFFFF, he.Address);
            // buttonBC moves the editor to the value in BC, 0x0123.
            s.control<Button>("buttonBC").PerformClick();
            Assert.Equal(0x0123, he.Address);
            var box = s.control<TextBox>("heAddressBox");
            box.Text = "#0006";
            // Leaving the box moves the editor. An empty entry is refused: the box is refilled and
            // the address kept.
            Session.raise(box, "OnLeave", EventArgs.Empty);
            Assert.Equal(0x0006, he.Address);
            box.Text = "";
            Session.raise(box, "OnLeave", EventArgs.Empty);
            Assert.Equal("#0006", box.Text);
            Assert.Equal(0x0006, he.Address);
            var pointer = s.control<Button>("buttonJump");
            // The caption is the word after the opcode at PC, which is #0010 from CALL 0010.
            // Clicking the button moves the editor there.
            Assert.Equal("#0010", pointer.Text);
            pointer.PerformClick();
            Assert.Equal(0x0010, he.Address);
            // No register was edited, so the first block the step sends is STATE_MEMORY, and it
            // carries the 0xAB typed earlier.
            s.debugger.step();
            Assert.Equal(0xAB, s.read(Debugger.STATE_MEMORY)[0x0020]);
            // Given only its memory, the editor paints without a debugger.
            var bare = new HexEditor { Ram = s.debugger.ram };
            using (var bitmap = new Bitmap(bare.Width, bare.Height))
            using (var g = Graphics.FromImage(bitmap)) {
                Session.raise(bare, "OnPaint", new PaintEventArgs(g, bare.ClientRectangle));
            }
        }
    }

    /// <summary>
    /// Step and step over act only while paused. The second step is ignored because the first left
    /// the session running. Step over on a CALL runs with temporary breakpoints.
    /// </summary>
    [Fact]
    public void stepAndStepOverRunOnlyWhilePaused() {
        using (var s = new Session()) {
            s.pause(Session.registers(0x0003));
            s.debugger.step();
            s.debugger.step();
            // No user breakpoints, so the list sent before EMU_STEP is empty.
            Assert.Empty(s.read(Debugger.EMU_BREAKS));
            s.read(Debugger.EMU_STEP);
            // The emulator's own EMU_RUN sets the running title, which the test waits for before
            // the next pause.
            s.send(Debugger.EMU_RUN, new byte[0]);
            Session.waitFor(() => s.form.Text == "dePMD85 - běží");
            s.pause(Session.registers(0x0005));
            // At the three-byte CALL, step over returns false and runs with breakpoints on 6, 7
            // and 8, the bytes from PC + 1 to PC + 3.
            Assert.False(s.debugger.stepOver());
            Assert.Equal(new byte[] { 6, 0, 7, 0, 8, 0 }, s.read(Debugger.EMU_BREAKS));
            s.read(Debugger.EMU_RUN);
            s.pause(Session.registers(0x0008));
            // At a NOP, step over is a plain step and returns true.
            Assert.True(s.debugger.stepOver());
            Assert.Empty(s.read(Debugger.EMU_BREAKS));
            s.read(Debugger.EMU_STEP);
        }
    }

    /// <summary>
    /// Killing the script should close the window. Closing the window should end the script within
    /// five seconds, although it sleeps for 60.
    /// </summary>
    [Fact]
    public void emulatorEndClosesWindowAndWindowCloseEndsEmulator() {
        using (var s = new Session()) {
            Process.GetProcessById(int.Parse(Session.emulatorArgs()[0])).Kill();
            Session.waitFor(() => s.form.IsDisposed);
        }
        using (var s = new Session()) {
            var emulator = Process.GetProcessById(int.Parse(Session.emulatorArgs()[0]));
            s.form.Close();
            Assert.True(emulator.WaitForExit(5000));
        }
    }

    /// <summary>
    /// Each block sent before the pause should land in its mirror. The markers sit at different
    /// offsets, so each assertion pins a field to one position in one block.
    /// </summary>
    [Fact]
    public void stateBlocksLandInTheirMirrors() {
        using (var s = new Session()) {
            var options = new byte[14];
            options[0] = 1;
            options[12] = 0x82;
            options[13] = Options.CM_Color;
            var keys = new byte[19];
            keys[17] = 0x44;
            var gpio = new byte[18];
            gpio[2] = 0x55;
            var ims = new byte[18];
            ims[4] = 0x66;
            // 17 header bytes come before the ROM image, so rom[17] is the module's first image
            // byte.
            var rom = new byte[17 + 4];
            rom[17] = 0x77;
            var timer = new byte[136];
            timer[46] = 0x88;
            var usart = new byte[92];
            usart[5] = 0x99;
            var monitor = new byte[16384];
            monitor[0] = 0xAA;
            s.send(Debugger.STATE_MOUSE, new byte[] { 1, 2, 3 });
            s.send(Debugger.STATE_OPTIONS, options);
            s.send(Debugger.STATE_KEY8255, keys);
            s.send(Debugger.STATE_GPIO, gpio);
            s.send(Debugger.STATE_IMS2, ims);
            s.send(Debugger.STATE_ROMMODUL, rom);
            s.send(Debugger.STATE_8253, timer);
            s.send(Debugger.STATE_8251, usart);
            s.send(Debugger.STATE_MONITOR, monitor);
            s.pause(Session.registers(0x0005));
            Debugger d = s.debugger;
            Assert.True(d.options.joyA && d.options.mouse);
            Assert.Equal(Options.PMD_Type2A, d.options.PMDType);
            Assert.Equal(Options.CM_Color, d.options.colorMode);
            Assert.Equal(0x44, d.key8255.F4value);
            Assert.Equal(0x55, d.gpio.getOutput(1));
            Assert.Equal(0x66, d.ims.getInput(0));
            Assert.True(d.romPresent);
            Assert.Equal(0x77, d.rommodul[0]);
            Assert.Equal(0x88, d.timer.getTimerValue(1));
            Assert.Equal(0x99, d.usart.status);
            // The monitor image is read back through readMemory at 0x8000.
            Assert.Equal(0xAA, d.readMemory(0x8000));
            Assert.Equal(0x0005, d.cpu.PC);
        }
    }

    /// <summary>
    /// Every one of the 256 opcodes must get a name without the unknown-operand marker. The lengths
    /// are counted to check the tables.
    /// </summary>
    [Fact]
    public void disassemblerNamesEveryOpcodeWithItsLength() {
        var lengths = new int[4];
        for (int op = 0; op < 256; op++) {
            int length;
            string name = Disasm80.getInstructionName(op, 0x34, 0x12, out length);
            Assert.False(string.IsNullOrWhiteSpace(name) || name.Contains("Co???"), op.ToString("X2"));
            // lengths has a slot 0, so any opcode that reported length 0 would fail the count.
            lengths[length]++;
        }
        // The 8080 has 18 two-byte and 26 three-byte opcodes; the rest, undocumented ones too, take one.
        Assert.Equal(new[] { 0, 212, 18, 26 }, lengths);
    }
}
