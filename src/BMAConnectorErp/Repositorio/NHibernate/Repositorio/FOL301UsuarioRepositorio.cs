/*
 * Reads every FOL301 user through NHibernate, building a new configuration, mapping and session
 * factory on each call from the connection stored in ListaGlobal. The database type picks the
 * dialect and driver: "ORACLE" gets the Oracle ones, and any other value gets the MySQL ones. The
 * factory and the session are disposed before the method returns, so the caller only gets the list
 * already read.
 */
using System.Collections.Generic;
using BMAConnector.Conexao;
using BMAConnectorErp.Dominio.Entidades;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Driver.MySqlConnector;
using NHibernate.Mapping.ByCode;

namespace BMAConnectorErp.Repositorio.NHibernate.Repositorio
{
    public class FOL301UsuarioRepositorio
    {
        /// <summary>
        /// Lê todos os usuários da FOL301 pela conexão de ListaGlobal, com o dialeto e o driver do tipo de banco.
        /// </summary>
        public IList<FOL301Usuario> RetornarTodos()
        {
            Configuration configuracao = new Configuration().DataBaseIntegration(db =>
            {
                // ListaGlobal.Conexao must be filled before this call. The comparison below is
                // exact and case-sensitive, so a value such as "oracle" takes the MySQL branch.
                db.ConnectionString = ListaGlobal.Conexao.stringConexao;
                if (ListaGlobal.Conexao.tipoBanco == "ORACLE")
                {
                    db.Dialect<Oracle10gDialect>();
                    db.Driver<OracleClientDriver>();
                }
                else
                {
                    db.Dialect<MySQL5Dialect>();
                    db.Driver<MySqlConnectorDriver>();
                }
            });

            ModelMapper mapeamento = new ModelMapper();
            mapeamento.Class<FOL301Usuario>(m =>
            {
                m.Table("FOL301");
                // USU_NOME_USU is the mapped identifier, so the session tells rows apart by name
                // alone.
                m.Id(u => u.USU_NOME_USU);
                m.Property(u => u.USU_COD_GAB);
                m.Property(u => u.USU_USUARIO_LOGADO);
            });
            configuracao.AddMapping(mapeamento.CompileMappingForAllExplicitlyAddedEntities());

            // Building a factory on every call compiles the mapping again each time the method
            // runs.
            using (var fabrica = configuracao.BuildSessionFactory())
            using (var sessao = fabrica.OpenSession())
            {
                return sessao.QueryOver<FOL301Usuario>().List();
            }
        }
    }
}
