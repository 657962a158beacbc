using DRAVATRO.Properties;

namespace DRAVATRO
{
    /// <summary>
    /// Holds only static members; the private constructor means it can never be instantiated from
    /// outside.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Privat konstruktor för att förhindra instantiering
        /// </summary>
        private Constants() { }

        // Max storlek på ett bladnamn i excel.
        internal const int EXCEL_MAX_SHEETNAME_LENGTH = 31;

        // Banner namn i Config.xml
        internal static string BANNER = "BANNER";

        // Namn som epost skickas från, namn i Config.xml
        internal static string MAILFROM_NAME = "MAILFROM_NAME";

        // Epost som epost skickas från, namn i Config.xml
        internal static string MAILFROM_EPOST = "MAILFROM_EPOST";

        // Meddelande i Config.xml
        internal static string MEDDELANDE = "MEDDELANDE";

        // Storlek på PDF dokument. Används som multiplikator i olika sammanhang.
        internal static int PDF_STORLEK = 6;

        // Namn på kolumnerna i kolumnvalet inför excelutskrifterna.
        internal static string MEDLEMSNR = "Medlemsnr";
        /// <summary>
        /// These strings are shown as column choices before the Excel export, so changing one
        /// changes the visible text.
        /// </summary>
        internal static string FORNAMN = "Förnamn";
        internal static string EFTERNAMN = "Efternamn";
        internal static string EPOST = "Epost";
        internal static string ADRESS = "Adress";
        internal static string POSTNR = "Postnr";
        /// <summary>
        /// The constant is named POSTADRESS but the column text it supplies is "Stad".
        /// </summary>
        internal static string POSTADRESS = "Stad";

        // Font för excelutskrifterna
        internal static string EXCEL_FONT_NAME = "MS Shell Dlg";
        /// <summary>
        /// Font size in points, used together with EXCEL_FONT_NAME.
        /// </summary>
        internal static int EXCEL_FONT_SIZE = 8;

        // Timestamp format för loggtavlan och ev tidsberäkningar
        internal const string TIMESTAMP_FORMAT = "yyyy-MM-dd HH:mm:ss.ffffff";

        // Namn på kolumner i teckningslistan
        internal static string TECKNINGSLISTA_MEDLEMSNR = "Medlemsnummer";
        /// <summary>
        /// Column headings in the teckningslista, paired with TECKNINGSLISTA_MEDLEMSNR.
        /// </summary>
        internal static string TECKNINGSLISTA_NAMN = "Namn";
        internal static string TECKNINGSLISTA_DATUM = "Tidpunkt";

        // Filen med användarinställningar
        internal static string USERSETTINGS = "DRAVATRO.txt";
        /// <summary>
        /// Keys for entries in the user settings file; changing a key string stops values saved
        /// under the old string from being matched.
        /// </summary>
        internal static string TECKNINGSLISTAFILE_SETTING = "TeckningslistaCSV";
        internal static string EXCELFILE_SETTING = "Excelfil";
        internal static string FROM_NAME_SETTING = "FromName";
        internal static string FROM_EPOST_SETTING = "FromEpost";
        internal static string VALDA_FALT_SETTING = "ValdaFalt";
        internal static string INKLUDERA_RUBRIKER_SETTING = "InkluderaRubriker";
        internal static string MESSAGE_SETTING = "Meddelande";
        internal static string STORLEKAR_SETTING = "Storlekar";
        internal static string BANNER_SETTING = "Banner";
        internal static string RUBRIK_SETTING = "Rubrik";
        internal static string ANTAL_KOPIOR_SETTING = "AntalKopior";
        internal static string RAD_SETTING = "Rad";
        internal static string KOLUMN_SETTING = "Kolumn";
        internal static string PDF_KATALOG_SETTING = "PDFKatalog";
        internal static string SKAPABREV_SETTING = "SkapaBrev";
        internal static string BREVMALL_SETTING = "Brevmall";

        // Matrikelnr
        internal static string QRCODE_MATRIKEL = "QRCODE_MATRIKEL";
        /// <summary>
        /// Config.xml name, in the same style as QRCODE_MATRIKEL.
        /// </summary>
        internal static string TECKNINGSLISTA_MATRIKEL = "TECKNINGSLISTA_MATRIKEL";

        // Teckningslista csv
        internal static string TECKNINGSLISTA_CSV = "TECKNINGSLISTA_CSV";

        // Smtp inställningar
        internal static string SMTP_PWD = "<SMTP_PASSWORD>";
    }
}
