/*
 * Builds an order list as an Excel workbook by joining a CSV sign-up list with a member register
 * read from an .xlsx file. Both files are parsed on BackgroundWorker threads, and the completion
 * handlers store the tables in the MUtil singleton under Constants keys, where later steps fetch
 * them back. The left grid shows the sign-up rows that pass the filter, and the right grid offers
 * a check box for each register column. Creating the list looks up each shown sign-up row in the
 * register by member number and writes the checked fields to a workbook in a folder beside the
 * register file. It then saves the paths and chosen fields as settings and opens the workbook.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DRAVATRO
{
    public partial class Turordningslistor : Form
    {
        public Turordningslistor()
        {
            InitializeComponent();
            // Each key release rebuilds the sign-up grid, so the filter applies while the user
            // types.
            tbFiltrera.KeyUp += TbFiltrera_KeyUp;
            // Runs after InitializeComponent because it writes to the controls that call creates.
            InitSettings();
        }

        private void InitSettings()
        {
            // Clears the designer's placeholder until a row count is known.
            lblAntalFiltrerade.Text = string.Empty;
            tbSource.Text = MUtil.getInstance().GetConfigValue(Constants.EXCELFILE_SETTING);
            tbTeckningslista.Text = MUtil.getInstance().GetConfigValue(Constants.TECKNINGSLISTAFILE_SETTING);
            // A saved path is loaded only if the file still exists; otherwise the path stays
            // visible but nothing is loaded. The two loads run on separate workers, so either may
            // finish first.
            if (System.IO.File.Exists(tbSource.Text))
            {
                LaddaMedlemmar(tbSource.Text);
            }

            if (System.IO.File.Exists(tbTeckningslista.Text))
            {
                LaddaTeckningslista(tbTeckningslista.Text);
            }
        }

        private void TbFiltrera_KeyUp(object sender, KeyEventArgs e)
        {
            FyllTeckningslista();
        }

        private void btnSource_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current path when one is set.
            if(!string.IsNullOrEmpty(tbSource.Text))
            {
                openFileDialog.FileName = tbSource.Text;
            }

            // Cancelling leaves the path and the loaded register unchanged.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                tbSource.Text = openFileDialog.FileName;
                LaddaMedlemmar(tbSource.Text);
            }
        }

        /// <summary>
        /// The filter text is used as a case-insensitive regular expression, not a literal
        /// substring. Text that is not yet a whole expression, such as "(", matches nothing.
        /// </summary>
        private static bool Match(string str, string match)
        {
            try
            {
                return Regex.IsMatch(str, match, RegexOptions.IgnoreCase);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the grid from the stored sign-up table, skipping row 0 as the header. With
        /// filter "^12", a row is kept if its member number, name or date starts with 12.
        /// </summary>
        private void FyllTeckningslista()
        {
            RangeHandler rh = MUtil.getInstance().GetRangeHandler(Constants.TECKNINGSLISTA_CSV);
            // Clearing first keeps repeated calls from adding rows twice.
            gwMedlemmar.Rows.Clear();
            for (int i = 1; i < rh.Range.Length; i++)
            {
                bool fyll = true;
                if(!string.IsNullOrEmpty(tbFiltrera.Text))
                {
                    fyll = Match(rh.Range[i][rh.GetIndex(Constants.TECKNINGSLISTA_MEDLEMSNR)], tbFiltrera.Text)
                        || Match(rh.Range[i][rh.GetIndex(Constants.TECKNINGSLISTA_NAMN)], tbFiltrera.Text)
                        || Match(rh.Range[i][rh.GetIndex(Constants.TECKNINGSLISTA_DATUM)], tbFiltrera.Text);
                }

                if (fyll)
                {
                    // Cells go in date, member number, name order to match the grid's columns;
                    // BwSkapa_DoWork reads cell 0 as the date and cell 1 as the member number.
                    gwMedlemmar.Rows.Add(
                    rh.Range[i][rh.GetIndex(Constants.TECKNINGSLISTA_DATUM)],
                    rh.Range[i][rh.GetIndex(Constants.TECKNINGSLISTA_MEDLEMSNR)],
                    rh.Range[i][rh.GetIndex(Constants.TECKNINGSLISTA_NAMN)]);
                }
            }

            // AllowUserToAddRows is false, so the count has no blank new-entry row.
            lblAntalFiltrerade.Text = gwMedlemmar.RowCount.ToString();
        }

        private void LaddaMedlemmar(string text)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += BwLaddaMedlemmar_DoWork;
            bw.RunWorkerCompleted += BwLaddaMedlemmar_RunWorkerCompleted;
            // The completion handler restores the cursor on both success and error.
            this.Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync(text);
        }

        private void BwLaddaMedlemmar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            // On error the earlier register and field list stay as they were; e.Result is read
            // only when there is no error.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Ladda medlemmar");
                return;
            }
            RangeHandler rh = new RangeHandler((string[][])e.Result);
            // This key is the one BwSkapa_DoWork reads when building the export.
            MUtil.getInstance().SparaRangeHandler(Constants.TECKNINGSLISTA_MATRIKEL, rh);
            string[] header = rh.Range[0];
            gwFalt.Rows.Clear();
            // The saved value is the comma-joined list from SparaInstallningar, so "Namn,Telefon"
            // pre-checks exactly those two header names.
            string[] sa = MUtil.getInstance().GetConfigValue(Constants.VALDA_FALT_SETTING).Split(new char[] { ',' });
            // Column 0 of the header is never offered as a field.
            for (int i = 1; i < header.Length; i++)
            {
                bool v = sa.Contains(header[i]);
                gwFalt.Rows.Add(v, header[i]);
            }
        }

        private void BwLaddaMedlemmar_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, and any exception reaches the completion handler as
            // e.Error.
            e.Result = ExcelUtil.getInstance().getExcelAsArray((string)e.Argument);
        }

        private void btnSkapTurordningslista_Click(object sender, EventArgs e)
        {
            bool test = false;
            BackgroundWorker bw = new BackgroundWorker();
            // The wait cursor lasts until BwSkapa_RunWorkerCompleted resets it.
            this.Cursor = Cursors.WaitCursor;
            bw.DoWork += BwSkapa_DoWork;
            bw.RunWorkerCompleted += BwSkapa_RunWorkerCompleted;
            bw.RunWorkerAsync(test);
        }

        private void BwSkapa_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (e.Error != null)
            {
                // e.Error is formatted as a whole, so the message shows the full exception text,
                // not just its Message.
                MessageBox.Show(string.Format("Kunde inte skapa turordningslista.\nFelmeddelande:{0}", e.Error), "Skapa turordningslista");
            }
            else
            {
                // Opens the saved file with the program the system associates with .xlsx.
                MUtil.getInstance().Oppna((string)e.Result);
            }
        }

        private void BwSkapa_DoWork(object sender, DoWorkEventArgs e)
        {
            // The register table stored by BwLaddaMedlemmar_RunWorkerCompleted.
            RangeHandler rh = MUtil.getInstance().GetRangeHandler(Constants.TECKNINGSLISTA_MATRIKEL);

            // Kryssade fält
            List<int> valdaFalt = new List<int>();
            // valdaFalt holds register column indexes in the order of the field grid, and that
            // order sets the export columns.
            // The grids, text boxes and check box belong to the window's thread, so this worker
            // reads them there.
            Invoke((MethodInvoker)delegate
            {
                for (int row = 0; row < gwFalt.Rows.Count; row++)
                {
                    if((bool)gwFalt.Rows[row].Cells[0].Value)
                    {
                        // Turns the checked field name into its register column index through the
                        // header.
                        valdaFalt.Add(rh.GetIndex((string)gwFalt.Rows[row].Cells[1].Value));
                    }
                }
            });

            // Mapp att skapa upp.
            string path = GetTargetDir((string)Invoke(new Func<string>(() => tbSource.Text)));
            // The folder is created on first use; later runs reuse it.
            if(!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            List<List<string>> rader = new List<List<string>>();
            List<string> rubrikrad = new List<string>();
            // Each data row below gets an empty first cell, so the checked fields line up under
            // their headers after this column.
            rubrikrad.Add("Tidpunkt");
            foreach(int x in valdaFalt)
            {
                rubrikrad.Add(rh.HamtaVarde(rh.Range[0], x));
            }
            rader.Add(rubrikrad);
            
            string datum = string.Empty;
            // datum holds the first date seen and idag turns true once a later row differs. Dates
            // A, A, B set idag, while A, A, A leave it false.
            bool idag = false;
            Invoke((MethodInvoker)delegate
            {
                for (int i = 0; i < gwMedlemmar.Rows.Count; i++)
                {
                    List<string> listrad = new List<string>();
                    string rdatum = (string)gwMedlemmar.Rows[i].Cells[0].Value;
                    // An empty date in the first row leaves datum empty, so the next row's date
                    // takes its place.
                    if (string.IsNullOrEmpty(datum))
                    {
                        datum = rdatum;
                    }

                    if (datum != rdatum)
                    {
                        idag = true;
                    }
                    string medlemsnr = (string)gwMedlemmar.Rows[i].Cells[1].Value;
                    // A sign-up entry whose member number has no register match is left out of the
                    // export without notice.
                    string[] rad = rh.HamtaRad(Constants.MEDLEMSNR, medlemsnr);
                    if (rad != null)
                    {
                        listrad.Add("");
                        // Hämta data för kryssade fält.
                        foreach(int y in valdaFalt)
                        {
                            // Null register cells are written as empty text.
                            listrad.Add(rad[y] ?? "");
                        }

                        rader.Add(listrad);
                    }
                }
            });

            string[][] range = new string[rader.Count][];
            for(int u = 0; u < rader.Count; u++)
            {
                range[u] = rader[u].ToArray();
            }

            ExcelWorksheet[] xw = new ExcelWorksheet[1];
            // With one date A and the box checked, both file and sheet are named "A Slamkrypare".
            // With mixed dates, the file gets the current time as yyyyMMdd_HHmm and the sheet is
            // named "Turordningslista".
            string datumstr = idag ? DateTime.Now.ToString("yyyyMMdd_HHmm") : datum;
            // The check box is read through Invoke because it belongs to the window's thread.
            string typ = (bool)Invoke(new Func<bool>(() => cbxSlamkrypare.Checked)) ? "Slamkrypare" : "Trailer";
            string worksheetname = idag ? "Turordningslista" : datum + " " + typ;
            xw[0] = new ExcelWorksheet { Range = range, Namn = worksheetname };

            string filename = string.Format("{0}{1}{2} {3}.xlsx", path, System.IO.Path.DirectorySeparatorChar, datumstr, typ);
            ExcelUtil.getInstance().SparaSomExcel(filename, xw);
            // Settings are saved only after SparaSomExcel returns, so a failed export saves
            // nothing; Invoke is needed because SparaInstallningar reads the controls.
            Invoke((MethodInvoker)SparaInstallningar);
            e.Result = filename;
        }

        private string GetTargetDir(string text)
        {
            // A register in folder A gives the target folder A followed by a separator and
            // "Turordningslistor".
            return string.Format("{0}{1}Turordningslistor",
                System.IO.Path.GetDirectoryName(text),
                System.IO.Path.DirectorySeparatorChar);
        }

        private void SparaInstallningar()
        {
            // Both paths are saved as shown, and InitSettings restores them on the next opening.
            MUtil.getInstance().SaveSetting(Constants.EXCELFILE_SETTING, tbSource.Text);
            MUtil.getInstance().SaveSetting(Constants.TECKNINGSLISTAFILE_SETTING, tbTeckningslista.Text);

            // Spara valda fält
            List<string> valdaFalt = new List<string>();
            for (int row = 0; row < gwFalt.Rows.Count; row++)
            {
                if ((bool)gwFalt.Rows[row].Cells[0].Value)
                {
                    // Names are collected in field grid order, which is the order the next load
                    // reads back.
                    valdaFalt.Add((string)gwFalt.Rows[row].Cells[1].Value);
                }
            }
            MUtil.getInstance().SaveSetting(Constants.VALDA_FALT_SETTING, string.Join(",", valdaFalt.Select(x => x.ToString()).ToArray()));
        }

        private void btnTeckningslista_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbTeckningslista.Text))
            {
                teckningslistaFileDialog.FileName = tbTeckningslista.Text;
            }

            if (teckningslistaFileDialog.ShowDialog() == DialogResult.OK)
            {
                tbTeckningslista.Text = teckningslistaFileDialog.FileName;
                LaddaTeckningslista(tbTeckningslista.Text);
            }
        }

        private void LaddaTeckningslista(string path)
        {
            BackgroundWorker bw = new BackgroundWorker();
            this.Cursor = Cursors.WaitCursor;
            bw.DoWork += BwLaddaTeckningslista_DoWork;
            bw.RunWorkerCompleted += BwLaddaTeckningslista_RunWorkerCompleted;
            bw.RunWorkerAsync(path);
        }

        private void BwLaddaTeckningslista_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (e.Error != null)
            {
                MessageBox.Show(string.Format("Kunde inte läsa in teckningslista\nFelmeddelande:{0}", e.Error), "Turordningslista");
            }
            else
            {
                // The stored table replaces any earlier one under this key, and the grid is
                // refilled with the current filter.
                MUtil.getInstance().SparaRangeHandler(Constants.TECKNINGSLISTA_CSV, new RangeHandler((string[][])e.Result));
                FyllTeckningslista();
            }
        }

        private void BwLaddaTeckningslista_DoWork(object sender, DoWorkEventArgs e)
        {
            // Lines are joined until the accumulated text ends with a quote, so a record spanning
            // several lines becomes one. For example, "12";"Anna followed by Berg" gives the
            // fields 12 and AnnaBerg.
            string[] rader = System.IO.File.ReadAllLines((string)e.Argument);

            // läs in csv-fil
            List<string[]> ret = new List<string[]>();
            string current = string.Empty;
            foreach(string  s in rader)
            {
                // Lines are joined with no separator, so the line break inside the field is lost.
                current += s;
                if (current.EndsWith("\""))
                {
                    // hela medlemsposten är med.
                    string[] deltestrings = current.Split(new char[] { ';' });
                    for(int i = 0; i < deltestrings.Length; i++)
                    {
                        deltestrings[i] = deltestrings[i].Replace("\"", string.Empty);
                    }

                    ret.Add(deltestrings);
                    current = string.Empty;
                }
            }

            // Text after the last line ending in a quote is never added, and rows can differ in
            // length.
            e.Result = ret.ToArray();
        }
    }
}
