/*
 * Checks that the main window's two buttons each open their own window, recognised by its title.
 * Both file settings are blanked first so that files saved by earlier tests don't carry over into
 * the main window.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static DRAVATRO.Tests.Fonster;

namespace DRAVATRO.Tests
{
    public class HuvudDRAVATROTest
    {
        [Fact]
        public void KnapparnaOppnarSinaFonster()
        {
            MUtil.getInstance().SaveSetting(Constants.EXCELFILE_SETTING, string.Empty);
            MUtil.getInstance().SaveSetting(Constants.TECKNINGSLISTAFILE_SETTING, string.Empty);
            HuvudDRAVATRO huvud = new HuvudDRAVATRO();
            huvud.Show();
            try
            {
                Klicka(huvud, "btnQRCode");
                Klicka(huvud, "btnTurordningslistor");

                Assert.Equal("QR-koder", OppnatFonster<QRCodeDRAVATRO>().Text);
                Assert.Equal("Skapa turordningslista", OppnatFonster<Turordningslistor>().Text);
            }
            finally
            {
                // Runs even when an assertion fails, so no window stays open into the next test.
                StangAlla();
            }
        }
    }
}
