/*
 * Drives the QR-code window end to end. Each test saves the settings it needs, opens the form
 * through OppnaLaddad, clicks buttons and then waits until the cursor is back to default, which
 * the tests take as the sign that the form has finished. The results are then checked from outside
 * the form. Generated PNGs are decoded with zbarimg, mails are read from a folder written by a
 * Python SMTP stub, and PDFs are inspected with PdfSharp, pdfimages and pdftotext. Settings
 * persist between tests, so StangAlla in each finally block is what keeps one failing test from
 * leaving windows open for the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;
using Xunit;
using static DRAVATRO.Tests.Fonster;

namespace DRAVATRO.Tests
{
    public class QRCodeDRAVATROTest
    {
        /// <summary>
        /// The field choice is saved before the form is created so that the form starts with it.
        /// Waiting for the expected number of field rows and a default cursor makes sure the
        /// register has loaded before any button is clicked.
        /// </summary>
        private static QRCodeDRAVATRO OppnaLaddad(string valdaFalt)
        {
            MUtil.getInstance().SaveSetting(Constants.VALDA_FALT_SETTING, valdaFalt);
            QRCodeDRAVATRO form = new QRCodeDRAVATRO();
            form.Show();
            VantaTills(() => Kontroll<DataGridView>(form, "gwFalt").Rows.Count == 8 && form.Cursor == Cursors.Default);
            return form;
        }

        /// <summary>
        /// Without the wait, the assertions could run before the button's work has finished.
        /// </summary>
        private static void KlickaOchVanta(Form form, string knapp)
        {
            Klicka(form, knapp);
            VantaTills(() => form.Cursor == Cursors.Default);
        }

        /// <summary>
        /// Returns everything the tool wrote to standard output, decoded as UTF-8 so that Swedish
        /// letters in names survive. The output is read to the end before WaitForExit, because
        /// waiting first could stall if the tool fills the pipe.
        /// </summary>
        private static string Kor(string program, string argument)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, argument) { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            using (Process process = Process.Start(start))
            {
                string ut = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return ut;
            }
        }

        private static string LasQRKod(string png)
        {
            // With -q and --raw, zbarimg prints only the decoded payload. The trailing newline is
            // trimmed so the payload can be compared exactly.
            return Kor("zbarimg", "-q --raw \"" + png + "\"").TrimEnd('\n');
        }

        [Fact]
        public void SkaparQRKoderMedValdaFalt()
        {
            // The codes are expected in a QR-koder folder beside the newly created register file.
            string katalog = Path.Combine(Path.GetDirectoryName(NyMatrikel()), "QR-koder");
            // With headings on, each line of a code reads "Field: value", as the assertion for
            // member 102 shows.
            MUtil.getInstance().SaveSetting(Constants.INKLUDERA_RUBRIKER_SETTING, Boolean.TrueString);
            QRCodeDRAVATRO form = OppnaLaddad("Medlemsnr,Förnamn,Båt");
            try
            {
                Assert.Equal("3", Kontroll<Label>(form, "lblAntalMedlemmar").Text);
                KlickaOchVanta(form, "btnSkapaQRKoder");

                // One PNG per member, named with the member number, a dash and the full name. The
                // names are sorted because GetFiles promises no order.
                Assert.Equal(new[] { "101-Anna Berg.png", "102-Bengt Åström.png", "103-Cecilia Dahl.png" },
                    Directory.GetFiles(katalog).Select(Path.GetFileName).OrderBy(f => f).ToArray());
                Assert.Equal("Medlemsnr: 102\nFörnamn: Bengt\nBåt: Laser", LasQRKod(Path.Combine(katalog, "102-Bengt Åström.png")));
                Assert.Contains("3 QR-koder skapade", Kontroll<TextBox>(form, "tbLogg").Text);
                // Creating the codes also records the output folder in the PDF folder setting.
                Assert.Equal(katalog, MUtil.getInstance().GetConfigValue(Constants.PDF_KATALOG_SETTING));

                // Unchecking headings and creating the codes again overwrites the files, leaving
                // bare values, one per line, in field order.
                Kontroll<CheckBox>(form, "cbxInkluderaRubriker").Checked = false;
                KlickaOchVanta(form, "btnSkapaQRKoder");
                Assert.Equal("103\nCecilia\nFolkbåt", LasQRKod(Path.Combine(katalog, "103-Cecilia Dahl.png")));
            }
            finally
            {
                StangAlla();
            }
        }

        [Fact]
        public void SkickarQRKodTillVarjeMedlemMedAdress()
        {
            // Only the register is needed here, so the returned path is not kept.
            NyMatrikel();
            // A fresh random folder, so that mails from other runs are never counted.
            string brevlada = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The stub script is reached by climbing five folders up from the test binary folder
            // to where the stubs folder sits.
            string skript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "smtp", "smtp_server.py");
            // The mailbox folder is passed as the stub's argument. Standard output is redirected
            // so the test can read the stub's start-up line.
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + skript + "\" \"" + brevlada + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // ReadLine blocks until the stub reports that it is listening, so nothing is sent
                // before the server is up.
                Assert.Contains("listening", server.StandardOutput.ReadLine());
                MUtil.getInstance().SaveSetting(Constants.FROM_NAME_SETTING, "Exempelvikens seglarförening");
                MUtil.getInstance().SaveSetting(Constants.FROM_EPOST_SETTING, "kansli@example.org");
                MUtil.getInstance().SaveSetting(Constants.RUBRIK_SETTING, "Din QR-kod");
                // Bracketed names are replaced with the member's field values, and <br> passes
                // through as HTML.
                MUtil.getInstance().SaveSetting(Constants.MESSAGE_SETTING, "Hej [Förnamn]!<br>Din båt: [Båt]");
                // Only Medlemsnr is selected, yet Förnamn and Båt still reach the mail through the
                // template placeholders.
                QRCodeDRAVATRO form = OppnaLaddad("Medlemsnr");

                KlickaOchVanta(form, "btnSkickaEpost");

                string[] brev = Directory.GetFiles(brevlada).Select(File.ReadAllText).ToArray();
                // Three members are loaded but only two mails are expected, because member 103 is
                // expected to fail, as the log checks below confirm.
                Assert.Equal(2, brev.Length);
                string bengt = brev.Single(b => b.Contains("To: bengt@example.org"));
                Assert.Contains("Reply-To: kansli@example.org", bengt);
                Assert.Contains("Subject: Din QR-kod", bengt);
                Assert.Contains("content-type: image/png", bengt);
                // The HTML part is base64-encoded. The pattern captures the first unbroken run of
                // non-space characters after its headers, so it relies on the encoded body sitting
                // on one line.
                string html = Regex.Match(bengt, @"text/html; charset=utf-8\s+content-transfer-encoding: base64\s+(\S+)").Groups[1].Value;
                Assert.Equal("Hej Bengt!<br>Din båt: Laser", Encoding.UTF8.GetString(Convert.FromBase64String(html)));
                string logg = Kontroll<TextBox>(form, "tbLogg").Text;
                Assert.Contains("Skickat till anna@example.org", logg);
                Assert.Contains("Kunde inte skicka till medlem 103", logg);
            }
            finally
            {
                StangAlla();
                // The stub is killed in finally, so it never outlives a failing test.
                server.Kill();
            }
        }

        [Fact]
        public void SkaparEtikettarkOchBrevFranQRFonstret()
        {
            string katalog = Path.Combine(Path.GetDirectoryName(NyMatrikel()), "QR-koder");
            // The test later polls this file's text for the path the application opened, instead
            // of relying on a viewer.
            string oppnat = FangaXdgOpen();
            QRCodeDRAVATRO form = OppnaLaddad("Medlemsnr");
            try
            {
                // The codes must exist first, because the PDF window takes its source from the QR
                // folder.
                KlickaOchVanta(form, "btnSkapaQRKoder");
                Klicka(form, "btnSkapaPdf");
                SkapaPdf pdf = OppnatFonster<SkapaPdf>();
                Assert.Equal(katalog, Kontroll<TextBox>(pdf, "tbSource").Text);
                // 3 x 25 codes make 11 rows of 7; from row 3, rows 3 to 10 fill the first sheet.
                Kontroll<TextBox>(pdf, "tbAntalkopior").Text = "25";
                Kontroll<TextBox>(pdf, "tbRad").Text = "3";
                // Letters are made too, using the same bracket placeholders as the mail template.
                Kontroll<CheckBox>(pdf, "cbxSkapaBrev").Checked = true;
                Kontroll<TextBox>(pdf, "tbMeddelande").Text = "Hej [Förnamn]!";
                string utskrift = Path.Combine(katalog, "För utskrift");

                Klicka(pdf, "btnSkapa");
                // The work is done once the recorded opened path mentions the För utskrift
                // subfolder.
                VantaTills(() => File.ReadAllText(oppnat).Contains(utskrift));

                // Single() also proves that exactly one label file and one letter file were
                // written.
                string etiketter = Directory.GetFiles(utskrift, "*-QRKoder.pdf").Single();
                string brev = Directory.GetFiles(utskrift, "*-Brev 1.pdf").Single();
                // Rows 3 to 10 give 8 rows, or 56 codes, on sheet one, and the remaining 19 codes
                // need 3 more rows on sheet two.
                Assert.Equal(2, PdfReader.Open(etiketter, PdfDocumentOpenMode.Import).PageCount);
                // pdfimages -list prints two header lines and then one line per image, so page 1
                // must hold 8 rows of 7 codes.
                Assert.Equal(2 + 8 * 7, Kor("pdfimages", "-list -f 1 -l 1 \"" + etiketter + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
                // Three pages, matching the three members.
                Assert.Equal(3, PdfReader.Open(brev, PdfDocumentOpenMode.Import).PageCount);
                string text = Kor("pdftotext", "\"" + brev + "\" -");
                Assert.Contains("Hej Anna!", text);
                Assert.Contains("Cecilia Dahl", text);
                Assert.Contains("Exempelvikens seglarförening", text);
            }
            finally
            {
                StangAlla();
            }
        }
    }
}
