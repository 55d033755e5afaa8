/*
 * Row whose value is picked through buttons: a "..." button whose clicks are exposed through
 * ClickInserir, and an "X" button that empties Valor. The X button is sized, placed and hosted
 * only when removal is enabled. Desenhar docks the buttons, 18 pixels high, at the bottom-right of
 * the rectangle, and LarguraControlo reports the width they take.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRARALOR.Windows.Forms
{
    public class LinhaSeleccao : LinhaAtributoValor, ILinhaAtributoValor
    {
        Button _botaoInserir;
        Button _botaoRemover;
        int LARGURA_BOTAO=20;
        bool _removerActivo;

        public LinhaSeleccao(string atributo,bool removerActivo)
        {
            _botaoInserir = new Button();
            _botaoInserir.Text = "...";
            _botaoRemover = new Button();
            _botaoRemover.Text = "X";
            this.Atributo = atributo;
            base.Valor = string.Empty;
            // ClickRemover attaches this handler to the X button's Click, so any click there
            // empties Valor. It is added first, so it runs before handlers that callers add later.
            this.ClickRemover += new EventHandler(LinhaSeleccao_ClickRemover);
            base.AlinhamentoValor = Alinhamento.Esquerda;
            _removerActivo = removerActivo;
        }


        void LinhaSeleccao_ClickRemover(object sender, EventArgs e)
        {
            Valor = string.Empty;
        }

        public event EventHandler ClickInserir
        {
            add { _botaoInserir.Click += value; }
            remove { _botaoInserir.Click -= value; }
        }

        public event EventHandler ClickRemover
        {
            add { _botaoRemover.Click += value; }
            remove { _botaoRemover.Click -= value; }
        }

        public bool Activar
        {
            set {
                this._botaoInserir.Enabled = value;
                this._botaoRemover.Enabled = value;
            }
        }

        public void Desenhar(Graphics g,RectangleF rect)
        {
            // The buttons' bottom edge ends 2 pixels above the rectangle's bottom. X is the left
            // edge of the rightmost 20-pixel slot; a rectangle at X 0 with width 200 gives 180.
            int Y = (int)rect.Y + (int)rect.Height - 18 - 2;
            int X = (int)rect.X + (int)rect.Width - LARGURA_BOTAO;
            // With removal on, X takes the right slot and "..." sits one pixel to its left, at 159
            // in that example. Otherwise X is parked at the origin and "..." takes the right slot.
            if (_removerActivo)
            {
                _botaoRemover.Size = new Size(LARGURA_BOTAO, 18);
                _botaoRemover.Location = new Point(X, Y);
            }
            else
                _botaoRemover.Location = new Point(0, 0);
            _botaoInserir.Size = new Size(LARGURA_BOTAO, 18);
            _botaoInserir.Location = new Point(_removerActivo ? X - LARGURA_BOTAO - 1 : X, Y);
        }

        public List<Control> Controls
        {
            get
            {
                List<Control> ls = new List<Control>(2);
                ls.Add(_botaoInserir);
                // The X button is not handed to the host when removal is disabled.
                if (_removerActivo)
                    ls.Add(_botaoRemover);
                return ls;
            }
        }

        public override int LarguraControlo
        {
            // 41 pixels covers two 20-pixel buttons plus the 1-pixel gap set in Desenhar.
            get { return _removerActivo?LARGURA_BOTAO * 2 + 1:LARGURA_BOTAO; }
        }
    }
}
