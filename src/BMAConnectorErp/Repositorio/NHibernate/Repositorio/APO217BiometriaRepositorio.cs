/*
 * Declares a repository class that has no members.
 */
namespace BMAConnectorErp.Repositorio.NHibernate.Repositorio
{
    public class APO217BiometriaRepositorio
    {
    }
}
