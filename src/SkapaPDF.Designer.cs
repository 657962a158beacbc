namespace DRAVATRO
{
    partial class SkapaPdf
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
            this.lblAntalKopior = new System.Windows.Forms.Label();
            this.tbAntalkopior = new System.Windows.Forms.TextBox();
            this.tbRad = new System.Windows.Forms.TextBox();
            this.lblRad = new System.Windows.Forms.Label();
            this.tbKolumn = new System.Windows.Forms.TextBox();
            this.lblKolumn = new System.Windows.Forms.Label();
            this.btnSkapa = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.lblAntalQRKoder = new System.Windows.Forms.Label();
            this.lblNoOfQRCodes = new System.Windows.Forms.Label();
            this.tbMeddelande = new System.Windows.Forms.TextBox();
            this.cbxSkapaBrev = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // tbSource
            // 
            this.tbSource.Location = new System.Drawing.Point(21, 12);
            this.tbSource.Name = "tbSource";
            this.tbSource.Size = new System.Drawing.Size(614, 20);
            this.tbSource.TabIndex = 6;
            // 
            // btnSource
            // 
            this.btnSource.Location = new System.Drawing.Point(643, 12);
            this.btnSource.Name = "btnSource";
            this.btnSource.Size = new System.Drawing.Size(64, 20);
            this.btnSource.TabIndex = 5;
            this.btnSource.Text = "Källa";
            this.btnSource.UseVisualStyleBackColor = true;
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // lblAntalKopior
            // 
            this.lblAntalKopior.AutoSize = true;
            this.lblAntalKopior.Location = new System.Drawing.Point(21, 83);
            this.lblAntalKopior.Name = "lblAntalKopior";
            this.lblAntalKopior.Size = new System.Drawing.Size(63, 13);
            this.lblAntalKopior.TabIndex = 7;
            this.lblAntalKopior.Text = "Antal kopior";
            // 
            // tbAntalkopior
            // 
            this.tbAntalkopior.Location = new System.Drawing.Point(113, 80);
            this.tbAntalkopior.Name = "tbAntalkopior";
            this.tbAntalkopior.Size = new System.Drawing.Size(100, 20);
            this.tbAntalkopior.TabIndex = 8;
            // 
            // tbRad
            // 
            this.tbRad.Location = new System.Drawing.Point(113, 106);
            this.tbRad.Name = "tbRad";
            this.tbRad.Size = new System.Drawing.Size(100, 20);
            this.tbRad.TabIndex = 10;
            // 
            // lblRad
            // 
            this.lblRad.AutoSize = true;
            this.lblRad.Location = new System.Drawing.Point(21, 109);
            this.lblRad.Name = "lblRad";
            this.lblRad.Size = new System.Drawing.Size(27, 13);
            this.lblRad.TabIndex = 9;
            this.lblRad.Text = "Rad";
            // 
            // tbKolumn
            // 
            this.tbKolumn.Location = new System.Drawing.Point(113, 132);
            this.tbKolumn.Name = "tbKolumn";
            this.tbKolumn.Size = new System.Drawing.Size(100, 20);
            this.tbKolumn.TabIndex = 12;
            // 
            // lblKolumn
            // 
            this.lblKolumn.AutoSize = true;
            this.lblKolumn.Location = new System.Drawing.Point(21, 135);
            this.lblKolumn.Name = "lblKolumn";
            this.lblKolumn.Size = new System.Drawing.Size(42, 13);
            this.lblKolumn.TabIndex = 11;
            this.lblKolumn.Text = "Kolumn";
            // 
            // btnSkapa
            // 
            this.btnSkapa.Location = new System.Drawing.Point(412, 614);
            this.btnSkapa.Name = "btnSkapa";
            this.btnSkapa.Size = new System.Drawing.Size(75, 23);
            this.btnSkapa.TabIndex = 13;
            this.btnSkapa.Text = "Skapa";
            this.btnSkapa.UseVisualStyleBackColor = true;
            this.btnSkapa.Click += new System.EventHandler(this.btnSkapa_Click);
            // 
            // lblAntalQRKoder
            // 
            this.lblAntalQRKoder.AutoSize = true;
            this.lblAntalQRKoder.Location = new System.Drawing.Point(21, 48);
            this.lblAntalQRKoder.Name = "lblAntalQRKoder";
            this.lblAntalQRKoder.Size = new System.Drawing.Size(80, 13);
            this.lblAntalQRKoder.TabIndex = 14;
            this.lblAntalQRKoder.Text = "Antal QR-koder";
            // 
            // lblNoOfQRCodes
            // 
            this.lblNoOfQRCodes.AutoSize = true;
            this.lblNoOfQRCodes.Location = new System.Drawing.Point(110, 48);
            this.lblNoOfQRCodes.Name = "lblNoOfQRCodes";
            this.lblNoOfQRCodes.Size = new System.Drawing.Size(14, 13);
            this.lblNoOfQRCodes.TabIndex = 15;
            this.lblNoOfQRCodes.Text = "T";
            // 
            // tbMeddelande
            // 
            this.tbMeddelande.Location = new System.Drawing.Point(12, 185);
            this.tbMeddelande.Multiline = true;
            this.tbMeddelande.Name = "tbMeddelande";
            this.tbMeddelande.Size = new System.Drawing.Size(869, 418);
            this.tbMeddelande.TabIndex = 17;
            // 
            // cbxSkapaBrev
            // 
            this.cbxSkapaBrev.AutoSize = true;
            this.cbxSkapaBrev.Checked = true;
            this.cbxSkapaBrev.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxSkapaBrev.Location = new System.Drawing.Point(24, 162);
            this.cbxSkapaBrev.Name = "cbxSkapaBrev";
            this.cbxSkapaBrev.Size = new System.Drawing.Size(81, 17);
            this.cbxSkapaBrev.TabIndex = 18;
            this.cbxSkapaBrev.Text = "Skapa brev";
            this.cbxSkapaBrev.UseVisualStyleBackColor = true;
            // 
            // SkapaPdf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(914, 649);
            this.Controls.Add(this.cbxSkapaBrev);
            this.Controls.Add(this.tbMeddelande);
            this.Controls.Add(this.lblNoOfQRCodes);
            this.Controls.Add(this.lblAntalQRKoder);
            this.Controls.Add(this.btnSkapa);
            this.Controls.Add(this.tbKolumn);
            this.Controls.Add(this.lblKolumn);
            this.Controls.Add(this.tbRad);
            this.Controls.Add(this.lblRad);
            this.Controls.Add(this.tbAntalkopior);
            this.Controls.Add(this.lblAntalKopior);
            this.Controls.Add(this.tbSource);
            this.Controls.Add(this.btnSource);
            this.Name = "SkapaPdf";
            this.Text = "Skapa PDF";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox tbSource;
        private System.Windows.Forms.Button btnSource;
        private System.Windows.Forms.Label lblAntalKopior;
        private System.Windows.Forms.TextBox tbAntalkopior;
        private System.Windows.Forms.TextBox tbRad;
        private System.Windows.Forms.Label lblRad;
        private System.Windows.Forms.TextBox tbKolumn;
        private System.Windows.Forms.Label lblKolumn;
        private System.Windows.Forms.Button btnSkapa;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label lblAntalQRKoder;
        private System.Windows.Forms.Label lblNoOfQRCodes;
        private System.Windows.Forms.TextBox tbMeddelande;
        private System.Windows.Forms.CheckBox cbxSkapaBrev;
    }
}
