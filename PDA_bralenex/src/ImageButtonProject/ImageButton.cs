/*
 * A control that paints its Image centred over its parent's back colour, with clicks coming from
 * Control's own Click event.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ImageButtonProject
{
    /// <summary>
    /// A button drawn as its Image alone, centred; a click raises Click.
    /// </summary>
    public class ImageButton : Control
    {
        private Image _image;

        public Image Image
        {
            get { return _image; }
            set { _image = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // With no parent the background is left unpainted.
            if (Parent != null)
                using (Brush fundo = new SolidBrush(Parent.BackColor))
                    e.Graphics.FillRectangle(fundo, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image != null)
                e.Graphics.DrawImage(_image, (Width - _image.Width) / 2, (Height - _image.Height) / 2, _image.Width, _image.Height);
            base.OnPaint(e);
        }
    }
}
