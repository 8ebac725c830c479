/*
 * Hands requests for FOL301 users straight to the repository given at construction, adding no
 * logic of its own.
 */
using System.Collections.Generic;
using BMAConnectorErp.Dominio.Entidades;
using BMAConnectorErp.Repositorio.NHibernate.Repositorio;

namespace BMAConnectorErp.Dominio.Servicos
{
    public class FOL301UsuarioServico
    {
        /// <summary>
        /// This is the repository that RetornarTodos delegates to; it is set once by the
        /// constructor and never replaced.
        /// </summary>
        private FOL301UsuarioRepositorio _repositorio;

        public FOL301UsuarioServico(FOL301UsuarioRepositorio repositorio)
        {
            _repositorio = repositorio;
        }

        /// <summary>
        /// Retorna todos os usuários da FOL301.
        /// </summary>
        public IList<FOL301Usuario> RetornarTodos()
        {
            return _repositorio.RetornarTodos();
        }
    }
}
