/*
 * Drives a queue-calling display: after a panel number is entered and the button pressed, it reads
 * the unit header from MySQL, lists the panel's calls and starts a worker that polls for pending
 * calls, announcing each one by speech and on the caller label. Calls also arrive through
 * ServiceEvent, whose event ids are stored via DataBaseManager after the current call is fetched
 * from a REST API into the shared rest field. The panel number, the _service flag and rest are
 * shared between the UI thread and these worker threads, so label and button changes made on
 * worker threads go through Control.Invoke.
 */
using ApiRest;
using static ApiRest.ClassRest;
using MaterialSkin;
using MaterialSkin.Controls;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Painel_Eletronico.Connection;
using Painel_Eletronico.DataBase;
using RestSharp;
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Speech.Synthesis;
using System.Threading.Tasks;

namespace Painel_Eletronico
{
    public partial class PainelEletronico : MaterialForm
    {
        /// <summary>
        /// Flipped by Status; the CheckBox loop keeps polling only while it is true, and it is read
        /// and written from more than one thread.
        /// </summary>
        public bool _service;
        public bool fullscreen;
        /// <summary>
        /// Set from the text box and used as the unit code in both SQL queries, as the API body, as
        /// the Soketi channel argument and as the panel number of saved calls.
        /// </summary>
        public int _numeroPainel;
        public int _numeroServico;
      
        public string nome;
        public string senha;
        public string mensagem;

        MaterialSkinManager skin;
        /// <summary>
        /// Last call deserialized by getData; it stays null until a request succeeds, and
        /// NovaChamada reads its fields right after waiting on getData.
        /// </summary>
        Chamada rest;
        DataBaseManager dataBaseManager;
        Soketi soketi;
        /// <summary>
        /// Created only on the first start, so a stop followed by a new start opens no second
        /// listener.
        /// </summary>
        ServiceEvent serviceEvent;
        public bool _atividade = true;
        public PainelEletronico()
        {
            InitializeComponent();
            dataBaseManager = new DataBaseManager();
            // The Soketi object gets this form but connects only when Status starts it.
            soketi = new Soketi(this);
            skin = MaterialSkinManager.Instance;
            skin.AddFormToManage(this);
            skin.Theme = MaterialSkinManager.Themes.DARK;
            skin.ColorScheme = new ColorScheme(
                Primary.Grey800, Primary.Grey900,
                Primary.Grey500, Accent.LightBlue200,
                TextShade.WHITE);

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            string versao = System.Windows.Forms.Application.ProductVersion;
            versionApp.Text = $"Versão {versao}";
        }


        private void button1_Click(object sender, EventArgs e)
        {
            // A non-numeric entry stops here, so no thread, query or request is started.
            if (!int.TryParse(numberPainel.Text, out int numero))
            {
                System.Windows.Forms.MessageBox.Show("Atenção é necessario preencher com uma numero de painel valido");
                return;
            }
            _numeroPainel = numero;
            // The header query and Status get their own threads because Status can block in the
            // CheckBox polling loop, which would freeze the form on the UI thread.
            Thread thread1 = new Thread(AtualizarPainel);
            thread1.Start();
            Thread thread = new Thread(Status);
            thread.Start();
            button1.Text = "Processando";
            CarregarRegistros();
            // The returned task is not awaited, so the click handler ends while the request is
            // still running.
            getData();

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            realTime.Text = DateTime.Now.ToString("HH:mm:ss");
        }


