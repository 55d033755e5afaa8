/*
 * Contract for a row that places its own controls inside a given rectangle and lists them for
 * hosting.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DRARALOR.Windows.Forms
{
    public interface ILinhaAtributoValor
    {
        void Desenhar(Graphics g, RectangleF rect);
        List<Control> Controls { get; }
    }
}
