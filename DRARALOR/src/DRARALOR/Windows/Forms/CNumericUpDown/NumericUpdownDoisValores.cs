using System.Windows.Forms;
using System;
namespace DRARALOR.Windows.Forms.CNumericUpDown {
    /// <summary>
    /// Handles the event FocusEvent
    /// </summary>
    public delegate void ChangeFocusEventDelegate(object sender, FocusEventArgs e);


    /// <summary>
    /// It arguments for the event.
    /// </summary>
    public class FocusEventArgs : EventArgs {
        /// <summary>
        /// Set only in the constructor, so every handler sees the same value.
        /// </summary>
        private bool focused;

        /// <summary>
        /// Initializes a new instance of the <see cref="FocusEventArgs"/> class.
        /// </summary>
        /// <param name="focused">true if the control has focus; otherwise, false.</param>
        public FocusEventArgs(bool focused) {
            this.focused = focused;
        }

        /// <summary>
        /// Gets a indicating whether the control has focus.
        /// </summary>
        /// <value><c>True</c> if focused; otherwise, <c>false</c>.</value>
        public bool Focused {
            // True when the control gained focus and false when it lost focus.
            get {
                return focused;
            }
        }
    }
}
