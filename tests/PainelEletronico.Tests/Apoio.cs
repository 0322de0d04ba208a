using System.Net;
using System.Text;
using MySql.Data.MySqlClient;
using Painel_Eletronico;
using Painel_Eletronico.Connection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PainelEletronico.Tests
{
    /// <summary>Opens the form on its own UI thread, as Program.Main does, and waits on it.</summary>
    static class Tela
    {
        // MySql.Data opens its connections through the thread pool, and one run holds the blocking
        // waits of several forms at once (event stream reads, message boxes, getData().Wait()):
        // with the pool's default minimum (the CPU count), a cold run saw an open stall for ~20 s.
        static Tela() => ThreadPool.SetMinThreads(32, 32);

        public static Painel_Eletronico.PainelEletronico Abrir(Action<Painel_Eletronico.PainelEletronico> antes = null)
        {
            Painel_Eletronico.PainelEletronico form = null;
            var aberta = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                form = new Painel_Eletronico.PainelEletronico();
                antes?.Invoke(form);
                form.Shown += (s, e) => aberta.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(aberta.Wait(TimeSpan.FromSeconds(30)));
            return form;
        }

        /// <summary>Stops the service and closes the form; its thread ends once no message box holds it.</summary>
        public static void Fechar(Painel_Eletronico.PainelEletronico form)
        {
            form._service = false;
            Esperar(() =>
            {
                try { form.BeginInvoke((MethodInvoker)form.Close); }
                catch (InvalidOperationException) { }
                return form.IsDisposed;
            });
            Esperar(() => FecharMensagens() == 0);
        }

        /// <summary>Points the local SQLite file (under $XDG_DATA_HOME on Mono) at a new temporary folder.</summary>
        public static string PastaLocalNova()
        {
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", pasta);
            return pasta;
        }

        public static T Controle<T>(Form form, string nome) where T : Control => (T)form.Controls.Find(nome, true)[0];

        public static string Texto(Control controle) => (string)controle.Invoke((Func<string>)(() => controle.Text));

        /// <summary>Raises the button's Click, also while a message box of the form is open.</summary>
        public static void Clicar(Control botao) => botao.BeginInvoke((MethodInvoker)(() =>
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(botao, new object[] { EventArgs.Empty })));

        /// <summary>Waits for the condition, closing the message boxes that the form shows meanwhile.</summary>
        public static void Esperar(Func<bool> condicao, int segundos = 20)
        {
            var limite = DateTime.Now.AddSeconds(segundos);
            while (!condicao())
            {
                Assert.True(DateTime.Now < limite, "a condição não foi atingida a tempo");
                FecharMensagens();
                Thread.Sleep(200);
            }
        }

        public static int FecharMensagens()
        {
            var caixas = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList();
            caixas.ForEach(f => f.BeginInvoke((MethodInvoker)f.Close));
            return caixas.Count;
        }
    }

    /// <summary>Writes the MariaDB rows a test needs, through the program's own connection.</summary>
    static class Banco
    {
        public static object Executar(string sql, params object[] valores)
        {
            var conexao = Conexao.GetConexao();
            var comando = Conexao.GetComando(conexao);
            comando.CommandText = sql;
            for (int i = 0; i < valores.Length; i++)
                comando.Parameters.Add(new MySqlParameter("@p" + i, valores[i]));
            var resultado = comando.ExecuteScalar();
            conexao.Close();
            return resultado;
        }

        /// <summary>A unit with no calls: its header row is written again and its calls removed.</summary>
        public static void Unidade(int id, string empresa = "Empresa", string header = "Unidade")
        {
            Executar("DELETE FROM painel WHERE codigoUnidade=@p0", id);
            Executar("REPLACE INTO impressao_unidade (id, nomeEmpresa, header) VALUES (@p0, @p1, @p2)", id, empresa, header);
        }

        /// <summary>A call of today (or of daysAgo days before), of a new person; gives painel.id.</summary>
        public static int Chamada(int unidade, string nome, int prioridade, int senha, bool chamando, string sala = null, int diasAtras = 0)
        {
            return Convert.ToInt32(Executar("INSERT INTO pessoas (nome) VALUES (@p0); INSERT INTO atendimento (codigoPessoa) VALUES (LAST_INSERT_ID());" +
                "INSERT INTO painel (codigoAtendimento, codigoUnidade, codigoPrioridade, senha, mensagem, sala, chamando, created_at)" +
                " VALUES (LAST_INSERT_ID(), @p1, @p2, @p3, 'compareça à', @p4, @p5, NOW() - INTERVAL @p6 DAY); SELECT LAST_INSERT_ID()",
                nome, unidade, prioridade, senha, sala, chamando ? "true" : "false", diasAtras));
        }
    }

    /// <summary>An event stream: the n-th request gets the n-th answer (the last one from then on).</summary>
    sealed class Fluxo : IDisposable
    {
        readonly HttpListener ouvinte = new HttpListener();
        public int Pedidos;

        public Fluxo(int porta, params Action<HttpListenerResponse>[] respostas)
        {
            ouvinte.Prefixes.Add($"http://127.0.0.1:{porta}/");
            ouvinte.Start();
            Task.Run(() =>
            {
                while (ouvinte.IsListening)
                {
                    var contexto = ouvinte.GetContext();
                    respostas[Math.Min(Pedidos++, respostas.Length - 1)](contexto.Response);
                }
            });
        }

        public static Action<HttpListenerResponse> Enviar(string linhas, bool fechar) => resposta =>
        {
            resposta.ContentType = "text/event-stream";
            resposta.SendChunked = true;
            var dados = Encoding.UTF8.GetBytes(linhas);
            resposta.OutputStream.Write(dados, 0, dados.Length);
            resposta.OutputStream.Flush();
            if (fechar)
                resposta.Close();
        };

        public static void Erro500(HttpListenerResponse resposta)
        {
            resposta.StatusCode = 500;
            resposta.Close();
        }

        public void Dispose() => ouvinte.Close();
    }
}
