/*
 * Defines a service whose constructor takes an APO217BiometriaRepositorio and keeps nothing from
 * it.
 */
using BMAConnectorErp.Repositorio.NHibernate.Repositorio;

namespace BMAConnectorErp.Dominio.Servicos
{
    public class APO217BiometriaServico
    {
        public APO217BiometriaServico(APO217BiometriaRepositorio repositorio)
        {
        }
    }
}
