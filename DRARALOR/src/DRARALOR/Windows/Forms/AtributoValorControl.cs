/*
 * Paints attribute/value rows itself rather than through child labels. Each OnPaint walks the list
 * from the scroll offset and measures both wrapped texts to get each row's height. It then fills
 * the left column and draws both texts. Rows that are ILinhaAtributoValor are handed the value
 * column to place their controls. The total painted height becomes AutoScrollMinSize, so scrolling
 * follows the content. Setting Linhas adds the rows' controls as children, and each property
 * setter invalidates so a change shows on the next paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRARALOR.Windows.Forms
{
    /// <summary>
    /// Draws a list of attribute/value rows: the attribute in a left column DivisaoVertical wide
    /// on CorEsquerda, the value beside it, wrapped, each row as tall as its text needs. Rows that
    /// are ILinhaAtributoValor get their controls placed in the value column.
    /// </summary>
    public class AtributoValorControl : Panel
    {
        /// <summary>
        /// Padding on every side of a cell; text rectangles are the cell shrunk by 2 * MARGEM.
        /// </summary>
        private const int MARGEM = 2;
        /// <summary>
        /// A row is never drawn shorter than 20 px, even when both texts are empty.
        /// </summary>
        private const int ALTURA_MINIMA = 20;

        private List<LinhaAtributoValor> _linhas = new List<LinhaAtributoValor>();
        private Font _atributoFont;
        private Color _corEsquerda = Color.Gray;
        private int _divisaoVertical = 100;

        public AtributoValorControl()
        {
            // Copies the control's Font at construction; later changes to Font do not reach the
            // attribute font.
            _atributoFont = Font;
            // ResizeRedraw is needed because width changes the wrapping and so every row's height.
            // Double buffering keeps the full redraw of all rows from flickering.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Font AtributoFont
        {
            get { return _atributoFont; }
            set { _atributoFont = value; Invalidate(); }
        }

        public Color CorEsquerda
        {
            get { return _corEsquerda; }
            set { _corEsquerda = value; Invalidate(); }
        }

        public int DivisaoVertical
        {
            get { return _divisaoVertical; }
            set { _divisaoVertical = value; Invalidate(); }
        }

        public List<LinhaAtributoValor> Linhas
        {
            get { return _linhas; }
            set
            {
                // Null becomes an empty list, so OnPaint never meets a null list.
                _linhas = value ?? new List<LinhaAtributoValor>();
                foreach (LinhaAtributoValor linha in _linhas)
                {
                    ILinhaAtributoValor comControlos = linha as ILinhaAtributoValor;
                    if (comControlos == null)
                        continue;
                    foreach (Control c in comControlos.Controls)
                    {
                        Controls.Add(c);
                        // The row's own handlers may change its value, so it is drawn again.
                        c.Click += delegate { Invalidate(); };
                    }
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int largura = ClientSize.Width;
            // Starts at the scroll offset, which is zero or negative, so rows above the visible
            // area get negative y.
            int y = AutoScrollPosition.Y;
            using (Brush fundoEsquerda = new SolidBrush(_corEsquerda))
            using (Brush textoValor = new SolidBrush(ForeColor))
            using (Pen linhaDivisao = new Pen(Color.LightGray))
            {
                foreach (LinhaAtributoValor linha in _linhas)
                {
                    // The value gets what is left after the attribute column, the row's control
                    // room and the margins. The minimum of 1 keeps MeasureString's width positive.
                    // For example, width 320, division 100 and no controls give 320 - 100 - 0 - 4
                    // = 216.
                    int larguraValor = Math.Max(1, largura - _divisaoVertical - linha.LarguraControlo - 2 * MARGEM);
                    SizeF atributo = g.MeasureString(linha.Atributo, _atributoFont, _divisaoVertical - 2 * MARGEM);
                    SizeF valor = g.MeasureString(linha.Valor, Font, larguraValor);
                    // The taller wrapped text plus margins, rounded up, with a minimum of 20. For
                    // example, texts 13.6 and 27.2 px tall give ceil(27.2) + 4 = 32.
                    int altura = Math.Max(ALTURA_MINIMA, (int)Math.Ceiling(Math.Max(atributo.Height, valor.Height)) + 2 * MARGEM);

                    g.FillRectangle(fundoEsquerda, 0, y, _divisaoVertical, altura);
                    g.DrawString(linha.Atributo, _atributoFont, Brushes.White,
                        new RectangleF(MARGEM, y + MARGEM, _divisaoVertical - 2 * MARGEM, altura - 2 * MARGEM));

                    StringFormat formato = new StringFormat();
                    formato.Alignment = linha.AlinhamentoValor == Alinhamento.Direita ? StringAlignment.Far : StringAlignment.Near;
                    g.DrawString(linha.Valor, Font, textoValor,
                        new RectangleF(_divisaoVertical + MARGEM, y + MARGEM, larguraValor, altura - 2 * MARGEM), formato);

                    // One pixel is kept free at the right: LinhaDupla's second control is 1 px wider
                    // than half the rectangle.
                    ILinhaAtributoValor comControlos = linha as ILinhaAtributoValor;
                    if (comControlos != null)
                        comControlos.Desenhar(g, new RectangleF(_divisaoVertical, y, largura - _divisaoVertical - 1, altura));

                    y += altura;
                    // The separator sits on the row's own last pixel, so the next row starts right
                    // below it.
                    g.DrawLine(linhaDivisao, 0, y - 1, largura, y - 1);
                }
            }

            // Subtracting the scroll offset gives the full content height. It is assigned only
            // when it differs, so an unchanged height is not set again on every paint.
            Size minimo = new Size(0, y - AutoScrollPosition.Y);
            if (AutoScroll && AutoScrollMinSize != minimo)
                AutoScrollMinSize = minimo;
        }
    }
}
