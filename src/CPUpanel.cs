/*
 * Shows the state of the CPU held by a Debugger and lets the user edit it: registers, flags, stack
 * words, a disassembly window and a hex editor over memory. update() rebuilds every display from
 * d.cpu and memory, and the edit handlers write their values back into d.cpu or the breakpoint
 * table before calling update() again. updateAsm() fills the address array that the disassembly's
 * drawing, wheel and double-click handlers read. The debugger property must be set before update()
 * or any handler runs, because they all use d.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

namespace dePMD85 {
	public partial class CPUpanel : UserControl {
		public HexEditor hexEdit => hexEditor;
		/// <summary>
		/// The setter also gives the debugger to the hex editor, so both read the same memory.
		/// </summary>
		public Debugger debugger {
			get => d;
			set { d = value; hexEditor.debugger = value; }
		}
		
		Debugger d;
		/// <summary>
		/// Absolute address of each of the 13 visible disassembly rows, filled by updateAsm(); it
		/// may be negative or above 0xFFFF, so readers mask it with 0xFFFF.
		/// </summary>
		int[] address = new int[13];
		int lbStackRow;
		/// <summary>
		/// Address the disassembly is built around; update() resets it to PC and the mouse wheel
		/// moves it.
		/// </summary>
		int asmOrigin;
		/// <summary>
		/// Cycle count at the last click on labelElapsed, so the total T shown starts from zero
		/// there.
		/// </summary>
		uint offsetT;
		
		public CPUpanel() {
			InitializeComponent();
			
			// The wheel handler is hooked here because the designer code does not attach it.
			lbAsm.MouseWheel += asm_MouseWheel;
		}
		
		private void asm_MouseWheel(object sender, MouseEventArgs e) {
			// The origin is shown on row 6, so rows 5 and 7 scroll the window by one instruction
			// up or down.
			if(e.Delta > 0) asmOrigin = address[5];
			else if(e.Delta < 0) asmOrigin = address[7];
			updateAsm();
		}

		/// <summary>
		/// Bytes 32 to 126 show as themselves, 127 as a block, and all others as a small square.
		/// </summary>
		char getChar(byte b) {
			if(b >= 32 && b < 128) {
				if(b == 127) return '■';
				else return (char)b;
			}
			else return '▫';
		}
		
		/// <summary>
		/// Writes "#XXXX" to the box; with a label, also shows the high and low bytes as characters
		/// and then either 24 characters or 9 hex bytes read from memory at value. A non-null Tag
		/// picks characters; '&amp;' is doubled because a Label treats a single one as a mnemonic
		/// prefix.
		/// </summary>
		void regPair(TextBox tx, Label lb, int value) {
			tx.Text = "#" + value.ToString("X4");
			if(lb!=null) {
				StringBuilder s = new StringBuilder();
				s.Append('\'');
				byte b1 = (byte)(value >> 8);
				if(b1 == '&') s.Append("&&");
				else s.Append(getChar(b1));
				byte b2 = (byte)(value & 0xff);
				if(b2 == '&') s.Append("&&");
				else s.Append(getChar(b2));
				s.Append("' → ");
				if(lb.Tag != null) {
					s.Append('"');
					for(int i=0; i<24; i++)
						s.Append(getChar(d.ram[value+i]));
					s.Append('"');
					}
				else {
					for(int i=0; i<9; i++) {
						s.Append(d.ram[value+i].ToString("X2"));
						if(i != 8) s.Append(' ');
						}
					}
				lb.Text = s.ToString();
			}
		}
		
		public void updateAsm() {
			List<string> tmplist = new List<string>();
			int asmcursor = 0;
			int[] rm = new int[64];
			List<int> addressList = new List<int>();
			// Reads 32 bytes before the origin so there are rows to show above it; the loop stops
			// at c = 60 so rm[c+2] stays within the 63 bytes read.
			for(int i=0; i<63; i++) rm[i] = d.readMemory(i + asmOrigin - 32);
			for(int c=0; c<61;) {
				int ol;
				string dis = Disasm80.getInstructionName(rm[c], rm[c+1], rm[c+2], out ol);
				string bytes = rm[c].ToString("X2");
				int absoluteAddr = asmOrigin - 32 + c;
				// When a decoded instruction would straddle the PC or the origin, it is cut short to
				// DB bytes ending just before the nearer of the two ahead of it. This makes both start
				// a row, also after the wheel moves the origin off the PC. For example, a 3-byte
				// instruction at PC-1 becomes "DB xx" with ol = 1.
				int cut = d.cpu.PC > absoluteAddr && (d.cpu.PC < asmOrigin || asmOrigin <= absoluteAddr) ? d.cpu.PC : asmOrigin;
				if(absoluteAddr < cut && absoluteAddr + ol > cut) {
					int nb = cut - absoluteAddr;
					dis = "  DB   " + rm[c].ToString("X2");
					if(nb > 1) {
						bytes += rm[c+1].ToString("X2");
						dis += ", " + rm[c+1].ToString("X2");
						}
					else bytes += "  ";
					ol = nb;
					}
				else {
					if(ol > 1) bytes += rm[c+1].ToString("X2"); 
					else bytes += "  ";
					if(ol > 2) bytes += rm[c+2].ToString("X2");
					else bytes += "  ";
					}
				tmplist.Add(string.Format("#{0:X4}: {1} {2}", absoluteAddr & 0xffff, bytes, dis));
				addressList.Add(absoluteAddr);
				// asmcursor is one past the origin row's index; for example, if the origin is
				// tmplist[10], asmcursor is 11 and rows tmplist[4..16] are shown, with the origin
				// on row 6.
				if(absoluteAddr == asmOrigin) asmcursor = tmplist.Count;
				c += ol;
				}
			lbAsm.BeginUpdate();
			lbAsm.Items.Clear();
			for(int q=0; q<13; q++) {
				lbAsm.Items.Add(tmplist[q + asmcursor - 7]);
				address[q] = addressList[q + asmcursor - 7];
				}
			lbAsm.EndUpdate();
			}
		
		string cyclesToTime(uint cycles) {
			// At 2.048 MHz, 2048 cycles give 1000 μs, which is shown as "1.00 ms".
			const float clockRate = 2.048e+6f;
			float micros = cycles * 1e+6f / clockRate;
			if(micros < 1e+3f) return string.Format("{0:0.00} μs", micros);
			else if(micros < 1e+6f) return string.Format("{0:0.00} ms", micros / 1e+3f);
			else return string.Format("{0:0.00} s", micros / 1e+6f);
			}
		
		void updateTick() {
			uint total = d.options.cycles - offsetT;
			labelElapsed.Text = string.Format(
				"ΔT: {0} ({1}) | T: {2} ({3})",
				d.elapsedCycles,
				cyclesToTime(d.elapsedCycles),
				total,
				cyclesToTime(total)
			);
			}
		
		private void updateIF() {
			labelIF.Text = d.cpu.EI ? "EI" : "DI";
			labelIF.ForeColor = d.cpu.EI ? Color.LightSalmon : Color.DarkGray;
			}
		
		public void update() {
			// The button shows the little-endian word at the editor address: bytes 34 12 show
			// "#1234".
			buttonJump.Text = "#" + (d.readMemory(hexEditor.Address) + (d.readMemory(hexEditor.Address+1)<<8)).ToString("X4");
			// Each refresh recentres the disassembly on PC and drops any wheel scroll.
			asmOrigin = d.cpu.PC;
			regPair(hexBoxPC, null, d.cpu.PC);
			regPair(hexBoxBC, labelBC, d.cpu.BC);
			regPair(hexBoxDE, labelDE, d.cpu.DE);
			regPair(hexBoxHL, labelHL, d.cpu.HL);
			regPair(hexBoxSP, null, d.cpu.SP);
			hexBoxA.Text = "#" + d.cpu.A.ToString("X2");
			labelA.Text = "'" + getChar((byte)d.cpu.A) + "'";
			labelPSW.Refresh();
			lbStack.BeginUpdate();
			lbStack.Items.Clear();
			// Thirteen words from SP-12 to SP+12; rows 0 to 5 lie below SP and are drawn dim, and
			// row 6 is SP itself.
			for(int i=-6; i<7; i++)
				lbStack.Items.Add("#" + string.Format(
					"{0:X4}: {1:X4}",
					(d.cpu.SP + 2*i) & 0xffff,
					(d.readMemory(d.cpu.SP + 2*i + 1) * 256 + d.readMemory(d.cpu.SP + 2*i))));
			lbStack.EndUpdate();
			updateIF();
			updateAsm();
			updateTick();
			hexEditor.Refresh();
			}
		/// <summary>Valida se um caractere é válido para uma textex com entradas em hexa.</summary>
		/// <param name="c">O caractere a ser validado.</param>
		/// <returns>true se é válido, de outra forma false.</returns>
		private bool validHexChar(char c) {
			if(c >= '0' && c <= '9') return true;
			if(c >= 'A' && c <= 'F') return true;
			if(c == 'X') return true;
			if(c == 8) return true;
			return false;
		}

		private void hexBox_KeyPress(object sender, KeyPressEventArgs e) {
			TextBox s = sender as TextBox;
			e.KeyChar = Char.ToUpper(e.KeyChar);
			// Only hex digits, 'X' and backspace (8) get through; every other key is blanked.
			if(validHexChar(e.KeyChar)) {
				if(e.KeyChar=='X') {
					// 'X' typed at the start becomes the '#' prefix; anywhere else it is
					// swallowed, and the '\0' it becomes is a control character, so the overwrite
					// below skips it.
					if(s.SelectionStart == 0) e.KeyChar = '#';
					else {
						e.Handled = true;
						e.KeyChar = '\0';
						}
					}
				// Printable keys overwrite the character under the cursor instead of inserting
				// one, so the text keeps its length.
				if(s.SelectionStart < s.TextLength && !Char.IsControl(e.KeyChar)) {
					int cursor = s.SelectionStart;
					StringBuilder x = new StringBuilder(s.Text);
					x[s.SelectionStart] = e.KeyChar;
					s.Text = x.ToString();
					s.SelectionStart = cursor + 1;
					e.Handled = true;
					}
				}
			else {
				if(e.KeyChar == '\r') {
					e.KeyChar = '\0';
					// Enter moves focus to the hex editor, which fires Leave and commits the
					// value.
					hexEdit.Select();
					e.Handled = true;
					}
				else {
					e.KeyChar = '\0';
					}
				}
			}

		private void lbStack_DrawItem(object sender, DrawItemEventArgs e) {
			var s = lbStack.Items[e.Index].ToString();
			if(s != null) {
				using(Brush r = new SolidBrush(Color.FromArgb(30, 30, 30))) {
					Point p = lbStack.PointToClient(MousePosition);
					// The row under the mouse is highlighted; MouseMove repaints only when that
					// row changes, and MouseLeave repaints to clear it.
					if(lbStack.ClientRectangle.Contains(p) && p.Y/lbStack.ItemHeight == e.Index) {
						e.Graphics.FillRectangle(Brushes.DarkRed, e.Bounds);
						}
					else {
						e.Graphics.FillRectangle(r, e.Bounds);
						}
					e.Graphics.DrawString(s, lbStack.Font, e.Index >= 6 ? Brushes.LightSalmon : Brushes.DimGray, 0, e.Index*lbStack.ItemHeight);
					}
				}
			}
		
		void label_MouseDown(object sender, MouseEventArgs e) {
			Label l = (Label)sender;
			// Toggles the label between hex bytes and characters (see regPair).
			l.Tag = l.Tag == null ? this : null;
			update();
			}
		
		private void lbStack_MouseLeave(object sender, EventArgs e) {
			lbStack.Refresh();
			}
		
		private void lbStack_MouseMove(object sender, MouseEventArgs e) {
			int row = e.Y / lbStack.ItemHeight;
			if(lbStackRow != row) lbStack.Refresh();
			lbStackRow = row;
			}

		private void lbAsm_DrawItem(object sender, DrawItemEventArgs e) {
			var s = lbAsm.Items[e.Index].ToString();
			int descAddress = address[e.Index];
			if(s != null) {
				if(descAddress == d.cpu.PC) {
					e.Graphics.FillRectangle(Brushes.DarkRed, e.Bounds);
				
					}
				else {
					using(Brush r = new SolidBrush(Color.FromArgb(30, 30, 30))) {
						e.Graphics.FillRectangle(r, e.Bounds);
						}
					}
				// Rows at or after PC are bright, or dark gray inside ROM; rows before PC are dim.
				// The breakpoint dot sits at x = 0, left of the text at x = 16.
				e.Graphics.DrawString(s, lbAsm.Font,
					address[e.Index] >= d.cpu.PC ? d.isRom(descAddress) ? Brushes.DarkGray : Brushes.LightSalmon : Brushes.DimGray,
					16, e.Index*lbAsm.ItemHeight);
				if(d.breakPoints[descAddress & 0xffff]) 
					e.Graphics.DrawString("●", lbAsm.Font, Brushes.Red, 0, e.Index*lbAsm.ItemHeight);
				}
			}
		
		private void labelPSW_Paint(object sender, PaintEventArgs e) {
			var s = "S  Z  0  A  0  P  1  C";
			if(DesignMode) return;
				using(Brush r = new SolidBrush(Color.FromArgb(30, 30, 30))) {
				e.Graphics.FillRectangle(r, e.ClipRectangle);
				}
			for(int i=0; i<s.Length; i++) {
				// Each flag letter spans three characters, so i/3 picks its bit from the top:
				// character 0 is bit 7 (S) and character 3 is bit 6 (Z).
				e.Graphics.DrawString(s[i].ToString(), labelPSW.Font, (d.cpu.PSW & (0x80 >> i/3)) > 0 ? Brushes.LightSalmon : Brushes.DimGray, i*8, 0);
				}
			}
		
		private void jumpTo(int address) {
			hexEditor.setAddress(address);
			ActiveControl = hexEditor;
			hexEditor.Focus();
			}
		
		private void buttonBC_Click(object sender, EventArgs e) {
			jumpTo(d.cpu.BC);
			}
		
		private void buttonDE_Click(object sender, EventArgs e) {
			jumpTo(d.cpu.DE);
			}
		
		private void buttonHL_Click(object sender, EventArgs e) {
			jumpTo(d.cpu.HL);
			}
		
		private void buttonSP_Click(object sender, EventArgs e) {
			jumpTo(d.cpu.SP);
			}

		private void labelTotalT_Click(object sender, EventArgs e) {
			offsetT = d.options.cycles;
			updateTick();
			}
		
		private void hexBox_Leave(object sender, EventArgs e) {
			TextBox s = (TextBox)sender;
			int value = 0;
			string txt = s.Text;
			try {
				// A '#' prefix means hex; otherwise the text is parsed as decimal.
				if(txt.StartsWith("#"))
					value =  int.Parse(txt.Substring(1), System.Globalization.NumberStyles.HexNumber);
				else value = int.Parse(txt);
				}
			catch(Exception) {
				// Parse failure keeps the old value: update() shows the registers again, and the
				// address box goes back to the hex editor's address.
				if(s != heAddressBox) {
					update();
					return;
					}
				value = hexEditor.Address;
				}
			// Values over 65535 are clamped, and A keeps only the low byte.
			if(value > 65535) value = 65535;
			s.Text = "#" + value.ToString("X4");
			if(s == heAddressBox) jumpTo(value);
			if(s == hexBoxBC) d.cpu.BC = value;
			if(s == hexBoxDE) d.cpu.DE = value;
			if(s == hexBoxHL) d.cpu.HL = value;
			if(s == hexBoxSP) d.cpu.SP = value;
			if(s == hexBoxPC) d.cpu.PC = value;
			if(s == hexBoxA) d.cpu.A = value & 0xff;
			update();
			}
		
		private void labelPSW_MouseDown(object sender, MouseEventArgs e) {
			// Each flag slot is 24 px wide, and only its first 11 px toggle it. For X = 50: 50 %
			// 24 = 2, 50/8/3 = 2, so i = 5 and bit 5 flips.
			if((e.X % 24) <= 10) {
				int i = 7 - (e.X / 8 / 3);
				if(i >= 0 && i <= 7) {
					d.cpu.PSW ^= 1 << i;
					labelPSW.Refresh();
					}
				}
			}

		private void hexEditor_AddressChanged(object sender, int oldAddress, int newAddress) {
			heAddressBox.Text = "#" + newAddress.ToString("X4");
			// Keeps the address box and the word on the jump button in step with the editor
			// cursor.
			buttonJump.Text = "#" + (d.readMemory(newAddress) + (d.readMemory(newAddress+1)<<8)).ToString("X4");
			}
		
		private void buttonJump_Click(object sender, EventArgs e) {
			jumpTo(d.readMemory(hexEditor.Address) + (d.readMemory(hexEditor.Address+1)<<8));
			}
		
		private void lbAsm_MouseDown(object sender, MouseEventArgs e) {
			}

		private void lbAsm_KeyPress(object sender, KeyPressEventArgs e) {
			}

		private void lbAsm_KeyDown(object sender, KeyEventArgs e) {
			}

		private void labelIF_Click(object sender, EventArgs e) {
			d.cpu.EI = !d.cpu.EI;
			updateIF();
			}
		
		private void lbAsm_MouseDoubleClick(object sender, MouseEventArgs e) {
			int row = e.Y / lbAsm.ItemHeight;
			// Toggles the breakpoint at the 16-bit address of the clicked row; the repaint shows
			// or hides its dot.
			int descAddress = address[row];
			d.breakPoints[descAddress & 0xffff] = ! d.breakPoints[descAddress & 0xffff];
			lbAsm.Refresh();
			}
		}
	}
