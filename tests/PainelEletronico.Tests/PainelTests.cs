/*
 * Drives the panel form end to end on its own UI thread through Tela: typing into numberPainel,
 * clicking, then polling labels and the list until they show what the MariaDB rows written by
 * Banco predict. Each test that writes rows uses its own unit number, so the rows one test clears
 * and writes don't reach another. Speech is checked through standard output, where the speech
 * synthesizer used here writes its text, and an event stream is served by Fluxo on port 5099.
 */
using System.Text.RegularExpressions;
using Painel_Eletronico;
using Painel_Eletronico.DataBase;

namespace PainelEletronico.Tests
{
    /// <summary>What the panel does, through the form as the program runs it, against MariaDB and the stand-ins.</summary>
    public class PainelTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty local
        /// SQLite folder.
        /// </summary>
        public PainelTests()
        {
            Tela.PastaLocalNova();
        }

        [Fact]
        public void Abre_com_recursos_versao_e_relogio()
        {
            // The version label is blanked before the form runs, so the assertion below shows the
            // form writes the version itself after construction.
            var form = Tela.Abrir(f => Tela.Controle<Label>(f, "versionApp").Text = "");
            Assert.NotNull(form.Icon);
            Assert.NotNull(Tela.Controle<Button>(form, "fullScreen").BackgroundImage);
            Assert.Equal("Versão 1.0.0", Tela.Texto(Tela.Controle<Label>(form, "versionApp")));
            var relogio = Tela.Controle<Label>(form, "realTime");
            // Polled until the clock reads like 14:05:09, two digits each for hours, minutes and
            // seconds.
            Tela.Esperar(() => Regex.IsMatch(Tela.Texto(relogio), @"^\d\d:\d\d:\d\d$"));
            Tela.Fechar(form);
        }

        [Fact]
        public void Processar_exige_numero_e_preenche_cabecalho_lista_e_status()
        {
            Banco.Unidade(901, "Prefeitura Teste", "Unidade Norte");
            Banco.Chamada(901, "Ana Teste", 2, 7, false);
            Banco.Chamada(901, "Bruno Teste", 1, 12, false);
            var form = Tela.Abrir();
            var botao = Tela.Controle<Button>(form, "button1");

            // An empty or non-numeric unit must show exactly one message box and leave the button
            // at Processar.
            foreach (var texto in new[] { "", "abc" })
            {
                form.Invoke((MethodInvoker)(() => Tela.Controle<TextBox>(form, "numberPainel").Text = texto));
                Tela.Clicar(botao);
                Tela.Esperar(() => Tela.FecharMensagens() == 1);
                Assert.Equal("Processar", Tela.Texto(botao));
            }

            form.Invoke((MethodInvoker)(() => Tela.Controle<TextBox>(form, "numberPainel").Text = "901"));
            Tela.Clicar(botao);
            var lista = Tela.Controle<ListView>(form, "listViewLastCall");
            Tela.Esperar(() => Tela.Texto(Tela.Controle<Label>(form, "nomeUnidade")) == "Unidade Norte" && (int)form.Invoke((Func<int>)(() => lista.Items.Count)) == 2);
            Assert.Equal("Prefeitura Teste", Tela.Texto(Tela.Controle<Label>(form, "nameMunicipio")));
            var linhas = (string[])form.Invoke((Func<string[]>)(() => lista.Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray()));
            // Newest call first; the senha is padded to three digits and prefixed by priority, so
            // priority 1 with 12 gives NOR-012 and priority 2 with 7 gives MED-007, and calls not
            // active read Finalizado.
            Assert.Equal(new[] { "NOR-012|Bruno Teste|Finalizado", "MED-007|Ana Teste|Finalizado" }, linhas);
            // After a valid unit the form also opens a WebSocket connection and reports it in the
            // status label.
            Tela.Esperar(() => Tela.Texto(Tela.Controle<Label>(form, "statusPainel")).StartsWith("Conexão WebSocket aberta"));
            Tela.Fechar(form);
        }

        [Fact]
        public void Chamada_ativa_e_mostrada_e_falada_e_segundo_clique_para()
        {
            Banco.Unidade(902);
            int id = Banco.Chamada(902, "Carla Teste", 3, 4, true, "Sala 9");
            var saida = new StringWriter();
            var original = Console.Out;
            // Synchronized because the text to speak is written from the form's threads while this
            // test thread reads it.
            Console.SetOut(TextWriter.Synchronized(saida));
            // The event stream of the test settings: the call turned active.
            using (new Fluxo(5099, Fluxo.Enviar($"data: {{\"id\": {id}}}\n\n", false)))
            try
            {
                var form = Tela.Abrir();
                var botao = Tela.Controle<Button>(form, "button1");
                form.Invoke((MethodInvoker)(() => Tela.Controle<TextBox>(form, "numberPainel").Text = "902"));
                Tela.Clicar(botao);
                // The event carries the call's painel id; from it the form shows the caller,
                // speaks and stores the call in the local queue.
                Tela.Esperar(() => Tela.Texto(Tela.Controle<Label>(form, "chamador")) == "Carla Teste");
                // Name, the message 'compareça à' that Banco.Chamada writes, and the room, joined
                // by spaces.
                Tela.Esperar(() => saida.ToString().Contains("Carla Teste compareça à Sala 9"));
                Assert.Equal("Processando...", Tela.Texto(botao));
                Tela.Esperar(() => new DataBaseManager().CheckPainel(id) == 1);

                // A second click stops the service: the button reads Parado and _service turns
                // false.
                Tela.Clicar(botao);
                Tela.Esperar(() => Tela.Texto(botao) == "Parado");
                Assert.False(form._service);
                Tela.Fechar(form);
            }
            finally
            {
                // Restored even when an assertion fails, so later tests don't write into this
                // test's writer.
                Console.SetOut(original);
            }
        }

        [Fact]
        public void GetData_le_a_chamada_da_api()
        {
            Banco.Unidade(903);
            Banco.Chamada(903, "Davi Teste", 1, 15, true);
            var form = Tela.Abrir();
            form._numeroPainel = 903;
            // getData runs on a pool thread and is awaited through Esperar, which closes any
            // message box shown meanwhile.
            var tarefa = Task.Run(() => form.getData());
            Tela.Esperar(() => tarefa.IsCompleted);
            Assert.Equal("Davi Teste", form.nome);
            // The API gives the senha as the bare number 15, not the NOR-015 that the list shows.
            Assert.Equal("15", form.senha);
            Tela.Fechar(form);
        }

        [Fact]
        public void Tela_cheia_liga_e_desliga()
        {
            var form = Tela.Abrir();
            var botao = Tela.Controle<Button>(form, "fullScreen");
            Tela.Clicar(botao);
            // Full screen means no border and bounds equal to the whole primary screen.
            Tela.Esperar(() => (bool)form.Invoke((Func<bool>)(() => form.FormBorderStyle == FormBorderStyle.None && form.Bounds == Screen.PrimaryScreen.Bounds)));
            Tela.Clicar(botao);
            Tela.Esperar(() => (bool)form.Invoke((Func<bool>)(() => form.FormBorderStyle == FormBorderStyle.Sizable))); // no window manager under Xvfb: Maximized is not kept
            Tela.Fechar(form);
        }
    }
}
