/*
 * Runs Form1 and FrmUsuarios end to end against the local database, using a fresh copy of WPE.INI
 * for each test and one FOL301 row named TESTE_XUNIT that is inserted before each test and deleted
 * after it. Message boxes are handled by a WinForms timer that reads their text and clicks a
 * button by its caption, reaching private fields through reflection. The tests cover the stored
 * connection for MySQL and SQL Server, the ODBC versus SqlClient choice, the masked warning on a
 * failed login, null returns from direct access, and the tray menu flow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BMAConnector.Conexao;
using BMAConnectorErp.Dominio.AcessoDireto.Conexao;
using BMAConnectorErp.Dominio.AcessoDireto.Metodos;
using MySqlConnector;
using RhuControleUsuarios.Views;
using Xunit;

namespace RhuControleUsuarios.Tests
{
    /// <summary>
    /// Starts Form1 from a copy of the shipped WPE.INI against the MariaDB stand-in (stubs/setup.sh), with a
    /// user of its own in FOL301. Every MessageBox that opens is answered by the test and counted.
    /// </summary>
    public class ProgramaTests : IDisposable
    {
        private const string Usuario = "TESTE_XUNIT";
        /// <summary>
        /// The constructor overwrites this temporary file with WPE.INI taken from the working
        /// directory.
        /// </summary>
        private string ini = Path.GetTempFileName();

        public ProgramaTests()
        {
            File.Copy("WPE.INI", ini, true);
            // If a leftover row clashes on a unique key, MySQL's replace into swaps it out instead
            // of failing, so setup can be repeated.
            Executa("replace into FOL301 (USU_NOME_USU, USU_COD_GAB, USU_USUARIO_LOGADO) values (@nome, 77, 'logado')");
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, so the row is removed and later runs start
            // without it.
            Executa("delete from FOL301 where USU_NOME_USU = @nome");
        }

        [Fact]
        public void Inicio_MYSQL_le_a_FOL301_e_guarda_a_conexao()
        {
            // The type is written in lowercase while the stored tipoBanco is expected to be
            // "MYSQL", so startup has to normalize the case.
            Form1.GravaDadosPorSecaoChave("Base Dados", "BancoDados", "mysql", ini);

            // No message box may open while Form1 is built, and the constructor alone is expected
            // to fill ListaGlobal.Conexao.
            Assert.Empty(MensagensAo(() => new Form1(ini), "OK"));
            Assert.Equal("MYSQL", ListaGlobal.Conexao.tipoBanco);
            Assert.Equal("database=norvale;Server=127.0.0.1;User Id=norvale;Password=norvale;Port=3306", ListaGlobal.Conexao.stringConexao);
        }

        [Fact]
        public void Inicio_SQLSERVER_le_pelo_ODBC_com_a_porta_1433()
        {
            Form1.GravaDadosPorSecaoChave("Base Dados", "BancoDados", "SQLSERVER", ini);
            // An empty Porta is expected to yield port 1433 in the Data Source, as the next
            // assertion checks.
            Form1.GravaDadosPorSecaoChave("Base Dados", "Porta", "", ini);

            Assert.Empty(MensagensAo(() => new Form1(ini), "OK"));
            Assert.Equal("Data Source=127.0.0.1,1433;initial Catalog=norvale;User ID=norvale;Password=norvale;", ListaGlobal.Conexao.stringConexao);
            // After startup the ODBC connection is open, so the direct reader finds the test row
            // and reads USU_COD_GAB back as the string "77".
            Assert.Equal("77", FOL301Servico.RetornaTodos(true).Single(u => u.USU_NOME_USU == Usuario).USU_COD_GAB);
            // Linhas shows the window, which raises Load and fills the grid.
            Assert.Contains(Usuario, Linhas(new FrmUsuarios(ini, true)));
            // No SqlClient connection was opened, so a window told odbc = false lists nobody.
            Assert.Empty(Linhas(new FrmUsuarios(ini, false)));
        }

        [Fact]
        public void Inicio_com_senha_errada_avisa_sem_mostrar_a_senha_e_encerra()
        {
            // The login is changed so that it no longer matches the database, which makes the
            // startup connection fail.
            Form1.GravaDadosPorSecaoChave("Base Dados", "Login", "norvale errada", ini);

            // Run returns only if the program ends after the warning.
            List<string> mensagens = MensagensAo(() => Application.Run(new Form1(ini)), "OK");
            Assert.Contains("Não foi possível realizar a conexão com o banco, favor verificar o arquivo INI !", mensagens);
            // The warning repeats the connection string with the password replaced by four
            // asterisks.
            Assert.Contains("database=norvale;Server=127.0.0.1;User Id=norvale;Password=****;Port=3306", mensagens);
        }

        [Fact]
        public void AcessoDireto_devolve_null_quando_nao_conecta_nem_le()
        {
            // An unresolvable host makes Open throw, and EstabelecerConexaoRetorno turns that into
            // null.
            Assert.Null(SQLServerODBC.EstabelecerConexaoRetorno("servidor.invalid", "norvale", "norvale", "norvale"));
            // The failed call above still stored an unopened connection in SQLServerODBC.conexao,
            // so the read throws inside RetornaTodos and comes back as null.
            Assert.Null(FOL301Servico.RetornaTodos(true));
        }

        [Fact]
        public void Bandeja_mostra_o_balao_abre_os_usuarios_e_encerra_so_com_sim()
        {
            Form1 form = new Form1(ini);
            List<bool> janelas = new List<bool>();
            // The two prompts are answered in this order: "No" first, then "Yes", which is needed
            // for Application.Run to return.
            Queue<string> respostas = new Queue<string>(new[] { "No", "Yes" });
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The last open FrmUsuarios or message box is handled on each tick. A users window
                // is recorded and closed, and a box is answered. When nothing is open, the users
                // menu item is clicked once exactly one window has been recorded; otherwise the
                // exit item is clicked.
                Form aberto = Application.OpenForms.Cast<Form>().LastOrDefault(f => f is FrmUsuarios || f.GetType().Name == "MessageBoxForm");
                if (aberto is FrmUsuarios)
                {
                    janelas.Add(Linhas((FrmUsuarios)aberto).Contains(Usuario));
                    aberto.Close();
                }
                else if (aberto != null)
                {
                    // A third message box would make Dequeue throw on the empty queue.
                    Botao(aberto, respostas.Dequeue()).PerformClick();
                }
                else
                {
                    // Clicked from the message loop, not inside Tick: the dialog it opens needs the timer.
                    form.BeginInvoke(new Action(Campo<ToolStripMenuItem>(form, janelas.Count == 1 ? "usuáriosToolStripMenuItem" : "encerrarMonitorToolStripMenuItem").PerformClick));
                }
            };
            timer.Start();
            Application.Run(form);
            timer.Dispose();

            Assert.Equal("Monitoramento Usuários!", Campo<NotifyIcon>(form, "notifyIcon1").BalloonTipText);
            // Two users windows must have been seen, and each must have listed the test user.
            Assert.Equal(new[] { true, true }, janelas);
            Assert.Empty(respostas);
        }

        private static void Executa(string sql)
        {
            // Test data goes through a separate MySqlConnector connection, independent of the
            // connection objects the program keeps.
            using (MySqlConnection conexao = new MySqlConnection("Server=localhost;Database=norvale;User Id=norvale;Password=norvale"))
            using (MySqlCommand comando = new MySqlCommand(sql, conexao))
            {
                conexao.Open();
                // Every statement binds @nome to the test user.
                comando.Parameters.AddWithValue("@nome", Usuario);
                comando.ExecuteNonQuery();
            }
        }

        /// <summary>Runs acao, pressing the button botao on each MessageBox it opens; returns their texts.</summary>
        private static List<string> MensagensAo(Action acao, string botao)
        {
            List<string> mensagens = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                // Ticks fire only while acao pumps messages, as a modal MessageBox does, so boxes
                // opened inside acao are answered from here.
                timer.Tick += (s, e) =>
                {
                    // ToList copies the open boxes first, because clicking a button closes a box
                    // and changes OpenForms during the loop.
                    foreach (Form aberto in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        mensagens.Add(Campo<string>(aberto, "msgbox_text"));
                        Botao(aberto, botao).PerformClick();
                    }
                };
                timer.Start();
                acao();
            }
            return mensagens;
        }

        private static Button Botao(Form mensagem, string texto)
        {
            // Single throws unless exactly one button has that caption.
            return mensagem.Controls.OfType<Button>().Single(b => b.Text == texto);
        }

        private static List<string> Linhas(FrmUsuarios janela)
        {
            janela.Show();
            // Cells[0] is the first column, which is expected to hold USU_NOME_USU. A null
            // DataSource leaves no rows, so the method returns an empty list.
            List<string> nomes = Campo<DataGridView>(janela, "dataGridView1").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();
            janela.Hide();
            return nomes;
        }

        private static T Campo<T>(object dono, string nome)
        {
            // Only private instance fields declared on the object's own runtime type are found. A
            // wrong name makes GetField return null, and the call then throws.
            return (T)dono.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dono);
        }
    }
}
