/*
 * Drives a search screen over a local medicines database using five linked filter drop-downs and a
 * results list. The constructor shows a splash form, opens ServicoBD and caches the five
 * unfiltered value lists. It then fills each drop-down from those lists, and filling a drop-down
 * is also what attaches its change handler. Changing one filter makes every other drop-down reload
 * from the database, filtered by the remaining selections. The search button and column clicks
 * query ServicoBD.pesquisa with all five selections and show the rows. Menu items re-download the
 * data, launch a software installer, or open detail, help and about forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using DRARALOR.SFA.ModuloInfraestruturas;

namespace PDA_bralenex.Torratec
{
    public class PesquisaForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tracks which arrow image pictureBoxSeta shows. It is flipped on every click,
        /// independently of the panel height test that decides whether to expand or collapse.
        /// </summary>
        bool up = true;

        /// <summary>
        /// Splash form shown by the constructor while the caches load. OnActivated closes and
        /// disposes it.
        /// </summary>
        EcraInicial _ecraInicial = new EcraInicial();

        #region Windows Form Designer generated Var.
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.PictureBox pictureBoxSeta;
        private System.Windows.Forms.ComboBox comboBoxFarmacoterapeutico;
        private System.Windows.Forms.MenuItem menuItemDetalhes;
        private System.Windows.Forms.Panel panelPesquisa;
        private TransparentLabel labelTitulo;
        private System.Windows.Forms.ComboBox comboBoxSubFarmacoterapeutico;
        private TransparentLabel label2;
        private TransparentLabel label3;
        private System.Windows.Forms.MenuItem menuItemMenu;
        private System.Windows.Forms.MenuItem menuItemSair;
        private System.Windows.Forms.Panel panelResultados;
        private System.Windows.Forms.MenuItem menuItemAcerca;
        private System.Windows.Forms.MenuItem menuItemSeparador2;
        private System.Windows.Forms.ComboBox comboBoxDCI;
        private System.Windows.Forms.ComboBox comboBoxDosagem;
        private TransparentLabel label4;
        private System.Windows.Forms.ComboBox comboBoxEmpresa;
        private TransparentLabel label5;
        private System.Windows.Forms.PictureBox pictureBoxFundo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ComboBox comboBoxFormaFarmaceutica;
        private TransparentLabel transparentLabel1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItemDetalhesContexto;
        private PDA_bralenex.Controls.CListView listView1;
        private ImageButtonProject.ImageButton imageButtonLimpar;
        private ImageButtonProject.ImageButton buttonPesquisar;
        private System.Windows.Forms.MenuItem menuItemAjuda;
        private System.Windows.Forms.MenuItem menuItemActualizar;
        private System.Windows.Forms.MenuItem menuItemActualizarSoftware;
        private System.Windows.Forms.MenuItem menuItemSeparador1;
        /// <summary>
        /// Database access object created in the constructor. Every list load, search and update
        /// check goes through it.
        /// </summary>
        private ServicoBD _servicoBD;
        #endregion

        #region Cache items
        /// <summary>
        /// Full, unfiltered and sorted value lists for the five drop-downs. lerTudo restores these
        /// whenever no filter is chosen, which avoids another database query. firstLoadBD replaces
        /// them, so the capacities given here are only initial sizes.
        /// </summary>
        private List<String> _listaGF = new List<String>(10);
         private List<String> _listaSGF = new List<String>(10);
         private List<String> _listaDCI = new List<String>(50);
         private List<String> _listaFF = new List<String>(10);
         private List<String> _listaD = new List<String>(10);
        #endregion

        /// <summary>
        /// Loads each list with PESQUISA_TODOS for all four filters, so nothing is filtered, and
        /// sorts it. It reports progress at 20, 40, 60, 80 and 90, and the constructor sets 100 at
        /// the end. The update path passes null because no splash bar exists by then.
        /// </summary>
        private void firstLoadBD(ProgressBar pb)
        {
            _listaGF = _servicoBD.ler_GF(Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS);
            _listaGF.Sort();
            if (pb != null)
            {
                pb.Value = 20;
            }

            _listaSGF = _servicoBD.ler_SGF(Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS);
            _listaSGF.Sort();
            if (pb != null)
            {
                pb.Value = 40;
            }

            _listaDCI = _servicoBD.ler_DCI(Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS);
            _listaDCI.Sort();
            if (pb != null)
            {
                pb.Value = 60;
            }
            _listaD = _servicoBD.ler_D(Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS);
            _listaD.Sort();
            if (pb != null)
            {
                pb.Value = 80;
            }
            _listaFF = _servicoBD.ler_FF(Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS, Dados.PESQUISA_TODOS);
            _listaFF.Sort();
            if (pb != null)
            {
                pb.Value = 90;
            }
        }
        /// <summary>
        /// Shows and brings the splash form to the front before any slow work. Application.DoEvents
        /// lets it paint before InitializeComponent and the database loads block the thread.
        /// </summary>
        public PesquisaForm()
        {
            _ecraInicial.Show();
            _ecraInicial.Visible = true;
            _ecraInicial.BringToFront();
            Application.DoEvents();
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // If creating ServicoBD fails with the P/Invoke message for sqlceme30.dll, the user
            // sees the SQL installation error and the application exits. Any other exception is
            // rethrown.
            try
            {
                 _servicoBD = new ServicoBD();
            }
            catch(Exception e)
            {
                if (e.Message.IndexOf("DLL PInvoke \'sqlceme30.dll\'.") > 0)
                {

                    MessageBox.Show(PDA_bralenex.Properties.Resources.ERRO_INSTALL_SQL);
                    Application.Exit();
                    return;
                }
                throw;
            }

            // The caches must be loaded before lerTudo, because lerTudo copies them into the
            // drop-downs and attaches their change handlers.
            firstLoadBD(_ecraInicial.progressBar1);
            lerTudo();
            
            
            if (System.Environment.OSVersion.Version.Major >= 5) {
                listView1.GridLines = true;
            }

            // Colocar "Invisivel" a coluna dos Codigos
            ColumnHeader columnHeaderG = new ColumnHeader();
            columnHeaderG.Width = 0;
            columnHeaderG.Text = "G";
            listView1.Columns.Add(columnHeaderG);

            listView1.Columns.Add(columnHeader1);
            listView1.Columns.Add(columnHeader2);
            listView1.Columns.Add(columnHeader3);
            listView1.Columns.Add(columnHeader4);
            _ecraInicial.progressBar1.Value = 100;

            listView1.ColumnClick += new ColumnClickEventHandler(listView1_ColumnClick);

            // Screens wider than 320 pixels get doubled column widths. For example, DCI at 69
            // becomes 138 on a 480-pixel-wide screen.
            int mult = (Screen.PrimaryScreen.Bounds.Width > 320) ? 2 : 1;
            columnHeader1.Width *= mult;
            columnHeader2.Width *= mult;
            columnHeader3.Width *= mult;
            columnHeader4.Width *= mult;
        }


        /// <summary>
        /// Maps each visible column to the ordering label that ServicoBD.pesquisa receives. It
        /// passes the negation of what OrderAsc reports for that column. Clicking the hidden column
        /// 0 matches no case and does nothing.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e) {

            switch (e.Column) {
                case 1:
                    preencherLista("DCI/GENÉRICO", !listView1.OrderAsc(e.Column));
                    break;
                case 2:
                    preencherLista("DIMENSÃO EMBAL/NºUNID/VOLUME", !listView1.OrderAsc(e.Column));
                    break;
                case 3:
                    preencherLista("TITULAR DE AIM", !listView1.OrderAsc(e.Column));
                    break;
                case 4:
                    preencherLista("PREÇO EMBAL#(€)", !listView1.OrderAsc(e.Column));
                    break;

            }
        }

   
        /// <summary>
        /// Shared handler for all five filter drop-downs. It is attached only by reloadComboBox,
        /// never by the designer code.
        /// </summary>
        private void comboBoxPesquisas_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            using (new WaitCursor(true)) preencherCamposPesquisa(sender as ComboBox);
        }
        /// <summary>
        /// Toggles the filter panel between collapsed (20 × mult) and expanded (150 × mult). For
        /// example, with mult 2 it switches between 40 and 300. The list view is shifted by 80 ×
        /// mult to match.
        /// </summary>
        private void pictureBoxSeta_Click(object sender, System.EventArgs e)
        {
            int mult = (Screen.PrimaryScreen.Bounds.Width > 320) ? 2 : 1;
            pictureBoxSeta.Image = up ? PDA_bralenex.Properties.Resources.imgDown : PDA_bralenex.Properties.Resources.imgUp;
            up = !up;

            if (panelPesquisa.Height == 20 * mult) {
                panelPesquisa.Height = 150 * mult;
                listView1.Location = new Point(listView1.Location.X, listView1.Location.Y + (80 * mult));
                listView1.Size = new Size(listView1.Size.Width, listView1.Size.Height - 80);
            } else {
                panelPesquisa.Height = 20 * mult;
                listView1.Location = new Point(listView1.Location.X, listView1.Location.Y - (80 * mult));
                listView1.Size = new Size(listView1.Size.Width, listView1.Size.Height + 80);
            }

            listView1.BeginUpdate();
            // A width of -2 makes the list view auto-size the last column after the resize.
            listView1.Columns[listView1.Columns.Count - 1].Width = -2;
            listView1.EndUpdate();
        }

        private void menuItemSair_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void menuItemDetalhes_Click(object sender, System.EventArgs e)
        {
            using (new WaitCursor(true)) new DetalheForm(dataRowSeleccionada()).Show();
        }

        private void menuItemAcerca_Click(object sender, System.EventArgs e)
        {
            using (new WaitCursor(true)) new AboutForm().Show();
        }

        /// <summary>
        /// Runs on every activation, not only the first. It also stretches the form to the full
        /// screen width.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated (e);
            _ecraInicial.Close();
            _ecraInicial.Dispose();
            Width = Screen.PrimaryScreen.Bounds.Width;
        }

        /// <summary>
        /// Reads the first selected row. This needs a selection, and the Detalhes items that call
        /// it are enabled only when one exists (see listView1_SelectedIndexChanged).
        /// </summary>
        private string[] dataRowSeleccionada() {
            int index = listView1.SelectedIndices[0];
            return Mapper.FromListViewItemSA(listView1.Items[index]);
        }


        /// <summary>
        /// Picks the query by the control's Name. It passes the current selections of the other
        /// four drop-downs as filters. For example, the DCI box is queried with the group,
        /// subgroup, form and dosage selections.
        /// </summary>
        private List<string> ValoresComboBox(ComboBox cb)
        {
            string nomeCampo = cb.Name;

            switch (nomeCampo)
            {
                case "comboBoxFarmacoterapeutico":
                    return _servicoBD.ler_GF(lerValor("SUBGRUPO FARMACOTERAPÊUTICO"), lerValor("DCI/GENÉRICO"), lerValor("FORMA FARMACÊUTICA"), lerValor("DOSAGEM"));
                case "comboBoxSubFarmacoterapeutico":
                    return _servicoBD.ler_SGF(lerValor("GRUPO FARMACOTERAPÊUTICO"), lerValor("DCI/GENÉRICO"), lerValor("FORMA FARMACÊUTICA"), lerValor("DOSAGEM"));
                case "comboBoxDCI":
                    return _servicoBD.ler_DCI(lerValor("GRUPO FARMACOTERAPÊUTICO"), lerValor("SUBGRUPO FARMACOTERAPÊUTICO"), lerValor("FORMA FARMACÊUTICA"), lerValor("DOSAGEM"));
                case "comboBoxDosagem":
                    return _servicoBD.ler_D(lerValor("GRUPO FARMACOTERAPÊUTICO"), lerValor("SUBGRUPO FARMACOTERAPÊUTICO"), lerValor("DCI/GENÉRICO"), lerValor("FORMA FARMACÊUTICA"));
                case "comboBoxFormaFarmaceutica":
                    return _servicoBD.ler_FF(lerValor("GRUPO FARMACOTERAPÊUTICO"), lerValor("SUBGRUPO FARMACOTERAPÊUTICO"), lerValor("DCI/GENÉRICO"), lerValor("DOSAGEM"));
                
            }

            return null;
        }

        
        /// <summary>
        /// Repopulates cb from the database, filtered by the other selections. If sender is the box
        /// being refilled, it is left alone unless it was set back to its first entry.
        /// </summary>
        private void reloadComboBox(ComboBox sender, ComboBox cb)
        {
            if (sender == cb && sender.SelectedIndex != 0) return;

            List<string> temp = ValoresComboBox(cb);
            cb.BeginUpdate();
            // The handler is detached while the items are swapped. Otherwise clearing and
            // re-selecting would fire the cascade again from inside itself. The -= before += keeps
            // exactly one subscription.
            cb.SelectedIndexChanged -= comboBoxPesquisas_SelectedIndexChanged;
            
            // Remembers the current choice, unless it is the first entry, so it can be restored
            // after the list is rebuilt.
            string selected = cb.SelectedIndex > 0 ? cb.SelectedItem.ToString() : null;
            
            cb.Items.Clear();
            cb.Items.Add(Dados.PESQUISA_TODOS);

            temp.Sort();

            int index = 0;
            int aux = 1;
            foreach (string item in temp)
            {
                cb.Items.Add(item);
                if (selected != null)
                {
                    if (index == 0 && selected.Equals(item))
                    {
                        index = aux;
                    }
                }
                aux++;
            }
            cb.SelectedIndex = index;
            cb.SelectedIndexChanged += comboBoxPesquisas_SelectedIndexChanged;
            cb.EndUpdate();
        }

        /// <summary>
        /// Same rebuild as the overload above, but from a list supplied by the caller. It does not
        /// sort, because firstLoadBD has already sorted the cached lists. The reset parameter is
        /// not read in the body.
        /// </summary>
        private void reloadComboBox(ComboBox cb, List<string> lista, Boolean reset)
        {
            cb.BeginUpdate();
            cb.SelectedIndexChanged -= comboBoxPesquisas_SelectedIndexChanged;

            string selected = cb.SelectedIndex > 0 ? cb.SelectedItem.ToString() : null;

            cb.Items.Clear();
            cb.Items.Add(Dados.PESQUISA_TODOS);

            int index = 0;
            int aux = 1;
            foreach (string item in lista)
            {
                cb.Items.Add(item);
                if (selected != null)
                {
                    if (index == 0 && selected.Equals(item))
                    {
                        index = aux;
                    }
                }
                aux++;
            }
            cb.SelectedIndex = index;
            cb.SelectedIndexChanged += comboBoxPesquisas_SelectedIndexChanged;
            cb.EndUpdate();
        }


        /// <summary>
        /// Restores all five drop-downs to the cached full lists. As a side effect, this attaches
        /// the change handler to each one.
        /// </summary>
        private void lerTudo()
        {
            reloadComboBox(comboBoxFarmacoterapeutico, _listaGF, false);
            reloadComboBox(comboBoxSubFarmacoterapeutico, _listaSGF, false);
            reloadComboBox(comboBoxDCI, _listaDCI, false);
            reloadComboBox(comboBoxDosagem, _listaD, false);
            reloadComboBox(comboBoxFormaFarmaceutica, _listaFF, false);
        }

        /// <summary>
        /// Translates a field label into the selected text of the matching drop-down. When the
        /// first entry is selected, the value passed on is the PESQUISA_TODOS item itself. An
        /// unrecognised label throws.
        /// </summary>
        private string lerValor(string campo)
        {
            switch (campo)
            {
                case "GRUPO FARMACOTERAPÊUTICO":
                    return comboBoxFarmacoterapeutico.SelectedItem as string;
                case "SUBGRUPO FARMACOTERAPÊUTICO":
                    return comboBoxSubFarmacoterapeutico.SelectedItem as string;
                case "DCI/GENÉRICO":
                    return comboBoxDCI.SelectedItem as string;
                case "FORMA FARMACÊUTICA":
                    return comboBoxFormaFarmaceutica.SelectedItem as string;
                case "DOSAGEM":
                    return comboBoxDosagem.SelectedItem as string;
            }
            throw (new Exception("Campo Inválido"));
        }

        /// <summary>
        /// With no filter set, the cheap cached lists are restored. Otherwise, each drop-down other
        /// than sender is re-queried. When sender is null, as after a data update, all five
        /// drop-downs are re-queried.
        /// </summary>
        private void preencherCamposPesquisa(ComboBox sender)
        {
            if (nenhumCriterioPesquisa()) {
                lerTudo();
                return;
            }
            
            if (sender != comboBoxFarmacoterapeutico) reloadComboBox(sender, comboBoxFarmacoterapeutico);            
            if (sender != comboBoxSubFarmacoterapeutico) reloadComboBox(sender, comboBoxSubFarmacoterapeutico);
            if (sender != comboBoxDCI) reloadComboBox(sender, comboBoxDCI);
            if (sender != comboBoxDosagem) reloadComboBox(sender, comboBoxDosagem);
            if (sender != comboBoxFormaFarmaceutica) reloadComboBox(sender, comboBoxFormaFarmaceutica);
        }

        /// <summary>
        /// ordenacao is the column label used for ordering and asc is its direction. The search
        /// button passes null and true.
        /// </summary>
        private void preencherLista(string ordenacao, bool asc)
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            listView1.ClearHeaderImage(3);
            listView1.ClearHeaderImage(2);

            // The header image goes on the DCI column when no DCI is chosen, and on the price
            // column when one is chosen. The other marked columns are cleared first, so only one
            // image remains.
            if (comboBoxDCI.SelectedIndex == 0) {
                listView1.ClearHeaderImage(4);
                listView1.SetHeaderImage(1, 1, PDA_bralenex.Controls.CListView.Position.rigth);
            } else {
                listView1.ClearHeaderImage(1);
                listView1.SetHeaderImage(4, 1, PDA_bralenex.Controls.CListView.Position.rigth);
            }
            List<string[]> resultados = _servicoBD.pesquisa(lerValor("GRUPO FARMACOTERAPÊUTICO"), lerValor("SUBGRUPO FARMACOTERAPÊUTICO"), lerValor("DCI/GENÉRICO"), lerValor("FORMA FARMACÊUTICA"), lerValor("DOSAGEM"), ordenacao, asc);
            foreach (string[] r in resultados)
            {
                listView1.Items.Add(Mapper.ToListViewItem(r));
            }

            listView1.Columns[listView1.Columns.Count - 1].Width = -2;


            listView1.EndUpdate();

            // Shows the row count, for example "Pesquisa - 12 registos". Refresh repaints it
            // immediately.
            labelTitulo.Text = "Pesquisa - " +(listView1.Items.Count).ToString() + " registos";
            labelTitulo.Refresh();
        }

        /// <summary>
        /// With no filter set, the user must confirm a full search. The default button is No
        /// (Button2).
        /// </summary>
        private void buttonPesquisar_Click(object sender, System.EventArgs e)
        {
            if (nenhumCriterioPesquisa()) {
                DialogResult dr = MessageBox.Show("Nenhum critério de pesquisa definido, Continua?",
                    PDA_bralenex.Properties.Resources.NOME_APLICACAO, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No)
                    return;
            }

            using (new WaitCursor(true)) preencherLista(null, true);
        }

        /// <summary>
        /// Keeps the main and context Detalhes items in step with whether a row is selected.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            menuItemDetalhes.Enabled = (listView1.SelectedIndices.Count > 0);
            foreach (MenuItem item in contextMenu1.MenuItems) {
                item.Enabled = menuItemDetalhes.Enabled;
            }
        }

        /// <summary>
        /// Handlers are detached before the indexes are reset, so that setting each index to 0 does
        /// not start a cascade of database reloads. lerTudo then reloads the cached lists and
        /// attaches the handlers again.
        /// </summary>
        private void imageButtonLimpar_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(true)) {
                comboBoxFarmacoterapeutico.SelectedIndexChanged -= comboBoxPesquisas_SelectedIndexChanged;
                comboBoxSubFarmacoterapeutico.SelectedIndexChanged -= comboBoxPesquisas_SelectedIndexChanged;
                comboBoxDCI.SelectedIndexChanged -= comboBoxPesquisas_SelectedIndexChanged;
                comboBoxDosagem.SelectedIndexChanged -= comboBoxPesquisas_SelectedIndexChanged;
                comboBoxFormaFarmaceutica.SelectedIndexChanged -= comboBoxPesquisas_SelectedIndexChanged;

                comboBoxFarmacoterapeutico.SelectedIndex = 0;
                comboBoxSubFarmacoterapeutico.SelectedIndex = 0;
                comboBoxDCI.SelectedIndex = 0;
                comboBoxDosagem.SelectedIndex = 0;
                comboBoxFormaFarmaceutica.SelectedIndex = 0;

                lerTudo();
                listView1.BeginUpdate();
                listView1.Items.Clear();
                listView1.ClearHeaderImages();

                listView1.EndUpdate();

                labelTitulo.Text = "Pesquisar";
                labelTitulo.Refresh();
            }
        }

        /// <summary>
        /// Index 0 of each drop-down is PESQUISA_TODOS. With every box on 0 the sum is 0, meaning
        /// no criterion. For example, indices 0, 0, 3, 0, 0 sum to 3, which counts as a filter.
        /// </summary>
        private Boolean nenhumCriterioPesquisa() {
            int indexes = comboBoxFarmacoterapeutico.SelectedIndex + comboBoxSubFarmacoterapeutico.SelectedIndex + comboBoxDCI.SelectedIndex + comboBoxDosagem.SelectedIndex + comboBoxFormaFarmaceutica.SelectedIndex;
            return indexes == 0;
        }

        /// <summary>
        /// Checks for newer data, asks the user (defaulting to No), downloads it, and then reloads
        /// the caches and drop-downs. Any exception during these steps is shown as a server error.
        /// </summary>
        private void menuItemActualizar_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(true)) {
                AcessoDados.Actualizacoes a;
                DialogResult dr;
                a = new AcessoDados.Actualizacoes(_servicoBD);
                try {
                    if (a.NovaVersao()) {
                        dr = MessageBox.Show(PDA_bralenex.Properties.Resources.NOVA_VERSAO_BD,
                            PDA_bralenex.Properties.Resources.NOME_APLICACAO, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes) {
                            a.download();
                            MessageBox.Show(PDA_bralenex.Properties.Resources.NOVA_VERSAO_BD_DONE,
                                PDA_bralenex.Properties.Resources.NOME_APLICACAO, MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                            // Reloads the caches without a progress bar. Passing null to
                            // preencherCamposPesquisa refreshes every drop-down, or restores the
                            // full lists when no filter is set.
                            firstLoadBD(null);
                            preencherCamposPesquisa(null);
                        }
                    } else
                        MessageBox.Show(PDA_bralenex.Properties.Resources.IGUAL_VERSAO_BD,
                            PDA_bralenex.Properties.Resources.NOME_APLICACAO, MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1);


                } catch (Exception) {
                    MessageBox.Show(PDA_bralenex.Properties.Resources.ERRO_SERVIDOR, PDA_bralenex.Properties.Resources.NOME_APLICACAO,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void menuItemAjuda_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(true)) new GUI.AjudaForm().Show();
        }

        /// <summary>
        /// NovaVersaoSoftware returns the program to run. A null or empty result is treated as
        /// already up to date. Otherwise, after the user confirms, that file is started as a
        /// separate process.
        /// </summary>
        private void menuItemActualizarSoftware_Click(object sender, EventArgs e)
        {
            using (new WaitCursor(true)) {
                try {
                    AcessoDados.Actualizacoes a = new AcessoDados.Actualizacoes(_servicoBD);
                    string programaAExecutar = a.NovaVersaoSoftware();
                    if (String.IsNullOrEmpty(programaAExecutar)) {
                        MessageBox.Show(PDA_bralenex.Properties.Resources.IGUAL_VERSAO_SOFT,
                            PDA_bralenex.Properties.Resources.NOME_APLICACAO, MessageBoxButtons.OK, MessageBoxIcon.Hand,
                            MessageBoxDefaultButton.Button1);
                    } else {
                        DialogResult dr = MessageBox.Show(PDA_bralenex.Properties.Resources.NOVA_VERSAO_SOFT,
                            PDA_bralenex.Properties.Resources.NOME_APLICACAO, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (dr == DialogResult.Yes) {
                            Process p = new Process();
                            p.StartInfo.FileName = programaAExecutar;
                            p.Start();
                        }
                    }

                } catch (Exception) {
                    MessageBox.Show(PDA_bralenex.Properties.Resources.ERRO_SERVIDOR,
                        PDA_bralenex.Properties.Resources.NOME_APLICACAO, MessageBoxButtons.OK, MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when there is one, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PesquisaForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemDetalhes = new System.Windows.Forms.MenuItem();
            this.menuItemMenu = new System.Windows.Forms.MenuItem();
            this.menuItemAcerca = new System.Windows.Forms.MenuItem();
            this.menuItemAjuda = new System.Windows.Forms.MenuItem();
            this.menuItemActualizarSoftware = new System.Windows.Forms.MenuItem();
            this.menuItemActualizar = new System.Windows.Forms.MenuItem();
            this.menuItemSeparador2 = new System.Windows.Forms.MenuItem();
            this.menuItemSair = new System.Windows.Forms.MenuItem();
            this.pictureBoxSeta = new System.Windows.Forms.PictureBox();
            this.panelPesquisa = new System.Windows.Forms.Panel();
            this.buttonPesquisar = new ImageButtonProject.ImageButton();
            this.imageButtonLimpar = new ImageButtonProject.ImageButton();
            this.comboBoxDosagem = new System.Windows.Forms.ComboBox();
            this.label5 = new TransparentLabel();
            this.comboBoxFormaFarmaceutica = new System.Windows.Forms.ComboBox();
            this.comboBoxDCI = new System.Windows.Forms.ComboBox();
            this.transparentLabel1 = new TransparentLabel();
            this.label4 = new TransparentLabel();
            this.comboBoxSubFarmacoterapeutico = new System.Windows.Forms.ComboBox();
            this.comboBoxFarmacoterapeutico = new System.Windows.Forms.ComboBox();
            this.label3 = new TransparentLabel();
            this.label2 = new TransparentLabel();
            this.labelTitulo = new TransparentLabel();
            this.pictureBoxFundo = new System.Windows.Forms.PictureBox();
            this.panelResultados = new System.Windows.Forms.Panel();
            this.listView1 = new PDA_bralenex.Controls.CListView();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItemDetalhesContexto = new System.Windows.Forms.MenuItem();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.menuItemSeparador1 = new System.Windows.Forms.MenuItem();
            this.panelPesquisa.SuspendLayout();
            this.panelResultados.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemDetalhes);
            this.mainMenu1.MenuItems.Add(this.menuItemMenu);
            // 
            // menuItemDetalhes
            // 
            this.menuItemDetalhes.Enabled = false;
            this.menuItemDetalhes.Text = "Detalhes";
            this.menuItemDetalhes.Click += new System.EventHandler(this.menuItemDetalhes_Click);
            // 
            // menuItemMenu
            // 
            this.menuItemMenu.MenuItems.Add(this.menuItemAcerca);
            this.menuItemMenu.MenuItems.Add(this.menuItemSeparador1);
            this.menuItemMenu.MenuItems.Add(this.menuItemAjuda);
            this.menuItemMenu.MenuItems.Add(this.menuItemActualizarSoftware);
            this.menuItemMenu.MenuItems.Add(this.menuItemActualizar);
            this.menuItemMenu.MenuItems.Add(this.menuItemSeparador2);
            this.menuItemMenu.MenuItems.Add(this.menuItemSair);
            this.menuItemMenu.Text = "Menu";
            // 
            // menuItemAcerca
            // 
            this.menuItemAcerca.Text = "Acerca...";
            this.menuItemAcerca.Click += new System.EventHandler(this.menuItemAcerca_Click);
            // 
            // menuItemAjuda
            // 
            this.menuItemAjuda.Text = "Ajuda...";
            this.menuItemAjuda.Click += new System.EventHandler(this.menuItemAjuda_Click);
            // 
            // menuItemActualizarSoftware
            // 
            this.menuItemActualizarSoftware.Text = "Actualizar Software";
            this.menuItemActualizarSoftware.Click += new System.EventHandler(this.menuItemActualizarSoftware_Click);
            // 
            // menuItemActualizar
            // 
            this.menuItemActualizar.Text = "Actualizar Dados";
            this.menuItemActualizar.Click += new System.EventHandler(this.menuItemActualizar_Click);
            // 
            // menuItemSeparador2
            // 
            this.menuItemSeparador2.Text = "-";
            // 
            // menuItemSair
            // 
            this.menuItemSair.Text = "Sair";
            this.menuItemSair.Click += new System.EventHandler(this.menuItemSair_Click);
            // 
            // pictureBoxSeta
            // 
            this.pictureBoxSeta.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxSeta.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSeta.Image")));
            this.pictureBoxSeta.Location = new System.Drawing.Point(218, 130);
            this.pictureBoxSeta.Name = "pictureBoxSeta";
            this.pictureBoxSeta.Size = new System.Drawing.Size(22, 20);
            this.pictureBoxSeta.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSeta.Click += new System.EventHandler(this.pictureBoxSeta_Click);
            // 
            // panelPesquisa
            // 
            this.panelPesquisa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(19)))), ((int)(((byte)(81)))));
            this.panelPesquisa.Controls.Add(this.buttonPesquisar);
            this.panelPesquisa.Controls.Add(this.imageButtonLimpar);
            this.panelPesquisa.Controls.Add(this.comboBoxDosagem);
            this.panelPesquisa.Controls.Add(this.label5);
            this.panelPesquisa.Controls.Add(this.comboBoxFormaFarmaceutica);
            this.panelPesquisa.Controls.Add(this.comboBoxDCI);
            this.panelPesquisa.Controls.Add(this.transparentLabel1);
            this.panelPesquisa.Controls.Add(this.label4);
            this.panelPesquisa.Controls.Add(this.pictureBoxSeta);
            this.panelPesquisa.Controls.Add(this.comboBoxSubFarmacoterapeutico);
            this.panelPesquisa.Controls.Add(this.comboBoxFarmacoterapeutico);
            this.panelPesquisa.Controls.Add(this.label3);
            this.panelPesquisa.Controls.Add(this.label2);
            this.panelPesquisa.Controls.Add(this.labelTitulo);
            this.panelPesquisa.Controls.Add(this.pictureBoxFundo);
            this.panelPesquisa.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPesquisa.Location = new System.Drawing.Point(0, 0);
            this.panelPesquisa.Name = "panelPesquisa";
            this.panelPesquisa.Size = new System.Drawing.Size(240, 150);
            // 
            // buttonPesquisar
            // 
            this.buttonPesquisar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPesquisar.Image = ((System.Drawing.Image)(resources.GetObject("buttonPesquisar.Image")));
            this.buttonPesquisar.Location = new System.Drawing.Point(134, 116);
            this.buttonPesquisar.Name = "buttonPesquisar";
            this.buttonPesquisar.Size = new System.Drawing.Size(32, 32);
            this.buttonPesquisar.TabIndex = 27;
            this.buttonPesquisar.Text = "imageButton1";
            this.buttonPesquisar.Click += new System.EventHandler(this.buttonPesquisar_Click);
            // 
            // imageButtonLimpar
            // 
            this.imageButtonLimpar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.imageButtonLimpar.Image = ((System.Drawing.Image)(resources.GetObject("imageButtonLimpar.Image")));
            this.imageButtonLimpar.Location = new System.Drawing.Point(178, 116);
            this.imageButtonLimpar.Name = "imageButtonLimpar";
            this.imageButtonLimpar.Size = new System.Drawing.Size(32, 32);
            this.imageButtonLimpar.TabIndex = 27;
            this.imageButtonLimpar.Text = "imageButton1";
            this.imageButtonLimpar.Click += new System.EventHandler(this.imageButtonLimpar_Click);
            // 
            // comboBoxDosagem
            // 
            this.comboBoxDosagem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDosagem.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBoxDosagem.Items.Add("TODOS");
            this.comboBoxDosagem.Location = new System.Drawing.Point(132, 95);
            this.comboBoxDosagem.Name = "comboBoxDosagem";
            this.comboBoxDosagem.Size = new System.Drawing.Size(107, 20);
            this.comboBoxDosagem.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Bold);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(133, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 12);
            this.label5.TabIndex = 20;
            this.label5.Text = "Dosagem:";
            // 
            // comboBoxFormaFarmaceutica
            // 
            this.comboBoxFormaFarmaceutica.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFormaFarmaceutica.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBoxFormaFarmaceutica.Items.Add("TODOS");
            this.comboBoxFormaFarmaceutica.Location = new System.Drawing.Point(1, 127);
            this.comboBoxFormaFarmaceutica.Name = "comboBoxFormaFarmaceutica";
            this.comboBoxFormaFarmaceutica.Size = new System.Drawing.Size(127, 20);
            this.comboBoxFormaFarmaceutica.TabIndex = 3;
            // 
            // comboBoxDCI
            // 
            this.comboBoxDCI.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBoxDCI.Items.Add("TODOS");
            this.comboBoxDCI.Location = new System.Drawing.Point(1, 95);
            this.comboBoxDCI.Name = "comboBoxDCI";
            this.comboBoxDCI.Size = new System.Drawing.Size(127, 20);
            this.comboBoxDCI.TabIndex = 3;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.BackColor = System.Drawing.Color.White;
            this.transparentLabel1.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel1.Location = new System.Drawing.Point(1, 116);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(126, 12);
            this.transparentLabel1.TabIndex = 21;
            this.transparentLabel1.Text = "Forma Farmacêutica:";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(1, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(127, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "DCI / Genérico:";
            // 
            // comboBoxSubFarmacoterapeutico
            // 
            this.comboBoxSubFarmacoterapeutico.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSubFarmacoterapeutico.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBoxSubFarmacoterapeutico.Items.Add("TODOS");
            this.comboBoxSubFarmacoterapeutico.Location = new System.Drawing.Point(1, 63);
            this.comboBoxSubFarmacoterapeutico.Name = "comboBoxSubFarmacoterapeutico";
            this.comboBoxSubFarmacoterapeutico.Size = new System.Drawing.Size(238, 20);
            this.comboBoxSubFarmacoterapeutico.TabIndex = 3;
            // 
            // comboBoxFarmacoterapeutico
            // 
            this.comboBoxFarmacoterapeutico.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFarmacoterapeutico.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.comboBoxFarmacoterapeutico.Items.Add("TODOS");
            this.comboBoxFarmacoterapeutico.Location = new System.Drawing.Point(1, 31);
            this.comboBoxFarmacoterapeutico.Name = "comboBoxFarmacoterapeutico";
            this.comboBoxFarmacoterapeutico.Size = new System.Drawing.Size(238, 20);
            this.comboBoxFarmacoterapeutico.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(1, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(209, 12);
            this.label3.TabIndex = 23;
            this.label3.Text = "Sub-Grupo Farmacoterapêutico:";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(1, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 12);
            this.label2.TabIndex = 24;
            this.label2.Text = "Grupo Farmacoterapêutico:";
            // 
            // labelTitulo
            // 
            this.labelTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitulo.BackColor = System.Drawing.Color.White;
            this.labelTitulo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelTitulo.ForeColor = System.Drawing.Color.Black;
            this.labelTitulo.Location = new System.Drawing.Point(0, 0);
            this.labelTitulo.Name = "labelTitulo";
            this.labelTitulo.Size = new System.Drawing.Size(240, 20);
            this.labelTitulo.TabIndex = 25;
            this.labelTitulo.Text = "Pesquisar";
            this.labelTitulo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBoxFundo
            // 
            this.pictureBoxFundo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxFundo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxFundo.Image")));
            this.pictureBoxFundo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxFundo.Name = "pictureBoxFundo";
            this.pictureBoxFundo.Size = new System.Drawing.Size(240, 150);
            this.pictureBoxFundo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panelResultados
            // 
            this.panelResultados.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.panelResultados.Controls.Add(this.listView1);
            this.panelResultados.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResultados.Location = new System.Drawing.Point(0, 150);
            this.panelResultados.Name = "panelResultados";
            this.panelResultados.Size = new System.Drawing.Size(240, 118);
            // 
            // listView1
            // 
            this.listView1.ContextMenu = this.contextMenu1;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("Tahoma", 7.5F, System.Drawing.FontStyle.Regular);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(240, 118);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.menuItemDetalhesContexto);
            // 
            // menuItemDetalhesContexto
            // 
            this.menuItemDetalhesContexto.Enabled = false;
            this.menuItemDetalhesContexto.Text = "Detalhes...";
            this.menuItemDetalhesContexto.Click += new System.EventHandler(this.menuItemDetalhes_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "DCI";
            this.columnHeader1.Width = 69;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "EMB";
            this.columnHeader2.Width = 35;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Empresa";
            this.columnHeader3.Width = 72;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Preço";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 47;
            // 
            // menuItemSeparador1
            // 
            this.menuItemSeparador1.Text = "-";
            // 
            // PesquisaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelResultados);
            this.Controls.Add(this.panelPesquisa);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "PesquisaForm";
            this.Text = "Guia dos Genéricos";
            this.panelPesquisa.ResumeLayout(false);
            this.panelResultados.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
