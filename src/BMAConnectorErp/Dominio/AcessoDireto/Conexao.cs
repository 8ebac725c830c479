using System.Data.Odbc;
using System.Data.SqlClient;

namespace BMAConnectorErp.Dominio.AcessoDireto.Conexao
{
    /// <summary>
    /// Conexão ao SQL Server pelo driver ODBC "SQL Server".
    /// </summary>
    public static class SQLServerODBC
    {
        public static OdbcConnection conexao;

        /// <summary>
        /// Abre e guarda a conexão ODBC; retorna null quando não consegue abrir.
        /// </summary>
        public static OdbcConnection EstabelecerConexaoRetorno(string server, string db, string user, string pass)
        {
            try
            {
                conexao = new OdbcConnection("Driver={SQL Server};Server=" + server + ";Database=" + db + ";Uid=" + user + ";Pwd=" + pass + ";");
                conexao.Open();
                return conexao;
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Conexão direta ao SQL Server (SqlClient).
    /// </summary>
    public static class SQLServer
    {
        public static SqlConnection conexao;

        public static void EstabelecerConexao(string server, string db, string user, string pass)
        {
            conexao = new SqlConnection("Data Source=" + server + ";Initial Catalog=" + db + ";User ID=" + user + ";Password=" + pass + ";");
            conexao.Open();
        }
    }
}
