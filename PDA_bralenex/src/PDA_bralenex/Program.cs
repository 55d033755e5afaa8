/*
 * Runs PesquisaForm as the main window. Any exception thrown while creating or running it is
 * caught and shown as a fatal-error message box, and then Main returns.
 */
using System;
using System.Windows.Forms;
using PDA_bralenex.Torratec;

namespace PDA_bralenex
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            try
            {
                var pf = new PesquisaForm();
                pf.Refresh();
                Application.Run(pf);
            }
            catch
            {
                MessageBox.Show("Ocorreu um erro fatal, reinstale a aplicação!", Properties.Resources.NOME_APLICACAO, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
