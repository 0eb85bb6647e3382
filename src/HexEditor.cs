/*
 * A hex editor control for the 64 KiB memory seen through a Debugger. It paints 16 rows of 8 bytes
 * as an address, hex bytes and printable characters. Its cursor sits either on a nibble in the hex
 * columns or on a byte in the text columns. Cursor state is row (absolute, 0 to 8191, that is
 * address / 8), startline (the first row shown) and column. updateStartline keeps row on screen,
 * and updateAddress turns row and column into an address and raises AddressChanged. Reads and
 * writes go through the Debugger, so ROM addresses show the monitor image and ignore edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace dePMD85
{
    public class HexEditor : UserControl
    {
        protected RAM data;
        protected Debugger currentDebugger;

        /// <summary>
        /// startline and row count 8-byte lines from address 0. column runs 0 to 15 in hex mode
        /// (two per byte) and 0 to 7 in text mode.
        /// </summary>
        protected int startline = 0;
        protected int column = 0;
        protected int row = 0;
        protected bool textMode = false;

        /// <summary>
        /// caretX and caretY are the cursor's character cell and screen line, derived in
        /// updateCarets.
        /// </summary>
        protected int cursorAddress = 0;
        protected int caretX = 0;
        protected int caretY = 0;

        protected Color rowColor = Color.Beige;
        protected Color cursorColor = Color.CadetBlue;
        protected Color romColor = Color.LightGray;

        private System.ComponentModel.IContainer components;
        public delegate void AddressChangedHandler(object sender, int oldAddress, int newAddress);
        public delegate void MemoryChangedHandler(object sender, int address, byte value);


        public HexEditor() : base() {
            InitializeComponent();

            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, true);
        }

        public RAM Ram {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Also points Ram at the debugger's RAM block; painting and editing need the debugger, not
        /// just Ram.
        /// </summary>
        public Debugger debugger {
            get { return currentDebugger; }
            set {
                currentDebugger = value;
                if (currentDebugger != null) {
                    data = currentDebugger.ram; 
                }
            }
        }

        public int Address {
            get { return cursorAddress; }
        }

        [Category("Action")]
        [Description("Vyvolá se, pokud došlo ke změně adresy kurzoru.")]
        public event AddressChangedHandler AddressChanged;

        [Category("Action")]
        [Description("Vyvolá se, pokud došlo k přepisu obsahu paměti.")]
        public event MemoryChangedHandler MemoryChanged;

        [Description("Barva zvýrazněného řádku")]
        [Browsable(true)]
        public Color RowColor {
            get { return rowColor; }
            set { rowColor = value; Invalidate(); }
        }

        [Description("Podbarvení místa kurzoru")]
        [Browsable(true)]
        public Color CursorColor {
            get { return cursorColor; }
            set { cursorColor = value; Invalidate(); }
        }

        [Description("Barva paměťového místa, které je v ROM")]
        [Browsable(true)]
        public Color RomColor {
            get { return romColor; }
            set { romColor = value; Invalidate(); }
        }


        /// <summary>
        /// Puts the cursor on the address with it on the eighth visible line. For example, 0x0123
        /// (291) gives row 36, startline 29 and column 3, or 6 in hex mode. Near the top, startline
        /// is held at 0.
        /// </summary>
        public void setAddress(int address) {
            row = address / 8;
            startline = row - 7;
            column = address % 8;
            if (!textMode) {
                column *= 2;
            }
            if (startline < 0) { 
                startline = 0; 
            }
            updateAddress();
            Focus();
            Refresh();
        }

        /// <summary>
        /// Counts character cells. The text columns start at 33, after "#XXXX", two spaces, eight
        /// "XX " groups and two more spaces. Hex columns skip each separating space, so columns 0,
        /// 1 and 2 map to cells 7, 8 and 10.
        /// </summary>
        private void updateCarets() {
            if (textMode) {
                caretX = 33 + column;
            }
            else {
                caretX = 7 + column + column / 2;
            }

            caretY = row - startline;
        }

        protected virtual void OnAddressChanged(int oldAddress, int newAddress) {
            if (AddressChanged != null) {
                AddressChanged(this, oldAddress, newAddress);
            }
        }

        protected virtual void OnMemoryChanged(int address, byte value) {
            if (MemoryChanged != null) {
                MemoryChanged(this, address, value);
            }
        }



        /// <summary>
        /// Every paint clears the control. The row and cursor highlights are drawn only with focus
        /// or in the designer, and only while the cursor row is on screen. Rows are 18 px high and
        /// a cell is about 9.09 px wide (caretX * 909 / 100).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {

            updateCarets();


            using (Brush wh = new SolidBrush(BackColor)) {
                e.Graphics.FillRectangle(wh, ClientRectangle);
            }

            if (Focused || DesignMode) {
                if (caretY >= 0 && caretY < 16) {
                    using (Brush bgbrush = new SolidBrush(rowColor)) {
                        Rectangle r = new Rectangle(0, caretY * 18, ClientSize.Width, 18);
                        e.Graphics.FillRectangle(bgbrush, r);
                    }
                    using (Brush bgbrush = new SolidBrush(cursorColor)) {
                        Rectangle r = new Rectangle((caretX * 909 / 100) + 4, caretY * 18, 8, 18);
                        e.Graphics.FillRectangle(bgbrush, r);
                    }
                }
            }
            e.Graphics.DrawRectangle(Focused ? Pens.White : Pens.DarkGray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

            // Without a debugger, only the background and border are drawn.
            if (currentDebugger == null) { return; }


            using (Brush normTextBrush = new SolidBrush(ForeColor)) {
                using (Brush romTextBrush = new SolidBrush(RomColor)) {


                    for (int i = 0; i < 16; i++) {
                        StringBuilder sb = new StringBuilder();

                        sb.Append('#');
                        sb.Append((((startline + i) * 8) & 0xffff).ToString("X4"));
                        sb.Append("  ");
                        for (int j = 0; j < 8; j++) {
                            // Rows past 0xFFFF, reachable when setAddress scrolls near the end,
                            // wrap to 0x0000: the label is masked and RAM masks its index.
                            byte b = currentDebugger.readMemory((startline + i) * 8 + j);
                            sb.Append(b.ToString("X2"));
                            sb.Append(" ");
                        }
                        sb.Append("  ");

                        for (int j = 0; j < 8; j++) {
                            byte b = currentDebugger.readMemory((startline + i) * 8 + j);
                            // Bytes 32 to 126 are shown as characters, 127 as a filled square, and
                            // all other bytes as a hollow square.
                            if (b >= 32 && b < 128) {
                                if (b == 127) {
                                    sb.Append('■');
                                }
                                else {
                                    sb.Append((char)b);
                                }
                            }
                            else {
                                sb.Append('▫');
                            }
                        }

                        // A row is coloured as ROM by its first address; the ROM bounds are
                        // multiples of 8, so whole rows match.
                        e.Graphics.DrawString(sb.ToString(), Font, currentDebugger.isRom((startline + i) * 8) ? romTextBrush : normTextBrush, 1, i * 18);
                    }


                }

            }
        }

        /// <summary>
        /// A negative row or startline resets to address 0, and a row past the end jumps to row
        /// 8191 with the last page shown. Otherwise it scrolls the least needed to keep row in
        /// view: row 40 with startline 20 moves startline to 25.
        /// </summary>
        private void updateStartline() {
            if (row < 0 || startline < 0) {
                row = startline = column = 0;
                return;
            }
            if (row > 8191 || startline > 8176) {
                row = 8191;
                startline = 8176;
                return;
            }

            if (row - startline >= 16) {
                startline = row - 15;
            }
            else if (row - startline < 0) {
                startline = row;
            }

        }

        private void saveAddress() {
            cursorAddress = ((row + startline) * 8 + (textMode ? column : column / 2)) & 0xffff;
        }

        /// <summary>
        /// For example, row 36 and hex column 6 give 36 * 8 + 3 = 291. AddressChanged gets the old
        /// address before cursorAddress is replaced, and is not raised when the address is
        /// unchanged.
        /// </summary>
        private void updateAddress() {
            int newAddress = ((row) * 8 + (textMode ? column : column / 2)) & 0xffff;
            if (newAddress != cursorAddress) {
                OnAddressChanged(cursorAddress, newAddress);
            }
            cursorAddress = newAddress;
        }


        /// <summary>
        /// Past the last column it wraps to column 0 of the next row; on row 8191 the clamp keeps
        /// the cursor on that row at column 0.
        /// </summary>
        private void moveRight() {
            column++;
            if (column >= (textMode ? 8 : 16)) {
                column = 0;
                moveDown();
            }
            updateAddress();
            Refresh();
        }

        /// <summary>
        /// At column 0 it wraps to the last column of the previous row, except on the first shown
        /// line with startline 0, where it stays put.
        /// </summary>
        private void moveLeft() {
            column--;
            if (column < 0) {
                if (caretY == 0 && startline == 0) {
                    column = 0;
                }
                else {
                    column = textMode ? 7 : 15;
                    moveUp();
                }
            }
            updateAddress();
            Refresh();
        }



        private void moveDown() {
            row++;
            updateStartline();

            updateAddress();
            Refresh();

        }

        private void moveUp() {
            row--;
            updateStartline();
            updateAddress();

            Refresh();
        }

        /// <summary>
        /// Scrolls the view without moving the cursor, so the cursor can leave the screen and its
        /// highlight disappears.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            if (e.Delta > 0 && startline > 0) {
                startline--;
            }
            else if (e.Delta < 0 && startline < 8176) {
                startline++;
            }

            Refresh();
            base.OnMouseWheel(e);
        }


        /// <summary>
        /// In text mode, printable ASCII 0x20 to 0x7E writes its code; hex digits are printable, so
        /// the nibble path below only serves hex mode. An odd column replaces the low nibble and an
        /// even one the high nibble: byte 0x5A, an even column and key 3 give 0x3A.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e) {

            if (currentDebugger != null) {
                if (textMode && e.KeyChar >= ' ' && e.KeyChar <= '~') {
                    currentDebugger.writeToMemory(Address, (byte)e.KeyChar);
                    OnMemoryChanged(Address, (byte)e.KeyChar);
                    moveRight();
                    Refresh();
                }
                else {
                    char c = Char.ToUpper(e.KeyChar);
                    int v = -1;
                    if (Char.IsDigit(c)) {
                        v = c - '0';
                    }
                    if (c >= 'A' && c <= 'F') {
                        v = c - 'A' + 10;
                    }
                    if (v > -1) {
                        byte b = currentDebugger.readMemory(Address);
                        if ((column & 1) > 0) {
                            b = (byte)((b & 0xf0) | v);
                        }
                        else {
                            b = (byte)((b & 0x0f) | (v << 4));
                        }
                        currentDebugger.writeToMemory(Address, b);
                        OnMemoryChanged(Address, b);

                        moveRight();
                        Refresh();
                    }
                }
            }
            base.OnKeyPress(e);
        }



        /// <summary>
        /// Handles navigation before KeyPress sees it, and returning true consumes the key. Key
        /// combinations must match exactly, so Shift with these keys goes to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {

            if (keyData == Keys.Tab) {
                // Converting column keeps the same byte: hex column 5 becomes text byte 2, and
                // text byte 2 becomes hex column 4, its high nibble.
                textMode = !textMode;

                if (textMode) {
                    column /= 2;
                }
                else {
                    column *= 2;
                }
                updateAddress();

                Refresh();
                return true;
            }

            if (keyData == Keys.Next) {
                // Both move by 16 so the cursor keeps its screen line, and updateStartline then
                // clamps at either end.
                row += 16;
                startline += 16;
                updateStartline();
                updateAddress();

                Refresh();
                return true;
            }

            if (keyData == Keys.Prior) {
                row -= 16;
                startline -= 16;
                updateStartline();
                updateAddress();

                Refresh();
                return true;
            }

            if (keyData == Keys.Home) {
                column = 0;
                updateAddress();
                Refresh();
                return true;
            }

            if (keyData == Keys.End) {
                column = textMode ? 7 : 15;
                updateAddress();
                Refresh();
                return true;
            }


            if (keyData == (Keys.Home | Keys.Control)) {
                row = startline = column = 0;
                updateAddress();

                Refresh();
                return true;
            }
            if (keyData == (Keys.End | Keys.Control)) {
                // Shows the last row and last page; the cursor lands on 0xFFFF, on its low nibble
                // in hex mode.
                row = 8191;
                startline = 8176;
                column = textMode ? 7 : 15;
                updateAddress();

                Refresh();
                return true;
            }

            if (keyData == Keys.Left) {
                moveLeft();
                return true;
            }
            if (keyData == Keys.Right) {
                moveRight();
                return true;
            }
            if (keyData == Keys.Up) {
                moveUp();
                return true;
            }
            if (keyData == Keys.Down) {
                moveDown();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }



        /// <summary>
        /// Inverts the caret arithmetic. In the hex area, x = 100 gives 10400 / 909 = 11, minus 7
        /// is 4, times 2 over 3 is 2, the high nibble of byte 1. In the text area, x = 320 gives 34
        /// minus 33, which is byte 1. A click elsewhere keeps the mode and row, but the column is
        /// still clamped.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            if (!Focused) {
                Focus();
            }

            if (e.X > 59 && e.X < 279) {
                textMode = false;
                row = startline + e.Y / 18;
                column = (((e.X + 4) * 100 / 909 - 7) * 2) / 3;
            }
            if (e.X > 299 && e.X < 379) {
                textMode = true;
                row = startline + e.Y / 18;
                column = (e.X - 2) * 100 / 909 - 33;
            }
            if (column < 0) { column = 0; }
            if (column > (textMode ? 7 : 15)) { column = textMode ? 7 : 15; }

            updateAddress();
            Refresh();

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Repaints so the cursor highlight goes away and the border turns gray.
        /// </summary>
        protected override void OnLostFocus(EventArgs e) {
            Refresh();
            base.OnLostFocus(e);
        }


        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // HexEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "HexEditor";
            this.Size = new System.Drawing.Size(350, 290);
            this.ResumeLayout(false);

        }



    }
}
