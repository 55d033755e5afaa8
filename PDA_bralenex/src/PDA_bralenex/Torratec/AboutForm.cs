/*
 * An about window showing the application name from resources in bold, with the running assembly's
 * version below it; its only menu item, OK, closes the form.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace PDA_bralenex.Torratec
{
    /// <summary>
    /// Shows the application's name and version; "OK" closes it.
    /// </summary>
    public class AboutForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemOK;
        private System.Windows.Forms.Label labelNome;
        private System.Windows.Forms.Label labelVersao;

        public AboutForm()
        {
            InitializeComponent();
            // Set after InitializeComponent, which creates labelVersao. The version is read from
            // the executing assembly, not from resources.
            this.labelVersao.Text = "Versão " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void menuItemOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemOK = new System.Windows.Forms.MenuItem();
            this.labelNome = new System.Windows.Forms.Label();
            this.labelVersao = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemOK);
            // 
            // menuItemOK
            // 
            this.menuItemOK.Text = "OK";
            this.menuItemOK.Click += new System.EventHandler(this.menuItemOK_Click);
            // 
            // labelNome
            // 
            this.labelNome.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelNome.Location = new System.Drawing.Point(0, 60);
            this.labelNome.Size = new System.Drawing.Size(240, 24);
            this.labelNome.Text = PDA_bralenex.Properties.Resources.NOME_APLICACAO;
            this.labelNome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelVersao
            // 
            this.labelVersao.Location = new System.Drawing.Point(0, 90);
            this.labelVersao.Size = new System.Drawing.Size(240, 20);
            this.labelVersao.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AboutForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.labelVersao);
            this.Controls.Add(this.labelNome);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Acerca";
            this.ResumeLayout(false);
        }
    }
}
