/*
 * Builds the demo window and runs it. A top panel shows three attribute/value rows: a plain one, a
 * selection row whose ClickInserir handler replaces its value, and a price row with two text
 * boxes. Below it, a DataGrid is bound to a two-row table. Its Nome cells are edited in a hosted
 * TextBox and its Forma cells in a hosted ComboBox that offers three forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DataGridCustomColumns;
using DRARALOR.Windows.Forms;

namespace Exemplo
{
    /// <summary>
    /// Example program of the controls library: attribute/value rows above a DataGrid whose two
    /// columns are edited in a hosted TextBox and ComboBox.
    /// </summary>
    public static class Program
    {
        public static Form CriarJanela()
        {
            Form janela = new Form();
            janela.Text = "DRARALOR - Exemplo";
            janela.ClientSize = new System.Drawing.Size(320, 330);

            LinhaSeleccao seleccao = new LinhaSeleccao("Titular:", true);
            seleccao.Valor = "Laboratório Exemplo";
            // AtributoValorControl invalidates itself on Click of each control the row hands it,
            // so a Valor set here is drawn on its next paint.
            seleccao.ClickInserir += delegate { seleccao.Valor = "Outro titular"; };
            TextBox de = new TextBox();
            de.Text = "10";
            TextBox ate = new TextBox();
            ate.Text = "20";

            AtributoValorControl linhas = new AtributoValorControl();
            linhas.Name = "linhas";
            linhas.Dock = DockStyle.Top;
            linhas.Height = 130;
            linhas.AutoScroll = true;
            linhas.BackColor = System.Drawing.Color.White;
            linhas.CorEsquerda = System.Drawing.Color.FromArgb(121, 19, 81);
            // The attribute column is 100 px wide, and values and row controls are placed to its
            // right.
            linhas.DivisaoVertical = 100;
            // Set Linhas after the rows are built. The setter adds the controls of rows that are
            // ILinhaAtributoValor to the panel, and rows added to the list later get no controls.
            linhas.Linhas = new List<LinhaAtributoValor> {
                new LinhaAtributoValor("DCI/Genérico:", "Paracetamol"),
                seleccao,
                new LinhaDupla("Preço (de/até):", de, ate)
            };

            DataTable tabela = new DataTable("Medicamentos");
            tabela.Columns.Add("Nome");
            tabela.Columns.Add("Forma");
            tabela.Rows.Add("Paracetamol", "Comprimido");
            tabela.Rows.Add("Ibuprofeno", "Xarope");

            DataGridTableStyle estilo = new DataGridTableStyle();
            // MappingName must equal the DataTable's name for the grid to use this style. Each
            // column's MappingName must match a table column.
            estilo.MappingName = "Medicamentos";
            DataGridCustomTextBoxColumn nome = new DataGridCustomTextBoxColumn();
            nome.MappingName = "Nome";
            nome.HeaderText = "Nome";
            nome.Width = 120;
            DataGridCustomComboBoxColumn forma = new DataGridCustomComboBoxColumn();
            forma.MappingName = "Forma";
            forma.HeaderText = "Forma";
            forma.Width = 120;
            ((ComboBox)forma.HostedControl).Items.AddRange(new object[] { "Comprimido", "Cápsula", "Xarope" });
            estilo.GridColumnStyles.Add(nome);
            estilo.GridColumnStyles.Add(forma);

            DataGrid grelha = new DataGrid();
            grelha.Name = "grelha";
            grelha.Dock = DockStyle.Fill;
            grelha.TableStyles.Add(estilo);
            grelha.DataSource = tabela;

            // WinForms docks controls in reverse order of addition, so the Fill grid is added
            // first. The Top panel then takes the upper 130 px and the grid the rest.
            janela.Controls.Add(grelha);
            janela.Controls.Add(linhas);
            return janela;
        }

        [STAThread]
        public static void Main()
        {
            Application.Run(CriarJanela());
        }
    }
}
