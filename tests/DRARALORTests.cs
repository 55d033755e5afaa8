/*
 * These xUnit tests show real WinForms windows and assert on the resulting pixel layout, painted
 * colours and bound data. Most tests build the example window from Exemplo.Program.CriarJanela and
 * find controls with Procurar. One test checks that AtributoValorControl places the X and "..."
 * buttons and that X clears a row's value. Another checks scrolling and left-column painting, and
 * a third checks that DataGrid custom columns write a hosted control's edit back to the DataTable.
 * The last checks SortWrapper.SortComparer ordering through Ordenar.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataGridCustomColumns;
using DRARALOR.Windows.Forms;
using Xunit;

namespace Tests
{
    public class DRARALORTests
    {
        /// <summary>
        /// Searches depth first and tests each child before descending into it, so the first match
        /// in Controls order wins. It returns null when no control of type T exists anywhere below
        /// raiz.
        /// </summary>
        static T Procurar<T>(Control raiz) where T : Control
        {
            foreach (Control c in raiz.Controls)
            {
                if (c is T) return (T)c;
                T dentro = Procurar<T>(c);
                if (dentro != null) return dentro;
            }
            return null;
        }

        [Fact]
        public void Exemplo_PlacesRowControlsInTheValueColumnAndXEmptiesTheValue()
        {
            using (Form janela = Exemplo.Program.CriarJanela())
            {
                janela.Show();
                AtributoValorControl linhas = Procurar<AtributoValorControl>(janela);
                // Refresh repaints synchronously, so control positions are read only after the
                // control has painted once.
                linhas.Refresh();
                // Right is exclusive, so X must end on the last client pixel column (199 for a
                // width of 200). The "..." button must then end one pixel before X begins, leaving
                // a one-pixel gap.
                int direita = linhas.ClientSize.Width - 1;
                Button[] botoes = linhas.Controls.OfType<Button>().ToArray();
                Button remover = botoes.Single(b => b.Text == "X");
                Button inserir = botoes.Single(b => b.Text == "...");
                Assert.Equal(direita, remover.Right);
                Assert.Equal(remover.Left - 1, inserir.Right);
                // Row 1 must start with a non-empty value, or the later check that X empties it
                // would prove nothing.
                Assert.NotEqual(string.Empty, linhas.Linhas[1].Valor);

                TextBox[] dupla = linhas.Controls.OfType<TextBox>().ToArray();
                Assert.Equal(linhas.DivisaoVertical, dupla[0].Left);
                // The second text box must start at or after the first one's right edge and stay
                // inside the client width.
                Assert.True(dupla[1].Left >= dupla[0].Right && dupla[1].Right <= direita + 1);

                remover.PerformClick();
                Assert.Equal(string.Empty, linhas.Linhas[1].Valor);
            }
        }

        [Fact]
        public void AtributoValorControl_ScrollsWhenRowsAreTallerThanIt()
        {
            using (Form janela = new Form())
            {
                AtributoValorControl linhas = new AtributoValorControl();
                linhas.Size = new Size(200, 60);
                linhas.AutoScroll = true;
                linhas.DivisaoVertical = 80;
                linhas.CorEsquerda = Color.FromArgb(121, 19, 81);
                linhas.Linhas = Enumerable.Range(0, 10)
                    .Select(i => new LinhaAtributoValor("Atributo " + i, "valor longo que se divide em várias linhas " + i)).ToList();
                janela.Controls.Add(linhas);
                janela.Show();
                linhas.Refresh();
                // Ten rows of long, wrapping values must need more than 20 pixels each on average,
                // so the scroll area is taller than the 60-pixel control.
                Assert.True(linhas.AutoScrollMinSize.Height > 10 * 20);

                using (Bitmap imagem = new Bitmap(200, 60))
                {
                    linhas.DrawToBitmap(imagem, new Rectangle(0, 0, 200, 60));
                    // Pixel (1,1) lies left of DivisaoVertical 80, so it must carry CorEsquerda.
                    // ToArgb is compared because Color equality also compares names.
                    Assert.Equal(linhas.CorEsquerda.ToArgb(), imagem.GetPixel(1, 1).ToArgb());
                }
            }
        }

        [Fact]
        public void CustomColumns_WriteTheHostedControlsEditBackToTheRow()
        {
            using (Form janela = Exemplo.Program.CriarJanela())
            {
                janela.Show();
                DataGrid grelha = Procurar<DataGrid>(janela);
                DataTable tabela = (DataTable)grelha.DataSource;
                GridColumnStylesCollection colunas = grelha.TableStyles[0].GridColumnStyles;
                TextBox texto = ((DataGridCustomTextBoxColumn)colunas[0]).TextBox;
                ComboBox combo = (ComboBox)((DataGridCustomComboBoxColumn)colunas[1]).HostedControl;

                // DataGridCell takes row then column. Moving the current cell away is what commits
                // the hosted control's edit to the row.
                grelha.CurrentCell = new DataGridCell(0, 0);
                Assert.True(texto.Visible);
                Assert.Equal("Paracetamol", texto.Text);
                texto.Text = "Aspirina";
                grelha.CurrentCell = new DataGridCell(1, 1);
                Assert.Equal("Aspirina", tabela.Rows[0]["Nome"]);
                Assert.Equal("Xarope", combo.Text);
                combo.SelectedItem = "Cápsula";
                grelha.CurrentCell = new DataGridCell(0, 0);
                Assert.Equal("Cápsula", tabela.Rows[1]["Forma"]);
                // Leaving the combo column must also hide its hosted ComboBox.
                Assert.False(combo.Visible);
            }
        }

        /// <summary>
        /// Wraps each text in a ListViewItem inside a SortWrapper, sorts the array with the given
        /// comparer and returns the texts in their new order.
        /// </summary>
        static string[] Ordenar(IComparer comparador, params string[] textos)
        {
            SortWrapper[] itens = textos.Select(t => new SortWrapper(new ListViewItem(t), 0)).ToArray();
            Array.Sort(itens, comparador);
            return itens.Select(i => i.Text).ToArray();
        }

        [Fact]
        public void SortComparer_OrdersAsDecimalElseDateElseText()
        {
            // Under pt-PT, "2,50" is a decimal and dates read day first. So "10,00 €" sorts after
            // "9,75 €" by value, although as text it would come first. Passing false reverses the
            // order, giving Zeta, Beta, Alfa.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-PT");
            Assert.Equal(new[] { "2,50 €", "9,75 €", "10,00 €" },
                Ordenar(new SortWrapper.SortComparer(true), "10,00 €", "2,50 €", "9,75 €"));
            Assert.Equal(new[] { "01/02/2020", "02/01/2021", "13/01/2021" },
                Ordenar(new SortWrapper.SortComparer(true), "13/01/2021", "01/02/2020", "02/01/2021"));
            Assert.Equal(new[] { "Zeta", "Beta", "Alfa" },
                Ordenar(new SortWrapper.SortComparer(false), "Beta", "Zeta", "Alfa"));
        }
    }
}
