/*
 * Keeps a WebSocketSharp client connected to a URL and reports its events as status text on the
 * PainelEletronico form. Start stores the URL and channel, then calls Connect, which builds a new
 * socket, attaches the message, open, close and error handlers, and connects. Close, error or an
 * exception during connect arms a one-shot timer that calls Connect again five seconds later. A
 * successful open disarms that timer.
 */
using System;
using System.Net.Security;
using System.Threading;
using System.Windows.Forms;
using WebSocketSharp;
using Newtonsoft.Json;

namespace Painel_Eletronico
{
    public class Soketi
    {
        private WebSocket _webSocket;
        /// <summary>
        /// Created on first use and then reused through Change; Timeout.Infinite as the period
        /// makes each arming fire only once.
        /// </summary>
        private System.Threading.Timer _reconnectTimer;
        private string _url;
        private string _channel;
        private PainelEletronico _form;
        private readonly int _reconnectInterval = 5000; // Intervalo de reconexão em milissegundos

        public Soketi(PainelEletronico form)
        {
            _form = form;
        }

        public void Start(string url, string channel)
        {
            _url = url;
            _channel = channel;

            Connect();
        }

        public void Connect()
        {
            try
            {
                // Each call makes a new socket and overwrites _webSocket, so the handlers below
                // belong to this instance only.
                _webSocket = new WebSocket(_url);

                _webSocket.Log.Level = LogLevel.Debug;
                // SslConfiguration throws for a ws:// address, so it is set for wss:// only.
                if (_webSocket.IsSecure)
                    _webSocket.SslConfiguration.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };

                _webSocket.OnMessage += (sender, e) =>
                {
                    Console.WriteLine("Mensagem recebida: " + e.Data);
                    _form.StatusDoPainel("Mensagem recebida: " + e.Data);
                };

                _webSocket.OnOpen += (sender, e) =>
                {
                    // Serialized by Json.NET, the first frame after opening is an object with
                    // app_key and app_id fields.
                    var jsonToSend = new
                    {
                        app_key = "YOUR_APP_KEY",
                        app_id = "YOUR_APP_ID"
                    };

                    string json = JsonConvert.SerializeObject(jsonToSend);

                    _webSocket.Send(json);
                    _form.StatusDoPainel("Conexão WebSocket aberta" + e?.ToString());

                    // Disarming here stops a pending timer from calling Connect and replacing the
                    // socket that just opened.
                    StopReconnectTimer();
                };

                _webSocket.OnClose += (sender, e) =>
                {
                    _form.StatusDoPainel("Conexão WebSocket fechada");

                    // Close and error can both follow one failure; each re-arm resets the same
                    // timer to five seconds from now, so only one reconnect runs.
                    StartReconnectTimer();
                };

                _webSocket.OnError += (sender, e) =>
                {
                    _form.StatusDoPainel("Erro na conexão WebSocket: " + e.Message);

                    StartReconnectTimer();
                };

                // A failed attempt is either reported through the handlers above or caught below,
                // and either way the timer is re-armed.
                _webSocket.Connect();
            }
            catch (WebSocketSharp.WebSocketException ex)
            {
                // Handle specific WebSocket exceptions
                MessageBox.Show("Erro na conexão WebSocket: " + ex.Message);
                _form.StatusDoPainel("WebSocketException: " + ex.Message);

                StartReconnectTimer();
            }
            catch (Exception ex)
            {
                // Handle other exceptions
                MessageBox.Show("Erro na conexão WebSocket: " + ex.Message);
                _form.StatusDoPainel("Exception: " + ex.Message);

                StartReconnectTimer();
            }
        }

        private void StartReconnectTimer()
        {
            if (_reconnectTimer == null)
            {
                _reconnectTimer = new System.Threading.Timer(Reconnect, null, _reconnectInterval, Timeout.Infinite);
            }
            else
            {
                _reconnectTimer.Change(_reconnectInterval, Timeout.Infinite);
            }
        }

        private void StopReconnectTimer()
        {
            _reconnectTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so a failed Connect here also shows its MessageBox from
        /// that thread.
        /// </summary>
        private void Reconnect(object state)
        {
            _form.StatusDoPainel("Tentando reconectar...");
            Connect();
        }

        public void Stop()
        {
            // Does nothing if Start was never called or the socket is already closed, and then
            // leaves any armed timer running.
            if (_webSocket != null && _webSocket.IsAlive)
            {
                // Closing raises OnClose, which arms the reconnect timer, so it is disarmed again.
                _webSocket.Close();
                StopReconnectTimer();
            }
        }

        public void SendMessage(string message)
        {
            // A message sent while disconnected is dropped without an error.
            if (_webSocket != null && _webSocket.IsAlive)
            {
                _webSocket.Send(message);
            }
        }
    }
}
