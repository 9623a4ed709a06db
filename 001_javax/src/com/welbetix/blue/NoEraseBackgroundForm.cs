using System;
using System.Windows.Forms;


namespace com.welbetix.blue
{
    /// <summary>
    /// Leaving the background unpainted keeps earlier drawing on the form instead of having it
    /// cleared before each paint.
    /// </summary>
    [Obsolete("Replaced with DotNetWindow in the new backend system.")]
    class NoEraseBackgroundForm : Form
    {
        public NoEraseBackgroundForm() {
        }
        protected override void OnPaintBackground(PaintEventArgs e) {
            /* overriden to NOT paint any background so the drawing is not disturbed */
        }
    }
}
