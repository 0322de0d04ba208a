/*
 * Checks the query rules of DataBases against rows that Banco writes to MariaDB, and the local
 * SQLite queue of DataBaseManager on a new file for each test. FilaLocal points the local path at
 * a fresh temporary folder before the manager is built and can first create the file there, which
 * is how an older LoginInfo schema is set up for the upgrade test.
 */
using System.Data;
using Microsoft.Data.Sqlite;
using Painel_Eletronico.DataBase;

namespace PainelEletronico.Tests
{
    /// <summary>The rules the panel rests on: the central database's queries and the local queue.</summary>
    public class RegrasTests
    {
        [Fact]
        public void GetPainel_prefixa_a_senha_pela_prioridade()
        {
            Banco.Unidade(904);
            Banco.Chamada(904, "Normal", 1, 5, false);
            Banco.Chamada(904, "Medica", 2, 42, false);
            Banco.Chamada(904, "Prioridade", 3, 123, true);
            // Rows come newest first; each senha is padded to three digits and prefixed by
            // priority (1 NOR, 2 MED, 3 PRI), so 5 gives NOR-005, and only the active call reads
            // Chamando.
            var senhas = new DataBases().GetPainel(904).Rows.Cast<DataRow>().Select(r => r["senha"] + " " + r["status"]);
            Assert.Equal(new[] { "PRI-123 Chamando", "MED-042 Finalizado", "NOR-005 Finalizado" }, senhas);
        }

        [Fact]
        public void Chamada_ativa_sem_mensagem_da_texto_vazio()
        {
            Banco.Unidade(907);
            int id = Banco.Chamada(907, "Gil Teste", 1, 3, true);
            // A NULL mensagem must come back as an empty string, and Chamar must still show the
            // caller.
            Banco.Executar("UPDATE painel SET mensagem=NULL WHERE id=@p0", id);
            Assert.Equal("", new DataBases().GetMessage(907));
            var form = Tela.Abrir();
            form._numeroPainel = 907;
            form.Chamar();
            Assert.Equal("Gil Teste", Tela.Texto(Tela.Controle<Label>(form, "chamador")));
            Tela.Fechar(form);
        }

        [Fact]
        public void CheckIn_sem_chamada_ativa_de_hoje_da_zero()
        {
            Banco.Unidade(905);
            Banco.Chamada(905, "Finalizada", 1, 1, false);
            // Neither counts: one is today's but not active, the other is active but from
            // yesterday.
            Banco.Chamada(905, "Ontem", 1, 2, true, diasAtras: 1);
            Assert.Equal(0, new DataBases().CheckIn(905));
        }

        /// <summary>A DataBaseManager on a new file in a temporary folder.</summary>
        static DataBaseManager FilaLocal(Action<string> antes = null)
        {
            var pasta = Tela.PastaLocalNova();
            // The callback gets the path of the database file before the manager opens it, so a
            // test can create that file first.
            antes?.Invoke(Path.Combine(pasta, "PainelEletronico.db"));
            return new DataBaseManager();
        }

        [Fact]
        public void CheckPainel_antes_e_depois_de_guardar()
        {
            var fila = FilaLocal();
            Assert.Equal(0, fila.CheckPainel(77));
            fila.SavePainel(77, 1, 0, "7", "Ana", "Sala 1", 1, "", "");
            Assert.Equal(1, fila.CheckPainel(77));
        }

        [Fact]
        public void GetOrdem_conta_so_as_chamadas_na_fila()
        {
            var fila = FilaLocal();
            for (int id = 1; id <= 3; id++)
                fila.SavePainel(id, 1, 0, id.ToString(), "Nome", "Sala", fila.GetOrdem() + 1, "", "");
            // Id 2 also holds order 2, so the expected count of 2 holds whichever of the two
            // UpdateFila takes.
            fila.UpdateFila(2);
            Assert.Equal(2, fila.GetOrdem());
        }

        [Fact]
        public void Esquema_antigo_de_LoginInfo_com_registro_ganha_cpf_e_servidor()
        {
            var fila = FilaLocal(arquivo =>
            {
                using (var conexao = new SqliteConnection($"Data Source={arquivo}"))
                {
                    conexao.Open();
                    var comando = conexao.CreateCommand();
                    comando.CommandText = "CREATE TABLE LoginInfo (Id INTEGER PRIMARY KEY AUTOINCREMENT, codigoEmpresa INTEGER NOT NULL, " +
                        "codigoUnidade INTEGER NOT NULL, nome TEXT NULL, telefone TEXT NULL, actived INTEGER NOT NULL default 0);" +
                        "INSERT INTO LoginInfo (codigoEmpresa, codigoUnidade, nome) VALUES (1, 2, 'Antigo')";
                    comando.ExecuteNonQuery();
                }
            });
            // The old table has neither the cpf nor the server column, so reading back server 5
            // needs the manager to add them to an existing file that still holds a row.
            fila.SaveLoginInfo(1, 3, "000", "Ana", "9999", 5);
            Assert.Equal(5, fila.GetCodigoServidor());
        }
    }
}
