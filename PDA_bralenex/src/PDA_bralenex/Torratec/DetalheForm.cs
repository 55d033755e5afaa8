using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using DRARALOR.Windows.Forms;

namespace PDA_bralenex.Torratec
{
	/// <summary>
	/// Shows one product as label and value lines in an AtributoValorControl. It closes from the
	/// menu, the picture box or the Left key.
	/// </summary>
	public class DetalheForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Takes a DataRow with the Medicamentos column order. Indexes 1 to 8 and 10 are shown. The
		/// ID and the rate are not shown.
		/// </summary>
		public DetalheForm(System.Data.DataRow row)
		{
			InitializeComponent();
            this.panel1.DivisaoVertical = 130;
            

            System.Collections.Generic.List<LinhaAtributoValor> list = new System.Collections.Generic.List<LinhaAtributoValor>();
            list.Add(new LinhaAtributoValor("Grupo Farmacoterapêutico:", row[1].ToString()));
            list.Add(new LinhaAtributoValor("Sub Grupo Farmacoterapêutico:", row[2].ToString()));
            list.Add(new LinhaAtributoValor("DCI/Genérico:", row[3].ToString()));
            list.Add(new LinhaAtributoValor("Dosagem:", row[4].ToString()));
            list.Add(new LinhaAtributoValor("Forma Farmacêutica:", row[5].ToString()));
            list.Add(new LinhaAtributoValor("Embalagem N.º Unidades Volume:", row[6].ToString()));
            list.Add(new LinhaAtributoValor("Titular de AIM:", row[7].ToString()));
            list.Add(new LinhaAtributoValor("Preço Embalagem (€):", row[8].ToString()));
            list.Add(new LinhaAtributoValor("N.º Registo:", row[10].ToString()));
            this.panel1.Linhas = list;
            // The Voltar menu starts disabled and is enabled by the first paint of the panel.
            this.panel1.Paint += new PaintEventHandler(panel1_Paint);
        }


        /// <summary>
        /// Takes the layout produced by ServicoBD.pesquisa. row[8] is already formatted as
        /// currency. row[9] is parsed in the device culture, the same one that produced it, and
        /// shown as a percentage, so "0,5" or "0.5" becomes 50%.
        /// </summary>
        public DetalheForm(string[] row)
        {
            InitializeComponent();
            this.panel1.DivisaoVertical = 100;


            System.Collections.Generic.List<LinhaAtributoValor> list = new System.Collections.Generic.List<LinhaAtributoValor>();
            list.Add(new LinhaAtributoValor("Grupo Farmaco terapêutico:", row[1]));
            list.Add(new LinhaAtributoValor("Sub Grupo Farmaco terapêutico:", row[2]));
            list.Add(new LinhaAtributoValor("DCI/Genérico:", row[3]));
            list.Add(new LinhaAtributoValor("Dosagem:", row[4]));
            list.Add(new LinhaAtributoValor("Forma Farmacêutica:", row[5]));
            list.Add(new LinhaAtributoValor("Embalagem N.º Unidades Volume:", row[6]));
            list.Add(new LinhaAtributoValor("Titular de AIM:", row[7]));
            list.Add(new LinhaAtributoValor("Preço Embalagem:", row[8]));
            Double aux = Double.Parse(row[9])*100;
            list.Add(new LinhaAtributoValor("Taxa de Compart.:", aux.ToString() + "%"));
            list.Add(new LinhaAtributoValor("N.º Registo:", row[10]));
            this.panel1.Linhas = list;
            this.panel1.Paint += new PaintEventHandler(panel1_Paint);
        }

        void panel1_Paint(object sender, PaintEventArgs e)
        {
            this.menuItem1.Enabled = true;
        }

        private void pictureBox3_Click_1(object sender, System.EventArgs e)
        {
        }

        private void pictureBox3_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void pictureBox3_Click_2(object sender, System.EventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// The Left key closes the form, in the same way as Voltar.
		/// </summary>
		private void Form3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Left :
					this.Close();
					break;

			}
		}
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.MenuItem menuItem1;
        #region Windows Form Designer generated code


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetalheForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel1 = new DRARALOR.Windows.Forms.AtributoValorControl();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = false;
            this.menuItem1.Text = "Voltar";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(3, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(48, 48);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click_2);
            // 
            // panel1
            // 
            this.panel1.AtributoFont = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.CorEsquerda = System.Drawing.Color.FromArgb(121, 19, 81);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 268);
            this.panel1.TabIndex = 0;
            // 
            // DetalheForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox3);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "DetalheForm";
            this.Text = "Detalhes";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form3_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private DRARALOR.Windows.Forms.AtributoValorControl panel1;

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
