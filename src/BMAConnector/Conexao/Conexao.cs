namespace BMAConnector.Conexao
{
    /// <summary>
    /// Tipo de banco e string de conexão lidos do arquivo Ini.
    /// </summary>
    public class Conexao
    {
        public string tipoBanco;
        public string stringConexao;
    }

    public static class ListaGlobal
    {
        /// <summary>
        /// Conexão montada por Form1.LeituraIni e lida pelo restante do programa.
        /// </summary>
        public static Conexao Conexao;
    }
}
