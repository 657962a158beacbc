/*
 * Tests the window that builds a turn-order list from a sign-up CSV and the member register. The
 * sign-up file and the chosen fields are saved as settings first, and the form then loads both.
 * The test filters the rows, adds a field, creates the list and reads the written workbook back.
 * Opening the form a second time at the end checks that the field choice from the first run was
 * saved.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static DRAVATRO.Tests.Fonster;

namespace DRAVATRO.Tests
{
    public class TurordningslistorTest
    {
        /// <summary>
        /// The test waits until both grids are full (four sign-up rows and seven fields) and the
        /// cursor is back to default before it touches the form.
        /// </summary>
        private static Turordningslistor OppnaLaddad()
        {
            Turordningslistor form = new Turordningslistor();
            form.Show();
            DataGridView medlemmar = Kontroll<DataGridView>(form, "gwMedlemmar");
            DataGridView falt = Kontroll<DataGridView>(form, "gwFalt");
            VantaTills(() => medlemmar.Rows.Count == 4 && falt.Rows.Count == 7 && form.Cursor == Cursors.Default);
            return form;
        }

        /// <summary>
        /// Column 0 of the field grid holds the check box and column 1 holds the field name.
        /// </summary>
        private static string[] ValdaFalt(Form form)
        {
            return Kontroll<DataGridView>(form, "gwFalt").Rows.Cast<DataGridViewRow>()
                .Where(r => (bool)r.Cells[0].Value).Select(r => (string)r.Cells[1].Value).ToArray();
        }

        [Fact]
        public void SkaparTurordningslistaFranSparadeInstallningar()
        {
            string matrikel = NyMatrikel();
            string teckningslista = Path.Combine(Path.GetDirectoryName(matrikel), "Anmalan.csv");
            // Bengt's record runs over two lines; 999 is not in the register.
            File.WriteAllText(teckningslista,
                "\"Tidpunkt\";\"Medlemsnummer\";\"Namn\"\n" +
                "\"2026-05-01\";\"101\";\"Anna Berg\"\n" +
                "\"2026-05-01\";\"102\";\"Bengt\nÅström\"\n" +
                "\"2026-05-01\";\"999\";\"Okänd Person\"\n" +
                "\"2026-05-01\";\"103\";\"Cecilia Dahl\"\n");
            MUtil.getInstance().SaveSetting(Constants.TECKNINGSLISTAFILE_SETTING, teckningslista);
            MUtil.getInstance().SaveSetting(Constants.VALDA_FALT_SETTING, "Förnamn");
            string oppnat = FangaXdgOpen();

            Turordningslistor form = OppnaLaddad();
            try
            {
                DataGridView medlemmar = Kontroll<DataGridView>(form, "gwMedlemmar");
                // The line break inside Bengt's quoted name is dropped rather than turned into a
                // space.
                Assert.Equal("BengtÅström", medlemmar.Rows[1].Cells[2].Value);
                Assert.Equal(new[] { "Förnamn" }, ValdaFalt(form));
                // Row 6 is checked alongside Förnamn, and the workbook headings below show that it
                // is Båt.
                Kontroll<DataGridView>(form, "gwFalt").Rows[6].Cells[0].Value = true;

                TextBox filter = Kontroll<TextBox>(form, "tbFiltrera");
                // An invalid pattern matches nothing instead of throwing.
                filter.Text = "(";
                // The filter is applied on key release, which SlappTangent triggers after the text
                // has been set.
                SlappTangent(filter);
                Assert.Equal("0", Kontroll<Label>(form, "lblAntalFiltrerade").Text);
                // Matching ignores case (anna, BENGT) and also sees member numbers, so ^999$ keeps
                // the unknown sign-up, giving three rows.
                filter.Text = "anna|BENGT|^999$";
                SlappTangent(filter);
                Assert.Equal("3", Kontroll<Label>(form, "lblAntalFiltrerade").Text);

                Klicka(form, "btnSkapaTurordningslista");
                // The list is named with the sign-up date followed by Slamkrypare, in a
                // Turordningslistor folder beside the register.
                string lista = Path.Combine(Path.GetDirectoryName(matrikel), "Turordningslistor", "2026-05-01 Slamkrypare.xlsx");
                VantaTills(() => File.ReadAllText(oppnat).Contains(lista));

                string[][] rader = ExcelUtil.getInstance().getExcelAsArray(lista);
                // Tidpunkt comes first, then the chosen fields. Only Anna and Bengt appear,
                // because 999 has no register row and Cecilia was filtered out.
                Assert.Equal(new[] { "Tidpunkt", "Förnamn", "Båt" }, rader[0]);
                Assert.Equal(new[] { "", "Anna", "Optimist" }, rader[1]);
                Assert.Equal(new[] { "", "Bengt", "Laser" }, rader[2]);
                Assert.Equal(3, rader.Length);
            }
            finally
            {
                StangAlla();
            }

            try
            {
                // A fresh form must come up with both fields from the first run checked, which
                // shows that the choice was saved.
                Assert.Equal(new[] { "Förnamn", "Båt" }, ValdaFalt(OppnaLaddad()));
            }
            finally
            {
                StangAlla();
            }
        }
    }
}
