namespace Painel_Eletronico
{
    partial class PainelEletronico
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PainelEletronico));
            panel1 = new System.Windows.Forms.Panel();
            nomeUnidade = new System.Windows.Forms.Label();
            nameMunicipio = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            realTime = new System.Windows.Forms.Label();
            rodape = new System.Windows.Forms.Panel();
            versionApp = new System.Windows.Forms.Label();
            statusPainel = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            fullScreen = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            numberPainel = new System.Windows.Forms.TextBox();
            panel2 = new System.Windows.Forms.Panel();
            panel6 = new System.Windows.Forms.Panel();
            panel4 = new System.Windows.Forms.Panel();
            listViewLastCall = new MaterialSkin.Controls.MaterialListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            panel5 = new System.Windows.Forms.Panel();
            chamador = new System.Windows.Forms.Label();
            timer1 = new System.Windows.Forms.Timer(components);
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            rodape.SuspendLayout();
            panel2.SuspendLayout();
            panel4.SuspendLayout();
            panel5.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            panel1.Controls.Add(nomeUnidade);
            panel1.Controls.Add(nameMunicipio);
            panel1.Controls.Add(panel3);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(3, 64);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(903, 86);
            panel1.TabIndex = 0;
            // 
            // nomeUnidade
            // 
            nomeUnidade.Anchor = System.Windows.Forms.AnchorStyles.None;
            nomeUnidade.AutoSize = true;
            nomeUnidade.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            nomeUnidade.ForeColor = System.Drawing.Color.Transparent;
            nomeUnidade.Location = new System.Drawing.Point(288, 58);
            nomeUnidade.Name = "nomeUnidade";
            nomeUnidade.Size = new System.Drawing.Size(162, 25);
            nomeUnidade.TabIndex = 1;
            nomeUnidade.Text = "Unidade Principal";
            // 
            // nameMunicipio
            // 
            nameMunicipio.Anchor = System.Windows.Forms.AnchorStyles.None;
            nameMunicipio.AutoSize = true;
            nameMunicipio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            nameMunicipio.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            nameMunicipio.ForeColor = System.Drawing.Color.Transparent;
            nameMunicipio.Location = new System.Drawing.Point(172, 9);
            nameMunicipio.Name = "nameMunicipio";
            nameMunicipio.Size = new System.Drawing.Size(442, 37);
            nameMunicipio.TabIndex = 0;
            nameMunicipio.Text = "Orgao Exemplo - XX";
            nameMunicipio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            panel3.Controls.Add(realTime);
            panel3.Dock = System.Windows.Forms.DockStyle.Right;
            panel3.Location = new System.Drawing.Point(716, 0);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(187, 86);
            panel3.TabIndex = 0;
            // 
            // realTime
            // 
            realTime.AutoSize = true;
            realTime.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            realTime.ForeColor = System.Drawing.Color.Transparent;
            realTime.Location = new System.Drawing.Point(27, 9);
            realTime.Name = "realTime";
            realTime.Size = new System.Drawing.Size(119, 37);
            realTime.TabIndex = 0;
            realTime.Text = "00:00:00";
            realTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rodape
            // 
            rodape.BackColor = System.Drawing.Color.DarkGray;
            rodape.Controls.Add(versionApp);
            rodape.Controls.Add(statusPainel);
            rodape.Controls.Add(label2);
            rodape.Controls.Add(fullScreen);
            rodape.Controls.Add(label1);
            rodape.Controls.Add(button1);
            rodape.Controls.Add(numberPainel);
            rodape.Dock = System.Windows.Forms.DockStyle.Bottom;
            rodape.Location = new System.Drawing.Point(3, 557);
            rodape.Name = "rodape";
            rodape.Size = new System.Drawing.Size(903, 52);
            rodape.TabIndex = 1;
            // 
            // versionApp
            // 
            versionApp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            versionApp.AutoSize = true;
            versionApp.ForeColor = System.Drawing.Color.Transparent;
            versionApp.Location = new System.Drawing.Point(809, 34);
            versionApp.Name = "versionApp";
            versionApp.Size = new System.Drawing.Size(68, 15);
            versionApp.TabIndex = 4;
            versionApp.Text = "Versão 1.0.0";
            // 
            // statusPainel
            // 
            statusPainel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            statusPainel.AutoEllipsis = true;
            statusPainel.ForeColor = System.Drawing.Color.Transparent;
            statusPainel.Location = new System.Drawing.Point(35, 32);
            statusPainel.Name = "statusPainel";
            statusPainel.Size = new System.Drawing.Size(480, 15);
            statusPainel.TabIndex = 5;
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.ForeColor = System.Drawing.Color.Transparent;
            label2.Location = new System.Drawing.Point(532, 32);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(271, 15);
            label2.TabIndex = 3;
            label2.Text = "Fornecedora Exemplo S.A.";
            // 
            // fullScreen
            // 
            fullScreen.BackColor = System.Drawing.Color.Transparent;
            fullScreen.BackgroundImage = (System.Drawing.Image)resources.GetObject("fullScreen.BackgroundImage");
            fullScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            fullScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            fullScreen.ForeColor = System.Drawing.Color.Transparent;
            fullScreen.Location = new System.Drawing.Point(3, 29);
            fullScreen.Name = "fullScreen";
            fullScreen.Size = new System.Drawing.Size(26, 20);
            fullScreen.TabIndex = 2;
            fullScreen.UseVisualStyleBackColor = false;
            fullScreen.Click += fullScreen_Click;
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label1.AutoSize = true;
            label1.ForeColor = System.Drawing.Color.Transparent;
            label1.Location = new System.Drawing.Point(568, 8);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(106, 15);
            label1.TabIndex = 1;
            label1.Text = "Numero do painel:";
            // 
            // button1
            // 
            button1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            button1.BackColor = System.Drawing.Color.Teal;
            button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button1.ForeColor = System.Drawing.Color.Transparent;
            button1.Location = new System.Drawing.Point(799, 5);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(94, 23);
            button1.TabIndex = 0;
            button1.Text = "Processar";
            button1.UseVisualStyleBackColor = false;
            button1.Click += button1_Click;
            // 
            // numberPainel
            // 
            numberPainel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            numberPainel.Location = new System.Drawing.Point(696, 5);
            numberPainel.Name = "numberPainel";
            numberPainel.Size = new System.Drawing.Size(97, 23);
            numberPainel.TabIndex = 0;
            numberPainel.TextChanged += textBox1_TextChanged;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.DarkGray;
            panel2.Controls.Add(panel6);
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(panel5);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(3, 150);
            panel2.Name = "panel2";
            panel2.Padding = new System.Windows.Forms.Padding(10);
            panel2.Size = new System.Drawing.Size(903, 407);
            panel2.TabIndex = 2;
            // 
            // panel6
            // 
            panel6.BackColor = System.Drawing.Color.DarkGray;
            panel6.Dock = System.Windows.Forms.DockStyle.Left;
            panel6.Location = new System.Drawing.Point(10, 69);
            panel6.Name = "panel6";
            panel6.Size = new System.Drawing.Size(355, 328);
            panel6.TabIndex = 4;
            // 
            // panel4
            // 
            panel4.BackColor = System.Drawing.Color.DarkGray;
            panel4.Controls.Add(listViewLastCall);
            panel4.Dock = System.Windows.Forms.DockStyle.Right;
            panel4.ImeMode = System.Windows.Forms.ImeMode.On;
            panel4.Location = new System.Drawing.Point(449, 69);
            panel4.Name = "panel4";
            panel4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            panel4.Size = new System.Drawing.Size(444, 328);
            panel4.TabIndex = 3;
            // 
            // listViewLastCall
            // 
            listViewLastCall.AutoSizeTable = false;
            listViewLastCall.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            listViewLastCall.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listViewLastCall.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4 });
            listViewLastCall.Depth = 0;
            listViewLastCall.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewLastCall.FullRowSelect = true;
            listViewLastCall.Location = new System.Drawing.Point(0, 0);
            listViewLastCall.MinimumSize = new System.Drawing.Size(200, 100);
            listViewLastCall.MouseLocation = new System.Drawing.Point(-1, -1);
            listViewLastCall.MouseState = MaterialSkin.MouseState.OUT;
            listViewLastCall.Name = "listViewLastCall";
            listViewLastCall.OwnerDraw = true;
            listViewLastCall.Size = new System.Drawing.Size(444, 328);
            listViewLastCall.TabIndex = 0;
            listViewLastCall.UseCompatibleStateImageBehavior = false;
            listViewLastCall.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Senha";
            columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Usuario";
            columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Data";
            columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "Status";
            columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            columnHeader4.Width = 100;
            // 
            // panel5
            // 
            panel5.BackColor = System.Drawing.SystemColors.ControlDark;
            panel5.Controls.Add(chamador);
            panel5.Dock = System.Windows.Forms.DockStyle.Top;
            panel5.Location = new System.Drawing.Point(10, 10);
            panel5.Name = "panel5";
            panel5.Padding = new System.Windows.Forms.Padding(10);
            panel5.Size = new System.Drawing.Size(883, 59);
            panel5.TabIndex = 1;
            // 
            // chamador
            // 
            chamador.Anchor = System.Windows.Forms.AnchorStyles.None;
            chamador.AutoSize = true;
            chamador.Font = new System.Drawing.Font("Tahoma", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chamador.ForeColor = System.Drawing.Color.Transparent;
            chamador.Location = new System.Drawing.Point(278, 10);
            chamador.Name = "chamador";
            chamador.Size = new System.Drawing.Size(184, 42);
            chamador.TabIndex = 0;
            chamador.Text = "Bem Vindo";
            chamador.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timer1
            // 
            timer1.Enabled = true;
            timer1.Tick += timer1_Tick;
            // 
            // PainelEletronico
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkGray;
            ClientSize = new System.Drawing.Size(909, 612);
            Controls.Add(panel2);
            Controls.Add(rodape);
            Controls.Add(panel1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "PainelEletronico";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Painel Eletronico";
            Load += Form1_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            rodape.ResumeLayout(false);
            rodape.PerformLayout();
            panel2.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel rodape;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox numberPainel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label nameMunicipio;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label realTime;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label chamador;
        private System.Windows.Forms.Label nomeUnidade;
        private System.Windows.Forms.Button fullScreen;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label versionApp;
        private System.Windows.Forms.Label statusPainel;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel4;
        private MaterialSkin.Controls.MaterialListView listViewLastCall;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
    }
}
