/*
 * Integration tests of Actualizacoes and the update menu against a local HTTP server started from
 * a Python script. ComServidor writes bd.txt, at version 4, and software.txt, at version 2, into a
 * fresh temp folder. It then starts the server on a free port, creates the test database and
 * rewrites its Configuracao.Servidor to point at that port. Dispose kills the server after each
 * test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using PDA_bralenex.AcessoDados;
using PDA_bralenex.Torratec;
using Xunit;

namespace Tests
{
    public class ActualizacoesTests : IDisposable
    {
        /// <summary>
        /// The folder of the built program assembly; the database file and the server script are
        /// found relative to it.
        /// </summary>
        static readonly string Pasta = Path.GetDirectoryName(new Uri(typeof(ServicoBD).Assembly.CodeBase).LocalPath);
        /// <summary>
        /// Unique for each test, since xUnit creates a new instance of the class for every test.
        /// </summary>
        readonly string _dados = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Process _servidor;

        public void Dispose()
        {
            // Kills only a server that is still running, because Kill on an exited process throws.
            if (_servidor != null && !_servidor.HasExited)
                _servidor.Kill();
        }

        // Starts the update server stand-in on a free port and points the database at it.
        ServicoBD ComServidor()
        {
            Directory.CreateDirectory(_dados);
            // Version 4 data: the shared test rows followed by a D5 line.
            File.WriteAllText(Path.Combine(_dados, "bd.txt"), "4\n" + PDA_bralenexTests.Linhas + "D5;\n");
            File.WriteAllText(Path.Combine(_dados, "software.txt"), "2\n/usr/bin/novo\n");
            // Binding to port 0 lets the OS pick a free port. The listener is stopped right away
            // so the server can bind that port.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            string script = Path.GetFullPath(Path.Combine(Pasta, "../../../../stubs/sync_server.py"));
            _servidor = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" \"" + _dados + "\" " + porta) { UseShellExecute = false });
            // Waits up to 50 tries of 100 ms (about 5 s) for the server to accept connections. If
            // it never does, the loop just ends and the test fails later.
            for (int i = 0; i < 50; i++)
            {
                try { new TcpClient("127.0.0.1", porta).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // The database is created first, and its server address is then rewritten directly
            // through SQLite.
            ServicoBD servico = PDA_bralenexTests.NovaBaseDados();
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(Pasta, "bralenexMobile.sdf")))
            {
                c.Open();
                SqliteCommand cmd = new SqliteCommand("update Configuracao set Servidor = @s", c);
                cmd.Parameters.Add(new SqliteParameter("@s", "http://127.0.0.1:" + porta + "/Guia/sync.aspx"));
                cmd.ExecuteNonQuery();
            }
            return servico;
        }

        [Fact]
        public void UpdateData_DownloadsAppliesAndStoresTheNewVersion()
        {
            ServicoBD servico = ComServidor();
            Actualizacoes a = new Actualizacoes(servico);
            // NovaVersao must see the server's version 4 as newer than the database's.
            Assert.True(a.NovaVersao());
            a.download();
            Assert.Equal(4, servico.VersaoBD());
            Assert.Equal(4, servico.pesquisa("TODOS", "TODOS", "TODOS", "TODOS", "TODOS", null, true).Count);
            Assert.Contains("Lisinopril", servico.ler_DCI("TODOS", "TODOS", "TODOS", "TODOS"));
            Assert.Contains("Analgésicos", servico.ler_SGF("TODOS", "TODOS", "TODOS", "TODOS"));
            Assert.False(a.NovaVersao());
            // With nothing newer, download hands its connection back; else the third call waits for one.
            for (int i = 0; i < 3; i++) a.download();
            Assert.False(a.NovaVersao());
        }

        [Fact]
        public void UpdateDataMenu_KeepsEveryValueForClear()
        {
            ComServidor();
            // bd.txt is rewritten before the menu click, so the update applies this single line.
            File.WriteAllText(Path.Combine(_dados, "bd.txt"), "4\nI6;Respiratorio;Broncodilatadores;Salbutamol;100 mcg;Inalador;1 un;Delta;3,20;37%;441\n");
            PDA_bralenexTests.ComDados();
            PesquisaForm pf = new PesquisaForm();
            pf.Show();
            ComboBox grupo = PDA_bralenexTests.Campo<ComboBox>(pf, "comboBoxFarmacoterapeutico");
            ComboBox subGrupo = PDA_bralenexTests.Campo<ComboBox>(pf, "comboBoxSubFarmacoterapeutico");
            // Index 1 selects a group, which narrows the sub-group list before the update.
            grupo.SelectedIndex = 1;

            // Answers Yes, then OK, to the update's message boxes.
            System.Windows.Forms.Timer responder = new System.Windows.Forms.Timer { Interval = 100 };
            // Ticks run on the UI thread while the message boxes' modal loops pump messages.
            // Setting DialogResult on each open MessageBoxForm closes it.
            responder.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    f.DialogResult = DialogResult.Yes;
            };
            responder.Start();
            // The menu handler runs synchronously, returning only after the timer has closed its
            // dialogs.
            PDA_bralenexTests.Campo<MenuItem>(pf, "menuItemActualizar").PerformClick();
            responder.Dispose();
            Assert.Equal(new[] { "TODOS", "Anti-hipertensores" }, PDA_bralenexTests.Itens(subGrupo));

            // Clearing must bring back every sub-group, including those from data the update
            // loaded.
            PDA_bralenexTests.Clicar(PDA_bralenexTests.Campo<Control>(pf, "imageButtonLimpar"));
            Assert.Equal(5, PDA_bralenexTests.Itens(subGrupo).Length); // TODOS and the four sub-groups
            pf.Dispose();
        }

        [Fact]
        public void UpdateSoftware_NamesTheNewerProgramOrNothing()
        {
            ServicoBD servico = ComServidor();
            // Version 2 on the server is newer, so its program path is returned; with the file at
            // version 1 the result is null.
            Assert.Equal("/usr/bin/novo", new Actualizacoes(servico).NovaVersaoSoftware());
            File.WriteAllText(Path.Combine(_dados, "software.txt"), "1\n/usr/bin/novo\n");
            Assert.Null(new Actualizacoes(servico).NovaVersaoSoftware());
        }

        [Fact]
        public void Update_ThrowsWhenTheServerIsUnreachable()
        {
            ServicoBD servico = ComServidor();
            // The server is killed and waited for, so both calls reach a closed port and must
            // throw.
            _servidor.Kill();
            _servidor.WaitForExit();
            Assert.ThrowsAny<Exception>(() => new Actualizacoes(servico).NovaVersao());
            Assert.ThrowsAny<Exception>(() => new Actualizacoes(servico).NovaVersaoSoftware());
        }
    }
}