        public void CarregarRegistros()
        {
            DataTable data;

            try
            {
                DataBases dataBases = new DataBases();
                data = dataBases.GetPainel(_numeroPainel);
                var dbConnection = Conexao.GetConexao();
            

                if (data != null)
                {
                    // Clear runs on the calling thread; Invoke then adds the rows on the UI thread
                    // and returns only once they are all added.
                    this.listViewLastCall.Items.Clear();
                    this.listViewLastCall.Invoke(
                         (MethodInvoker)delegate ()
                         {
                             //Utilizar o For para visualizar as linhas
                             for (int i = 0; i < data.Rows.Count; i++)
                             {
                                 //Armazenar a linha atual num objeto DataRow
                                 DataRow row = data.Rows[i];
                                 // Deleted rows add no item but are still written to the console.
                                 if (row.RowState != DataRowState.Deleted)
                                 {
                                     // The item fills three columns in this order: senha, nome,
                                     // status.
                                     ListViewItem item = new ListViewItem(row["senha"].ToString());
                                     item.SubItems.Add(row["nome"].ToString());
                                     item.SubItems.Add(row["status"].ToString());
                                     this.listViewLastCall.Items.Add(item);
                                 }
                                 Console.WriteLine("Registro listado {0}", row["senha"]);
                             }
                         }
                     );

                }
                dbConnection.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Encontramos um erro:" + ex.Message);
                return;
            }


        }
        public void CheckBox()
        {
            DataBases dataBases = new DataBases();
            // Each pass asks CheckIn for pending calls; for a count of 2 it announces once,
            // refreshes rest and pauses 6 seconds before asking again, while a count of 0 loops
            // again at once.
            while (_service)
            {
                int numeroFila = dataBases.CheckIn(_numeroPainel);
                if (numeroFila > 0)
                {
                    Chamar();
                    getData();
                    Thread.Sleep(6000);
                }
            }
        }
        public void Chamar()
        {

            string Nome = "";
            string mensagem = "";

            var dbConnection = Conexao.GetConexao();
            var dbCommand = Conexao.GetComando(dbConnection);
            dbCommand.CommandType = CommandType.Text;
            // LIMIT 1 means one flagged call from today's rows for this unit is announced per
            // pass.
            dbCommand.CommandText = "SELECT CONCAT(c.nome,' ',a.mensagem,' ',COALESCE(sala,' Sala de Atendimento')) as mensagem, c.nome as nome from painel a  INNER JOIN atendimento  b on b.id=a.codigoAtendimento INNER JOIN pessoas c on c.id=b.codigoPessoa where  chamando='true' and a.codigoUnidade=@codigoUnidade and  date_format(a.created_at,'%Y-%m-%d') = DATE(NOW())  limit 1";
            dbCommand.Parameters.Add(new MySqlParameter("@codigoUnidade", this._numeroPainel));
            DbDataReader reader = dbCommand.ExecuteReader();

            // If no row matches, Nome and mensagem stay empty, so the label is blanked and an
            // empty string is passed to the synthesizer. A NULL column is read as empty too.
            if (reader.Read())
            {
                Nome = reader["nome"].ToString();
                mensagem = reader["mensagem"].ToString();
            }
            dbConnection.Close();
            SpeechSynthesizer speechSynthesizer = new SpeechSynthesizer();
            // SpeakAsync returns without waiting, so the label changes while the message is still
            // being spoken.
            speechSynthesizer.SpeakAsync(mensagem);
            this.chamador.Invoke(
                 (MethodInvoker)delegate ()
                 {
                     this.chamador.Text = Nome;
                 }
             );
        }

        private delegate void AtualizaStatus(String v);

        public void StatusDoPainel(string status)
        {
            this.statusPainel.Invoke(
                 (MethodInvoker)delegate ()
                 {
                     this.statusPainel.Text = status;
                 }
             );
        }


        /// <summary>
        /// Each call flips the service: from stopped it starts and then blocks in CheckBox, and a
        /// later call sets _service to false, which ends that earlier loop; the stopping call's own
        /// CheckBox returns at once.
        /// </summary>
        public void Status()
        {
            if (_service)
            {
                _service = false;

                button1.Invoke(
                    (MethodInvoker)delegate ()
                    {
                        button1.Text = "Parado";
                    }
                );
            }
            else
            {
                _service = true;
                button1.Invoke(

                   (MethodInvoker)delegate ()
                   {
                       button1.Text = "Processando...";
                   }
               );
                if (serviceEvent == null)
                {
                    // The task from StartListening is discarded and runs with
                    // CancellationToken.None, so nothing here stops it.
                    serviceEvent = new ServiceEvent(ConfigurationManager.AppSettings["EventosUrl"], NovaChamada);
                    _ = serviceEvent.StartListening(CancellationToken.None);
                    soketi.Start(ConfigurationManager.AppSettings["SoketiUrl"], _numeroPainel.ToString());
                }
            }
            CheckBox();
        }

