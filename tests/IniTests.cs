/*
 * Checks Form1's static Ini helpers against a temporary file that each test writes. Together the
 * tests expect section and key names to match regardless of case, and spaces around "=" to be
 * ignored.
 */
using System.IO;
using Xunit;

namespace RhuControleUsuarios.Tests
{
    public class IniTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own temporary file.
        /// </summary>
        private string ini = Path.GetTempFileName();

        [Fact]
        public void RetornaDadosConexaoCtr_junta_servidor_banco_usuario_e_senha()
        {
            File.WriteAllText(ini, "[base dados]\r\nNumeroIPHost = servidor\r\nDataBaseName=banco\r\nLOGIN=usuario:senha\r\n");

            // Host, database, user and password are joined with "/", and the user and password are
            // split from LOGIN at ":".
            Assert.Equal("servidor/banco/usuario/senha", Form1.RetornaDadosConexaoCtr(ini));
        }

        [Fact]
        public void Login_sem_separador_cai_no_arquivo_fixo_e_volta_vazio()
        {
            File.WriteAllText(ini, "[Base Dados]\nNumeroIPHost=servidor\nDataBaseName=banco\nLogin=usuario\n");

            // A Login without ":" is expected to give four empty parts, which is three slashes.
            Assert.Equal("///", Form1.RetornaDadosConexaoCtr(ini));
        }

        [Fact]
        public void GravaDadosPorSecaoChave_grava_o_que_RetornaDadosPorSecaoChave_le()
        {
            File.WriteAllText(ini, "[Base Dados]\nBancoDados=MYSQL\nPorta=3306\n");

            // Writing updates an existing key and adds a missing one, leaving the other keys in
            // the section as they were.
            Form1.GravaDadosPorSecaoChave("Base Dados", "Porta", "1433", ini);
            Form1.GravaDadosPorSecaoChave("Base Dados", "ServerName", "ORCL", ini);

            Assert.Equal("1433", Form1.RetornaDadosPorSecaoChave("Base Dados", "Porta", ini));
            Assert.Equal("ORCL", Form1.RetornaDadosPorSecaoChave("Base Dados", "ServerName", ini));
            Assert.Equal("MYSQL", Form1.RetornaDadosPorSecaoChave("Base Dados", "BancoDados", ini));
            // A key that is absent from the section reads back as an empty string.
            Assert.Equal("", Form1.RetornaDadosPorSecaoChave("Base Dados", "Falta", ini));
        }
    }
}
