/*
 * Checks single types without a window or pipe: a Debugger built with a null listener, bare CPU
 * and ROM8255 mirrors, and a CPUpanel with its own Debugger. Input comes from MemoryStreams framed
 * the way the pipe frames them. Output goes into another MemoryStream and is read back with
 * Debugger.loadData.
 */
using System;
using System.IO;
using System.Windows.Forms;
using dePMD85;
using Xunit;

/// <summary>
/// The rules the jobs rest on: framing, edit tracking, the flag byte, the memory map, the
/// disassembler's tables and the panel's parsing and time display.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Header and payload are written back to back, then rewound so reading starts at the header.
    /// </summary>
    static MemoryStream framed(byte[] header, byte[] payload) {
        var s = new MemoryStream();
        s.Write(header, 0, header.Length);
        s.Write(payload, 0, payload.Length);
        s.Position = 0;
        return s;
    }

    static MemoryStream framed(byte[] payload) {
        // A four-byte little-endian length, the same header that follows the id byte on the pipe.
        return framed(BitConverter.GetBytes(payload.Length), payload);
    }

    [Fact]
    public void disassemblerDecodesOperandMarkersAndOpcodeBlocks() {
        int length;
        Assert.Equal("MVI  A,05", Disasm80.getInstructionName(0x3E, 0x05, 0x99, out length));
        Assert.Equal(2, length);
        Assert.Equal("JMP  8000", Disasm80.getInstructionName(0xC3, 0x00, 0x80, out length));
        Assert.Equal(3, length);
        Assert.Equal("MOV  A,B", Disasm80.getInstructionName(0x78, 0, 0, out length));
        Assert.Equal("HLT", Disasm80.getInstructionName(0x76, 0, 0, out length));
        Assert.Equal("CMP  M", Disasm80.getInstructionName(0xBE, 0, 0, out length));
        Assert.Equal("??? 0x08", Disasm80.getInstructionName(0x08, 0, 0, out length));
        Assert.Equal(1, length);
    }

    [Fact]
    public void loadDataReadsLengthPrefixedPayloadAndStopsAtTheEnd() {
        var big = new byte[65536 + 10];
        // The marker sits past 64 KiB, so a truncated read would fail the comparison.
        big[65540] = 7;
        Assert.Equal(big, Debugger.loadData(framed(big)));
        // The header claims 5 bytes but only 2 follow; the 2 that are there come back.
        Assert.Equal(new byte[] { 1, 2 }, Debugger.loadData(framed(new byte[] { 5, 0, 0, 0 }, new byte[] { 1, 2 })));
        // 0x80000000 is negative as an int, and it yields an empty result.
        Assert.Empty(Debugger.loadData(framed(new byte[] { 0, 0, 0, 0x80 }, new byte[] { 1, 2 })));
        // A header cut off after two bytes also yields an empty result.
        Assert.Empty(Debugger.loadData(framed(new byte[] { 5, 0 }, new byte[0])));
    }

    [Fact]
    public void stateBlockIsSentOnlyAfterAnEdit() {
        var cpu = new CPU();
        var sent = new MemoryStream();
        cpu.sendTo(sent);
        Assert.Equal(0, sent.Length);
        cpu.PC = 0x1234;
        cpu.sendTo(sent);
        // The block is framed as id, length, then the 19 register bytes, with PC at offset 8.
        Assert.Equal(Debugger.STATE_CPU, sent.ToArray()[0]);
        sent.Position = 1;
        Assert.Equal(0x1234, BitConverter.ToUInt16(Debugger.loadData(sent), 8));
        // A write that fails reaches the caller, for the block and for the breakpoint list.
        var closed = new MemoryStream();
        closed.Dispose();
        Assert.Throws<ObjectDisposedException>(() => cpu.sendTo(closed));
        Assert.Throws<ObjectDisposedException>(() => new Debugger(null).sendState(closed));
        // Loading a block from the emulator clears the edit mark, so the next sendTo writes
        // nothing.
        cpu.loadFrom(Debugger.STATE_CPU, framed(new byte[19]));
        sent.SetLength(0);
        cpu.sendTo(sent);
        Assert.Equal(0, sent.Length);
    }

    [Fact]
    public void flagByteKeepsThe8080FixedBits() {
        var cpu = new CPU();
        cpu.PSW = 0xFF;
        // In the 8080 flag byte, bits 3 and 5 always read 0 and bit 1 always reads 1: FF becomes
        // D7 and 00 becomes 02.
        Assert.Equal(0xD7, cpu.PSW);
        cpu.PSW = 0;
        Assert.Equal(0x02, cpu.PSW);
    }

    [Fact]
    public void monitorRangeReadsTheImageAndIgnoresWrites() {
        var d = new Debugger(null);
        var image = new byte[16384];
        image[0] = 0x11;
        image[0x0FFF] = 0x22;
        d.monitor.loadFrom(Debugger.STATE_MONITOR, framed(image));
        // The loop writes at 7FFF, 8000, 8FFF and 9000. Only 7FFF and 9000 keep the write; the two
        // inside 8000 to 8FFF still read the image.
        for (int a = 0x7FFF; a <= 0x9000; a += 0x1000) {
            d.writeToMemory(a, 0x33);
            d.writeToMemory(a + 1, 0x33);
        }
        Assert.Equal(0x33, d.readMemory(0x7FFF));
        Assert.Equal(0x11, d.readMemory(0x8000));
        Assert.Equal(0x22, d.readMemory(0x8FFF));
        Assert.Equal(0x33, d.readMemory(0x9000));
        // The dropped write left ram[0x8000] at zero, and the write to 0x7FFF is found at index
        // 0x10000 + 0x7FFF.
        Assert.Equal(0, d.ram[0x8000]);
        Assert.Equal(0x33, d.ram[0x10000 + 0x7FFF]);
        // Writes wrap the same way as reads.
        d.monitor[0x8001] = 0x44;
        d.ram[0x10000 + 0x7FFE] = 0x55;
        Assert.Equal(0x44, d.readMemory(0x8001));
        Assert.Equal(0x55, d.readMemory(0x7FFE));
    }

    [Fact]
    public void romModuleReadsPastItsImageAsFF() {
        // After the 17-byte header comes a 2-byte image. Index 1 reads it, and index 2, past its
        // end, reads FF.
        var rom = new ROM8255();
        rom.loadFrom(Debugger.STATE_ROMMODUL, framed(new byte[17 + 2]));
        Assert.Equal(0, rom[1]);
        Assert.Equal(0xFF, rom[2]);
    }

    /// <summary>
    /// At PC FFFE the step-over window holds only FFFF because it stops at the top of memory, and
    /// it follows the user breakpoint 0100. The CPU block comes first because PC was set.
    /// </summary>
    [Fact]
    public void stepOverWindowStopsAtTheEndOfMemory() {
        var d = new Debugger(null);
        d.cpu.PC = 0xFFFE;
        d.breakPoints[0x0100] = true;
        var sent = new MemoryStream();
        d.sendState(sent);
        sent.Position = 0;
        Assert.Equal(Debugger.STATE_CPU, sent.ReadByte());
        Debugger.loadData(sent);
        Assert.Equal(Debugger.EMU_BREAKS, sent.ReadByte());
        Assert.Equal(new byte[] { 0x00, 0x01, 0xFF, 0xFF }, Debugger.loadData(sent));
    }

    [Fact]
    public void registerBoxParsesHexOrDecimalAndClampsTo16Bits() {
        var panel = new CPUpanel { debugger = new Debugger(null) };
        var box = (TextBox)panel.Controls["hexBoxDE"];
        // Cases: hex with #, decimal, an over-range value clamped to FFFF, and an empty entry that
        // keeps the last value. The box is then rewritten as #FFFF.
        foreach (var entry in new[] { Tuple.Create("#00FF", 0xFF), Tuple.Create("300", 300), Tuple.Create("99999", 0xFFFF), Tuple.Create("", 0xFFFF) }) {
            box.Text = entry.Item1;
            Session.raise(box, "OnLeave", EventArgs.Empty);
            Assert.Equal(entry.Item2, panel.debugger.cpu.DE);
        }
        Assert.Equal("#FFFF", box.Text);
    }

    [Fact]
    public void timeIsShownInMicrosecondsMillisecondsOrSeconds() {
        var panel = new CPUpanel { debugger = new Debugger(null) };
        var label = (Label)panel.Controls["labelElapsed"];
        // The shown time is 2048 T per millisecond: 1024 T gives 500 μs and 4096000 T gives 2 s.
        foreach (var entry in new[] { Tuple.Create(1024, "500.00 μs"), Tuple.Create(4096000, "2.00 s") }) {
            var options = new byte[14];
            BitConverter.GetBytes(entry.Item1).CopyTo(options, 4);
            panel.debugger.options.loadFrom(Debugger.STATE_OPTIONS, framed(options));
            panel.update();
            Assert.EndsWith("(" + entry.Item2 + ")", label.Text);
        }
    }

    [Fact]
    public void hexEditorCursorStaysInsideMemory() {
        var panel = new CPUpanel { debugger = new Debugger(null) };
        HexEditor he = panel.hexEdit;
        // Left and Page Up at address 0 stay at 0. Page Down from FFF0 stops at FFF8 instead of
        // passing the end of memory.
        Session.raise(he, "ProcessCmdKey", new Message(), Keys.Left);
        Assert.Equal(0, he.Address);
        Session.raise(he, "ProcessCmdKey", new Message(), Keys.Prior);
        Assert.Equal(0, he.Address);
        he.setAddress(0xFFF0);
        Session.raise(he, "ProcessCmdKey", new Message(), Keys.Next);
        Assert.Equal(0xFFF8, he.Address);
    }
}
