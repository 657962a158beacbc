/*
 * Unit tests for the helpers that sit outside the windows. They cover lookups in a register held
 * as rows of strings, persisted settings, bracket placeholders in text templates, and Excel round
 * trips through ExcelUtil. Each Excel test writes a workbook, reads it back and compares every
 * cell with the array that was written.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace DRAVATRO.Tests
{
    public class RegelTest
    {
        [Fact]
        public void RangeHandlerHittarRaderOchKolumner()
        {
            RangeHandler rh = new RangeHandler(Fonster.Matrikel);

            // HamtaRad finds a row by column name and value and returns the whole row. Index 1 of
            // that row holds the first name.
            Assert.Equal("Bengt", rh.HamtaRad(Constants.MEDLEMSNR, "102")[1]);
            Assert.Null(rh.HamtaRad(Constants.MEDLEMSNR, "999"));
            // An unknown column gives null, just as an unknown value does.
            Assert.Null(rh.HamtaRad("Saknas", "102"));
            // The names are passed in a different case from the headings ("EPOST", "båt"), so
            // these checks cover matching that ignores case.
            Assert.Equal(6, rh.GetIndex("EPOST"));
            Assert.Equal(-1, rh.GetIndex("Saknas"));
            Assert.Equal("Laser", rh.HamtaVarde(Fonster.Matrikel[2], "båt"));
            // A missing column yields a message string rather than null or an exception.
            Assert.Equal("Kunde inte hitta kolumn: Saknas", rh.HamtaVarde(Fonster.Matrikel[2], "Saknas"));
        }

        [Fact]
        public void InstallningarSparasOchLasesIgen()
        {
            MUtil util = MUtil.getInstance();
            util.SaveSetting("RegelTest", "första");
            // Saving the same key twice keeps only the last value.
            util.SaveSetting("RegelTest", "andra");

            Assert.Equal("andra", util.GetConfigValue("RegelTest"));
            // An unknown key reads back as an empty string, not null.
            Assert.Equal(string.Empty, util.GetConfigValue("FinnsInte"));
        }

        [Fact]
        public void ParametrarHittasOchFylls()
        {
            MUtil util = MUtil.getInstance();
            // FixaTillParametrar resolves names through the stored register handler, so the
            // handler has to be saved first.
            util.SparaRangeHandler(Constants.QRCODE_MATRIKEL, new RangeHandler(Fonster.Matrikel));

            // "[a] ] [b[c]] []" yields a, c, b[c] and an empty name. The stray ] is ignored, the
            // inner [c] is found before the outer b[c], and [] gives an empty name.
            Assert.Equal(new[] { "a", "c", "b[c]", "" }, util.FindParameters("[a] ] [b[c]] []"));
            Assert.Empty(util.FindParameters(null));
            // Every occurrence is replaced, and an unknown name is left exactly as written.
            Assert.Equal("Hej Anna och Anna, [Saknas]", util.FixaTillParametrar(Fonster.Matrikel[1], "Hej [Förnamn] och [Förnamn], [Saknas]"));
            // \r\n counts as one break, while \n followed by \r gives two <br>.
            Assert.Equal("Hej<br>Anna<br><br>Berg", util.FixaTillText(Fonster.Matrikel[1], "Hej\r\n[Förnamn]\n\r[Efternamn]"));
        }

        [Fact]
        public void ExcelSparasOchLasesIgenBortomZ()
        {
            // 30 columns reach AD, past Z, so two-letter column names are exercised. Row 1, column
            // 26 is cell AA2, and it is left empty.
            string[][] range = Enumerable.Range(0, 3)
                .Select(r => Enumerable.Range(0, 30).Select(c => r == 1 && c == 26 ? "" : "r" + r + "k" + c).ToArray())
                .ToArray();
            string fil = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");

            ExcelUtil.getInstance().SparaSomExcel(fil, new[] { new ExcelWorksheet { Namn = "Blad", Range = range } });
            // Excel leaves empty cells out, as here AA2.
            using (SpreadsheetDocument dokument = SpreadsheetDocument.Open(fil, true))
            {
                // The empty cell is deleted outright, so reading must place values by their cell
                // references rather than by their order.
                dokument.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().Single(c => c.CellValue.Text == "").Remove();
            }

            Assert.Equal(range, ExcelUtil.getInstance().getExcelAsArray(fil));
        }

        [Fact]
        public void VisaSomExcelOppnarArbetsboken()
        {
            string[][] range = { new[] { "Båt", "Ägare" }, new[] { "Laser", "Bengt Åström" }, new[] { "Jolle", "Örjan Ek" } };
            string oppnat = Fonster.FangaXdgOpen();

            // VisaSomExcel picks its own file and opens it, so the test learns the path only from
            // what was recorded as opened.
            ExcelUtil.getInstance().VisaSomExcel(new[] { new ExcelWorksheet { Namn = "Båtar", Range = range } });

            Fonster.VantaTills(() => File.ReadAllText(oppnat).Contains(".xlsx"));
            string fil = File.ReadAllText(oppnat).Trim();
            Assert.True(File.Exists(fil), fil);
            Assert.Equal(range, ExcelUtil.getInstance().getExcelAsArray(fil));
        }
    }
}
