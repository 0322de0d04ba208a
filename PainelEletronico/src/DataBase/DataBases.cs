/*
 * Reads today's panel calls for one unit from the MySQL database reached through Conexao. Each
 * method opens a connection, runs one query bound to @codigoUnidade, reads the result and closes
 * the connection before returning. The date filter keeps only rows whose created_at falls on the
 * database server's current date. chamando is compared to the string 'true'.
 */
using MySql.Data.MySqlClient;
using Painel_Eletronico.Connection;
using System;
using System.Data;
using System.Data.Common;

namespace Painel_Eletronico.DataBase
{
    class DataBases
    {
        public DataTable GetPainel(int codigoUnidade)
        {

            var conexao = Conexao.GetConexao();
            var cmd = Conexao.GetComando(conexao);
            cmd.CommandType = CommandType.Text;
            // Builds a display code from the priority and the number, padded to three digits. For
            // example, priority 2 and senha 7 give 'MED-007'. LPAD also cuts longer values, so
            // 1234 gives '123'. Any other priority gives NULL. Only the six newest rows with
            // codigoStatus 2 are returned.
            cmd.CommandText = @$"select 


CASE WHEN painel.codigoPrioridade=1 THEN 
concat('NOR-',LPAD(painel.senha,3,0)) 


WHEN painel.codigoPrioridade=2 THEN 
concat('MED-',LPAD(painel.senha,3,0)) 

WHEN painel.codigoPrioridade=3 THEN  
 concat('PRI-',LPAD(painel.senha,3,0))

END
 as senha, pessoas.nome ,
 
 
case when painel.chamando='true' then 'Chamando' else 'Finalizado' end as status, 


 timediff(end,start) as tempo, painel.sala as sala
 from painel 
inner join atendimento
on atendimento.id = painel.codigoAtendimento
inner join pessoas 
on pessoas.id = atendimento.codigoPessoa
where (date_format(painel.created_at,'%Y-%m-%d') =  DATE(NOW()) and painel.codigoUnidade = @codigoUnidade and painel.codigoStatus = 2)
order by painel.id desc limit 6";
            cmd.Parameters.Add(new MySqlParameter("@codigoUnidade", codigoUnidade));
            DbDataReader reader = Conexao.GetDbDataReader(cmd);

            DataTable dt = new DataTable();
            //Recebe os valores para a tabela
            dt.Load(reader);
            // The connection is closed once the table is loaded, so every call gives its
            // connection back to the pool.
            conexao.Close();
            return dt;

        }


        public int CheckIn(int codigoUnidade)
        {
            var conexao = Conexao.GetConexao();
            DbCommand cmd = Conexao.GetComando(conexao);
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = @$"select *  from painel 
 where (date_format(painel.created_at,'%Y-%m-%d') = DATE(NOW()) and painel.codigoUnidade = @codigoUnidade and painel.chamando = 'true') ";
            cmd.Parameters.Add(new MySqlParameter("@codigoUnidade", codigoUnidade));
            // ExecuteScalar returns the first column of the first matching row. When no row
            // matches it returns null, and Convert.ToInt32 turns that into 0.
            int r = Convert.ToInt32(cmd.ExecuteScalar());

            // A zero or negative value becomes 0. Both branches close the connection before
            // returning.
            if (r > 0)
            {
                conexao.Close();

                return r; // Retorno para saber se tem chamadas ativas

            }
            else
            {
                conexao.Close();

                return 0;

            }


        }

        public string GetMessage(int codigoUnidade)
        {
            var conexao = Conexao.GetConexao();
            DbCommand cmd = Conexao.GetComando(conexao);
            cmd.CommandType = CommandType.Text;
            // A NULL sala is replaced by ' Sala de Atendimento'. For example, name N, message M
            // and no room give "N M  Sala de Atendimento" with two spaces. Only one row is read,
            // and no ORDER BY picks which one when several match.
            cmd.CommandText = @$"SELECT CONCAT(c.nome,' ',a.mensagem,' ',COALESCE(sala,' Sala de Atendimento')) as mensagem from painel a 

 INNER JOIN atendimento  b on b.id=a.codigoAtendimento
   INNER JOIN pessoas c on c.id=b.codigoPessoa
 
 where  chamando='true' and a.codigoUnidade=@codigoUnidade and  date_format(a.created_at,'%Y-%m-%d') = DATE(NOW())  limit 1";
            cmd.Parameters.Add(new MySqlParameter("@codigoUnidade", codigoUnidade));
            DbDataReader r = cmd.ExecuteReader();

            if (r.Read())
            {

                // CONCAT returns NULL when the name or the message is NULL, read here as "".
                string mensagem = r["mensagem"].ToString();
                conexao.Close();
                return mensagem;

            }
            else
            {
                conexao.Close();

                // An empty string also means there is no active call today for the unit.
                return "";

            }


        }



        public string GetName(int codigoUnidade)
        {
            var conexao = Conexao.GetConexao();
            DbCommand cmd = Conexao.GetComando(conexao);
            cmd.CommandType = CommandType.Text;
            // Runs the same filter as GetMessage but returns only the name. The column alias is
            // reused, and the read below takes the name by that alias.
            cmd.CommandText = @$"SELECT c.nome as mensagem 
from painel a 
 INNER JOIN atendimento  b on b.id=a.codigoAtendimento
   INNER JOIN pessoas c on c.id=b.codigoPessoa
 where  chamando='true' and a.codigoUnidade=@codigoUnidade and date_format(a.created_at,'%Y-%m-%d') = DATE(NOW()) limit 1";
            cmd.Parameters.Add(new MySqlParameter("@codigoUnidade", codigoUnidade));
            DbDataReader r = cmd.ExecuteReader();

            if (r.Read())
            {

                // A NULL name is read through ToString as "", which is the same value as the
                // no-row case below.
                string nome = r["mensagem"].ToString();
                conexao.Close();
                return nome;

            }
            else
            {
                conexao.Close();

                return "";

            }


        }
    }

}
