/*
 * Loads a member register from an Excel workbook, lets the user tick which columns go into each
 * member's QR code, writes one PNG per member, and can mail each member their code. Loading, code
 * creation and mailing run on background workers started through StartaArbete. These workers read
 * the grid and text boxes only through Invoke and report lines to the log box. A successful load
 * stores the register in MUtil under Constants.QRCODE_MATRIKEL, and both later runs read it from
 * there. Settings are read from MUtil at start and written back at the end of each create or send
 * run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QRCoder;

namespace DRAVATRO
{
    public partial class QRCodeDRAVATRO : Form
    {
        public QRCodeDRAVATRO()
        {
            InitializeComponent();
            // InitSettings has to follow InitializeComponent, because it writes into the controls
            // that InitializeComponent creates.
            InitSettings();
        }

        private void InitSettings()
        {
            lblAntalMedlemmar.Text = string.Empty;
            tbSource.Text = MUtil.getInstance().GetConfigValue(Constants.EXCELFILE_SETTING);
            // The box is ticked only when the stored value equals "True", the text that
            // bool.ToString writes in SparaInstallningar; a missing or different value leaves it
            // unticked.
            cbxInkluderaRubriker.Checked = (MUtil.getInstance().GetConfigValue(Constants.INKLUDERA_RUBRIKER_SETTING) == Boolean.TrueString);
            tbFromName.Text = MUtil.getInstance().GetConfigValue(Constants.FROM_NAME_SETTING);
            tbFromEpost.Text = MUtil.getInstance().GetConfigValue(Constants.FROM_EPOST_SETTING);
            tbRubrik.Text = MUtil.getInstance().GetConfigValue(Constants.RUBRIK_SETTING);
            tbMeddelande.Text = MUtil.getInstance().LasMeddelande(MUtil.getInstance().GetConfigValue(Constants.MESSAGE_SETTING));
            // A load starts only if the remembered workbook still exists; otherwise the grid stays
            // empty until a file is chosen.
            if (File.Exists(tbSource.Text))
            {
                LaddaMedlemmar(tbSource.Text);
            }
        }

        private void btnSource_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbSource.Text))
            {
                openFileDialog.FileName = tbSource.Text;
            }

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                tbSource.Text = openFileDialog.FileName;
                LaddaMedlemmar(tbSource.Text);
            }
        }

        /// <summary>
        /// Runs the work on a background worker with the wait cursor; what it reports goes on the
        /// log board. The work reads the window's controls through Invoke, on the window's thread.
        /// </summary>
        private void StartaArbete(DoWorkEventHandler arbete, RunWorkerCompletedEventHandler klart, object argument)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += arbete;
            bw.ProgressChanged += Bw_ProgressChanged;
            bw.RunWorkerCompleted += klart;
            // The wait cursor is reset only in Bw_RunWorkerCompleted, so every completion handler
            // passed in here has to call it.
            this.Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync(argument);
        }

        private void Bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report becomes one timestamped log line; the percentage argument is never used.
            tbLogg.AppendText(string.Format("{0} {1}{2}", DateTime.Now.ToString(Constants.TIMESTAMP_FORMAT), e.UserState, Environment.NewLine));
        }

        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (e.Error != null)
            {
                // An exception thrown in the work reaches this point as e.Error and is only shown;
                // nothing is retried.
                MessageBox.Show(e.Error.Message, "QR-koder");
            }
        }

        private void LaddaMedlemmar(string text)
        {
            StartaArbete(BwLaddaMedlemmar_DoWork, BwLaddaMedlemmar_RunWorkerCompleted, text);
        }

        private void BwLaddaMedlemmar_DoWork(object sender, DoWorkEventArgs e)
        {
            // The result is one string array per sheet row; row 0 holds the headings, which later
            // become the field names.
            e.Result = ExcelUtil.getInstance().getExcelAsArray((string)e.Argument);
        }

        private void BwLaddaMedlemmar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Bw_RunWorkerCompleted(sender, e);
            if (e.Error != null)
            {
                // After a failed load, the previously stored register and the grid stay as they
                // were.
                return;
            }
            RangeHandler rh = new RangeHandler((string[][])e.Result);
            // SkapaPdf and MUtil.FixaTillParametrar read the register from here.
            MUtil.getInstance().SparaRangeHandler(Constants.QRCODE_MATRIKEL, rh);
            // The heading row is not counted; a sheet with 6 rows shows 5 members.
            lblAntalMedlemmar.Text = (rh.Range.Length - 1).ToString();
            gwFalt.Rows.Clear();
            // Fields saved as a comma-joined list are ticked again only where a heading matches a
            // saved name exactly.
            string[] sa = MUtil.getInstance().GetConfigValue(Constants.VALDA_FALT_SETTING).Split(new char[] { ',' });
            foreach (string rubrik in rh.Range[0])
            {
                // Column 0 is the tick and column 1 the heading, which is the layout that
                // ValdaFalt reads back.
                gwFalt.Rows.Add(sa.Contains(rubrik), rubrik);
            }
        }

        private void btnSkapaQRKoder_Click(object sender, EventArgs e)
        {
            StartaArbete(BwSkapaQRKoder_DoWork, Bw_RunWorkerCompleted, null);
        }

        private void BwSkapaQRKoder_DoWork(object sender, DoWorkEventArgs e)
        {
            RangeHandler rh = MUtil.getInstance().GetRangeHandler(Constants.QRCODE_MATRIKEL);
            // Invoke waits for the window's thread, so the folder, fields and heading choice are
            // captured once; edits made during the run do not affect it.
            string katalog = (string)Invoke(new Func<string>(SkapaKatalog));
            List<string> valdaFalt = (List<string>)Invoke(new Func<List<string>>(ValdaFalt));
            bool rubriker = (bool)Invoke(new Func<bool>(() => cbxInkluderaRubriker.Checked));
            // Rad 0 är rubrikraden.
            for (int i = 1; i < rh.Range.Length; i++)
            {
                SkapaQRKod(rh, rh.Range[i], katalog, valdaFalt, rubriker);
            }
            // Settings are saved only if every code was written, since an exception in the loop
            // ends the work before this line.
            Invoke((MethodInvoker)SparaInstallningar);
            ((BackgroundWorker)sender).ReportProgress(0, string.Format("{0} QR-koder skapade i {1}", rh.Range.Length - 1, katalog));
        }

        private void btnSkickaEpost_Click(object sender, EventArgs e)
        {
            StartaArbete(BwSkickaEpost_DoWork, Bw_RunWorkerCompleted, null);
        }

        private void BwSkickaEpost_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = (BackgroundWorker)sender;
            RangeHandler rh = MUtil.getInstance().GetRangeHandler(Constants.QRCODE_MATRIKEL);
            string katalog = (string)Invoke(new Func<string>(SkapaKatalog));
            List<string> valdaFalt = (List<string>)Invoke(new Func<List<string>>(ValdaFalt));
            bool rubriker = (bool)Invoke(new Func<bool>(() => cbxInkluderaRubriker.Checked));
            // Avsändare, avsändarens epost, rubrik och meddelande.
            string[] brev = (string[])Invoke(new Func<string[]>(() => new[] { tbFromName.Text, tbFromEpost.Text, tbRubrik.Text, tbMeddelande.Text }));
            for (int i = 1; i < rh.Range.Length; i++)
            {
                string[] rad = rh.Range[i];
                string epost = rh.HamtaVarde(rad, Constants.EPOST);
                // Ett misslyckat utskick stoppar inte resten.
                try
                {
                    string png = SkapaQRKod(rh, rad, katalog, valdaFalt, rubriker);
                    // The body text goes through FixaTillText with this member's row, and the
                    // member's own PNG is the only attachment.
                    new EpostSkickare().sendMail(brev[0], brev[1], epost, brev[2], MUtil.getInstance().FixaTillText(rad, brev[3]), new[] { png });
                    bw.ReportProgress(0, string.Format("Skickat till {0}", epost));
                }
                catch (Exception ex)
                {
                    // A failure is logged with the member number and address, and the loop goes on
                    // to the next member.
                    bw.ReportProgress(0, string.Format("Kunde inte skicka till medlem {0} ({1}): {2}", rh.HamtaVarde(rad, Constants.MEDLEMSNR), epost, ex.Message));
                }
            }
            Invoke((MethodInvoker)SparaInstallningar);
        }

        /// <summary>
        /// The folder "QR-koder" beside the register; Skapa PDF opens on it.
        /// </summary>
        private string SkapaKatalog()
        {
            // For example, a register at D:\Reg\medlemmar.xlsx gives the folder D:\Reg\QR-koder;
            // CreateDirectory leaves an existing folder as it is.
            string katalog = string.Format("{0}{1}QR-koder", Path.GetDirectoryName(tbSource.Text), Path.DirectorySeparatorChar);
            Directory.CreateDirectory(katalog);
            MUtil.getInstance().SaveSetting(Constants.PDF_KATALOG_SETTING, katalog);
            return katalog;
        }

        /// <summary>
        /// The QR code holds the checked fields in grid order, one a line, as "Rubrik: värde" when
        /// headings are included. The file name starts with the member number and a '-', which
        /// SkapaPdf reads back.
        /// </summary>
        private string SkapaQRKod(RangeHandler rh, string[] rad, string katalog, List<string> valdaFalt, bool rubriker)
        {
            List<string> rader = new List<string>();
            foreach (string falt in valdaFalt)
            {
                // With fields Ort and Nr ticked and headings on, a member gives the text "Ort:
                // Lund" and "Nr: 12" on separate lines; with headings off, it gives just "Lund"
                // and "12".
                rader.Add((rubriker ? falt + ": " : string.Empty) + rh.HamtaVarde(rad, falt));
            }

            // For example, member 12 gives "12-Förnamn Efternamn.png" in the folder; a later run
            // writes over a file with the same name.
            string fil = string.Format("{0}{1}{2}-{3} {4}.png", katalog, Path.DirectorySeparatorChar,
                rh.HamtaVarde(rad, Constants.MEDLEMSNR), rh.HamtaVarde(rad, Constants.FORNAMN), rh.HamtaVarde(rad, Constants.EFTERNAMN));
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(string.Join(Environment.NewLine, rader), QRCodeGenerator.ECCLevel.Q, true, false, QRCodeGenerator.EciMode.Utf8))
            using (QRCode qrCode = new QRCode(data))
            using (Bitmap bild = qrCode.GetGraphic(Constants.PDF_STORLEK))
            {
                bild.Save(fil, ImageFormat.Png);
            }
            return fil;
        }

        private List<string> ValdaFalt()
        {
            List<string> valdaFalt = new List<string>();
            for (int row = 0; row < gwFalt.Rows.Count; row++)
            {
                // The cast relies on every checkbox cell holding a bool, which is true for rows
                // added in BwLaddaMedlemmar_RunWorkerCompleted.
                if ((bool)gwFalt.Rows[row].Cells[0].Value)
                {
                    valdaFalt.Add((string)gwFalt.Rows[row].Cells[1].Value);
                }
            }
            return valdaFalt;
        }

        private void SparaInstallningar()
        {
            MUtil.getInstance().SaveSetting(Constants.EXCELFILE_SETTING, tbSource.Text);
            MUtil.getInstance().SaveSetting(Constants.VALDA_FALT_SETTING, string.Join(",", ValdaFalt()));
            MUtil.getInstance().SaveSetting(Constants.INKLUDERA_RUBRIKER_SETTING, cbxInkluderaRubriker.Checked.ToString());
            MUtil.getInstance().SaveSetting(Constants.FROM_NAME_SETTING, tbFromName.Text);
            MUtil.getInstance().SaveSetting(Constants.FROM_EPOST_SETTING, tbFromEpost.Text);
            MUtil.getInstance().SaveSetting(Constants.RUBRIK_SETTING, tbRubrik.Text);
            // The message is stored through SparaMeddelande and turned back into text by
            // LasMeddelande in InitSettings.
            MUtil.getInstance().SaveSetting(Constants.MESSAGE_SETTING, MUtil.getInstance().SparaMeddelande(tbMeddelande.Text));
        }

        private void btnSkapaPdf_Click(object sender, EventArgs e)
        {
            // Each click opens a new window that is not modal, and nothing here waits for it to
            // close.
            SkapaPdf form = new SkapaPdf();
            form.Show();
        }
    }
}
