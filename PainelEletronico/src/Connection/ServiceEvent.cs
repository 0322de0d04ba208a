/*
 * Listens to a server-sent event stream over HTTP and hands the Id of each JSON event to a
 * callback. StartListening keeps one GET request open, reads the body line by line and passes each
 * non-blank line to ProcessEvent. ProcessEvent parses that line on a thread-pool task. After a
 * server error, a failed request or a dropped stream, the loop waits and reconnects until the
 * token is cancelled.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using Painel_Eletronico.Models;
using Newtonsoft.Json;

namespace Painel_Eletronico.Connection
{
    public class ServiceEvent
    {
        private readonly HttpClient _httpClient;
        private readonly string _sseUrl;
        private readonly Action<string> _onIdReceived;

        /// <summary>
        /// The callback may be null, and then events are parsed but not delivered.
        /// </summary>
        public ServiceEvent(string sseUrl, Action<string> onIdReceived)
        {
            _httpClient = new HttpClient();
            _sseUrl = sseUrl;
            _onIdReceived = onIdReceived;
        }

        public async Task StartListening(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, _sseUrl);
                    request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/event-stream"));

                    // ResponseHeadersRead returns as soon as the headers arrive, so the body can
                    // be read as a stream while the server keeps it open.
                    using (var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                        {
                            await Task.Delay(5000, cancellationToken); // Wait before retrying
                            continue;
                        }

                        // Any other non-success status throws here and falls into the catch below,
                        // which waits five seconds before the next attempt.
                        response.EnsureSuccessStatusCode();

                        using (var stream = await response.Content.ReadAsStreamAsync())
                        using (var reader = new StreamReader(stream))
                        // Cancelling closes the stream, so a read that waits on an idle stream ends too.
                        using (cancellationToken.Register(stream.Dispose))
                        {
                            // When the server ends the stream, this loop exits and the outer loop
                            // opens a new request at once, with no delay.
                            while (!reader.EndOfStream && !cancellationToken.IsCancellationRequested)
                            {
                                var eventData = await reader.ReadLineAsync();
                                if (!string.IsNullOrWhiteSpace(eventData))
                                {
                                    ProcessEvent(eventData);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // If the token is already cancelled, Task.Delay throws
                    // OperationCanceledException from inside the catch, and that exception leaves
                    // StartListening.
                    await Task.Delay(5000, cancellationToken); // Wait before retrying
                }
            }
        }

        /// <summary>
        /// Each line gets its own Task.Run, so callbacks run on pool threads and may overlap or
        /// arrive out of order.
        /// </summary>
        private void ProcessEvent(string eventData)
        {
            // Process event in a background thread
            Task.Run(() =>
            {
                try
                {
                    if (eventData.StartsWith("data:"))
                    {
                        // A line "data:{...}" becomes "{...}", which is what the JSON parser
                        // needs. Only JsonReaderException is caught below.
                        eventData = eventData.Substring(5);
                    }

                    var data = JsonConvert.DeserializeObject<EventData>(eventData);
                    if (data != null)
                    {
                        _onIdReceived?.Invoke(data.Id.ToString());
                    }
                }
                catch (JsonReaderException) { } // Silently handle invalid JSON
            });
        }

    }
}
