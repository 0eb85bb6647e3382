using System.Windows.Forms;

namespace dePMD85
{
    /// <summary>
    /// Owner-drawn list that paints through a back buffer, so its frequent refreshes do not
    /// flicker.
    /// </summary>
    public class LabelNoFlick : ListBox
    {
        public LabelNoFlick() {
            DoubleBuffered = true;
        }
    }
}
