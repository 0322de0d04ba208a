/*
 * Keeps local state in a SQLite file under the user's local application data folder: the logged-in
 * user's record (LoginInfo) and the panels queued for display (Painel). The constructor creates
 * both tables and adds any missing columns before other calls run. Every public method opens its
 * own short-lived connection, so calls share nothing but the file. The latest active LoginInfo
 * row, the one with the highest Id, supplies the unit and server codes. Painel rows form a queue:
 * fila=1 marks a queued row, ordem sets its place, and GetPainel returns the one with the smallest
 * ordem.
 */
using Microsoft.Data.Sqlite;
using Painel_Eletronico.Models;
namespace Painel_Eletronico.DataBase
{
    class DataBaseManager
    {



        private readonly string _databasePath;

        /// <summary>
        /// All connections in this class use the path built here. Building the object also creates
        /// or upgrades the schema, so it does file I/O.
        /// </summary>
        public DataBaseManager()
        {
            _databasePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "PainelEletronico.db"
            );

            InitializeDatabase();
        }

        /// <summary>
        /// CREATE TABLE IF NOT EXISTS makes this step idempotent. A new file gets both tables, and
        /// an existing file keeps its data.
        /// </summary>
        private void InitializeDatabase()
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                // Create LoginInfo table if it doesn't exist
                var createLoginInfoTableCommand = connection.CreateCommand();
                // cpf is UNIQUE, so a second login with the same cpf fails on insert instead of
                // adding a row.
                createLoginInfoTableCommand.CommandText = @"
                CREATE TABLE IF NOT EXISTS LoginInfo (
                    Id INTEGER PRIMARY KEY AUTOINCREMENT,
                    codigoEmpresa INTEGER NOT NULL,
                    codigoUnidade INTEGER NOT NULL,
                    nome TEXT  NULL,
                    telefone TEXT  NULL, 
                    cpf text NOT NULL UNIQUE,
                    actived INTEGER NOT NULL default 0
                )";
                createLoginInfoTableCommand.ExecuteNonQuery();

                // Create Painel table if it doesn't exist
                var createPainelTableCommand = connection.CreateCommand();
                // codigoPainel is UNIQUE. The integer flags fila, chamando and actived use 0 and
                // 1.
                createPainelTableCommand.CommandText = @"
                CREATE TABLE IF NOT EXISTS Painel (
                    Id INTEGER PRIMARY KEY AUTOINCREMENT,
                    codigoPainel  INTEGER NOT NULL UNIQUE,
                    codigoEmpresa INTEGER NOT NULL,
                    codigoUnidade INTEGER NOT NULL,
                    nome TEXT  NULL,
                    senha TEXT  NULL,
                    sala TEXT  NULL,
                    pathUser TEXT  NULL, 
                    pathSala TEXT  NULL ,
                    fila INTEGER NOT NULL default 0,
                    chamando INTEGER NOT NULL default 0,
                    chamadas INTEGER NOT NULL default 0,
                    ordem INTEGER NOT NULL default 0,
                    actived INTEGER NOT NULL default 0
                )";
                createPainelTableCommand.ExecuteNonQuery();


