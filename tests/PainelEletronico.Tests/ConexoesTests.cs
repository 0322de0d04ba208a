/*
 * Runs the panel's event listener and WebSocket client against servers on this machine: Fluxo
 * plays a scripted event stream on port 5091, and a WebSocketSharp server on port 5092 answers
 * with the connection count. Ouvir starts a ServiceEvent whose callback fills a queue, and each
 * test waits on that queue, on the listening task or on the form's status label through
 * Tela.Esperar. The last test feeds an event straight to the form and checks that the local SQLite
 * queue keeps that call once.
 */
using System.Collections.Concurrent;
using Painel_Eletronico;
using Painel_Eletronico.Connection;
using Painel_Eletronico.DataBase;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace PainelEletronico.Tests
{
    /// <summary>The event stream, the WebSocket client and the event callback, against servers on this machine.</summary>
    public class ConexoesTests
    {
        /// <summary>
        /// The queue is concurrent because the test thread reads Count while the returned listening
        /// task is still filling it.
        /// </summary>
        static ConcurrentQueue<string> Ouvir(CancellationTokenSource cancelar, out Task escuta)
        {
            var ids = new ConcurrentQueue<string>();
            escuta = new ServiceEvent("http://127.0.0.1:5091/eventos", ids.Enqueue).StartListening(cancelar.Token);
            return ids;
        }

        [Fact]
        public void Eventos_chegam_ao_callback_e_linha_invalida_e_ignorada()
        {
            using (var cancelar = new CancellationTokenSource())
            using (var fluxo = new Fluxo(5091, Fluxo.Enviar("data: {\"id\": 11}\n\nlixo\n\ndata: {\"id\": 12}\n\n", false)))
            {
                var ids = Ouvir(cancelar, out _);
                // Only the two data lines reach the callback, as the ids 11 and 12; the line
                // "lixo" between them yields nothing.
                Tela.Esperar(() => ids.Count == 2);
                Assert.Equal(new[] { "11", "12" }, ids.OrderBy(i => i));
                cancelar.Cancel();
            }
        }

        [Fact]
        public void Depois_de_erro_500_e_de_fluxo_fechado_conecta_de_novo()
        {
            // Request 1 gets a 500, request 2 sends id 21 and closes, and request 3 and any later
            // one sends id 22 and stays open.
            using (var cancelar = new CancellationTokenSource())
            using (var fluxo = new Fluxo(5091, Fluxo.Erro500, Fluxo.Enviar("data: {\"id\": 21}\n\n", true), Fluxo.Enviar("data: {\"id\": 22}\n\n", false)))
            {
                var ids = Ouvir(cancelar, out _);
                Tela.Esperar(() => ids.Count == 2);
                Assert.Equal(new[] { "21", "22" }, ids.OrderBy(i => i));
                // Exactly three requests: one reconnect after the 500, one after the closed
                // stream, and none while the third stream stays open.
                Assert.Equal(3, fluxo.Pedidos);
                cancelar.Cancel();
            }
        }

        [Fact]
        public void Cancelar_com_o_fluxo_aberto_e_parado_encerra_a_escuta()
        {
            using (var cancelar = new CancellationTokenSource())
            using (new Fluxo(5091, Fluxo.Enviar("data: {\"id\": 31}\n\n", false)))
            {
                var ids = Ouvir(cancelar, out var escuta);
                Tela.Esperar(() => ids.Count == 1);
                // The stream is open but sends nothing more, so cancelling must end a pending
                // read; Esperar fails the test if the task has not completed within 20 s.
                cancelar.Cancel();
                Tela.Esperar(() => escuta.IsCompleted);
            }
        }

        /// <summary>Answers each message with the number of the connection it came on.</summary>
        class Eco : WebSocketBehavior
        {
            /// <summary>
            /// Static because WebSocketSharp creates one behaviour per session; it counts every
            /// session opened in the process, so the n-th connection answers "conexão n".
            /// </summary>
            public static int Conexoes;
            protected override void OnOpen() => Interlocked.Increment(ref Conexoes);
            protected override void OnMessage(MessageEventArgs e) => Send("conexão " + Conexoes);
        }

        [Fact]
        public void Soketi_mostra_mensagens_reconecta_quando_o_servidor_fecha_e_para_com_Stop()
        {
            var servidor = new WebSocketServer("ws://127.0.0.1:5092");
            servidor.AddWebSocketService<Eco>("/app/teste");
            servidor.Start();
            var form = Tela.Abrir();
            var status = Tela.Controle<Label>(form, "statusPainel");
            var soketi = new Soketi(form);
            soketi.Start("ws://127.0.0.1:5092/app/teste", "1");
            // Eco answers only messages, so this text shows the client sent a message after
            // connecting and the form put the reply in its status label.
            Tela.Esperar(() => Tela.Texto(status) == "Mensagem recebida: conexão 1");

            var sessoes = servidor.WebSocketServices["/app/teste"].Sessions;
            // Closing every session from the server side forces the client to reconnect; the new
            // session is the second, so the reply reads "conexão 2".
            sessoes.IDs.ToList().ForEach(sessoes.CloseSession);
            Tela.Esperar(() => Tela.Texto(status) == "Mensagem recebida: conexão 2");

            soketi.Stop();
            Thread.Sleep(6500); // past the reconnect interval
            // A reconnect after Stop would have shown "conexão 3", so the closed status means Stop
            // also ended the reconnect loop.
            Assert.Equal("Conexão WebSocket fechada", Tela.Texto(status));
            Tela.Fechar(form);
        }

        [Fact]
        public async Task Evento_guarda_a_chamada_na_fila_local_uma_vez_mesmo_repetido()
        {
            // An empty local queue for this test; the form and the DataBaseManager below both open
            // the file under this folder.
            Tela.PastaLocalNova();
            Banco.Unidade(906);
            int id = Banco.Chamada(906, "Eva Teste", 2, 8, true, "Sala 2");
            var form = Tela.Abrir();
            // Set directly, without the Processar click that PainelTests use.
            form._numeroPainel = 906;
            for (int vez = 0; vez < 2; vez++)
            {
                // Run off the test thread so Esperar can keep closing any message box the form
                // shows meanwhile; the same id is sent both times.
                var evento = Task.Run(() => form.NovaChamada(id.ToString()));
                Tela.Esperar(() => evento.IsCompleted);
                Assert.Null(evento.Exception);
            }
            var fila = new DataBaseManager();
            // One stored row and a queue count of one after two events with the same id.
            Assert.Equal(1, fila.CheckPainel(id));
            Assert.Equal(1, fila.GetOrdem());
            var guardada = await fila.GetPainel();
            Assert.Equal(("Eva Teste", "8", "Sala 2", 906), (guardada.nome, guardada.senha, guardada.sala, guardada.codigoUnidade));
            var lista = Tela.Controle<ListView>(form, "listViewLastCall");
            Assert.Equal("Eva Teste", (string)form.Invoke((Func<string>)(() => lista.Items[0].SubItems[1].Text)));
            Tela.Fechar(form);
        }
    }
}
