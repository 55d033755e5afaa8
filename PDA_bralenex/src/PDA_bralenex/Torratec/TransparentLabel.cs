/*
 * Draws text over its parent without painting its own background, so the parent shows through.
 * Paints alternate: the first pass hides the control and makes the parent repaint the area
 * beneath, and the next pass draws the text on top.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PDA_bralenex.Torratec
{
	public class TransparentLabel: System.Windows.Forms.Control
	{ 
		private ContentAlignment _textAlign = ContentAlignment.TopLeft;
		private bool bPaintOnce = false;

		/// <summary>
		/// Left empty so that no background fill covers what the parent drew.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		public ContentAlignment TextAlign
		{
			get { return _textAlign; }
			set { _textAlign = value; }
		}
		/// <summary>
		/// Only the top-row alignments are mapped; any other value keeps the default near
		/// alignment.
		/// </summary>
		private StringFormat getAlign()
		{
			StringFormat align = new StringFormat();
			switch (_textAlign)
			{
				case ContentAlignment.TopCenter:
					align.Alignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopLeft:
					align.Alignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					align.Alignment = StringAlignment.Far;
					break;
			}
			return align;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Cue a repaint of the parent first time round so we can see the results.
			if (!bPaintOnce)
			{
				bPaintOnce = true;
				// Hiding the control while the parent updates lets the parent paint that area;
				// making it visible again queues the second pass, which draws the text.
				Visible = false;
				Parent.Invalidate(Bounds);
				Parent.Update();
				Visible = true;
				return;
			}
			else
				bPaintOnce = false;

			Graphics gr = e.Graphics;

			using (SolidBrush brush = new SolidBrush(this.ForeColor))
			using (StringFormat align = getAlign())
				gr.DrawString(this.Text, this.Font, brush,
					ClientRectangle, align);
		}
	}
}
