namespace DRAVATRO
{
    partial class HuvudDRAVATRO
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
            this.btnQRCode = new System.Windows.Forms.Button();
            this.btnTurordningslistor = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnQRCode
            // 
            this.btnQRCode.Location = new System.Drawing.Point(36, 34);
            this.btnQRCode.Name = "btnQRCode";
            this.btnQRCode.Size = new System.Drawing.Size(75, 23);
            this.btnQRCode.TabIndex = 0;
            this.btnQRCode.Text = "QR-koder";
            this.btnQRCode.UseVisualStyleBackColor = true;
            this.btnQRCode.Click += new System.EventHandler(this.btnQRCode_Click);
            // 
            // btnTurordningslistor
            // 
            this.btnTurordningslistor.Location = new System.Drawing.Point(167, 33);
            this.btnTurordningslistor.Name = "btnTurordningslistor";
            this.btnTurordningslistor.Size = new System.Drawing.Size(99, 23);
            this.btnTurordningslistor.TabIndex = 1;
            this.btnTurordningslistor.Text = "Turordningslistor";
            this.btnTurordningslistor.UseVisualStyleBackColor = true;
            this.btnTurordningslistor.Click += new System.EventHandler(this.btnTurordningslistor_Click);
            // 
            // HuvudDRAVATRO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 80);
            this.Controls.Add(this.btnTurordningslistor);
            this.Controls.Add(this.btnQRCode);
            this.Name = "HuvudDRAVATRO";
            this.Text = "Exempelvikens seglarförening";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnQRCode;
        private System.Windows.Forms.Button btnTurordningslistor;
    }
}
