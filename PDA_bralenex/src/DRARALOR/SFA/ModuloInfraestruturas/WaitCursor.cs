/*
 * Sets the global Windows Forms cursor to the wait or default cursor and is meant for a using
 * block, since Dispose always sets the default cursor whatever was shown before.
 */
namespace DRARALOR.SFA.ModuloInfraestruturas
{
    using System;
    using System.Windows.Forms;

    public class WaitCursor : IDisposable
    {
        /// <summary>
        /// The chosen cursor applies at once; Show and Hide can switch it again before disposal.
        /// </summary>
        public WaitCursor(bool showWait)
        {
            if (showWait)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void Show()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Hide()
        {
            Cursor.Current = Cursors.Default;
        }

        public void Dispose()
        {
            Cursor.Current = Cursors.Default;
        }
    }
}
