/*
 * A borderless, centred splash form with the application name and a progress bar that other code
 * advances through the public progressBar1 field.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PDA_bralenex.Torratec
{
    /// <summary>
    /// Splash screen shown while PesquisaForm loads the filter lists; progressBar1 shows how far.
    /// </summary>
    public class EcraInicial : System.Windows.Forms.Form
    {
        public System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelNome;

        public EcraInicial()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelNome = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelNome
            // 
            this.labelNome.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelNome.ForeColor = System.Drawing.Color.White;
            this.labelNome.Location = new System.Drawing.Point(0, 100);
            this.labelNome.Size = new System.Drawing.Size(240, 30);
            this.labelNome.Text = PDA_bralenex.Properties.Resources.NOME_APLICACAO;
            this.labelNome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(20, 150);
            this.progressBar1.Size = new System.Drawing.Size(200, 20);
            // 
            // EcraInicial
            // 
            this.BackColor = Dados.COR_BASE;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.labelNome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = PDA_bralenex.Properties.Resources.NOME_APLICACAO;
            this.ResumeLayout(false);
        }
    }
}