                // Upgrades files whose tables were created before these columns existed. cpf is
                // already in the CREATE statement, so on a new file only servidor is added. SQLite
                // requires a default for an added NOT NULL column, which is why each definition
                // carries one.
                AddColumnIfNotExists(connection, "LoginInfo", "cpf", "TEXT NOT NULL default ''");
                AddColumnIfNotExists(connection, "LoginInfo", "servidor", "INTEGER NOT NULL default 0");



            }
        }

        /// <summary>
        /// Table and column names are interpolated into the SQL because parameters cannot stand for
        /// identifiers. Callers must pass fixed names.
        /// </summary>
        private void AddColumnIfNotExists(SqliteConnection connection, string tableName, string columnName, string columnDefinition)
        {
            var checkColumnCommand = connection.CreateCommand();
            checkColumnCommand.CommandText = $"PRAGMA table_info({tableName})";
            using (var reader = checkColumnCommand.ExecuteReader())
            {
                bool columnExists = false;
                while (reader.Read())
                {
                    if (reader["name"].ToString() == columnName)
                    {
                        columnExists = true;
                        break;
                    }
                }

                if (!columnExists)
                {
                    var addColumnCommand = connection.CreateCommand();
                    addColumnCommand.CommandText = $"ALTER TABLE {tableName} ADD COLUMN {columnName} {columnDefinition}";
                    addColumnCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// numeroPainel is stored in the codigoUnidade column. Each row is inserted with actived=1,
        /// and a cpf that already exists raises a SqliteException from the UNIQUE constraint.
        /// </summary>
        public void SaveLoginInfo(int codigoEmpresa, int numeroPainel, string cpf, string nome, string telefone, int servidor)
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var insertCommand = connection.CreateCommand();
                insertCommand.CommandText = @"
                INSERT INTO LoginInfo (codigoEmpresa, codigoUnidade, nome,cpf, telefone, servidor, actived)
                VALUES ($codigoEmpresa, $numeroPainel, $nome,$cpf, $telefone,$servidor,1)";
                insertCommand.Parameters.AddWithValue("$codigoEmpresa", codigoEmpresa);
                insertCommand.Parameters.AddWithValue("$numeroPainel", numeroPainel);
                insertCommand.Parameters.AddWithValue("$nome", nome);
                insertCommand.Parameters.AddWithValue("$cpf", cpf);
                insertCommand.Parameters.AddWithValue("$servidor", servidor);
                insertCommand.Parameters.AddWithValue("$telefone", telefone);

                insertCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A new panel goes straight into the queue with fila=1, actived=1 and zero calls. A
        /// codigoPainel that already exists violates UNIQUE and throws.
        /// </summary>
        public void SavePainel(int codigoPainel, int codigoUnidade, int codigoEmpresa, string senha,string nome, string sala,int ordem, string path, string pathSala)
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var insertCommand = connection.CreateCommand();
                insertCommand.CommandText = @"
                INSERT INTO Painel (codigoPainel, codigoEmpresa, codigoUnidade, nome, senha, sala,ordem, pathUser, pathSala, fila, chamando, chamadas, actived) 
                VALUES ($codigoPainel, $codigoEmpresa, $codigoUnidade, $nome, $senha, $sala,$ordem, $pathUser, $pathSala, 1, 0, 0, 1);";

                insertCommand.Parameters.AddWithValue("$codigoEmpresa", codigoEmpresa);
                insertCommand.Parameters.AddWithValue("$codigoUnidade", codigoUnidade);
                insertCommand.Parameters.AddWithValue("$codigoPainel", codigoPainel);
                insertCommand.Parameters.AddWithValue("$nome", nome);
                insertCommand.Parameters.AddWithValue("$senha", senha);
                insertCommand.Parameters.AddWithValue("$sala", sala);
                insertCommand.Parameters.AddWithValue("$ordem", ordem);
                insertCommand.Parameters.AddWithValue("$pathUser", path);
                insertCommand.Parameters.AddWithValue("$pathSala", pathSala);



                insertCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads the row with the highest Id, whether or not it is active. GetString expects nome
        /// and telefone to be non-NULL.
        /// </summary>
        public (int codigoUnidade, string nome, string telefone) GetLoginInfo()
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = @"
                SELECT codigoUnidade, nome, telefone
                FROM LoginInfo
                ORDER BY Id DESC
                LIMIT 1";

                using (var reader = selectCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        int codigoUnidade = reader.GetInt32(0);
                        string nome = reader.GetString(1);
                        string telefone = reader.GetString(2);

                        return (codigoUnidade, nome, telefone);
                    }
                    else
                    {
                        // With no login rows at all, this returns unit 0 and null strings.
                        return (0, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the number of active login rows, so 0 means nobody has logged in.
        /// </summary>
        public int CheckLogin()
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = $"SELECT COUNT(*) FROM LoginInfo where actived=1";
                return Convert.ToInt32(selectCommand.ExecuteScalar());
            }
        }
        /// <summary>
        /// Unlike GetLoginInfo, this reads only active rows. It returns 0 when none exists, so 0
        /// cannot be told apart from a real unit code 0.
        /// </summary>
        public int GetCodigoUnidade()
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = @"
                SELECT codigoUnidade
                FROM LoginInfo
                where actived=1
                ORDER BY Id DESC
                LIMIT 1";

                using (var reader = selectCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);

                    }
                    else
                    {
                        return 0;

                    }
                }
            }
        }
        /// <summary>
        /// Same selection as GetCodigoUnidade but reads servidor. That column may have been added
        /// by AddColumnIfNotExists with default 0.
        /// </summary>
        public int GetCodigoServidor()
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = @"
                SELECT servidor
                FROM LoginInfo
                where actived=1
                ORDER BY Id DESC
                LIMIT 1";

                using (var reader = selectCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);

                    }
                    else
                    {
                        return 0;

                    }
                }
            }
        }

        /// <summary>
        /// COUNT(*) yields a single row, so ORDER BY and LIMIT have no effect. The result is the
        /// number of queued panels, for example 3 when three rows have fila=1.
        /// </summary>
        public int GetOrdem()
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = $@"
                SELECT COUNT(*)
                FROM Painel
                where fila=1
                ORDER BY Id DESC
                LIMIT 1";

                return Convert.ToInt32(selectCommand.ExecuteScalar());
            }
        }

        /// <summary>
        /// Returns 1 if a panel with this codigoPainel exists and 0 if not, since the column is
        /// UNIQUE.
        /// </summary>
        public int CheckPainel(int id)
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = $@"SELECT COUNT(*) FROM Painel where codigoPainel=$id";
                selectCommand.Parameters.AddWithValue("$id", id);
                return Convert.ToInt32(selectCommand.ExecuteScalar());
            }
        }

        /// <summary>
        /// Picks the queued panel with the smallest ordem. For example, ordem 2 comes before ordem
        /// 5. Returns null when the queue is empty. The text columns are read with GetString, which
        /// expects non-NULL values.
        /// </summary>
        public async Task<Painel?> GetPainel()
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = @"
                SELECT codigoUnidade, nome, senha, sala, pathUser, pathSala,codigoPainel
                FROM Painel
                where fila=1 
                ORDER BY ordem ASC
                LIMIT 1";

                using (var reader = selectCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return new Painel
                        {
                            codigoUnidade = reader.GetInt32(0),
                            nome = reader.GetString(1),
                            senha = reader.GetString(2),
                            sala = reader.GetString(3),
                            pathUser = reader.GetString(4),
                            pathSala = reader.GetString(5),
                            codigoPainel = reader.GetInt32(6),
                        };
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }


        /// <summary>
        /// Matches on the Id column, not codigoPainel, and only among queued rows. Returns 0 when
        /// no row matches.
        /// </summary>
        public int CheckChamada(int id)
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = $@"SELECT chamadas FROM Painel where fila=1 and id=$id limit 1";
                selectCommand.Parameters.AddWithValue("$id", id);

                Convert.ToInt32(selectCommand.ExecuteScalar());

                using (var reader = selectCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {

                        return reader.GetInt32(0);
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// A codigoPainel with no row updates nothing and raises no error.
        /// </summary>
        public void UpdateChamada(int id, int chamadas)
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();
                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = @"UPDATE Painel SET chamadas=$chamadas where codigoPainel=$id";
                selectCommand.Parameters.AddWithValue("$id", id);
                selectCommand.Parameters.AddWithValue("$chamadas", chamadas);
                selectCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Puts an existing panel back in the queue at position ordem. GetPainel then returns it
        /// once every queued row with a smaller ordem has left the queue.
        /// </summary>
        public void AddFila(int id, int ordem)
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = @"UPDATE Painel SET fila=1, ordem=$ordem where codigoPainel=$id";
                selectCommand.Parameters.AddWithValue("$id", id);
                selectCommand.Parameters.AddWithValue("$ordem", ordem);
                selectCommand.ExecuteNonQuery();


            }

        }


        /// <summary>
        /// Takes the panel out of the queue by setting fila=0. The row itself stays, so CheckPainel
        /// still counts it.
        /// </summary>
        public void UpdateFila(int id)
        {
            using (var connection = new SqliteConnection($"Data Source={_databasePath}"))
            {
                connection.Open();

                var selectCommand = connection.CreateCommand();
                selectCommand.CommandText = $@"UPDATE Painel SET fila=0 where codigoPainel=$id";
                selectCommand.Parameters.AddWithValue("$id", id);
                selectCommand.ExecuteNonQuery();
            }
        }
    }

}