        /// <summary>
        /// Recebe o id (painel.id) de cada evento: guarda a chamada na fila local, se ainda não
        /// estiver lá, e carrega de novo a lista de últimas chamadas.
        /// </summary>
        public void NovaChamada(string id)
        {
            // int.Parse throws for an id that is not a whole number, before anything is saved.
            int codigoPainel = int.Parse(id);
            // A count of 0 means the id is not yet stored locally, so an event repeated for the
            // same id is saved once.
            if (dataBaseManager.CheckPainel(codigoPainel) == 0)
            {
                // Wait blocks this thread until getData has put the current call in rest; the
                // saved order is one past the highest from GetOrdem.
                getData().Wait();
                dataBaseManager.SavePainel(codigoPainel, _numeroPainel, 0, rest.senha, rest.nome, rest.sala, dataBaseManager.GetOrdem() + 1, rest.path, rest.path_sala);
            }
            // CarregarRegistros touches the list directly, so it is run on the UI thread through
            // this.Invoke.
            this.Invoke((MethodInvoker)delegate () { CarregarRegistros(); });
        }

        public void AtualizarPainel()
        {

            var dbConnection = Conexao.GetConexao();
            var dbCommand = Conexao.GetComando(dbConnection);
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = "SELECT * from impressao_unidade  where   id=@codigoUnidade";
            dbCommand.Parameters.Add(new MySqlParameter("@codigoUnidade", this._numeroPainel));
            DbDataReader reader = dbCommand.ExecuteReader();

            // Invoke blocks until each delegate has run, so the reader is still open and on this
            // row when the labels read from it.
            if (reader.Read())
            {
                this.nameMunicipio.Invoke(

                    (MethodInvoker)delegate ()
                    {
                        this.nameMunicipio.Text = (string)reader["nomeEmpresa"];
                    }
                );
                this.nomeUnidade.Invoke(

                  (MethodInvoker)delegate ()
                  {
                      this.nomeUnidade.Text = (string)reader["header"];
                  }
              );

            }
            dbConnection.Close();
        }

        public async Task getData()
        {
            Console.WriteLine("Iniciando leitura rest");
            // When the ApiUrl setting is absent, the fixed address after ?? is used.
            var client = new RestClient(ConfigurationManager.AppSettings["ApiUrl"] ?? "https://api.servico.example/api/");
            var request = new RestRequest("v2/painel/chamada", Method.Post);
            request.AddJsonBody(new
            {
                codigo = _numeroPainel

            });
            var response = await client.ExecuteAsync(request);

            // On failure rest, nome, senha and mensagem keep the values of the last successful
            // call.
            if (response.IsSuccessful)
            {
                // A resposta da API está disponível no campo response.Content
                string jsonResponse = response.Content;
                rest = JsonConvert.DeserializeObject<Chamada>(jsonResponse);
                // A body of null deserializes to null, leaving the old values in place; the
                // message box is still shown.
                if (rest != null)
                {

                    nome = rest.nome;
                    senha = rest.senha;
                    mensagem = rest.mensagem;
                }
                System.Windows.Forms.MessageBox.Show(String.Format("nome {0} ", nome));
                Console.WriteLine("nome {0} {1}", nome, senha);
            }
            else
            {
                // Houve um erro na requisição.
                Console.WriteLine("Erro na requisição: " + response.StatusCode);
                Console.WriteLine("Mensagem de erro: " + response.ErrorMessage);
            }


        }
    




        private void GoFullscreen()
        {
            // When fullscreen is true the window becomes borderless and covers the primary screen;
            // otherwise it is maximized with a normal border.
            if (this.fullscreen)
            {
                // Leaving the maximized state first lets the window take the screen bounds set two
                // lines below.
                this.WindowState = FormWindowState.Normal;
                this.FormBorderStyle = FormBorderStyle.None;
                this.Bounds = Screen.PrimaryScreen!.Bounds;

            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }

        }

        private void fullScreen_Click(object sender, EventArgs e)
        {
            // The button only flips the flag; GoFullscreen then applies the matching window state.
            if (this.fullscreen)
            {
                this.fullscreen = false;
            }
            else
            {
                this.fullscreen = true;
            }
            GoFullscreen();
        }
    }
}
