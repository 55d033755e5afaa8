/*
 * These tests exercise the mobile search application against a SQLite file, bralenexMobile.sdf,
 * which is rebuilt before every test from bralenexMobile.sql beside the test assembly. ComDados
 * loads five fixed update lines through Actualizacoes.lerCSVUpdate, giving rows with IDs 1 to 5.
 * Forms are driven through their private fields and protected On* methods by reflection. Dispose
 * closes whatever forms a test left open. Parallel runs are disabled because all tests share the
 * one database file, the open-form list and the thread culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ConsoleApplication1;
using Mono.Data.Sqlite;
using PDA_bralenex.AcessoDados;
using PDA_bralenex.Controls;
using PDA_bralenex.Torratec;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class PDA_bralenexTests : IDisposable
    {
        /// <summary>
        /// CodeBase gives the folder the assembly was loaded from, where both the database and its
        /// schema script are expected.
        /// </summary>
        static readonly string Pasta = Path.GetDirectoryName(new Uri(typeof(ServicoBD).Assembly.CodeBase).LocalPath);
        static readonly string BaseDados = Path.Combine(Pasta, "bralenexMobile.sdf");

        // Update lines in LinhaDados' format: code and ID, then the ten fields.
        internal const string Linhas =
            "I1;SNC;Analgésicos;Paracetamol;500 mg;Comprimido;20 un;Alfa;2,50;37%;111\n" +
            "I2;SNC;Analgésicos;Paracetamol;1000 mg;Comprimido;100 un;Beta;3,10;37%;112\n" +
            "I3;Cardiovascular;Anti-hipertensores;Lisinopril;20 mg;Comprimido;60 un;Gama;7,85;69%;221\n" +
            "I4;Cardiovascular;Anti-hipertensores;Lisinopril;5 mg;Comprimido;30 un;Alfa;4,20;69%;222\n" +
            "I5;Digestivo;Antiácidos;Omeprazol;20 mg;Cápsula;14 un;Gama;5,40;0%;331\n";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts on a freshly built,
        /// empty database under pt-PT. That culture is what lets "2,50" and "37%" parse.
        /// </summary>
        public PDA_bralenexTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
            NovaBaseDados();
        }

        /// <summary>
        /// Copies OpenForms to a list first, because disposing a form removes it from the
        /// collection being enumerated.
        /// </summary>
        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
        }

        /// <summary>
        /// Deletes any old file, lets the connection create an empty one on Open, then runs the
        /// whole schema script as a single command.
        /// </summary>
        internal static ServicoBD NovaBaseDados()
        {
            File.Delete(BaseDados);
            using (SqliteConnection c = new SqliteConnection("Data Source=" + BaseDados))
            {
                c.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(Pasta, "bralenexMobile.sql")), c).ExecuteNonQuery();
            }
            return new ServicoBD();
        }

        /// <summary>
        /// Encoding.Default writes the accented names in the ANSI code page. The update code I1 to
        /// I5 inserts the five rows with those IDs.
        /// </summary>
        internal static ServicoBD ComDados()
        {
            ServicoBD servico = new ServicoBD();
            string ficheiro = Path.GetTempFileName();
            File.WriteAllText(ficheiro, Linhas, Encoding.Default);
            Actualizacoes.lerCSVUpdate(ficheiro, servico);
            return servico;
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, so the
        /// call fails with NullReferenceException, and a wrong T fails the cast.
        /// </summary>
        internal static T Campo<T>(object o, string nome)
        {
            return (T)o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Calls the protected OnClick directly, so Click is raised even on controls that lack
        /// PerformClick, such as PictureBox and Label.
        /// </summary>
        internal static void Clicar(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        internal static string[] Itens(ComboBox cb)
        {
            return cb.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// Returns the text of one sub-item column for every list item, in display order.
        /// </summary>
        static string[] Coluna(ListView lv, int coluna)
        {
            return lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[coluna].Text).ToArray();
        }

        [Fact]
        public void Start_FailsWithoutDatabase()
        {
            // With no database file present, building the search window must throw. ThrowsAny also
            // accepts derived exception types.
            File.Delete(BaseDados);
            Assert.ThrowsAny<Exception>(() => new PesquisaForm());
        }

        [Fact]
        public void SearchForm_FiltersSearchesSortsClearsAndFolds()
        {
            ComDados();
            PesquisaForm pf = new PesquisaForm();
            pf.Show();
            ComboBox grupo = Campo<ComboBox>(pf, "comboBoxFarmacoterapeutico");
            ComboBox dci = Campo<ComboBox>(pf, "comboBoxDCI");
            ComboBox forma = Campo<ComboBox>(pf, "comboBoxFormaFarmaceutica");
            CListView lista = Campo<CListView>(pf, "listView1");
            Control titulo = Campo<Control>(pf, "labelTitulo");

            // Start: every list filled, TODOS first.
            Assert.Equal(new[] { "TODOS", "Cardiovascular", "Digestivo", "SNC" }, Itens(grupo));
            Assert.Equal(new[] { "TODOS", "Lisinopril", "Omeprazol", "Paracetamol" }, Itens(dci));

            // Cascading filters, and back to TODOS reloads all.
            grupo.SelectedIndex = 1;
            // Index 1 is Cardiovascular, whose rows I3 and I4 are both Lisinopril tablets.
            Assert.Equal(new[] { "TODOS", "Lisinopril" }, Itens(dci));
            Assert.Equal(new[] { "TODOS", "Comprimido" }, Itens(forma));
            grupo.SelectedIndex = 0;
            Assert.Equal(4, Itens(dci).Length);
            grupo.SelectedIndex = 1;

            // Search.
            Clicar(Campo<Control>(pf, "buttonPesquisar"));
            // The search over Cardiovascular finds the two Lisinopril rows, and the count appears
            // in the title.
            Assert.Equal("Pesquisa - 2 registos", titulo.Text);
            Assert.Equal(new[] { "Lisinopril", "Lisinopril" }, Coluna(lista, 1));
            Assert.Equal(Dados.COR_BASE, lista.Items[0].BackColor);
            // The heading paints without disposing the Graphics it is given (one of the two calls only cues a repaint).
            using (Bitmap b = new Bitmap(100, 20))
            using (Graphics g = Graphics.FromImage(b))
            {
                MethodInfo onPaint = typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance);
                onPaint.Invoke(titulo, new object[] { new PaintEventArgs(g, titulo.ClientRectangle) });
                // Painting twice with the same Graphics and then clearing it shows the heading
                // leaves g usable; a disposed Graphics would throw on Clear.
                onPaint.Invoke(titulo, new object[] { new PaintEventArgs(g, titulo.ClientRectangle) });
                g.Clear(Color.White);
            }

            // Sort: by pack size's leading number, then price, the direction alternating.
            MethodInfo onColumnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            onColumnClick.Invoke(lista, new object[] { new ColumnClickEventArgs(2) });
            // The pack-size column sorts by its leading number: 30 before 60 on the first click,
            // reversed on the second.
            Assert.Equal(new[] { "30 un", "60 un" }, Coluna(lista, 2));
            onColumnClick.Invoke(lista, new object[] { new ColumnClickEventArgs(2) });
            Assert.Equal(new[] { "60 un", "30 un" }, Coluna(lista, 2));
            // Prices 4,20 (Alfa) and 7,85 (Gama) come out ascending on the first click of the
            // price column.
            onColumnClick.Invoke(lista, new object[] { new ColumnClickEventArgs(4) });
            Assert.Equal(new[] { "Alfa", "Gama" }, Coluna(lista, 3));

            // Details: enabled with a selection, and opens DetalheForm.
            MenuItem detalhes = Campo<MenuItem>(pf, "menuItemDetalhes");
            // Both detail menu items stay disabled until an item is selected.
            Assert.False(detalhes.Enabled);
            Assert.False(Campo<MenuItem>(pf, "menuItemDetalhesContexto").Enabled);
            lista.Items[0].Selected = true;
            Assert.True(detalhes.Enabled);
            detalhes.PerformClick();
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is DetalheForm);

            // Clear.
            Clicar(Campo<Control>(pf, "imageButtonLimpar"));
            Assert.Equal(0, grupo.SelectedIndex);
            Assert.Equal(4, Itens(dci).Length);
            Assert.Empty(lista.Items);
            Assert.Equal("Pesquisar", titulo.Text);
            // Sorting an empty list must leave it empty without failing.
            onColumnClick.Invoke(lista, new object[] { new ColumnClickEventArgs(1) });
            Assert.Empty(lista.Items);

            // Fold and unfold the filter panel.
            PictureBox seta = Campo<PictureBox>(pf, "pictureBoxSeta");
            Panel painel = Campo<Panel>(pf, "panelPesquisa");
            int altura = painel.Height;
            Image imagem = seta.Image;
            Clicar(seta);
            // Clicking the arrow changes the panel height and swaps the arrow image; a second
            // click restores the original height.
            Assert.NotEqual(altura, painel.Height);
            Assert.NotSame(imagem, seta.Image);
            Clicar(seta);
            Assert.Equal(altura, painel.Height);
        }

        // Clicks an item of the search window's own menu; returns the window of type T then open, if any.
        static T AbrirPeloMenu<T>(string item) where T : Form
        {
            // Each call loads fresh data and opens a new search window. SingleOrDefault throws if
            // two windows of type T are open.
            ComDados();
            PesquisaForm pf = new PesquisaForm();
            pf.Show();
            Campo<MenuItem>(pf, item).PerformClick();
            return Application.OpenForms.OfType<T>().SingleOrDefault();
        }

        [Fact]
        public void MenuAcerca_ShowsNameAndVersion_OKCloses()
        {
            AboutForm acerca = AbrirPeloMenu<AboutForm>("menuItemAcerca");
            Assert.Equal("Guia dos Genéricos", Campo<Label>(acerca, "labelNome").Text);
            // The version label shows the assembly version of AboutForm.
            Assert.Equal("Versão " + typeof(AboutForm).Assembly.GetName().Version, Campo<Label>(acerca, "labelVersao").Text);
            Campo<MenuItem>(acerca, "menuItemOK").PerformClick();
            Assert.True(acerca.IsDisposed);
        }

        [Fact]
        public void MenuAjuda_ShowsHelp_VoltarCloses()
        {
            PDA_bralenex.GUI.AjudaForm ajuda = AbrirPeloMenu<PDA_bralenex.GUI.AjudaForm>("menuItemAjuda");
            Assert.StartsWith("Pesquisar:", Campo<TextBox>(ajuda, "textBoxAjuda").Text);
            Campo<MenuItem>(ajuda, "menuItemVoltar").PerformClick();
            Assert.True(ajuda.IsDisposed);
        }

        [Fact]
        public void MenuSair_ClosesTheSearchWindow()
        {
            // Sair closes the search window, so none remains in OpenForms and the helper returns
            // null.
            Assert.Null(AbrirPeloMenu<PesquisaForm>("menuItemSair"));
        }

        [Fact]
        public void LerCSVUpdate_DeletesInsertsAndUpdatesPrices()
        {
            ServicoBD servico = ComDados();
            string ficheiro = Path.GetTempFileName();
            // "D1;" deletes ID 1, and the U3 line changes row 3's price from 7,85 to 9,99.
            File.WriteAllText(ficheiro, "D1;\nU3;Cardiovascular;Anti-hipertensores;Lisinopril;20 mg;Comprimido;60 un;Gama;9,99;69%;221\n");
            Actualizacoes.lerCSVUpdate(ficheiro, servico);

            List<string[]> todos = servico.pesquisa("TODOS", "TODOS", "TODOS", "TODOS", "TODOS", null, true);
            // Row 1 is gone and rows 2 to 5 remain; the IDs are compared as sorted strings.
            Assert.Equal(new[] { "2", "3", "4", "5" }, todos.Select(r => r[0]).OrderBy(s => s));
            string[] lisinopril = todos.Single(r => r[0] == "3");
            // Column 8 holds the price as a pt-PT currency string. Column 9 holds the rate as a
            // fraction, so 69% becomes 0.69, and column 10 holds the registration code.
            Assert.Equal(9.99.ToString("C"), lisinopril[8]);
            Assert.Equal(0.69, double.Parse(lisinopril[9]), 6);
            Assert.Equal("221", lisinopril[10]);
        }

        [Fact]
        public void LinhaDados_ParsesComparesAndWrites()
        {
            // With true, the line starts with code and ID, so "I7" splits into code 'I' and ID 7.
            LinhaDados a = new LinhaDados("I7;G;S;DCI;5 mg;Comprimido;30 un;Alfa;4,20;69%;222", true);
            Assert.Equal('I', a.Codigo);
            Assert.Equal(7, a.getID());
            Assert.Equal(0.69, a.getPercentC(), 6);

            LinhaDados semID = new LinhaDados("G;S;DCI;5 mg;Comprimido;30 un;Alfa;4,20;69%;222", false);
            // Igual compares only the ten fields, so a line without code or ID can equal one with
            // them.
            Assert.True(a.Igual(semID));
            LinhaDados outroPreco = new LinhaDados("G;S;DCI;5 mg;Comprimido;30 un;Alfa;4,99;69%;222", false);
            Assert.False(a.Igual(outroPreco));
            // A difference in price alone makes Igual return false but sets _apenasPrecoDiferente.
            Assert.True(a._apenasPrecoDiferente);
            Assert.False(a.Igual(new LinhaDados("G;S;DCI;10 mg;Comprimido;30 un;Alfa;4,20;69%;222", false)));

            // 'U' prefixes the whole parsed line, "I7" included, while 'D' keeps only that prefix
            // and the ID.
            Assert.Equal("UI7;G;S;DCI;5 mg;Comprimido;30 un;Alfa;4,20;69%;222", a.ToString('U'));
            Assert.Equal("DI7;", a.ToString('D'));
        }

        [Fact]
        public void UploadedFile_FillsATableShownByMapperAndDetalheForm()
        {
            string texto = "ID;GF;SGF;DCI;D;FF;EMB;TITULAR;PRECO;TAXA;REG\n" +
                           "1;SNC;Analgésicos;Paracetamol;500 mg;Comprimido;20 un;Alfa;2,50;0%;111\n" +
                           "2;SNC;Analgésicos;Paracetamol;1 g;Comprimido;10 un;Beta;3,10;37%;112\n";
            Dados dados = new Dados();
            dados.PopulateDataTableFromUploadedFile(new MemoryStream(Encoding.Default.GetBytes(texto)), null);
            // The header line is skipped, so three lines give two rows.
            Assert.Equal(2, dados.m_dtCSV.Rows.Count);

            ListViewItem branco = Mapper.ToListViewItem(dados.m_dtCSV.Rows[0]);
            ListViewItem cor = Mapper.ToListViewItem(dados.m_dtCSV.Rows[1]);
            // The item shows an empty first column, then DCI, pack size, holder and the price as
            // pt-PT currency.
            Assert.Equal(new[] { "", "Paracetamol", "20 un", "Alfa", 2.5m.ToString("C") }, branco.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal(Color.White, branco.BackColor);
            Assert.Equal(Dados.COR_BASE, cor.BackColor);
            // FromListViewItem returns the very DataRow the item was built from, not a copy.
            Assert.Same(dados.m_dtCSV.Rows[1], Mapper.FromListViewItem(cor));

            using (DetalheForm detalhe = new DetalheForm(dados.m_dtCSV.Rows[1]))
            {
                DRARALOR.Windows.Forms.AtributoValorControl painel = Campo<DRARALOR.Windows.Forms.AtributoValorControl>(detalhe, "panelDetalhe");
                // The detail panel lists every field except ID and rate, in file order, with the
                // price shown as its raw text.
                Assert.Equal(new[] { "SNC", "Analgésicos", "Paracetamol", "1 g", "Comprimido", "10 un", "Beta", "3,10", "112" },
                    painel.Linhas.Select(l => l.Valor));
            }
        }

        [Fact]
        public void SortComparer_DropsTheEuroSignOfEachValueAndFallsBackToText()
        {
            SortWrapper[] itens = new[] { "7,00 €", "5,00 €", "40" }.Select(t => new SortWrapper(new ListViewItem(t), 0)).ToArray();
            Array.Sort(itens, new SortWrapper.SortComparer(true));
            // Each value drops its euro sign before parsing, so "40" compares as 40 and sorts
            // after 7,00.
            Assert.Equal(new[] { "5,00 €", "7,00 €", "40" }, itens.Select(i => i.Text));

            itens = new[] { "Beta", "Zeta", "Alfa" }.Select(t => new SortWrapper(new ListViewItem(t), 0)).ToArray();
            Array.Sort(itens, new SortWrapper.SortComparer(true));
            // Values that do not parse as numbers or dates fall back to ascending text order.
            Assert.Equal(new[] { "Alfa", "Beta", "Zeta" }, itens.Select(i => i.Text));
        }
    }
}
