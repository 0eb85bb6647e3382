using System;
using Process = System.Diagnostics.Process;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using dePMD85;
using Xunit;

// Every session serves the one pipe name, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The main window as Program starts it, with the test in the emulator's place: the runner sits
/// in Application.StartupPath, an ePMD85.exe script there records its pid and arguments and
/// sleeps, and the test is the pipe's client.
/// </summary>
class Session : IDisposable
{
    public static readonly string emulator = Path.Combine(Application.StartupPath, "ePMD85.exe");
    public static readonly string argsFile = Path.Combine(Application.StartupPath, "args");

    /// <summary>
    /// 0000 LXI SP,4000; 0003 MVI A,41; 0005 CALL 0010; 0008 NOP; 0009 JMP 0000; 0010 LXI H,1234;
    /// 0013 RET. The word at 4000 is 0008.
    /// </summary>
    public static byte[] program() {
        var memory = new byte[65536];
        new byte[] { 0x31, 0x00, 0x40, 0x3E, 0x41, 0xCD, 0x10, 0x00, 0x00, 0xC3, 0x00, 0x00 }.CopyTo(memory, 0);
        new byte[] { 0x21, 0x34, 0x12, 0xC9 }.CopyTo(memory, 0x10);
        memory[0x4000] = 0x08;
        return memory;
    }

    /// <summary>
    /// The 19-byte register block: A, flags, BC, DE, HL, PC, SP, then EI.
    /// </summary>
    public static byte[] registers(int pc, int a = 0, int psw = 2, int bc = 0, int sp = 0x4000, bool ei = false) {
        var r = new byte[19];
        r[0] = (byte)a;
        r[1] = (byte)psw;
        r[2] = (byte)bc;
        r[3] = (byte)(bc >> 8);
        r[8] = (byte)pc;
        r[9] = (byte)(pc >> 8);
        r[10] = (byte)sp;
        r[11] = (byte)(sp >> 8);
        r[12] = ei ? (byte)0xFF : (byte)0;
        return r;
    }

    public readonly MainForm form;
    public readonly NamedPipeClientStream pipe = new NamedPipeClientStream(".", "PMD85DebugPipe", PipeDirection.InOut);

    public Session() {
        File.Delete(argsFile);
        File.WriteAllText(emulator, "#!/bin/sh\nprintf '%s\\n' $$ \"$@\" > args\nexec sleep 60\n");
        Process.Start("chmod", "+x " + emulator).WaitForExit();
        form = new MainForm();
        form.Show();
        var connect = Task.Run(() => pipe.Connect(5000));
        waitFor(() => connect.IsCompleted);
        connect.Wait();
    }

    public Debugger debugger => form.debugger;
    public CPUpanel panel => form.panel;

    public T control<T>(string name) where T : Control {
        return (T)panel.Controls[name];
    }

    public void send(int id, byte[] data) {
        int length = data.Length;
        pipe.Write(new byte[] { (byte)id, (byte)length, (byte)(length >> 8), (byte)(length >> 16), 0 }, 0, 5);
        pipe.Write(data, 0, length);
    }

    /// <summary>
    /// Sends the registers and memory, then EMU_PAUSED, and waits until the window shows it.
    /// </summary>
    public void pause(byte[] cpu, byte[] memory = null) {
        form.Text = "";
        send(Debugger.STATE_CPU, cpu);
        send(Debugger.STATE_MEMORY, memory ?? program());
        send(Debugger.EMU_PAUSED, new byte[0]);
        waitFor(() => form.Text == "dePMD85 - pozastaveno");
    }

    /// <summary>
    /// Reads the next message the debugger sends, which must have this id, and gives its payload.
    /// </summary>
    public byte[] read(int id) {
        var message = Task.Run(() => {
            int got = pipe.ReadByte();
            return got == id ? Debugger.loadData(pipe) : null;
        });
        Assert.True(message.Wait(5000), "no message " + id);
        Assert.NotNull(message.Result);
        return message.Result;
    }

    /// <summary>
    /// The emulator script's pid, then its arguments, one a line, once it has written them.
    /// </summary>
    public static string[] emulatorArgs() {
        waitFor(() => File.Exists(argsFile) && File.ReadAllText(argsFile).Contains("-debug"));
        return File.ReadAllText(argsFile).TrimEnd().Split('\n');
    }

    public static void waitFor(Func<bool> condition) {
        for (int i = 0; i < 500 && !condition(); i++) {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Assert.True(condition());
    }

    /// <summary>
    /// Calls a control's protected On... method, as a click, a key or the wheel would.
    /// </summary>
    public static void raise(Control c, string method, params object[] args) {
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, args);
    }

    public void Dispose() {
        if (!form.IsDisposed) {
            form.Close();
        }
        pipe.Dispose();
        Application.DoEvents();
    }
}
