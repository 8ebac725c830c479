/*
 * Holds one FOL301 user row as three virtual, settable properties.
 */
namespace BMAConnectorErp.Dominio.Entidades
{
    /// <summary>
    /// Usuário da tabela FOL301.
    /// </summary>
    public class FOL301Usuario
    {
        public virtual string USU_NOME_USU { get; set; }
        /// <summary>
        /// This is an int here, while the directly read FOL301 row keeps this column as a string.
        /// </summary>
        public virtual int USU_COD_GAB { get; set; }
        public virtual string USU_USUARIO_LOGADO { get; set; }
    }
}
