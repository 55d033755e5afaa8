/*
 * A help window: a read-only, vertically scrolling text box that fills the form with search
 * instructions, plus a one-item menu whose Voltar closes the form.
 */
using System;
using System.Windows.Forms;

namespace PDA_bralenex.GUI
{
    /// <summary>
    /// Help: how to search the guide. "Voltar" closes it.
    /// </summary>
    public class AjudaForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemVoltar;
        private System.Windows.Forms.TextBox textBoxAjuda;

        public AjudaForm()
        {
            InitializeComponent();
        }

        private void menuItemVoltar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemVoltar = new System.Windows.Forms.MenuItem();
            this.textBoxAjuda = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemVoltar);
            // 
            // menuItemVoltar
            // 
            this.menuItemVoltar.Text = "Voltar";
            this.menuItemVoltar.Click += new System.EventHandler(this.menuItemVoltar_Click);
            // 
            // textBoxAjuda
            // 
            this.textBoxAjuda.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxAjuda.Multiline = true;
            this.textBoxAjuda.ReadOnly = true;
            this.textBoxAjuda.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxAjuda.Text =
                "Pesquisar: escolha um valor em qualquer das cinco listas (Grupo, Sub-Grupo, DCI, " +
                "Dosagem, Forma Farmacêutica); as outras listas passam a mostrar só os valores " +
                "correspondentes. Carregue na lupa para ver os medicamentos.\r\n\r\n" +
                "Ordenar: toque no cabeçalho de uma coluna; um novo toque inverte a ordem.\r\n\r\n" +
                "Limpar: o botão X volta a pôr todas as listas em TODOS.\r\n\r\n" +
                "Detalhes: seleccione um resultado e escolha Detalhes no menu.\r\n\r\n" +
                "A seta esconde ou mostra o painel de pesquisa.";
            // 
            // AjudaForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.textBoxAjuda);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Ajuda";
            this.ResumeLayout(false);
        }
    }
}
