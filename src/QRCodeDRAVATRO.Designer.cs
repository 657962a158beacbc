namespace DRAVATRO
{
    partial class QRCodeDRAVATRO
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
            this.tbSource = new System.Windows.Forms.TextBox();
            this.btnSource = new System.Windows.Forms.Button();
            this.lblMatrikel = new System.Windows.Forms.Label();
            this.lblAntal = new System.Windows.Forms.Label();
            this.lblAntalMedlemmar = new System.Windows.Forms.Label();
            this.gwFalt = new System.Windows.Forms.DataGridView();
            this.Valj = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Falt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbxInkluderaRubriker = new System.Windows.Forms.CheckBox();
            this.btnSkapaQRKoder = new System.Windows.Forms.Button();
            this.btnSkapaPdf = new System.Windows.Forms.Button();
            this.lblFromName = new System.Windows.Forms.Label();
            this.tbFromName = new System.Windows.Forms.TextBox();
            this.lblFromEpost = new System.Windows.Forms.Label();
            this.tbFromEpost = new System.Windows.Forms.TextBox();
            this.lblRubrik = new System.Windows.Forms.Label();
            this.tbRubrik = new System.Windows.Forms.TextBox();
            this.lblMeddelande = new System.Windows.Forms.Label();
            this.tbMeddelande = new System.Windows.Forms.TextBox();
            this.btnSkickaEpost = new System.Windows.Forms.Button();
            this.tbLogg = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.gwFalt)).BeginInit();
            this.SuspendLayout();
            // 
            // tbSource
            // 
            this.tbSource.Location = new System.Drawing.Point(92, 12);
            this.tbSource.Name = "tbSource";
            this.tbSource.Size = new System.Drawing.Size(614, 20);
            this.tbSource.TabIndex = 1;
            // 
            // btnSource
            // 
            this.btnSource.Location = new System.Drawing.Point(714, 12);
            this.btnSource.Name = "btnSource";
            this.btnSource.Size = new System.Drawing.Size(64, 20);
            this.btnSource.TabIndex = 2;
            this.btnSource.Text = "Källa";
            this.btnSource.UseVisualStyleBackColor = true;
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // lblMatrikel
            // 
            this.lblMatrikel.AutoSize = true;
            this.lblMatrikel.Location = new System.Drawing.Point(13, 15);
            this.lblMatrikel.Name = "lblMatrikel";
            this.lblMatrikel.Size = new System.Drawing.Size(44, 13);
            this.lblMatrikel.TabIndex = 0;
            this.lblMatrikel.Text = "Matrikel";
            // 
            // lblAntal
            // 
            this.lblAntal.AutoSize = true;
            this.lblAntal.Location = new System.Drawing.Point(13, 41);
            this.lblAntal.Name = "lblAntal";
            this.lblAntal.Size = new System.Drawing.Size(87, 13);
            this.lblAntal.TabIndex = 3;
            this.lblAntal.Text = "Antal medlemmar";
            // 
            // lblAntalMedlemmar
            // 
            this.lblAntalMedlemmar.AutoSize = true;
            this.lblAntalMedlemmar.Location = new System.Drawing.Point(106, 41);
            this.lblAntalMedlemmar.Name = "lblAntalMedlemmar";
            this.lblAntalMedlemmar.Size = new System.Drawing.Size(14, 13);
            this.lblAntalMedlemmar.TabIndex = 4;
            this.lblAntalMedlemmar.Text = "T";
            // 
            // gwFalt
            // 
            this.gwFalt.AllowUserToAddRows = false;
            this.gwFalt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gwFalt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Valj,
            this.Falt});
            this.gwFalt.Location = new System.Drawing.Point(16, 64);
            this.gwFalt.Name = "gwFalt";
            this.gwFalt.RowHeadersVisible = false;
            this.gwFalt.Size = new System.Drawing.Size(260, 300);
            this.gwFalt.TabIndex = 5;
            // 
            // Valj
            // 
            this.Valj.HeaderText = "Välj";
            this.Valj.Name = "Valj";
            this.Valj.Width = 50;
            // 
            // Falt
            // 
            this.Falt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Falt.HeaderText = "Fält";
            this.Falt.Name = "Falt";
            this.Falt.ReadOnly = true;
            // 
            // cbxInkluderaRubriker
            // 
            this.cbxInkluderaRubriker.AutoSize = true;
            this.cbxInkluderaRubriker.Location = new System.Drawing.Point(16, 372);
            this.cbxInkluderaRubriker.Name = "cbxInkluderaRubriker";
            this.cbxInkluderaRubriker.Size = new System.Drawing.Size(113, 17);
            this.cbxInkluderaRubriker.TabIndex = 6;
            this.cbxInkluderaRubriker.Text = "Inkludera rubriker";
            this.cbxInkluderaRubriker.UseVisualStyleBackColor = true;
            // 
            // btnSkapaQRKoder
            // 
            this.btnSkapaQRKoder.Location = new System.Drawing.Point(16, 398);
            this.btnSkapaQRKoder.Name = "btnSkapaQRKoder";
            this.btnSkapaQRKoder.Size = new System.Drawing.Size(120, 23);
            this.btnSkapaQRKoder.TabIndex = 7;
            this.btnSkapaQRKoder.Text = "Skapa QR-koder";
            this.btnSkapaQRKoder.UseVisualStyleBackColor = true;
            this.btnSkapaQRKoder.Click += new System.EventHandler(this.btnSkapaQRKoder_Click);
            // 
            // btnSkapaPdf
            // 
            this.btnSkapaPdf.Location = new System.Drawing.Point(156, 398);
            this.btnSkapaPdf.Name = "btnSkapaPdf";
            this.btnSkapaPdf.Size = new System.Drawing.Size(120, 23);
            this.btnSkapaPdf.TabIndex = 8;
            this.btnSkapaPdf.Text = "Skapa PDF";
            this.btnSkapaPdf.UseVisualStyleBackColor = true;
            this.btnSkapaPdf.Click += new System.EventHandler(this.btnSkapaPdf_Click);
            // 
            // lblFromName
            // 
            this.lblFromName.AutoSize = true;
            this.lblFromName.Location = new System.Drawing.Point(292, 67);
            this.lblFromName.Name = "lblFromName";
            this.lblFromName.Size = new System.Drawing.Size(55, 13);
            this.lblFromName.TabIndex = 9;
            this.lblFromName.Text = "Avsändare";
            // 
            // tbFromName
            // 
            this.tbFromName.Location = new System.Drawing.Point(400, 64);
            this.tbFromName.Name = "tbFromName";
            this.tbFromName.Size = new System.Drawing.Size(378, 20);
            this.tbFromName.TabIndex = 10;
            // 
            // lblFromEpost
            // 
            this.lblFromEpost.AutoSize = true;
            this.lblFromEpost.Location = new System.Drawing.Point(292, 93);
            this.lblFromEpost.Name = "lblFromEpost";
            this.lblFromEpost.Size = new System.Drawing.Size(92, 13);
            this.lblFromEpost.TabIndex = 11;
            this.lblFromEpost.Text = "Avsändarens epost";
            // 
            // tbFromEpost
            // 
            this.tbFromEpost.Location = new System.Drawing.Point(400, 90);
            this.tbFromEpost.Name = "tbFromEpost";
            this.tbFromEpost.Size = new System.Drawing.Size(378, 20);
            this.tbFromEpost.TabIndex = 12;
            // 
            // lblRubrik
            // 
            this.lblRubrik.AutoSize = true;
            this.lblRubrik.Location = new System.Drawing.Point(292, 119);
            this.lblRubrik.Name = "lblRubrik";
            this.lblRubrik.Size = new System.Drawing.Size(36, 13);
            this.lblRubrik.TabIndex = 13;
            this.lblRubrik.Text = "Rubrik";
            // 
            // tbRubrik
            // 
            this.tbRubrik.Location = new System.Drawing.Point(400, 116);
            this.tbRubrik.Name = "tbRubrik";
            this.tbRubrik.Size = new System.Drawing.Size(378, 20);
            this.tbRubrik.TabIndex = 14;
            // 
            // lblMeddelande
            // 
            this.lblMeddelande.AutoSize = true;
            this.lblMeddelande.Location = new System.Drawing.Point(292, 145);
            this.lblMeddelande.Name = "lblMeddelande";
            this.lblMeddelande.Size = new System.Drawing.Size(63, 13);
            this.lblMeddelande.TabIndex = 15;
            this.lblMeddelande.Text = "Meddelande";
            // 
            // tbMeddelande
            // 
            this.tbMeddelande.Location = new System.Drawing.Point(295, 164);
            this.tbMeddelande.Name = "tbMeddelande";
            this.tbMeddelande.Multiline = true;
            this.tbMeddelande.Size = new System.Drawing.Size(483, 200);
            this.tbMeddelande.TabIndex = 16;
            // 
            // btnSkickaEpost
            // 
            this.btnSkickaEpost.Location = new System.Drawing.Point(658, 398);
            this.btnSkickaEpost.Name = "btnSkickaEpost";
            this.btnSkickaEpost.Size = new System.Drawing.Size(120, 23);
            this.btnSkickaEpost.TabIndex = 17;
            this.btnSkickaEpost.Text = "Skicka epost";
            this.btnSkickaEpost.UseVisualStyleBackColor = true;
            this.btnSkickaEpost.Click += new System.EventHandler(this.btnSkickaEpost_Click);
            // 
            // tbLogg
            // 
            this.tbLogg.Location = new System.Drawing.Point(16, 430);
            this.tbLogg.Name = "tbLogg";
            this.tbLogg.Multiline = true;
            this.tbLogg.ReadOnly = true;
            this.tbLogg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLogg.Size = new System.Drawing.Size(762, 124);
            this.tbLogg.TabIndex = 18;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Excel|*.xlsx";
            // 
            // QRCodeDRAVATRO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 566);
            this.Controls.Add(this.tbLogg);
            this.Controls.Add(this.btnSkickaEpost);
            this.Controls.Add(this.tbMeddelande);
            this.Controls.Add(this.lblMeddelande);
            this.Controls.Add(this.tbRubrik);
            this.Controls.Add(this.lblRubrik);
            this.Controls.Add(this.tbFromEpost);
            this.Controls.Add(this.lblFromEpost);
            this.Controls.Add(this.tbFromName);
            this.Controls.Add(this.lblFromName);
            this.Controls.Add(this.btnSkapaPdf);
            this.Controls.Add(this.btnSkapaQRKoder);
            this.Controls.Add(this.cbxInkluderaRubriker);
            this.Controls.Add(this.gwFalt);
            this.Controls.Add(this.lblAntalMedlemmar);
            this.Controls.Add(this.lblAntal);
            this.Controls.Add(this.lblMatrikel);
            this.Controls.Add(this.btnSource);
            this.Controls.Add(this.tbSource);
            this.Name = "QRCodeDRAVATRO";
            this.Text = "QR-koder";
            ((System.ComponentModel.ISupportInitialize)(this.gwFalt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tbSource;
        private System.Windows.Forms.Button btnSource;
        private System.Windows.Forms.Label lblMatrikel;
        private System.Windows.Forms.Label lblAntal;
        private System.Windows.Forms.Label lblAntalMedlemmar;
        private System.Windows.Forms.DataGridView gwFalt;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Valj;
        private System.Windows.Forms.DataGridViewTextBoxColumn Falt;
        private System.Windows.Forms.CheckBox cbxInkluderaRubriker;
        private System.Windows.Forms.Button btnSkapaQRKoder;
        private System.Windows.Forms.Button btnSkapaPdf;
        private System.Windows.Forms.Label lblFromName;
        private System.Windows.Forms.TextBox tbFromName;
        private System.Windows.Forms.Label lblFromEpost;
        private System.Windows.Forms.TextBox tbFromEpost;
        private System.Windows.Forms.Label lblRubrik;
        private System.Windows.Forms.TextBox tbRubrik;
        private System.Windows.Forms.Label lblMeddelande;
        private System.Windows.Forms.TextBox tbMeddelande;
        private System.Windows.Forms.Button btnSkickaEpost;
        private System.Windows.Forms.TextBox tbLogg;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
