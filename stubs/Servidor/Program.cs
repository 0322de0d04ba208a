// Stand-in for the panel's own servers, which can't be had here: the REST API
// (POST /api/v2/painel/chamada), its server-sent event stream (GET /eventos) and a WebSocket server
// in the manner of Soketi (/app/{chave}). Every answer is read from the central MariaDB.
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using MySqlConnector;

var builder = WebApplication.CreateBuilder(args);
var banco = builder.Configuration["Banco"] ?? "Server=localhost;Database=app;Uid=sistema;Pwd=sistema";
var app = builder.Build();
var json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
app.UseWebSockets();

// Today's calls with chamando 'true', oldest first; of one unit, or of all when unidade is null.
// With no sala, the room is the panel's own fallback text (the local queue keeps no NULL sala).
async Task<List<Chamada>> Ativas(int? unidade, CancellationToken ct = default)
{
    await using var conexao = new MySqlConnection(banco);
    await conexao.OpenAsync(ct);
    var comando = new MySqlCommand(@"SELECT a.id, a.codigoAtendimento, a.senha, a.codigoPrioridade, a.mensagem, COALESCE(a.sala, 'Sala de Atendimento'), c.nome
        FROM painel a INNER JOIN atendimento b ON b.id = a.codigoAtendimento INNER JOIN pessoas c ON c.id = b.codigoPessoa
        WHERE a.chamando = 'true' AND DATE(a.created_at) = CURDATE() AND (@unidade IS NULL OR a.codigoUnidade = @unidade)
        ORDER BY a.id", conexao);
    comando.Parameters.AddWithValue("@unidade", unidade);
    var chamadas = new List<Chamada>();
    await using var leitor = await comando.ExecuteReaderAsync(ct);
    while (await leitor.ReadAsync(ct))
        chamadas.Add(new Chamada(leitor.GetInt32(0), leitor.GetInt32(1), leitor.GetInt32(2).ToString(), leitor.GetInt32(3),
            leitor.GetValue(4) as string, leitor.GetString(5), leitor.GetString(6)));
    return chamadas;
}

// Polls the database every second and yields each call that turns active after the start.
async IAsyncEnumerable<Chamada> NovasChamadas([EnumeratorCancellation] CancellationToken ct)
{
    var vistas = (await Ativas(null, ct)).Select(c => c.Id).ToHashSet();
    while (!ct.IsCancellationRequested)
    {
        await Task.Delay(1000, ct);
        var ativas = await Ativas(null, ct);
        foreach (var chamada in ativas.Where(c => !vistas.Contains(c.Id)))
            yield return chamada;
        vistas = ativas.Select(c => c.Id).ToHashSet();
    }
}

app.MapPost("/api/v2/painel/chamada", async (Pedido pedido) =>
{
    var chamada = (await Ativas(pedido.Codigo)).FirstOrDefault();
    if (chamada == null)
        return Results.Text("null", "application/json");
    return Results.Json(new
    {
        senha = chamada.Senha, nome = chamada.Nome, mensagem = chamada.Mensagem, chamando = 1,
        sala = chamada.Sala, codigoPrioridade = chamada.Prioridade, path = "", path_sala = ""
    });
});

app.MapGet("/eventos", async (HttpContext contexto) =>
{
    var ct = contexto.RequestAborted;
    contexto.Response.ContentType = "text/event-stream";
    await contexto.Response.Body.FlushAsync(ct);
    await foreach (var chamada in NovasChamadas(ct))
    {
        var dados = JsonSerializer.Serialize(new { id = chamada.Id, protocolo = chamada.Atendimento, message = chamada.Texto, type = "chamada" }, json);
        await contexto.Response.WriteAsync($"data: {dados}\n\n", ct);
        await contexto.Response.Body.FlushAsync(ct);
    }
});

app.Map("/app/{chave}", async (HttpContext contexto) =>
{
    if (!contexto.WebSockets.IsWebSocketRequest)
    {
        contexto.Response.StatusCode = StatusCodes.Status400BadRequest;
        return;
    }
    var ct = contexto.RequestAborted;
    using var socket = await contexto.WebSockets.AcceptWebSocketAsync();
    var buffer = new byte[4096];
    var primeira = await socket.ReceiveAsync(buffer, ct);
    using (JsonDocument.Parse(buffer.AsMemory(0, primeira.Count))) { } // the client's app key and id
    await foreach (var chamada in NovasChamadas(ct))
    {
        var dados = JsonSerializer.SerializeToUtf8Bytes(new { type = "chamada", message = chamada.Texto }, json);
        await socket.SendAsync(dados, WebSocketMessageType.Text, true, ct);
    }
});

app.Run();

record Pedido(int Codigo);

record Chamada(int Id, int Atendimento, string Senha, int Prioridade, string Mensagem, string Sala, string Nome)
{
    public string Texto => $"{Nome} {Mensagem} {Sala}";
}
