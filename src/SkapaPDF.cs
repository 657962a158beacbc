/*
 * Windows Forms dialog that lays out the PNG files in a chosen folder as a printable A4 sheet of
 * QR codes in a PDF, and can also write one letter page per PNG. The constructor fills the
 * controls from stored settings and shows the PNG count. btnSkapa_Click checks the folder and
 * starts a BackgroundWorker whose DoWork builds the sheet, then the letters, then saves the
 * settings, writing all output into a "För utskrift" subfolder. The worker reaches the controls
 * only through Invoke. The completed handler resets the cursor, then either reports the error or
 * passes the output location to MUtil's Oppna.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QRCoder;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Printing;
using System.Linq.Expressions;
using System.Diagnostics;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using DocumentFormat.OpenXml.Bibliography;
using static QuestPDF.Helpers.Colors;
using Document = QuestPDF.Fluent.Document;
using IContainer = QuestPDF.Infrastructure.IContainer;

namespace DRAVATRO
{
    public partial class SkapaPdf : Form
    {

        /// <summary>
        /// Sheet sizes in inches: each code is a 0.7-inch square, with 0.47 inch between columns
        /// and 0.45 inch between rows. Seven columns take 7 × 0.7 + 6 × 0.47 = 7.72 inch, which
        /// with the 0.2-inch left margin fits the A4 width of about 8.27 inch.
        /// </summary>
        private static readonly float COLUMN_WIDTH_HEIGHT = 0.7F; // inch
        private static readonly float COLUMN_MARGIN_WIDTH = 0.47F; // inch
        private static readonly float ROW_MARGIN_HEIGHT = 0.45F; // inch
        private static readonly float MARGIN_TOP = 0.6F; // inch
        private static readonly float MARGIN_LEFT = 0.2F; // inch
        private static readonly float MARGIN_BOTTOM = 0.0F; // inch
        private static readonly float MARGIN_RIGHT = 0.0F; // inch
        private static readonly float BORDER = 0.0F;
        /// <summary>
        /// Codes per row and rows per page; NO_OF_ROWS is used only in the page-end test in
        /// BwSkapaPDF_DoWork, and NO_OF_COLUMNS is also the default copy count.
        /// </summary>
        private static readonly int NO_OF_COLUMNS = 7;
        private static readonly int NO_OF_ROWS = 10;

        public SkapaPdf()
        {
            InitializeComponent();

            lblNoOfQRCodes.Text = string.Empty;

            tbSource.Text = MUtil.getInstance().GetConfigValue(Constants.PDF_KATALOG_SETTING);

            tbAntalkopior.Text = MUtil.getInstance().GetConfigValue(Constants.ANTAL_KOPIOR_SETTING);
            // With no stored copy count, each file fills one whole row of seven when placing
            // starts at column 1.
            if (string.IsNullOrEmpty(tbAntalkopior.Text))
            {
                tbAntalkopior.Text = NO_OF_COLUMNS.ToString();
            }
            tbRad.Text = MUtil.getInstance().GetConfigValue(Constants.RAD_SETTING);
            tbKolumn.Text = MUtil.getInstance().GetConfigValue(Constants.KOLUMN_SETTING);

            // This overrides the designer's checked default: the box is checked only when the
            // stored text is exactly "True", which is what Boolean.ToString gives in
            // SparaInstallningar; any other value, empty included, unchecks it.
            cbxSkapaBrev.Checked = (MUtil.getInstance().GetConfigValue(Constants.SKAPABREV_SETTING) == Boolean.TrueString); 

            // The stored value goes through LasMeddelande, the counterpart of the SparaMeddelande
            // call that produces it on save.
            tbMeddelande.Text = MUtil.getInstance().LasMeddelande(MUtil.getInstance().GetConfigValue(Constants.BREVMALL_SETTING));

            CountAntalFiler();
        }

        /// <summary>
        /// Shows the PNG count, or 0 when the text box does not name an existing folder; runs at
        /// start-up and after a new folder is picked.
        /// </summary>
        private void CountAntalFiler()
        {
            if (Directory.Exists(tbSource.Text))
            {
                lblNoOfQRCodes.Text = AntalFiler().ToString();
            }
            else
            {
                lblNoOfQRCodes.Text = "0";
            }
        }


        private int AntalFiler()
        {
            // Counts only *.png files directly in the folder, not in subfolders; DoWork selects
            // its files with the same pattern.
            return Directory.GetFiles(tbSource.Text, "*.png").Count();
        }

        private void btnSkapa_Click(object sender, EventArgs e)
        {
            // Both checks run on the window's thread before the worker starts, so DoWork can
            // expect the folder to exist and hold at least one PNG.
            if ((string.IsNullOrEmpty(tbSource.Text) || !Directory.Exists(tbSource.Text)))
            {
                MessageBox.Show("Felaktig PDF-katalog angiven", "Skapa PDF");
                return;
            }
            if (AntalFiler() == 0)
            {
                MessageBox.Show("Det finns inga QR-koder i katalogen: " + tbSource.Text, "Skapa PDF");
                return;
            }
            // A new worker is made for each click; the wait cursor set here is reset in
            // BwSkapaPDF_RunWorkerCompleted.
            var backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += new DoWorkEventHandler(BwSkapaPDF_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BwSkapaPDF_RunWorkerCompleted);
            Cursor = Cursors.WaitCursor;
            backgroundWorker1.RunWorkerAsync();
        }

        private void BwSkapaPDF_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            // An exception thrown in DoWork arrives here as e.Error, and e.Result is then not
            // read.
            if (e.Error != null)
            {
                MessageBox.Show(string.Format("Kunde inte skapa PDF!\nFelmeddelande: {0}", e.Error), "Skapa PDF");
            }
            else
            {
                string directory = (string)e.Result;
                // With letters, the whole "För utskrift" folder is opened because it holds the
                // sheet and the letter PDFs; without them the sheet's file path itself goes to
                // Oppna.
                if (cbxSkapaBrev.Checked)
                {
                    directory = Path.GetDirectoryName(directory);
                }
                MUtil.getInstance().Oppna(directory);
            }
        }

        /// <summary>
        /// Runs on the worker thread: reads and limits the inputs, writes the sheet PDF, optionally
        /// the letters, then saves the settings, and hands the sheet path back as e.Result.
        /// </summary>
        private void BwSkapaPDF_DoWork(object sender, DoWorkEventArgs e)
        {
            uint rad;
            uint kolumn;
            int antalKopior;

            // The text boxes and check box belong to the window's thread, so this worker reads
            // them there.
            int.TryParse((string)Invoke(new Func<string>(() => tbAntalkopior.Text)), out antalKopior);
            uint.TryParse((string)Invoke(new Func<string>(() => tbRad.Text)), out rad);
            uint.TryParse((string)Invoke(new Func<string>(() => tbKolumn.Text)), out kolumn);
            // A zero, negative or unparsable value becomes 1, and so does a kolumn past the last
            // column. rad and kolumn are parsed as uint, so negative text also ends up as 1.
            if (antalKopior < 1)
            {
                antalKopior = 1;
            }
            if (rad == 0)
            {
                rad = 1;
            }
            // From here on, rad is a table row, not a code row: because spacer rows sit between
            // code rows, code row 3 becomes table row 5. kolumn stays a code column and is
            // converted for each cell.
            rad = getColumnOrRowNo(rad);
            if (kolumn == 0 || kolumn > NO_OF_COLUMNS)
            {
                kolumn = 1;
            }

            string katalog = (string)Invoke(new Func<string>(() => tbSource.Text));
            var filer = Directory.GetFiles(katalog, "*.png");

            string dateString = string.Format("{0:yyyyMMdd_HHmm}", DateTime.Now);
            // The output folder sits inside the source folder; the PDFs written there do not match
            // *.png, so they are never counted or placed as codes.
            var utskriftDirectory = $"{katalog}{Path.DirectorySeparatorChar}För utskrift";
            if (!Directory.Exists(utskriftDirectory))
            {
                Directory.CreateDirectory(utskriftDirectory);
            }
            // The minute-level timestamp names the sheet, and the letter PDFs reuse it, so one
            // run's files sort together.
            string pdfFile = $"{utskriftDirectory}{Path.DirectorySeparatorChar}{dateString}-QRKoder.pdf";

            Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4);
                    page.MarginTop(MARGIN_TOP, Unit.Inch);
                    page.MarginLeft(MARGIN_LEFT, Unit.Inch);
                    page.MarginRight(MARGIN_RIGHT, Unit.Inch);
                    page.MarginBottom(MARGIN_BOTTOM, Unit.Inch);
                    page.PageColor("#ffffff");
                    page.Header().Height(0);
                    page.Footer().Height(0);

                    page.Content()
                        .Table(table =>
                        {
                            // Thirteen table columns: code columns at the odd positions 1, 3 … 13,
                            // with 0.47-inch gap columns between them. This is why
                            // getColumnOrRowNo maps code column n to 2n − 1.
                            table.ColumnsDefinition(columns =>
                            {
                                for (var c = 0; c < NO_OF_COLUMNS; c++)
                                {
                                    columns.ConstantColumn(COLUMN_WIDTH_HEIGHT, Unit.Inch);
                                    if (c != (NO_OF_COLUMNS - 1))
                                    {
                                        columns.ConstantColumn(COLUMN_MARGIN_WIDTH, Unit.Inch);
                                    }
                                }
                            });

                            // The rows above the start row get empty cells, so that they keep
                            // their height.
                            for (uint r = 1; r < rad; r += 2)
                            {
                                // When rad is table row 5, r takes the values 1 and 3. Rows 1 to 4
                                // each get one square or spacer, and codes start in row 5.
                                table.Cell().Row(r).Column(1).Element(Block).Text(string.Empty);
                                table.Cell().Row(r + 1).Column(1).Element(SpaceBlock).Text(string.Empty);
                            }

                            // rowNo is the table row for the next code and colNo its code column
                            // (1 to 7). i moves with rowNo but gains one extra step at each page
                            // end, so it counts 20 positions per page: ten code rows and ten
                            // spacer slots.
                            uint rowNo = rad;
                            uint colNo = kolumn;
                            // varannan rad ska vara tom
                            uint i = rad;

                            foreach (var file in filer)
                            {
                                // Each file is placed antalKopior times in reading order; copies
                                // of one file can wrap onto the next row.
                                for (int kopior = 0; kopior < antalKopior; kopior++)
                                {
                                    table.Cell().Row(rowNo).Column(getColumnOrRowNo(colNo)).Element(Block).Image(file, ImageScaling.FitArea);
                                    colNo++;
                                    // A full row ends here: placing moves to column 1 and the next
                                    // table row, which is normally a spacer row.
                                    if (colNo > NO_OF_COLUMNS)
                                    {
                                        colNo = 1;
                                        rowNo++;
                                        i++;
                                        // Starting from rad 1, i is 2n after code row n fills, so
                                        // after row 10 it reaches 20 and no spacer follows. Ten
                                        // code rows and nine spacer rows take 11.05 inch, which
                                        // with the 0.6-inch top margin fits the A4 height of about
                                        // 11.69 inch. The extra i++ makes i odd again for the next
                                        // page.
                                        if ((i % (NO_OF_ROWS * 2)) == 0)
                                        {
                                            i++;
                                            continue;
                                        }
                                        // The spacer row gets one SpaceBlock in each code column,
                                        // and these give the row its 0.45-inch height.
                                        for (uint j = 1; j <= NO_OF_COLUMNS; j++)
                                        {
                                            table.Cell().Row(rowNo).Column(getColumnOrRowNo(j)).Element(SpaceBlock).Text(string.Empty);
                                        }
                                        rowNo++;
                                        i++;
                                    }
                                }
                            }
                        });
                });
            }).GeneratePdf(pdfFile);

            // The check box is read again on the window's thread, so the letters follow its state
            // now rather than at the click.
            if ((bool)Invoke(new Func<bool>(() => cbxSkapaBrev.Checked)))
            {
                SkapaBrev(utskriftDirectory, filer, (string)Invoke(new Func<string>(() => tbMeddelande.Text)), dateString);
            }
            // Settings are saved only after the PDFs are written, because an exception above skips
            // this call. The values saved are the raw box texts, not the limited ones.
            Invoke((MethodInvoker)SparaInstallningar);

            e.Result = pdfFile;
        }

        /// <summary>
        /// Splits the PNG list, keeping its order, into groups and writes one letter PDF per group.
        /// For example, 500 files give groups of 240, 240 and 20, saved as Brev 1, Brev 2 and Brev
        /// 3.
        /// </summary>
        private void SkapaBrev(string utskriftDirectory, string[] filer, string meddelande, string dateString)
        {
            // skapar undersekvenser med max 240 poster
            var chunks = filer.Select((s, i) => new { Value = s, Index = i }).GroupBy(x => x.Index / 240).Select(grp => grp.Select(x => x.Value).ToArray()).ToArray();
            for (int i = 0; i < chunks.Length; i++)
            {
                SkapaDokument(utskriftDirectory, chunks[i], meddelande, dateString, i);
            }
        }

        /// <summary>
        /// Writes one A4 page per file into a single PDF, named with the run's timestamp and the
        /// 1-based group number i + 1.
        /// </summary>
        private void SkapaDokument(string utskriftDirectory, string[] filer, string meddelande, string dateString, int i)
        {
            var doc = QuestPDF.Fluent.Document.Create(container =>
            {
                // The handler is fetched once per document and then serves the lookup for every
                // file in the group.
                RangeHandler qrCodeHandler = MUtil.getInstance().GetRangeHandler(Constants.QRCODE_MATRIKEL);
                foreach (var file in filer)
                {
                    // The member number is the file name up to its first '-': "1234-x.png" gives
                    // "1234", and a name with no '-' is used whole.
                    var medlemsNo = Path.GetFileNameWithoutExtension(file).Split('-')[0];
                    var medlemsRad = qrCodeHandler.HamtaRad(Constants.MEDLEMSNR, medlemsNo);

                    // Both values are locals of this loop pass, so each page's lambda gets its own
                    // address and message.
                    string adress = SkapaAdress(qrCodeHandler, medlemsRad);
                    string medlemsMeddelande = MUtil.getInstance().FixaTillParametrar(medlemsRad, meddelande);

                    container.Page(page =>
                    {
                        page.MarginTop(10, Unit.Millimetre);
                        page.MarginLeft(0, Unit.Millimetre);
                        page.MarginRight(0, Unit.Millimetre);
                        page.MarginBottom(5, Unit.Millimetre);
                        page.Size(PageSizes.A4);

                        page.Footer().Height(30).Background(Colors.Grey.Lighten1).AlignCenter().AlignMiddle().Text("Exempelvikens seglarförening");

                        page.Content()
                            .Table(table =>
                            {
                                // The widths add up to 10 + 40 + 74 + 40 + 40 = 204 mm, which fits
                                // the 210-mm A4 width at zero side margins; column 1 only indents
                                // the content.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.ConstantColumn(10, Unit.Millimetre);
                                    columns.ConstantColumn(40, Unit.Millimetre);
                                    columns.ConstantColumn(74, Unit.Millimetre);
                                    columns.ConstantColumn(40, Unit.Millimetre);
                                    columns.ConstantColumn(40, Unit.Millimetre);
                                });

                                //1:a raden med logga
                                table.Cell().Row(1).Column(2).Element(ImageBlock).Image(MUtil.getInstance().ImageToByte(DRAVATRO.Properties.Resources.DRAVATRO), ImageScaling.FitArea);

                                //2:a raden med medlemsadress i fönstret
                                table.Cell().Row(2).Column(4).ColumnSpan(2).Element(WindowBlock).Text(adress);

                                // 3:e raden blank
                                table.Cell().Row(3).Column(2).Element(ImageBlock).Text(string.Empty);

                                // 4:e raden med medlemsbrev och avsändare
                                table.Cell().Row(4).Column(2).ColumnSpan(3).Element(KuvertBlock).Text(medlemsMeddelande);
                                // Row 4 places this member's QR image in the last column, beside
                                // the letter text.
                                table.Cell().Row(4).Column(5).Element(ImageBlock).Image(File.ReadAllBytes(file), ImageScaling.FitArea);
                            });


                    });
                }
            });
            string pdfFile = $"{utskriftDirectory}{Path.DirectorySeparatorChar}{dateString}-Brev {(i + 1)}.pdf";
            doc.GeneratePdf(pdfFile);
        }

        /// <summary>
        /// Builds three lines: FORNAMN and EFTERNAMN joined by a space, then ADRESS, then POSTNR
        /// and POSTADRESS joined by a space. AppendLine ends every line with a newline, including
        /// the last.
        /// </summary>
        private string SkapaAdress(RangeHandler handler, string [] medlemsRad)
        {
            var adress = new StringBuilder();
            adress.AppendLine(handler.HamtaVarde(medlemsRad, Constants.FORNAMN) + ' ' + handler.HamtaVarde(medlemsRad, Constants.EFTERNAMN));
            adress.AppendLine(handler.HamtaVarde(medlemsRad, Constants.ADRESS));
            adress.AppendLine(handler.HamtaVarde(medlemsRad, Constants.POSTNR) + ' ' + handler.HamtaVarde(medlemsRad, Constants.POSTADRESS));
            return adress.ToString();
        }

        /// <summary>
        /// Maps code row or column n to table index 2n − 1, skipping the gap column or spacer row
        /// between codes: 1 → 1, 4 → 7, 7 → 13. Callers pass only values of 1 or more, since 0
        /// would wrap the uint.
        /// </summary>
        private uint getColumnOrRowNo(uint rowOrColumn)
        {
            return rowOrColumn + rowOrColumn - 1;
        }

        /// <summary>
        /// A 0.7-inch square with no border and a fully transparent background; it fixes the size
        /// of every code cell.
        /// </summary>
        static IContainer Block(IContainer container)
        {
            return container
                .Border(BORDER)
                .Background("#00000000")
                .ShowOnce()
                .Width(COLUMN_WIDTH_HEIGHT, Unit.Inch)
                .Height(COLUMN_WIDTH_HEIGHT, Unit.Inch);
        }

        /// <summary>
        /// At least 40 mm high; it holds the letter text in row 4.
        /// </summary>
        static IContainer KuvertBlock(IContainer container)
        {
            return container
                .Border(BORDER)
                .Background("#00000000")
                .ShowOnce()
                .MinHeight(40, Unit.Millimetre);
        }

        /// <summary>
        /// A fixed 30 mm high, used for the logo, the blank third row and the QR image on letters.
        /// </summary>
        static IContainer ImageBlock(IContainer container)
        {
            return container
                .Border(BORDER)
                .Background("#00000000")
                .ShowOnce()
                .Height(30, Unit.Millimetre);
        }

        /// <summary>
        /// At least 35 mm high; it holds the address in row 2.
        /// </summary>
        static IContainer WindowBlock(IContainer container)
        {
            return container
                .Border(BORDER)
                .Background("#00000000")
                .ShowOnce()
                .MinHeight(35, Unit.Millimetre);
        }

        /// <summary>
        /// As wide as Block but only 0.45 inch high; it sets the height of spacer rows and of the
        /// empty rows before the start row.
        /// </summary>
        static IContainer SpaceBlock(IContainer container)
        {
            return container
                .Border(BORDER)
                .Background("#00000000")
                .ShowOnce()
                .Width(COLUMN_WIDTH_HEIGHT, Unit.Inch)
                .Height(ROW_MARGIN_HEIGHT, Unit.Inch);
        }

        /// <summary>
        /// Reads the controls, so it must run on the window's thread; DoWork calls it through
        /// Invoke.
        /// </summary>
        private void SparaInstallningar()
        {
            MUtil.getInstance().SaveSetting(Constants.ANTAL_KOPIOR_SETTING, tbAntalkopior.Text);
            MUtil.getInstance().SaveSetting(Constants.RAD_SETTING, tbRad.Text);
            MUtil.getInstance().SaveSetting(Constants.KOLUMN_SETTING, tbKolumn.Text);
            MUtil.getInstance().SaveSetting(Constants.PDF_KATALOG_SETTING, tbSource.Text);
            MUtil.getInstance().SaveSetting(Constants.SKAPABREV_SETTING, cbxSkapaBrev.Checked.ToString());
            MUtil.getInstance().SaveSetting(Constants.BREVMALL_SETTING, MUtil.getInstance().SparaMeddelande(tbMeddelande.Text));
        }

        /// <summary>
        /// Opens the folder picker at the current folder text, if any. Cancelling changes nothing,
        /// and choosing a folder refreshes the PNG count.
        /// </summary>
        private void btnSource_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbSource.Text))
            {
                folderBrowserDialog.SelectedPath = tbSource.Text;
            }
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                tbSource.Text = folderBrowserDialog.SelectedPath;
                CountAntalFiler();
            }
        }
    }
}
