/*
 * Shows the FOL301 users in a read-only grid that is filled once, when the window loads. The
 * reader is chosen by the database type in ListaGlobal.Conexao, which must already be set, and by
 * the odbc flag passed to the constructor.
 */
using System;
using System.Windows.Forms;
using BMAConnector.Conexao;
using BMAConnectorErp.Dominio.AcessoDireto.Metodos;
using BMAConnectorErp.Dominio.Servicos;
using BMAConnectorErp.Repositorio.NHibernate.Repositorio;

namespace RhuControleUsuarios.Views
{
    public partial class FrmUsuarios : Form
    {
        #region atributos

        private string arquivoIni;
        private bool odbc;

        #endregion

        #region Métodos

        public FrmUsuarios(string _arquivoIni, bool _odbc)
        {
            InitializeComponent();

            arquivoIni = _arquivoIni;
            odbc = _odbc;
        }

        private void FrmUsuarios_Load(object sender, EventArgs e)
        {
            // SQL Server is read the way Form1 chose at startup; every other database type goes
            // through the NHibernate-backed user service.
            if (ListaGlobal.Conexao.tipoBanco == "SQLSERVER")
            {
                // With odbc true this reads through SQLServerODBC.conexao, otherwise through
                // SQLServer.conexao. If the chosen connection is not open, RetornaTodos returns
                // null and the grid stays empty.
                dataGridView1.DataSource = FOL301Servico.RetornaTodos(odbc);
            }
            else
            {
                // A new service and repository are built on each load, and the repository then
                // builds its own session factory.
                dataGridView1.DataSource = new FOL301UsuarioServico(new FOL301UsuarioRepositorio()).RetornarTodos();
            }
        }

        #endregion
    }
}
