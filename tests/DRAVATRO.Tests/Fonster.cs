using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRAVATRO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVATRO.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would, and holds the test register.
    /// </summary>
    internal static class Fonster
    {
        internal static readonly string[][] Matrikel = new[]
        {
            new[] { "Medlemsnr", "Förnamn", "Efternamn", "Adress", "Postnr", "Stad", "Epost", "Båt" },
            new[] { "101", "Anna", "Berg", "Strandvägen 1", "123 45", "Exempelviken", "anna@example.org", "Optimist" },
            new[] { "102", "Bengt", "Åström", "Hamngatan 7", "123 46", "Exempelviken", "bengt@example.org", "Laser" },
            new[] { "103", "Cecilia", "Dahl", "Bryggan 3", "123 47", "Sjöby", "", "Folkbåt" },
        };

        /// <summary>
        /// A fresh folder holding the register as Matrikel.xlsx, saved as the program's register.
        /// </summary>
        internal static string NyMatrikel()
        {
            string katalog = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(katalog);
            string fil = Path.Combine(katalog, "Matrikel.xlsx");
            ExcelUtil.getInstance().SparaSomExcel(fil, new[] { new ExcelWorksheet { Namn = "Matrikel", Range = Matrikel } });
            MUtil.getInstance().SaveSetting(Constants.EXCELFILE_SETTING, fil);
            return fil;
        }

        /// <summary>
        /// Puts a stand-in xdg-open first on PATH that notes what it was handed in the file returned.
        /// </summary>
        internal static string FangaXdgOpen()
        {
            string katalog = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(katalog);
            string logg = Path.Combine(katalog, "oppnat.txt");
            string skript = Path.Combine(katalog, "xdg-open");
            File.WriteAllText(skript, "#!/bin/sh\necho \"$1\" >> '" + logg + "'\n");
            Process.Start("chmod", "+x " + skript).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", katalog + ":" + Environment.GetEnvironmentVariable("PATH"));
            File.WriteAllText(logg, string.Empty);
            return logg;
        }

        internal static T Kontroll<T>(Form form, string namn) where T : Control
        {
            return (T)form.Controls.Find(namn, true).Single();
        }

        internal static void Klicka(Form form, string namn)
        {
            Kontroll<Button>(form, namn).PerformClick();
        }

        /// <summary>
        /// Raises a key release in the control, as typing does.
        /// </summary>
        internal static void SlappTangent(Control kontroll)
        {
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(kontroll, new object[] { new KeyEventArgs(Keys.A) });
        }

        internal static T OppnatFonster<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>
        /// Runs the window's messages until the condition holds.
        /// </summary>
        internal static void VantaTills(Func<bool> villkor)
        {
            DateTime slut = DateTime.Now.AddSeconds(90);
            while (!villkor())
            {
                Assert.True(DateTime.Now < slut, "Tiden tog slut");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static void StangAlla()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
            Application.DoEvents();
        }
    }
}
