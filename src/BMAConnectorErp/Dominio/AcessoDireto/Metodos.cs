using System.Collections.Generic;
using System.Data;

namespace BMAConnectorErp.Dominio.AcessoDireto.Metodos
{
    /// <summary>
    /// Linha da FOL301 lida sem NHibernate.
    /// </summary>
    public class FOL301
    {
        public string USU_NOME_USU { get; set; }
        public string USU_COD_GAB { get; set; }
        public string USU_USUARIO_LOGADO { get; set; }
    }

    public static class FOL301Servico
    {
        /// <summary>
        /// Lê os usuários da FOL301 pela conexão ODBC guardada, ou pela direta quando odbc é falso; null quando a leitura falha.
        /// </summary>
        public static List<FOL301> RetornaTodos(bool odbc)
        {
            try
            {
                IDbConnection conexao = odbc ? (IDbConnection)Conexao.SQLServerODBC.conexao : Conexao.SQLServer.conexao;
                IDbCommand comando = conexao.CreateCommand();
                comando.CommandText = "select USU_NOME_USU, USU_COD_GAB, USU_USUARIO_LOGADO from FOL301";
                List<FOL301> lista = new List<FOL301>();
                using (IDataReader leitor = comando.ExecuteReader())
                {
                    while (leitor.Read())
                    {
                        lista.Add(new FOL301 { USU_NOME_USU = leitor[0].ToString(), USU_COD_GAB = leitor[1].ToString(), USU_USUARIO_LOGADO = leitor[2].ToString() });
                    }
                }
                return lista;
            }
            catch
            {
                return null;
            }
        }
    }
}
