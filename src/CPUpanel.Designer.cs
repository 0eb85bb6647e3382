using System.Windows.Forms;
namespace dePMD85 {
	partial class CPUpanel {
		/// <summary> 
		/// Variável de designer necessária.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Limpar os recursos que estão sendo usados.
		/// </summary>
		/// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
			}

		#region Código gerado pelo Designer de Componentes

		/// <summary> 
		/// Método necessário para suporte do Designer - não modifique 
		/// o conteúdo deste método com o editor de código.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			label2 = new Label();
			label1 = new Label();
			label4 = new Label();
			hexBoxBC = new TextBox();
			hexBoxDE = new System.Windows.Forms.TextBox();
			hexBoxHL = new System.Windows.Forms.TextBox();
			label5 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			hexBoxSP = new System.Windows.Forms.TextBox();
			hexBoxPC = new System.Windows.Forms.TextBox();
			buttonBC = new System.Windows.Forms.Button();
			buttonDE = new System.Windows.Forms.Button();
			buttonHL = new System.Windows.Forms.Button();
			buttonSP = new System.Windows.Forms.Button();
			label3 = new Label();
			hexBoxA = new System.Windows.Forms.TextBox();
			labelBC = new System.Windows.Forms.Label();
			labelA = new System.Windows.Forms.Label();
			labelPSW = new System.Windows.Forms.Label();
			labelDE = new System.Windows.Forms.Label();
			labelHL = new System.Windows.Forms.Label();
			labelElapsed = new System.Windows.Forms.Label();
			toolTip = new ToolTip(components);
			heAddressBox = new TextBox();
			buttonJump = new Button();
			labelIF = new Label();
			lbAsm = new LabelNoFlick();
			lbStack = new LabelNoFlick();
			hexEditor = new HexEditor();
			SuspendLayout();
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			label2.ForeColor = System.Drawing.Color.Silver;
			label2.Location = new System.Drawing.Point(13, 314);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(27, 19);
			label2.TabIndex = 0;
			label2.Text = "DE";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			label1.ForeColor = System.Drawing.Color.Silver;
			label1.Location = new System.Drawing.Point(13, 295);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(27, 19);
			label1.TabIndex = 0;
			label1.Text = "BC";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			label4.ForeColor = System.Drawing.Color.Silver;
			label4.Location = new System.Drawing.Point(13, 333);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(27, 19);
			label4.TabIndex = 0;
			label4.Text = "HL";
			// 
			// hexBoxBC
			// 
			hexBoxBC.AcceptsReturn = true;
			hexBoxBC.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			hexBoxBC.BorderStyle = System.Windows.Forms.BorderStyle.None;
			hexBoxBC.CausesValidation = false;
			hexBoxBC.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			hexBoxBC.ForeColor = System.Drawing.Color.LightSalmon;
			hexBoxBC.Location = new System.Drawing.Point(43, 295);
			hexBoxBC.Margin = new System.Windows.Forms.Padding(0);
			hexBoxBC.MaxLength = 5;
			hexBoxBC.Name = "hexBoxBC";
			hexBoxBC.Size = new System.Drawing.Size(48, 19);
			hexBoxBC.TabIndex = 2;
			hexBoxBC.TabStop = false;
			hexBoxBC.Text = "#1234";
			hexBoxBC.KeyPress += hexBox_KeyPress;
			hexBoxBC.Leave += hexBox_Leave;
			// 
			// hexBoxDE
			// 
			hexBoxDE.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			hexBoxDE.BorderStyle = System.Windows.Forms.BorderStyle.None;
			hexBoxDE.CausesValidation = false;
			hexBoxDE.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			hexBoxDE.ForeColor = System.Drawing.Color.LightSalmon;
			hexBoxDE.Location = new System.Drawing.Point(43, 314);
			hexBoxDE.Margin = new System.Windows.Forms.Padding(0);
			hexBoxDE.MaxLength = 5;
			hexBoxDE.Name = "hexBoxDE";
			hexBoxDE.Size = new System.Drawing.Size(48, 19);
			hexBoxDE.TabIndex = 2;
			hexBoxDE.TabStop = false;
			hexBoxDE.Text = "#1234";
			hexBoxDE.KeyPress += hexBox_KeyPress;
			hexBoxDE.Leave += hexBox_Leave;
			// 
			// hexBoxHL
			// 
			hexBoxHL.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			hexBoxHL.BorderStyle = System.Windows.Forms.BorderStyle.None;
			hexBoxHL.CausesValidation = false;
			hexBoxHL.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			hexBoxHL.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			hexBoxHL.ForeColor = System.Drawing.Color.LightSalmon;
			hexBoxHL.Location = new System.Drawing.Point(43, 333);
			hexBoxHL.Margin = new System.Windows.Forms.Padding(0);
			hexBoxHL.MaxLength = 5;
			hexBoxHL.Name = "hexBoxHL";
			hexBoxHL.Size = new System.Drawing.Size(48, 19);
			hexBoxHL.TabIndex = 2;
			hexBoxHL.TabStop = false;
			hexBoxHL.Text = "#1234";
			hexBoxHL.WordWrap = false;
			hexBoxHL.KeyPress += hexBox_KeyPress;
			hexBoxHL.Leave += hexBox_Leave;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			label5.ForeColor = System.Drawing.Color.Silver;
			label5.Location = new System.Drawing.Point(11, 2);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(27, 19);
			label5.TabIndex = 0;
			label5.Text = "PC";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			label6.ForeColor = System.Drawing.Color.Silver;
			label6.Location = new System.Drawing.Point(292, 2);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(54, 19);
			label6.TabIndex = 0;
			label6.Text = "Stack";
			// 
			// hexBoxSP
			// 
			hexBoxSP.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			hexBoxSP.BorderStyle = System.Windows.Forms.BorderStyle.None;
			hexBoxSP.CausesValidation = false;
			hexBoxSP.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			hexBoxSP.ForeColor = System.Drawing.Color.LightSalmon;
			hexBoxSP.Location = new System.Drawing.Point(350, 2);
			hexBoxSP.Margin = new System.Windows.Forms.Padding(0);
			hexBoxSP.MaxLength = 5;
			hexBoxSP.Name = "hexBoxSP";
			hexBoxSP.Size = new System.Drawing.Size(53, 19);
			hexBoxSP.TabIndex = 2;
			hexBoxSP.TabStop = false;
			hexBoxSP.Text = "#1234";
			hexBoxSP.KeyPress += hexBox_KeyPress;
			hexBoxSP.Leave += hexBox_Leave;
			// 
			// hexBoxPC
			// 
			hexBoxPC.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			hexBoxPC.BorderStyle = System.Windows.Forms.BorderStyle.None;
			hexBoxPC.CausesValidation = false;
			hexBoxPC.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			hexBoxPC.ForeColor = System.Drawing.Color.LightSalmon;
			hexBoxPC.Location = new System.Drawing.Point(41, 2);
			hexBoxPC.Margin = new System.Windows.Forms.Padding(0);
			hexBoxPC.MaxLength = 5;
			hexBoxPC.Name = "hexBoxPC";
			hexBoxPC.Size = new System.Drawing.Size(48, 19);
			hexBoxPC.TabIndex = 2;
			hexBoxPC.TabStop = false;
			hexBoxPC.Text = "#1234";
			hexBoxPC.KeyPress += hexBox_KeyPress;
			hexBoxPC.Leave += hexBox_Leave;
			// 
			// buttonBC
			// 
			buttonBC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonBC.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			buttonBC.ForeColor = System.Drawing.Color.LightSalmon;
			buttonBC.Location = new System.Drawing.Point(71, 356);
			buttonBC.Margin = new System.Windows.Forms.Padding(0);
			buttonBC.Name = "buttonBC";
			buttonBC.Size = new System.Drawing.Size(38, 23);
			buttonBC.TabIndex = 6;
			buttonBC.TabStop = false;
			buttonBC.Text = "BC";
			buttonBC.UseVisualStyleBackColor = true;
			buttonBC.Click += buttonBC_Click;
			// 
			// buttonDE
			// 
			buttonDE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonDE.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			buttonDE.ForeColor = System.Drawing.Color.LightSalmon;
			buttonDE.Location = new System.Drawing.Point(108, 356);
			buttonDE.Margin = new System.Windows.Forms.Padding(0);
			buttonDE.Name = "buttonDE";
			buttonDE.Size = new System.Drawing.Size(38, 23);
			buttonDE.TabIndex = 6;
			buttonDE.TabStop = false;
			buttonDE.Text = "DE";
			buttonDE.UseVisualStyleBackColor = true;
			buttonDE.Click += buttonDE_Click;
			// 
			// buttonHL
			// 
			buttonHL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonHL.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			buttonHL.ForeColor = System.Drawing.Color.LightSalmon;
			buttonHL.Location = new System.Drawing.Point(145, 356);
			buttonHL.Margin = new System.Windows.Forms.Padding(0);
			buttonHL.Name = "buttonHL";
			buttonHL.Size = new System.Drawing.Size(38, 23);
			buttonHL.TabIndex = 6;
			buttonHL.TabStop = false;
			buttonHL.Text = "HL";
			buttonHL.UseVisualStyleBackColor = true;
			buttonHL.Click += buttonHL_Click;
			// 
			// buttonSP
			// 
			buttonSP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonSP.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			buttonSP.ForeColor = System.Drawing.Color.LightSalmon;
			buttonSP.Location = new System.Drawing.Point(182, 356);
			buttonSP.Margin = new System.Windows.Forms.Padding(0);
			buttonSP.Name = "buttonSP";
			buttonSP.Size = new System.Drawing.Size(38, 23);
			buttonSP.TabIndex = 6;
			buttonSP.TabStop = false;
			buttonSP.Text = "SP";
			buttonSP.UseVisualStyleBackColor = true;
			buttonSP.Click += buttonSP_Click;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			label3.ForeColor = System.Drawing.Color.Silver;
			label3.Location = new System.Drawing.Point(13, 276);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(27, 19);
			label3.TabIndex = 0;
			label3.Text = " A";
			// 
			// hexBoxA
			// 
			hexBoxA.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			hexBoxA.BorderStyle = System.Windows.Forms.BorderStyle.None;
			hexBoxA.CausesValidation = false;
			hexBoxA.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			hexBoxA.ForeColor = System.Drawing.Color.LightSalmon;
			hexBoxA.Location = new System.Drawing.Point(61, 276);
			hexBoxA.Margin = new System.Windows.Forms.Padding(0);
			hexBoxA.MaxLength = 3;
			hexBoxA.Name = "hexBoxA";
			hexBoxA.Size = new System.Drawing.Size(30, 19);
			hexBoxA.TabIndex = 2;
			hexBoxA.TabStop = false;
			hexBoxA.Text = "#12";
			hexBoxA.KeyPress += hexBox_KeyPress;
			hexBoxA.Leave += hexBox_Leave;
			// 
			// labelBC
			// 
			labelBC.AutoSize = true;
			labelBC.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			labelBC.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			labelBC.Location = new System.Drawing.Point(99, 295);
			labelBC.Name = "labelBC";
			labelBC.Size = new System.Drawing.Size(306, 19);
			labelBC.TabIndex = 7;
			labelBC.Text = "'.A'→ 00 12 34 56 78 90 AA .ACeFx";
			labelBC.MouseDown += label_MouseDown;
			// 
			// labelA
			// 
			labelA.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			labelA.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			labelA.Location = new System.Drawing.Point(99, 276);
			labelA.Name = "labelA";
			labelA.Size = new System.Drawing.Size(37, 19);
			labelA.TabIndex = 7;
			labelA.Text = "'A'";
			// 
			// labelPSW
			// 
			labelPSW.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			labelPSW.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			labelPSW.Location = new System.Drawing.Point(155, 276);
			labelPSW.Name = "labelPSW";
			labelPSW.Size = new System.Drawing.Size(210, 19);
			labelPSW.TabIndex = 7;
			labelPSW.Text = "S  Z  0  A  0  P  1  C";
			labelPSW.Paint += labelPSW_Paint;
			labelPSW.MouseDown += labelPSW_MouseDown;
			// 
			// labelDE
			// 
			labelDE.AutoSize = true;
			labelDE.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			labelDE.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			labelDE.Location = new System.Drawing.Point(99, 314);
			labelDE.Name = "labelDE";
			labelDE.Size = new System.Drawing.Size(306, 19);
			labelDE.TabIndex = 7;
			labelDE.Text = "'.A'→ 00 12 34 56 78 90 AA .ACeFx";
			labelDE.MouseDown += label_MouseDown;
			// 
			// labelHL
			// 
			labelHL.AutoSize = true;
			labelHL.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			labelHL.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			labelHL.Location = new System.Drawing.Point(99, 333);
			labelHL.Name = "labelHL";
			labelHL.Size = new System.Drawing.Size(306, 19);
			labelHL.TabIndex = 7;
			labelHL.Text = "'.A'→ 00 12 34 56 78 90 AA .ACeFx";
			labelHL.MouseDown += label_MouseDown;
			// 
			// labelElapsed
			// 
			labelElapsed.AutoSize = true;
			labelElapsed.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			labelElapsed.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			labelElapsed.ForeColor = System.Drawing.Color.White;
			labelElapsed.Location = new System.Drawing.Point(14, 680);
			labelElapsed.Name = "labelElapsed";
			labelElapsed.Size = new System.Drawing.Size(144, 18);
			labelElapsed.TabIndex = 7;
			labelElapsed.Text = "ΔT: 1234 (14,3us)";
			labelElapsed.Click += labelTotalT_Click;
			// 
			// heAddressBox
			// 
			heAddressBox.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			heAddressBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			heAddressBox.CausesValidation = false;
			heAddressBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			heAddressBox.Font = new System.Drawing.Font("Consolas", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			heAddressBox.ForeColor = System.Drawing.Color.LightSalmon;
			heAddressBox.Location = new System.Drawing.Point(17, 360);
			heAddressBox.Margin = new System.Windows.Forms.Padding(0);
			heAddressBox.MaxLength = 5;
			heAddressBox.Name = "heAddressBox";
			heAddressBox.Size = new System.Drawing.Size(48, 19);
			heAddressBox.TabIndex = 2;
			heAddressBox.TabStop = false;
			heAddressBox.Text = "#0000";
			heAddressBox.WordWrap = false;
			heAddressBox.KeyPress += hexBox_KeyPress;
			heAddressBox.Leave += hexBox_Leave;
			// 
			// buttonJump
			// 
			buttonJump.FlatStyle = FlatStyle.Flat;
			buttonJump.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			buttonJump.ForeColor = System.Drawing.Color.LightSalmon;
			buttonJump.Location = new System.Drawing.Point(219, 356);
			buttonJump.Margin = new Padding(0);
			buttonJump.Name = "buttonJump";
			buttonJump.Size = new System.Drawing.Size(67, 23);
			buttonJump.TabIndex = 6;
			buttonJump.TabStop = false;
			buttonJump.Text = "#0000";
			buttonJump.UseVisualStyleBackColor = true;
			buttonJump.Click += buttonJump_Click;
			// 
			// labelIF
			// 
			labelIF.AutoSize = true;
			labelIF.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			labelIF.Font = new System.Drawing.Font("Consolas", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			labelIF.Location = new System.Drawing.Point(378, 276);
			labelIF.Name = "labelIF";
			labelIF.Size = new System.Drawing.Size(27, 19);
			labelIF.TabIndex = 7;
			labelIF.Text = "DI";
			labelIF.Click += labelIF_Click;
			// 
			// lbAsm
			// 
			lbAsm.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			lbAsm.BorderStyle = System.Windows.Forms.BorderStyle.None;
			lbAsm.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			lbAsm.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			lbAsm.ForeColor = System.Drawing.Color.LightSalmon;
			lbAsm.FormattingEnabled = true;
			lbAsm.ItemHeight = 19;
			lbAsm.Location = new System.Drawing.Point(15, 24);
			lbAsm.Name = "lbAsm";
			lbAsm.Size = new System.Drawing.Size(271, 247);
			lbAsm.TabIndex = 11;
			lbAsm.DrawItem += lbAsm_DrawItem;
			lbAsm.MouseDoubleClick += lbAsm_MouseDoubleClick;
			// 
			// lbStack
			// 
			lbStack.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			lbStack.BorderStyle = System.Windows.Forms.BorderStyle.None;
			lbStack.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			lbStack.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			lbStack.ForeColor = System.Drawing.Color.LightSalmon;
			lbStack.FormattingEnabled = true;
			lbStack.ItemHeight = 19;
			lbStack.Location = new System.Drawing.Point(294, 24);
			lbStack.Name = "lbStack";
			lbStack.Size = new System.Drawing.Size(111, 247);
			lbStack.TabIndex = 10;
			lbStack.DrawItem += lbStack_DrawItem;
			lbStack.MouseLeave += lbStack_MouseLeave;
			lbStack.MouseMove += lbStack_MouseMove;
			// 
			// hexEditor
			// 
			hexEditor.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
			hexEditor.CursorColor = System.Drawing.Color.DodgerBlue;
			hexEditor.debugger = null;
			hexEditor.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			hexEditor.ForeColor = System.Drawing.Color.LightSalmon;
			hexEditor.Location = new System.Drawing.Point(15, 382);
			hexEditor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			hexEditor.Name = "hexEditor";
			hexEditor.Ram = null;
			hexEditor.RomColor = System.Drawing.Color.DarkGray;
			hexEditor.RowColor = System.Drawing.Color.DarkRed;
			hexEditor.Size = new System.Drawing.Size(388, 294);
			hexEditor.TabIndex = 0;
			hexEditor.AddressChanged += hexEditor_AddressChanged;
			// 
			// CPUpanel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.FromArgb(49, 49, 49);
			Controls.Add(lbAsm);
			Controls.Add(lbStack);
			Controls.Add(labelA);
			Controls.Add(labelIF);
			Controls.Add(labelPSW);
			Controls.Add(labelElapsed);
			Controls.Add(labelHL);
			Controls.Add(labelDE);
			Controls.Add(labelBC);
			Controls.Add(buttonJump);
			Controls.Add(buttonSP);
			Controls.Add(buttonHL);
			Controls.Add(buttonDE);
			Controls.Add(buttonBC);
			Controls.Add(hexEditor);
			Controls.Add(hexBoxPC);
			Controls.Add(hexBoxSP);
			Controls.Add(heAddressBox);
			Controls.Add(hexBoxHL);
			Controls.Add(hexBoxDE);
			Controls.Add(hexBoxA);
			Controls.Add(hexBoxBC);
			Controls.Add(label3);
			Controls.Add(label1);
			Controls.Add(label6);
			Controls.Add(label5);
			Controls.Add(label4);
			Controls.Add(label2);
			DoubleBuffered = true;
			Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			ForeColor = System.Drawing.Color.DarkGray;
			Name = "CPUpanel";
			Size = new System.Drawing.Size(421, 707);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
		
		private Label label2;
		private Label label1;
		private Label label4;
		private TextBox hexBoxBC;
		private System.Windows.Forms.TextBox hexBoxDE;
		private System.Windows.Forms.TextBox hexBoxHL;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox hexBoxSP;
		private System.Windows.Forms.TextBox hexBoxPC;
		private HexEditor hexEditor;
		private System.Windows.Forms.Button buttonBC;
		private Button buttonDE;
		private Button buttonHL;
		private System.Windows.Forms.Button buttonSP;
		private Label label3;
		private System.Windows.Forms.TextBox hexBoxA;
		private Label labelBC;
		private Label labelA;
		private Label labelPSW;
		private Label labelDE;
		private Label labelHL;
		private Label labelElapsed;
		private LabelNoFlick lbStack;
		private LabelNoFlick lbAsm;
		private ToolTip toolTip;
		private TextBox heAddressBox;
		private Button buttonJump;
		private Label labelIF;
		}
	}
