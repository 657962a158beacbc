namespace DRAVATRO
{
    partial class Turordningslistor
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
            this.btnMatrikel = new System.Windows.Forms.Button();
            this.gwMedlemmar = new System.Windows.Forms.DataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gwFalt = new System.Windows.Forms.DataGridView();
            this.Valj = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Falt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tbFiltrera = new System.Windows.Forms.TextBox();
            this.lblFiltrera = new System.Windows.Forms.Label();
            this.lblMatrikel = new System.Windows.Forms.Label();
            this.btnSkapaTurordningslista = new System.Windows.Forms.Button();
            this.lblAntal = new System.Windows.Forms.Label();
            this.lblAntalFiltrerade = new System.Windows.Forms.Label();
            this.lblTeckningslista = new System.Windows.Forms.Label();
            this.tbTeckningslista = new System.Windows.Forms.TextBox();
            this.btnTeckningslista = new System.Windows.Forms.Button();
            this.teckningslistaFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.cbxSlamkrypare = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gwMedlemmar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwFalt)).BeginInit();
            this.SuspendLayout();
            // 
            // tbSource
            // 
            this.tbSource.Location = new System.Drawing.Point(92, 12);
            this.tbSource.Name = "tbSource";
            this.tbSource.Size = new System.Drawing.Size(614, 20);
            this.tbSource.TabIndex = 4;
            // 
            // btnMatrikel
            // 
            this.btnMatrikel.Location = new System.Drawing.Point(714, 12);
            this.btnMatrikel.Name = "btnMatrikel";
            this.btnMatrikel.Size = new System.Drawing.Size(64, 20);
            this.btnMatrikel.TabIndex = 3;
            this.btnMatrikel.Text = "Källa";
            this.btnMatrikel.UseVisualStyleBackColor = true;
            this.btnMatrikel.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // gwMedlemmar
            // 
            this.gwMedlemmar.AllowUserToAddRows = false;
            this.gwMedlemmar.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gwMedlemmar.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column1,
            this.Column2});
            this.gwMedlemmar.Location = new System.Drawing.Point(16, 89);
            this.gwMedlemmar.Name = "gwMedlemmar";
            this.gwMedlemmar.RowHeadersVisible = false;
            this.gwMedlemmar.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gwMedlemmar.Size = new System.Drawing.Size(550, 403);
            this.gwMedlemmar.TabIndex = 5;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Datum";
            this.Column3.Name = "Column3";
            this.Column3.Width = 120;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Medlemsnr";
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Namn";
            this.Column2.Name = "Column2";
            // 
            // gwFalt
            // 
            this.gwFalt.AllowUserToAddRows = false;
            this.gwFalt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gwFalt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Valj,
            this.Falt});
            this.gwFalt.Location = new System.Drawing.Point(581, 89);
            this.gwFalt.Name = "gwFalt";
            this.gwFalt.RowHeadersVisible = false;
            this.gwFalt.Size = new System.Drawing.Size(260, 403);
            this.gwFalt.TabIndex = 6;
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
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Excel|*.xlsx";
            // 
            // tbFiltrera
            // 
            this.tbFiltrera.Location = new System.Drawing.Point(76, 503);
            this.tbFiltrera.Name = "tbFiltrera";
            this.tbFiltrera.Size = new System.Drawing.Size(277, 20);
            this.tbFiltrera.TabIndex = 7;
            // 
            // lblFiltrera
            // 
            this.lblFiltrera.AutoSize = true;
            this.lblFiltrera.Location = new System.Drawing.Point(8, 506);
            this.lblFiltrera.Name = "lblFiltrera";
            this.lblFiltrera.Size = new System.Drawing.Size(38, 13);
            this.lblFiltrera.TabIndex = 8;
            this.lblFiltrera.Text = "Filtrera";
            // 
            // lblMatrikel
            // 
            this.lblMatrikel.AutoSize = true;
            this.lblMatrikel.Location = new System.Drawing.Point(13, 19);
            this.lblMatrikel.Name = "lblMatrikel";
            this.lblMatrikel.Size = new System.Drawing.Size(44, 13);
            this.lblMatrikel.TabIndex = 9;
            this.lblMatrikel.Text = "Matrikel";
            // 
            // btnSkapaTurordningslista
            // 
            this.btnSkapaTurordningslista.Location = new System.Drawing.Point(695, 503);
            this.btnSkapaTurordningslista.Name = "btnSkapaTurordningslista";
            this.btnSkapaTurordningslista.Size = new System.Drawing.Size(146, 23);
            this.btnSkapaTurordningslista.TabIndex = 10;
            this.btnSkapaTurordningslista.Text = "Skapa turordningslista";
            this.btnSkapaTurordningslista.UseVisualStyleBackColor = true;
            this.btnSkapaTurordningslista.Click += new System.EventHandler(this.btnSkapTurordningslista_Click);
            // 
            // lblAntal
            // 
            this.lblAntal.AutoSize = true;
            this.lblAntal.Location = new System.Drawing.Point(379, 506);
            this.lblAntal.Name = "lblAntal";
            this.lblAntal.Size = new System.Drawing.Size(31, 13);
            this.lblAntal.TabIndex = 27;
            this.lblAntal.Text = "Antal";
            // 
            // lblAntalFiltrerade
            // 
            this.lblAntalFiltrerade.AutoSize = true;
            this.lblAntalFiltrerade.Location = new System.Drawing.Point(413, 506);
            this.lblAntalFiltrerade.Name = "lblAntalFiltrerade";
            this.lblAntalFiltrerade.Size = new System.Drawing.Size(14, 13);
            this.lblAntalFiltrerade.TabIndex = 28;
            this.lblAntalFiltrerade.Text = "T";
            // 
            // lblTeckningslista
            // 
            this.lblTeckningslista.AutoSize = true;
            this.lblTeckningslista.Location = new System.Drawing.Point(13, 45);
            this.lblTeckningslista.Name = "lblTeckningslista";
            this.lblTeckningslista.Size = new System.Drawing.Size(75, 13);
            this.lblTeckningslista.TabIndex = 31;
            this.lblTeckningslista.Text = "Teckningslista";
            // 
            // tbTeckningslista
            // 
            this.tbTeckningslista.Location = new System.Drawing.Point(92, 38);
            this.tbTeckningslista.Name = "tbTeckningslista";
            this.tbTeckningslista.Size = new System.Drawing.Size(614, 20);
            this.tbTeckningslista.TabIndex = 30;
            // 
            // btnTeckningslista
            // 
            this.btnTeckningslista.Location = new System.Drawing.Point(714, 38);
            this.btnTeckningslista.Name = "btnTeckningslista";
            this.btnTeckningslista.Size = new System.Drawing.Size(64, 20);
            this.btnTeckningslista.TabIndex = 29;
            this.btnTeckningslista.Text = "Källa";
            this.btnTeckningslista.UseVisualStyleBackColor = true;
            this.btnTeckningslista.Click += new System.EventHandler(this.btnTeckningslista_Click);
            // 
            // teckningslistaFileDialog
            // 
            this.teckningslistaFileDialog.Filter = "CSV|*.csv";
            // 
            // cbxSlamkrypare
            // 
            this.cbxSlamkrypare.AutoSize = true;
            this.cbxSlamkrypare.Checked = true;
            this.cbxSlamkrypare.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxSlamkrypare.Location = new System.Drawing.Point(92, 64);
            this.cbxSlamkrypare.Name = "cbxSlamkrypare";
            this.cbxSlamkrypare.Size = new System.Drawing.Size(84, 17);
            this.cbxSlamkrypare.TabIndex = 32;
            this.cbxSlamkrypare.Text = "Slamkrypare";
            this.cbxSlamkrypare.UseVisualStyleBackColor = true;
            // 
            // Turordningslistor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(858, 539);
            this.Controls.Add(this.cbxSlamkrypare);
            this.Controls.Add(this.lblTeckningslista);
            this.Controls.Add(this.tbTeckningslista);
            this.Controls.Add(this.btnTeckningslista);
            this.Controls.Add(this.lblAntalFiltrerade);
            this.Controls.Add(this.lblAntal);
            this.Controls.Add(this.btnSkapaTurordningslista);
            this.Controls.Add(this.lblMatrikel);
            this.Controls.Add(this.lblFiltrera);
            this.Controls.Add(this.tbFiltrera);
            this.Controls.Add(this.gwFalt);
            this.Controls.Add(this.gwMedlemmar);
            this.Controls.Add(this.tbSource);
            this.Controls.Add(this.btnMatrikel);
            this.Name = "Turordningslistor";
            this.Text = "Skapa turordningslista";
            ((System.ComponentModel.ISupportInitialize)(this.gwMedlemmar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwFalt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tbSource;
        private System.Windows.Forms.Button btnMatrikel;
        private System.Windows.Forms.DataGridView gwMedlemmar;
        private System.Windows.Forms.DataGridView gwFalt;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Valj;
        private System.Windows.Forms.DataGridViewTextBoxColumn Falt;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.TextBox tbFiltrera;
        private System.Windows.Forms.Label lblFiltrera;
        private System.Windows.Forms.Label lblMatrikel;
        private System.Windows.Forms.Button btnSkapaTurordningslista;
        private System.Windows.Forms.Label lblAntal;
        private System.Windows.Forms.Label lblAntalFiltrerade;
        private System.Windows.Forms.Label lblTeckningslista;
        private System.Windows.Forms.TextBox tbTeckningslista;
        private System.Windows.Forms.Button btnTeckningslista;
        private System.Windows.Forms.OpenFileDialog teckningslistaFileDialog;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.CheckBox cbxSlamkrypare;
    }
}
