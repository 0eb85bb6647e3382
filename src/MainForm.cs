using System;
using System.Drawing;
using System.Windows.Forms;

namespace dePMD85
{
    /// <summary>
    /// Main window: hosts the CPU panel, owns the Debugger and offers Run, Step and Step over.
    /// The IDbgEvent calls come from other threads and are passed to the UI thread.
    /// </summary>
    public class MainForm : Form, IDbgEvent
    {
        public readonly CPUpanel panel;
        public readonly Debugger debugger;

        public MainForm() {
            debugger = new Debugger(this);
            panel = new CPUpanel();
            panel.debugger = debugger;
            panel.Dock = DockStyle.Fill;

            // Mono's constructor drops a shortcut argument, so ShortcutKeys is set on its own.
            var menu = new ToolStripMenuItem("Ladění");
            menu.DropDownItems.Add(new ToolStripMenuItem("Spustit", null, (s, e) => debugger.run()) { ShortcutKeys = Keys.F5 });
            menu.DropDownItems.Add(new ToolStripMenuItem("Krok", null, (s, e) => debugger.step()) { ShortcutKeys = Keys.F7 });
            menu.DropDownItems.Add(new ToolStripMenuItem("Krok přes", null, (s, e) => debugger.stepOver()) { ShortcutKeys = Keys.F8 });
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.Add(menu);

            ClientSize = new Size(panel.Width, panel.Height + MainMenuStrip.Height);
            Controls.Add(panel);
            Controls.Add(MainMenuStrip);
            Text = "dePMD85";
        }

        /// <summary>
        /// Starts the emulator once the window is up. start may call Application.Exit.
        /// </summary>
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            debugger.start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e) {
            debugger.stop();
            base.OnFormClosed(e);
        }

        public void OnDebugRun() {
            onUI(() => Text = "dePMD85 - běží");
        }

        public void OnDebugPause() {
            onUI(() => {
                Text = "dePMD85 - pozastaveno";
                panel.update();
            });
        }

        public void OnDebugExit() {
            onUI(Close);
        }

        /// <summary>
        /// Once the window is gone there is nothing left to update, so the call is dropped.
        /// </summary>
        private void onUI(Action a) {
            try {
                BeginInvoke(a);
            }
            catch (InvalidOperationException) {
            }
        }
    }
}
