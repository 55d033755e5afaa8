/*
 * Row with an attribute name and two controls side by side. Desenhar resizes both to split the
 * rectangle it is given, and Controls returns them in a new list on each call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRARALOR.Windows.Forms
{
    public class LinhaDupla : LinhaAtributoValor, ILinhaAtributoValor
    {
        private Control _c1;
        private Control _c2;

        public LinhaDupla(string atributo, Control c1, Control c2)
        {
            this.Atributo = atributo;
            base.Valor = string.Empty;
            _c1 = c1;
            _c2 = c2;
        }

        public void Desenhar(Graphics g, RectangleF rect)
        {
            // A width of 100 gives the first control 49 pixels at X and the second 51 pixels at
            // X+50. Both sit one pixel higher and are one pixel shorter than the rectangle.
            _c1.Size = new Size((int)rect.Width / 2 - 1, (int)rect.Height - 1);
            _c1.Location = new Point((int)rect.X, (int)rect.Y-1);


            _c2.Size = new Size((int)rect.Width / 2 + 1, (int)rect.Height - 1);
            _c2.Location = new Point((int)(rect.X + rect.Width/2), (int)rect.Y-1);
        }

        public List<Control> Controls
        {
            get { return new List<Control>(2) { _c1,_c2}; }
        }
    }
}
