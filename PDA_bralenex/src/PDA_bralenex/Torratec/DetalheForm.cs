/*
 * Shows one Medicamentos record as labelled lines in panelDetalhe and closes on the Voltar menu,
 * the picture box or the Left key. Each constructor maps fixed positions of its input row to label
 * and value pairs. The Voltar menu item starts disabled and is enabled from the panel's Paint
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using DRARALOR.Windows.Forms;

namespace PDA_bralenex.Torratec
{
	public class DetalheForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lists columns 1 to 8 and column 10 of a DataRow with DivisaoVertical 130. Columns 0 and
		/// 9 are not shown.
		/// </summary>
		public DetalheForm(System.Data.DataRow row)
		{
			InitializeComponent();
            this.panelDetalhe.DivisaoVertical = 130;
            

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
            this.panelDetalhe.Linhas = list;
            this.panelDetalhe.Paint += new PaintEventHandler(panelDetalhe_Paint);
        }


        /// <summary>
        /// Takes an 11-entry array laid out as ServicoBD.pesquisa builds it, where entry 8 is
        /// already a currency string. Unlike the DataRow version, it also shows entry 9 as a
        /// percentage.
        /// </summary>
        public DetalheForm(string[] row)
        {
            InitializeComponent();
            this.panelDetalhe.DivisaoVertical = 100;


            System.Collections.Generic.List<LinhaAtributoValor> list = new System.Collections.Generic.List<LinhaAtributoValor>();
            list.Add(new LinhaAtributoValor("Grupo Farmaco terapêutico:", row[1]));
            list.Add(new LinhaAtributoValor("Sub Grupo Farmaco terapêutico:", row[2]));
            list.Add(new LinhaAtributoValor("DCI/Genérico:", row[3]));
            list.Add(new LinhaAtributoValor("Dosagem:", row[4]));
            list.Add(new LinhaAtributoValor("Forma Farmacêutica:", row[5]));
            list.Add(new LinhaAtributoValor("Embalagem N.º Unidades Volume:", row[6]));
            list.Add(new LinhaAtributoValor("Titular de AIM:", row[7]));
            list.Add(new LinhaAtributoValor("Preço Embalagem:", row[8]));
            // Entry 9 is parsed with the current culture and scaled by 100. Under a culture that
            // uses '.' as the decimal separator, "0.5" becomes 50 and is shown as "50%". A
            // non-numeric entry throws FormatException.
            Double aux = Double.Parse(row[9])*100;
            list.Add(new LinhaAtributoValor("Taxa de Compart.:", aux.ToString() + "%"));
            list.Add(new LinhaAtributoValor("N.º Registo:", row[10]));
            this.panelDetalhe.Linhas = list;
            this.panelDetalhe.Paint += new PaintEventHandler(panelDetalhe_Paint);
        }

        /// <summary>
        /// Runs on every repaint. The first paint makes the Voltar menu usable, since
        /// InitializeComponent creates it disabled.
        /// </summary>
        void panelDetalhe_Paint(object sender, PaintEventArgs e)
        {
            this.menuItemVoltar.Enabled = true;
        }

        private void pictureBoxVoltar_Click_1(object sender, System.EventArgs e)
        {
        }

        private void pictureBoxVoltar_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// InitializeComponent wires the picture box Click to this handler.
        /// </summary>
        private void pictureBoxVoltar_Click_2(object sender, System.EventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// Only the Left key is handled, and it closes the form.
		/// </summary>
		private void DetalheForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
            // components holds designer-created components and may be null. It is disposed only on
            // an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.PictureBox pictureBoxVoltar;
        private System.Windows.Forms.MenuItem menuItemVoltar;
        #region Windows Form Designer generated code


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetalheForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemVoltar = new System.Windows.Forms.MenuItem();
            this.pictureBoxVoltar = new System.Windows.Forms.PictureBox();
            this.panelDetalhe = new DRARALOR.Windows.Forms.AtributoValorControl();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemVoltar);
            // 
            // menuItemVoltar
            // 
            this.menuItemVoltar.Enabled = false;
            this.menuItemVoltar.Text = "Voltar";
            this.menuItemVoltar.Click += new System.EventHandler(this.menuItemVoltar_Click);
            // 
            // pictureBoxVoltar
            // 
            this.pictureBoxVoltar.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxVoltar.Image")));
            this.pictureBoxVoltar.Location = new System.Drawing.Point(3, 0);
            this.pictureBoxVoltar.Name = "pictureBoxVoltar";
            this.pictureBoxVoltar.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxVoltar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxVoltar.Click += new System.EventHandler(this.pictureBoxVoltar_Click_2);
            // 
            // panelDetalhe
            // 
            this.panelDetalhe.AtributoFont = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.panelDetalhe.AutoScroll = true;
            this.panelDetalhe.BackColor = System.Drawing.Color.White;
            this.panelDetalhe.CorEsquerda = System.Drawing.Color.FromArgb(121, 19, 81);
            this.panelDetalhe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetalhe.Location = new System.Drawing.Point(0, 0);
            this.panelDetalhe.Name = "panelDetalhe";
            this.panelDetalhe.Size = new System.Drawing.Size(240, 268);
            this.panelDetalhe.TabIndex = 0;
            // 
            // DetalheForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelDetalhe);
            this.Controls.Add(this.pictureBoxVoltar);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "DetalheForm";
            this.Text = "Detalhes";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DetalheForm_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Filled by the constructors through Linhas and docked to fill the form.
        /// </summary>
        private DRARALOR.Windows.Forms.AtributoValorControl panelDetalhe;

        /// <summary>
        /// Reachable only after the first panel paint has enabled the menu item.
        /// </summary>
        private void menuItemVoltar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
