using MySql.Data.MySqlClient;
using System.Configuration;
using System.Data.Common;


namespace Painel_Eletronico.Connection
{
    /// <summary>
    /// Factory for connections to the central MySQL server. Callers own each connection returned
    /// and must close it.
    /// </summary>
    class Conexao
    {
        /// <summary>
        ///  Método static para retornar uma conexão.
        ///  connection and banco de dados
        ///  
        /// </summary>
        /// 
        public static DbConnection GetConexao()
        {
            // variavel do mysql
            MySqlConnection conexao;

            // classe onde sera configurado as opções da conexção
            //Server: nome do servidor
            //UserName  : nome de usuario para conexão mysql 
            //Pwd: senha do banco.
            //Database : nome do banco.
            //A configuração "painel" do App.config, quando existe, substitui a conexão abaixo.
            var Connection_banco = ConfigurationManager.ConnectionStrings["painel"]?.ConnectionString
                ?? "Server=db.example;Database=app;Uid=sistema;Pwd=<password>;SslMode=Required; max pool size=200";

            //Inicia a conexao
            conexao = new MySqlConnection(Connection_banco);
            // The connection is already open when it is returned. Connection pooling is capped at
            // 200 connections, so callers that never close theirs use up the pool.
            conexao.Open();
            return conexao;
        }


        /// <summary>
        /// Método para retornar o comando
        /// Query de banco de dados
        /// </summary>
        /// <param name="conexao"></param>
        /// <returns></returns>
        public static DbCommand GetComando(DbConnection conexao)
        {
            return conexao.CreateCommand();
        }

        /// <summary>
        /// Método para retornar o DbDataReader
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public static DbDataReader GetDbDataReader(DbCommand comando)
        {
            // Some callers pass this reader to DataTable.Load, which consumes it. The underlying
            // connection stays open until the caller closes it.
            return comando.ExecuteReader();
        }



    }
}
