/*
 * Starts a tray application that reads database settings from an INI file, builds a shared
 * connection for the MYSQL, SQLSERVER or ORACLE setting, and checks that connection by loading the
 * user table. Main picks the INI path and constructs Form1, whose constructor runs LeituraIni.
 * LeituraIni gets server, database and login through RetornaDadosConexaoCtr and
 * RetornaDadosPorSecaoChave, fills ListaGlobal.Conexao and, for SQLSERVER, sets the odbc flag.
 * That flag and the INI path are passed to each FrmUsuarios opened from the Shown event or the
 * tray icon. If reading or connecting fails, the error is reported and the program exits once the
 * form is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BMAConnectorErp.Dominio.Entidades;
using System.Runtime.InteropServices;
using BMAConnector.Conexao;
using BMAConnectorErp.Dominio.Servicos;
using BMAConnectorErp.Repositorio.NHibernate.Repositorio;
using System.Security.Cryptography;

namespace RhuControleUsuarios
{
    public partial class Form1 : Form
    {
        #region atributos

        string server;
        string db;
        string user;
        string pass;
        private string tipoBanco;
        private string arquivoIni;
        private string local;
        string bancoDados;
        /// <summary>
        /// Both services are built during field initialization, before the constructor body runs.
        /// _usuarioServico loads the users when the database type is neither ORACLE nor SQLSERVER.
        /// </summary>
        private FOL301UsuarioServico _usuarioServico = new FOL301UsuarioServico(new FOL301UsuarioRepositorio());
        private APO217BiometriaServico _biometriaServico = new APO217BiometriaServico(new APO217BiometriaRepositorio());
        /// <summary>
        /// Starts false and is set only in the SQLSERVER branch of LeituraIni: true when the ODBC
        /// connection opens and the probe read succeeds, false after falling back to the direct
        /// connection. Every FrmUsuarios and the SQLSERVER user read receive this value.
        /// </summary>
        bool odbc= false;
        /// <summary>
        /// Returns the number of characters copied into returnText. It returns 0 when the key is
        /// missing or its value is empty.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(string sectionName, string keyName, string defaultValue, StringBuilder returnText, int bufferSize, string fileName);

        /// <summary>
        /// Writes the value under the key in the given section, creating them in the file when they
        /// do not exist.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        #endregion

        #region Métodos


        public Form1(string _arquivoIni)
        {
            // InitializeComponent must run first, because the failure path in LeituraIni
            // unsubscribes the Load and Shown handlers that it attaches and uses notifyIcon1.
            InitializeComponent();

            arquivoIni = _arquivoIni;
            LeituraIni();
            
        }

        /// <summary>
        /// Retorna o conteúdo desejado num arquivo Ini.
        /// </summary>
        /// <param name="strSection">Título da seção</param>
        /// <param name="strKeyName">Nome da chave</param>
        /// <param name="strFileName">Localização do arquivo Ini</param>
        /// <returns>Texto da chave</returns>
        public static string RetornaDadosPorSecaoChave(string strSection, string strKeyName, string strFileName)
        {
            // A result of 0 means nothing was copied, so a missing key and an empty value both
            // give "". Values longer than the 2048-character buffer come back truncated.
            int achou = 0;
            int bufferSize = 2048;

            StringBuilder temp = new StringBuilder(bufferSize);

            achou = GetPrivateProfileString(strSection, strKeyName, "", temp, bufferSize, strFileName);
            if (achou == 0)
            {
                return "";
            }
            else
            {
                return temp.ToString();
            }
                
        }

        /// <summary>
        /// Grava dados num arquivo .Ini
        /// </summary>
        /// <param name="strSection">Título da seção</param>
        /// <param name="strKeyName">Nome da chave</param>
        /// <param name="val">Valor da chave</param>
        /// <param name="strFileName">Localização do arquivo Ini</param>
        /// <returns>Texto vazio</returns>
        public static string GravaDadosPorSecaoChave(string strSection, string strKeyName, string val, string strFileName)
        {
            // The native result is ignored, so the caller never learns whether the write failed.
            // The method returns "" in every case.
            WritePrivateProfileString(strSection, strKeyName, val, strFileName);
            return "";
        }




        /// <summary>
        /// Returns "server/db/user/pass" from the "Base Dados" section. LeituraIni splits this text
        /// on '/', so none of the four values may contain a slash without shifting the fields.
        /// </summary>
        public static string RetornaDadosConexaoCtr(string path)
        {
            string server = "";
            string db = "";
            string user = "";
            string pass = "";

            try
            {
                // The Login value holds user and password together. For example, "admin:secret"
                // splits into "admin" and "secret". Because the dot is also a separator, the
                // second piece ends at the first dot.
                char[] separadores = { ' ', '.', ':', '\t' };
                server = RetornaDadosPorSecaoChave("Base Dados", "NumeroIPHost", path);
                db = RetornaDadosPorSecaoChave("Base Dados", "DataBaseName", path);
                String[] usuarioLogin = RetornaDadosPorSecaoChave("Base Dados", "Login", path).Split(separadores);
                user = usuarioLogin[0];
                // With fewer than two pieces, this index throws IndexOutOfRangeException, and the
                // catch below retries with a fixed fallback INI file.
                pass = usuarioLogin[1];
            }
            catch
            {

                try
                {
                    string filename = "C:\\Norvale\\PRG\\SDM.INI";
                    char[] separadores = { ' ', '.', ':', '\t' };
                    // These calls overwrite server and db from the first attempt. If the fallback
                    // Login also fails, the result keeps the fallback server and db with user and
                    // password empty, as in "srv/db//".
                    server = RetornaDadosPorSecaoChave("Base Dados", "NumeroIPHost", filename);
                    db = RetornaDadosPorSecaoChave("Base Dados", "DataBaseName", filename);
                    String[] usuarioLogin = RetornaDadosPorSecaoChave("Base Dados", "Login", filename).Split(separadores);
                    user = usuarioLogin[0];
                    pass = usuarioLogin[1];
                }
                catch
                {
                }
            }

            string str = server + "/" + db + "/" + user + "/" + pass;

            return str;
        }

        private void LeituraIni()
        {
            try
            {
                char[] separadores = { '/' };
                // Four fields are always returned, so indexes 0 to 3 exist even when both INI
                // reads failed. In that case the values are simply empty.
                string str = RetornaDadosConexaoCtr(arquivoIni);

                String[] aRetorno = str.Split(separadores);
                string server = aRetorno[0];
                string db = aRetorno[1];
                string user = aRetorno[2];
                string pass = aRetorno[3];

                //Leitura do arquivo de configuração
                bancoDados = RetornaDadosPorSecaoChave("Base Dados", "BancoDados", arquivoIni);

                ListaGlobal.Conexao = new Conexao();
                // tipoBanco is stored upper-case, so the INI value is matched case-insensitively
                // here and in the branch below.
                ListaGlobal.Conexao.tipoBanco = bancoDados.ToUpper();

                if (bancoDados.ToUpper() == "MYSQL")
                {
                    String porta = RetornaDadosPorSecaoChave("Base Dados", "Porta", arquivoIni);
                    if (!string.IsNullOrEmpty(porta))
                    {
                        // The port clause is added only when the key has a value. For example,
                        // Porta=3307 ends the string with ";Port=3307", and an empty key ends it
                        // with ";".
                        porta = "Port=" + porta;
                    }
                    ListaGlobal.Conexao.stringConexao = "database=" + db + ";" + "Server=" + server + ";User Id=" + user + ";" + "Password=" + pass + ";" + porta;
                }
                if (bancoDados.ToUpper() == "SQLSERVER")
                {
                    String porta = RetornaDadosPorSecaoChave("Base Dados", "Porta", arquivoIni);
                    if (string.IsNullOrEmpty(porta))
                    {
                        // Without a Porta key the default 1433 is used. Server "dbhost" then gives
                        // "Data Source=dbhost,1433;initial Catalog=...".
                        porta = "1433";
                    }

                    String stringConexao = "Data Source=" + server + "," + porta + ";initial Catalog=" + db + ";User ID=" + user + ";Password="+ pass + ";";
                    ListaGlobal.Conexao.stringConexao = stringConexao;

                    // The ODBC route is tried first. A null result means it failed, and the else
                    // branch switches to the direct SQL Server connection.
                    var conexaoSql = BMAConnectorErp.Dominio.AcessoDireto.Conexao.SQLServerODBC.EstabelecerConexaoRetorno(server, db, user, pass);

                    if (conexaoSql != null)
                    {
                        odbc = true;

                        try
                        {
                            // Reads the user table as a probe. A null result or an exception means
                            // the ODBC route cannot read, so the direct connection is opened and
                            // odbc is reset to false.
                            var provaConexaoFOL301 = BMAConnectorErp.Dominio.AcessoDireto.Metodos.FOL301Servico.RetornaTodos(odbc);
                            if (provaConexaoFOL301 == null)
                            {
                                BMAConnectorErp.Dominio.AcessoDireto.Conexao.SQLServer.EstabelecerConexao(server, db, user, pass);
                                odbc = false;
                                BMAConnectorErp.Dominio.AcessoDireto.Metodos.FOL301Servico.RetornaTodos(odbc);
                            }
                        }
                        catch
                        {
                            BMAConnectorErp.Dominio.AcessoDireto.Conexao.SQLServer.EstabelecerConexao(server, db, user, pass);
                            odbc = false;

                        }
                    }
                    else
                    {
                        BMAConnectorErp.Dominio.AcessoDireto.Conexao.SQLServer.EstabelecerConexao(server, db, user, pass);
                        odbc = false;
                    }
                }

                if (bancoDados.ToUpper() == "ORACLE")
                {
                    String porta = RetornaDadosPorSecaoChave("Base Dados", "Porta", arquivoIni);
                    String server_name = RetornaDadosPorSecaoChave("Base Dados", "ServerName", arquivoIni);
                    if (string.IsNullOrEmpty(porta))
                    {
                        // Without a Porta key the default 1521 is used. The ServerName key becomes
                        // the SID in the descriptor.
                        porta = "1521";
                    }

                    String stringConexao = "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=" + server + ")(PORT=" + porta + ")))(CONNECT_DATA=(SID=" + server_name +")));User Id=" + user + ";Password="+ pass;
                    ListaGlobal.Conexao.stringConexao = stringConexao;
                }
                

                IList<FOL301Usuario> list = new List<FOL301Usuario>();
                if (ListaGlobal.Conexao.tipoBanco == "ORACLE")
                {
                    System.Data.OracleClient.OracleConnection conexao = new System.Data.OracleClient.OracleConnection();
                    conexao.ConnectionString = ListaGlobal.Conexao.stringConexao;
                    conexao.Open();
                    string strSql = "select * from FOL301";
                    System.Data.OracleClient.OracleCommand Command = new System.Data.OracleClient.OracleCommand(strSql, conexao);
                    System.Data.OracleClient.OracleDataReader oRead = Command.ExecuteReader();
                    // Only indexes 0 to 20 are filled, so each row must have at least 21 columns.
                    // Fewer columns throw, and control passes to the catch block.
                    string[] ret = { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                        "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""};

                    if (oRead.HasRows)
                    {
                        while (oRead.Read())
                        {
                            FOL301Usuario retorno = new FOL301Usuario();
                            ret[0] = oRead[0].ToString();
                            ret[1] = oRead[1].ToString();
                            ret[2] = oRead[2].ToString();
                            ret[3] = oRead[3].ToString();
                            ret[4] = oRead[4].ToString();
                            ret[5] = oRead[5].ToString();
                            ret[6] = oRead[6].ToString();
                            ret[7] = oRead[7].ToString();
                            ret[8] = oRead[8].ToString();
                            ret[9] = oRead[9].ToString();
                            ret[10] = oRead[10].ToString();
                            ret[11] = oRead[11].ToString();
                            ret[12] = oRead[12].ToString();
                            ret[13] = oRead[13].ToString();
                            ret[14] = oRead[14].ToString();
                            ret[15] = oRead[15].ToString();
                            ret[16] = oRead[16].ToString();
                            ret[17] = oRead[17].ToString();
                            ret[18] = oRead[18].ToString();
                            ret[19] = oRead[19].ToString();
                            ret[20] = oRead[20].ToString();
                            retorno.USU_NOME_USU = ret[0];
                            if (ret[5] != "")
                            {
                                // A non-numeric value in column 5 makes int.Parse throw, which
                                // ends the whole load through the outer catch. An empty value
                                // leaves the default.
                                retorno.USU_COD_GAB = int.Parse(ret[5]);
                            }                            
                            retorno.USU_USUARIO_LOGADO = ret[20];

                            list.Add(retorno);

                        }
                        oRead.Close();
                    }
                    conexao.Close();
                }
                else if (ListaGlobal.Conexao.tipoBanco == "SQLSERVER")
                {
                    var registrosFOL301 = BMAConnectorErp.Dominio.AcessoDireto.Metodos.FOL301Servico.RetornaTodos(odbc);
                    IList<FOL301Usuario> listOdbc = new List<FOL301Usuario>();
                    foreach (BMAConnectorErp.Dominio.AcessoDireto.Metodos.FOL301 registro in registrosFOL301)
                    {
                        FOL301Usuario retorno = new FOL301Usuario();
                        retorno.USU_NOME_USU = registro.USU_NOME_USU;

                        try
                        {
                            // Unlike the ORACLE branch, an unparsable code here is stored as 0 and
                            // the row is kept.
                            retorno.USU_COD_GAB = int.Parse(registro.USU_COD_GAB);
                        }
                        catch
                        {
                            retorno.USU_COD_GAB = 0;
                        }
                        retorno.USU_USUARIO_LOGADO = registro.USU_USUARIO_LOGADO;
                        listOdbc.Add(retorno);
                    }
                    list = listOdbc;
                }
                else
                {
                    // This branch also handles MYSQL and any unrecognized BancoDados value. It
                    // relies on ListaGlobal.Conexao set above.
                    list = _usuarioServico.RetornarTodos();
                }
                

                if (list == null)
                {
                    if (list.Count > 0)
                    {
                        MessageBox.Show("Não foi possível realizar a conexão com o banco, favor verificar o arquivo INI *!");
                        Application.Exit();
                    }
                }
            }
            catch
            {

                // Any exception from the INI reads, the connection setup or the user read in the
                // try block ends up here.
                MessageBox.Show("Não foi possível realizar a conexão com o banco, favor verificar o arquivo INI !");
                // The connection string is shown with its password masked.
                MessageBox.Show(System.Text.RegularExpressions.Regex.Replace(ListaGlobal.Conexao.stringConexao ?? "", "(Password=)[^;]*", "$1****", System.Text.RegularExpressions.RegexOptions.IgnoreCase));

                // The test routine connects through the Oracle client, so it runs only for ORACLE.
                if (ListaGlobal.Conexao.tipoBanco == "ORACLE")
                {
                    InicializacaoTeste();
                }
                // Application.Exit before Application.Run does not end the program (under Mono it ends
                // a later message loop instead), so the program exits once the form is shown, without
                // the tray balloon or the users window.
                Load -= Form1_Load;
                Shown -= Form1_Shown;
                Shown += delegate { notifyIcon1.Dispose(); Application.Exit(); };
            }
        }

        /// <summary>
        /// Shows a message box before and after each step of an ORACLE open-and-read. Only the
        /// first three columns of the last row read are kept and displayed. Any exception is
        /// reported with its message instead of being rethrown.
        /// </summary>
        private static void InicializacaoTeste()
        {
            try
            {
                MessageBox.Show("Inicio");
                System.Data.OracleClient.OracleConnection conexao = new System.Data.OracleClient.OracleConnection();

                conexao.ConnectionString = ListaGlobal.Conexao.stringConexao;
                MessageBox.Show("Open");
                conexao.Open();
                MessageBox.Show("Situacao Conexao: " + conexao.State.ToString());
                string strSql = "select * from FOL301";
                System.Data.OracleClient.OracleCommand Command = new System.Data.OracleClient.OracleCommand(strSql, conexao);
                System.Data.OracleClient.OracleDataReader oRead = Command.ExecuteReader();

                string ret = "";
                string ret2 = "";
                string ret3 = "";
                MessageBox.Show(oRead.HasRows.ToString());
                if (oRead.HasRows)
                {
                    while (oRead.Read())
                    {
                        ret = oRead[0].ToString();
                        ret2 = oRead[1].ToString();
                        ret3 = oRead[2].ToString();
                    }
                    oRead.Close();
                }
                conexao.Close();
                MessageBox.Show(ret);
                MessageBox.Show(ret2);
                MessageBox.Show(ret3);
            }
            catch (Exception error)
            {
                MessageBox.Show("***: " + error.Message);
                
            }
        }

        private void IniciarMenu()
        {
            // The designer starts the form minimized, so in the normal startup this block runs. It
            // leaves only the tray icon visible.
            this.Visible = false;

            if (WindowState == FormWindowState.Minimized)
            {
                this.Hide();

                notifyIcon1.BalloonTipTitle = "Norvale Monitoramento Usuários";
                notifyIcon1.BalloonTipText = "Monitoramento Usuários!";
                notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                // The 3000 is the balloon timeout in milliseconds.
                notifyIcon1.ShowBalloonTip(3000);
            }
        }

        private void sairToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void previsãoEntregaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void checkListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void previsãoEntregaToolStripMenuItem1_Click(object sender, EventArgs e)
        {
           
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Load runs before Shown, so the form is hidden and the balloon is shown before the
            // Shown handler opens the users window.
            IniciarMenu();
             
        }

        private void usuáriosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the users window closes, and each click creates a new
            // instance.
            RhuControleUsuarios.Views.FrmUsuarios control = new RhuControleUsuarios.Views.FrmUsuarios(arquivoIni, odbc);
            control.ShowDialog();
        }

        private void encerrarMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Deseja realmente sair?", "Norvale Sistemas | Alerta!", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // Disposing the icon first removes it from the tray right away instead of leaving
                // it there after Exit.
                notifyIcon1.Dispose();
                Application.Exit();
            }
        }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            RhuControleUsuarios.Views.FrmUsuarios control = new RhuControleUsuarios.Views.FrmUsuarios(arquivoIni, odbc);
            control.ShowDialog();
        }

        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            // Opens the users window modally as soon as the hidden form is first shown. This
            // handler is detached when LeituraIni failed.
            RhuControleUsuarios.Views.FrmUsuarios control = new RhuControleUsuarios.Views.FrmUsuarios(arquivoIni, odbc);
            control.ShowDialog();
        }


        #endregion
    }

    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A command-line argument is taken as the INI path as given. Without one, three
            // locations are tried in order.
            if (args.Length == 0)
            {
                string Location = System.IO.Directory.GetCurrentDirectory();

                // Drops the last three characters of the working directory, so "D:\Apps\bin"
                // becomes "D:\Apps\" before "\WPE.INI" is appended.
                Location = Location.Substring(0, Location.Length - 3);
                Location += "\\WPE.INI";
                if (System.IO.File.Exists(Location))
                {
                    Application.Run(new Form1(Location));
                }
                else if ((Application.StartupPath + "\\WPE.INI").Length < 50)
                {
                    Application.Run(new Form1(Application.StartupPath + "\\WPE.INI"));
                }
                else
                {
                    Application.Run(new Form1("C:\\Norvale\\PRG\\WPE.INI"));
                }
            }
            else
            {
                
                Application.Run(new Form1(args[0]));
            }

        }
    }

}
