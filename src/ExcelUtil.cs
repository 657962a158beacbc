/*
 * Reads the first worksheet of a spreadsheet file into a jagged string array, writes string arrays
 * back out as styled workbooks, and can write such a workbook to a scratch folder and pass its
 * path to MUtil.getInstance().Oppna. All work goes through one lazily created instance, whose
 * constructor measures the widest digit of the configured font so that GetColumn can turn
 * character counts into column widths. Reading maps each cell's letters to a zero-based position
 * through GetColumnNameFromRef and GetColumnIndexFromName, whose cache is emptied at the start of
 * every read. Writing builds one CustomStylesheet per document with a cell format for every
 * alignment, format and font-style combination, then resolves each cell's style with GetCellStyle
 * and names it with GetColumnName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Collections;
using log4net;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Color = DocumentFormat.OpenXml.Spreadsheet.Color;
using Font = DocumentFormat.OpenXml.Spreadsheet.Font;

namespace DRAVATRO
{
    public class ExcelUtil
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ExcelUtil));

        /// <summary>
        /// Holds the one instance created by getInstance, so its caches and measured digit width
        /// are shared by every caller.
        /// </summary>
        private static ExcelUtil mInstance = null;

        /// <summary>
        /// A letter's position in this list is its zero-based value: 'A' is 0 and 'Z' is 25. A
        /// character that is not listed gives -1 from IndexOf and adds nothing in
        /// GetColumnIndexFromName.
        /// </summary>
        private static List<char> Letters = new List<char>() { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', ' ' };

        private ExcelUtil()
        {
            System.Drawing.Font font = new System.Drawing.Font(Constants.EXCEL_FONT_NAME, Constants.EXCEL_FONT_SIZE);
             
            // Measures the digits 0 through 9 in the spreadsheet font on a throwaway bitmap and
            // keeps the largest width in mMaxDigitWidth. GetColumn divides by this value, so every
            // width calculation depends on this running first.
            using (Graphics graphics = Graphics.FromImage(new Bitmap(200, 200)))
                for (int i = 0; i < 10; i++)
                {
                    var width = graphics.MeasureString(i.ToStringLookup(), font).Width;

                    if (width > mMaxDigitWidth)
                        mMaxDigitWidth = width;
                }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards, so the
        /// font measurement in the constructor happens only once.
        /// </summary>
        static public ExcelUtil getInstance()
        {
            if (mInstance == null)
            {
                mInstance = new ExcelUtil();
            }

            return mInstance;
        }

        /// <summary>
        /// Returns one string array per row element of the first sheet, with every row padded to
        /// the same width.
        /// </summary>
        public string[][] getExcelAsArray(String path)
        {
            return GetExcelAsTab_OpenXML(path);
        }

        /// <summary>
        /// Builds the table row by row. Each cell goes to the position its reference letters give,
        /// gaps before it are filled with empty strings, and the tail of the row is padded so every
        /// row has maxNoOfColumns entries. Row elements are taken in document order, so a row
        /// number missing from the XML produces no entry and the rows after it move up.
        /// </summary>
        private string[][] GetExcelAsTab_OpenXML(string path)

        {
            // The index cache lasts for one read, and clearing it here keeps the lookups of one
            // file apart from the next.
            ClearColumnIndexCache();

            string[][] result = new string[0][];
            // FileShare.ReadWrite lets the code read a file that another program still holds open
            // for writing. The document itself is opened read-only.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(stream, false))
            {
                DocumentFormat.OpenXml.Packaging.WorkbookPart workbookPart = document.WorkbookPart;

                DocumentFormat.OpenXml.Packaging.SharedStringTablePart sstPart = workbookPart.GetPartsOfType<DocumentFormat.OpenXml.Packaging.SharedStringTablePart>().FirstOrDefault();

                // Only the first sheet listed in the workbook is read, and First throws if the
                // workbook lists none.
                Sheet theSheet = workbookPart.Workbook.Descendants<Sheet>().First();

                // Get the worksheet part using the relationship ID.
                var _WorksheetPart = workbookPart.GetPartById(theSheet.Id);
                Worksheet _Worksheet = ((WorksheetPart)_WorksheetPart).Worksheet;
                var rows = _Worksheet.GetFirstChild<SheetData>().Elements<Row>();
                var rowCount = rows.Count();
                // The width comes from the largest element count of any row, not from the highest
                // column letter. Example: if every row holds only A1 and D1, the width is 2. D
                // maps to index 3, so position 1 is padded, the loop stops at the width, and D's
                // value is dropped and logged below.
                var maxNoOfColumns = GetMaxNoOfColumns(rows);

                result = new string[rowCount][];

                var row_index = 0;

                String value = "";
                foreach (Row row in rows)
                {
                    var _columns = new string[maxNoOfColumns];

                    int column_index = 0;
                    Cell[] _cells = row.Elements<Cell>().ToArray();
                    // Visits at most maxNoOfColumns cells, so any later cells in a longer row are
                    // never read.
                    for (int iCell = 0; iCell < (maxNoOfColumns < _cells.Length ? maxNoOfColumns : _cells.Length); iCell++)
                    {
                        // prefill empty columns 
                        var _columnIndex = GetColumnIndexFromName(GetColumnNameFromRef(_cells[iCell].CellReference)).Value;
                        // When the reference skips letters, empty strings are written until the
                        // cell's own position is reached, stopping early if the row is already
                        // full.
                        if (column_index < _columnIndex)
                        {
                            while (column_index < _columnIndex)
                            {
                                if (column_index == maxNoOfColumns)
                                    break;

                                _columns[column_index] = string.Empty;
                                column_index++;
                            }
                        }

                        value = GetCellValue(_cells[iCell], sstPart);
                        // A cell whose position falls past the width is not stored. Only a
                        // non-empty value is written to the log, together with its zero-based row
                        // number.
                        if (column_index < maxNoOfColumns)
                        {
                            _columns[column_index] = value;
                            column_index++;
                        }
                        else
                        {
                            if (log.IsErrorEnabled && !String.IsNullOrEmpty(value))
                                log.Error(String.Format("File: {0} är felaktigt formatterad. Rad: {1} Värde: {2} läses inte in", path, row_index, value));
                        }
                    }

                    // Pads the rest of the row so every entry of the result holds exactly
                    // maxNoOfColumns strings.
                    for (int i = column_index; i < maxNoOfColumns; i++)
                        _columns[i] = string.Empty;

                    result[row_index] = _columns;
                    row_index++;
                }
            }

            return result;
        }
        /// <summary>
        /// Without a data type, the cached value is trimmed and returned, or all the inner text if
        /// there is no cached value. With a data type, empty text gives an empty string. A
        /// shared-string cell's number is a zero-based index into the shared string table, so "3"
        /// yields the trimmed text of the fourth item. Any other type returns its inner text
        /// untrimmed.
        /// </summary>
        private string GetCellValue(Cell cell, SharedStringTablePart sstPart)
        {
            if (cell == null)
                return string.Empty;

            if (cell.DataType == null)
            {
                if (cell.CellValue != null)
                    return cell.CellValue.Text.Trim();
                else
                    return cell.InnerText.Trim();
            }
            var value = cell.InnerText;
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            if (cell.DataType.Value == CellValues.SharedString && sstPart != null && sstPart.SharedStringTable != null)
            {
                // A non-numeric or out-of-range index is ignored here, and the raw index text is
                // returned instead.
                try
                {
                    value = sstPart.SharedStringTable.ElementAt(int.Parse(value)).InnerText.Trim();
                }
                catch (Exception) { }
            }

            return value;
        }

        /// <summary>
        /// Counts every child element of each row, since Elements is not limited to cells, and
        /// keeps the largest count. An empty sequence gives 0.
        /// </summary>
        private int GetMaxNoOfColumns(IEnumerable<Row> rows)
        {
            int result = 0;
            foreach (Row r in rows)
            {
                if (r.Elements().Count() > result)
                    result = r.Elements().Count();
            }

            return result;
        }
        /// <summary>
        /// Maps column letters to zero-based indexes for the current read. ClearColumnIndexCache
        /// empties it.
        /// </summary>
        Dictionary<string, int> _mColumnIndexes = new Dictionary<string, int>();

        internal void ClearColumnIndexCache()
        {
            _mColumnIndexes.Clear();
        }

        /// <summary>
        /// A single letter gives its position in Letters. For two letters, the first adds (position
        /// + 1) * 26 and the second adds its position. Examples: "C" is 2, "AA" is 26, "AB" is 27
        /// and "BA" is 52. Three or more parts skip the conversion and give 0, and so do lowercase
        /// or unlisted characters. Every result, 0 included, is cached.
        /// </summary>
        internal int? GetColumnIndexFromName(string columnName)
        {
            int _col;

            if (_mColumnIndexes.TryGetValue(columnName, out _col))
            {
                return _col;
            }

            int? columnIndex = 0;
            // One part per letter, so "AB" splits into "A" and "B".
            var split = Regex.Split(columnName, "([A-Z])");
            split = split.Where(s => !String.IsNullOrEmpty(s)).ToArray();

            if (split.Count() <= 2)
            {
                // no support yet of "A2:B3" as column name
                var _index = 0;
                foreach (var name in split)
                {
                    var chars = split.ElementAt(_index).ToCharArray().ToList();

                    int? letterIndex = Letters.IndexOf(chars.ElementAt(0));
                    if (letterIndex != -1)
                    {
                        // Only the first of two letters is weighted by 26. A lone letter, or the
                        // second of two, is added as it is.
                        if (_index == 0 && split.Count() == 2)
                            columnIndex = columnIndex == null ? (letterIndex + 1) * 26 : columnIndex + ((letterIndex + 1) * 26);
                        else
                            columnIndex = columnIndex == null ? letterIndex : columnIndex + letterIndex;
                    }
                    _index++;
                }
            }

            _mColumnIndexes[columnName] = (int)columnIndex;

            return columnIndex;
        }

        /// <summary>
        /// Strips the trailing digits of a reference. Scanning from the end, the first non-digit
        /// marks where the letters stop, so "AB12" gives "AB". A reference made only of digits is
        /// returned unchanged.
        /// </summary>
        internal string GetColumnNameFromRef(string cellReference)
        {
            for (int i = cellReference.Length - 1; i > -1; i--)
                if (!Char.IsDigit(cellReference[i]))
                    return cellReference.Substring(0, i + 1);
            return cellReference;

        }

        /// <summary>
        /// Wraps the single-sheet arguments in one ExcelWorksheet and saves through the array
        /// overload.
        /// </summary>
        [Obsolete]
        public void SparaSomExcel(string fileName, string name, string[][] range, bool autofilter, ExcelColumn[] columns)
        {
            SparaSomExcel(fileName, new ExcelWorksheet[] { new ExcelWorksheet() { Namn = name, Range = range, Autofilter = autofilter, Columns = columns } });
        }

        public void SparaSomExcel(string fileName, ExcelWorksheet[] worksheets)
        {
            SparaSomExcelOpenXml_Impl(fileName, worksheets, new ExcelOptions());
        }

        /// <summary>
        /// Writes a new workbook. The stylesheet is created and saved first. Then each
        /// ExcelWorksheet gets a worksheet part with column widths and styles, one row per Range
        /// entry, an optional autofilter, and a sheet entry numbered from 1. Range must hold at
        /// least one row, because its first row sets the column count.
        /// </summary>
        private void SparaSomExcelOpenXml_Impl(string fileName, ExcelWorksheet[] worksheets, ExcelOptions option)
        {

            // A failed delete is swallowed, so the write below is still attempted.
            try
            {
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            catch (Exception) { }

            // Create a spreadsheet document by supplying the filepath.
            // By default, AutoSave = true, Editable = true, and Type = xlsx.
            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                // Add a WorkbookPart to the document.
                WorkbookPart workbookpart = spreadsheetDocument.AddWorkbookPart();
                workbookpart.Workbook = new Workbook();

                // Add Sheets to the Workbook.
                Sheets sheets = spreadsheetDocument.WorkbookPart.Workbook.AppendChild<Sheets>(new Sheets());

                // Iterate through the worksheets and add them to the workbook.
                UInt32Value sheetId = 1;

                // There is one stylesheet per document. Every StyleIndex given to the columns and
                // cells below is a position in its CellFormats.
                var customStylesheet = new CustomStylesheet();

                var stylesheetPart = workbookpart.AddNewPart<WorkbookStylesPart>();
                stylesheetPart.Stylesheet = customStylesheet;
                stylesheetPart.Stylesheet.Save();

                // Add a WorksheetPart to the WorkbookPart.
                foreach (ExcelWorksheet sheet in worksheets)
                {

                    WorksheetPart worksheetPart = workbookpart.AddNewPart<WorksheetPart>();

                    Worksheet worksheet = new Worksheet();
                    SheetData _sheetData = new SheetData();
                    Columns columns = new Columns();
                    // Columns are defined from the first row's length. A column with no
                    // ExcelColumn entry gets a new ExcelColumn with its default settings.
                    for (int i = 0; i < sheet.Range[0].Length; i++)
                    {
                        ExcelColumn _column = new ExcelColumn();

                        if (sheet.Columns.Length > i)
                            _column = sheet.Columns[i];

                        // GetColumn also overwrites null entries in sheet.Range with empty strings
                        // in the column it measures, so the cell loop below finds no nulls in
                        // those columns.
                        columns.Append(GetColumn(sheet.Range, i, customStylesheet.getStyleIndex(_column.Alignment, _column.Format, _column.FontStyle)));

                    }

                    worksheet.Append(columns);

                    // Row numbers are one-based to match cell references and the header check in
                    // GetCellStyle.
                    int row_index = 1;

                    foreach (string[] _row in sheet.Range)
                    {
                        Row newRow = new Row();
                        for (int ii = 0; ii < _row.Length; ii++)
                        {
                            try
                            {
                                var _cellStyle = GetCellStyle(sheet, row_index, ii, customStylesheet, _row[ii]);
                                // Numeric formats have commas replaced by dots, so "1,5" is stored
                                // as "1.5", the form a numeric cell value needs. Default and
                                // Hyperlink text is kept as given.
                                var _cellValue = _cellStyle.Format == ExcelFormat.Default || _cellStyle.Format == ExcelFormat.Hyperlink ? _row[ii] : _row[ii]?.Replace(",", ".");
                                var _linkLabel = String.Empty;
                                if (_cellStyle.Format == ExcelFormat.Hyperlink)
                                {
                                    // Hyperlink text is split on '#'. For "Report#target", the
                                    // cell value becomes "Report" and the link part becomes
                                    // "target". Without a '#', both are the whole text, and
                                    // anything after a second '#' is dropped.
                                    var val = _cellValue.Split(new char[] { '#' });
                                    _cellValue = val[0];
                                    _linkLabel = val.Length == 1 ? val[0] : val[1];
                                }
                                // The formula passes the text after '#' as HYPERLINK's first
                                // argument, the link location, and the text before it as the
                                // second, the name shown. Double quotes are doubled so they stay
                                // inside the formula's string literals.
                                newRow.Append(new Cell()
                                {
                                    CellValue = new CellValue(_cellValue),
                                    DataType = getDataType(_cellStyle.Format),
                                    StyleIndex = customStylesheet.getStyleIndex(_cellStyle.Alignment, _cellStyle.Format, _cellStyle.FontStyle),
                                    CellReference = GetColumnName(row_index, ii),
                                    CellFormula = _cellStyle.Format == ExcelFormat.Hyperlink ? new CellFormula("HyperLink(\"" + _linkLabel.Replace("\"", "\"\"") + "\",\"" + _cellValue.Replace("\"", "\"\"") + "\")") : null
                                });
                            }
                            catch (Exception err)
                            {
                                // Logs the column index and value of the failing cell and
                                // rethrows, so a single bad cell stops the whole save.
                                if (log.IsErrorEnabled) log.Error(String.Format("Rad: {0} Varde: {1}", ii, _row[ii]), err);
                                throw err;
                            }
                        }
                        _sheetData.Append(newRow);

                        row_index++;
                    }
                    worksheet.Append(_sheetData);

                    if (sheet.Autofilter)
                    {
                        // Covers the range from A1 to the last column of the last row. For
                        // example, 10 rows of 3 columns give "A1:C10".
                        AutoFilter autoFilter1 = new AutoFilter() { Reference = "A1:" + GetColumnName(sheet.Range.Length, sheet.Range[0].Length - 1) };
                        worksheet.Append(autoFilter1);
                    }

                    worksheetPart.Worksheet = worksheet;

                    // Append a new worksheet and associate it with the workbook.
                    string SheetName = sheet.Namn;

                    // A name longer than the constant is cut to its first 28 characters followed
                    // by "...".
                    if (SheetName.Length > Constants.EXCEL_MAX_SHEETNAME_LENGTH)
                    {
                        SheetName = String.Format("{0}...", SheetName.Substring(0, 28)); // Max 31 symboler
                    }

                    // The sheet entry links to the worksheet part by relationship id and takes the
                    // next SheetId.
                    Sheet _sheet = new Sheet() { Name = SheetName, SheetId = sheetId, Id = spreadsheetDocument.WorkbookPart.GetIdOfPart(worksheetPart) };
                    sheets.Append(_sheet);

                    sheetId = sheetId + 1;
                }
                spreadsheetDocument.WorkbookPart.Workbook.Save();

                spreadsheetDocument.Close();
            }
        }

        private String getCellValue(ExcelFormat format, String value)
        {
            switch (format)
            {
                case ExcelFormat.Decimaltal_0:
                    double result;
                    if (!Double.TryParse(value, out result)) return value;
                    return String.Format("{0:0}", result);
                case ExcelFormat.Decimaltal_2:
                    if (!Double.TryParse(value, out result)) return value;
                    return String.Format("{0:0.00}", value?.Replace(",", "."));
                case ExcelFormat.Decimaltal_10:
                    decimal decimalValue;
                    if (!decimal.TryParse(value, out decimalValue)) return value;
                    return String.Format("{0:0.0000000000}", value?.Replace(",", "."));
                case ExcelFormat.Heltal:
                default:
                    return value;
            }
        }

        /// <summary>
        /// Heltal and the three decimal formats store cells as numbers. Default, Hyperlink and any
        /// other value store them as strings.
        /// </summary>
        private EnumValue<CellValues> getDataType(ExcelFormat format)
        {
            switch (format)
            {
                case ExcelFormat.Heltal:
                case ExcelFormat.Decimaltal_0:
                case ExcelFormat.Decimaltal_2:
                case ExcelFormat.Decimaltal_10:
                    return new EnumValue<CellValues>(CellValues.Number);

                case ExcelFormat.Default:
                case ExcelFormat.Hyperlink:
                default:
                    return new EnumValue<CellValues>(CellValues.String);
            }
        }
        /// <summary>
        /// Takes a one-based row and a zero-based column. Row 1 is a header: just bold when Rows is
        /// empty or Rows[0] is null, otherwise Rows[0]'s alignment and format with bold forced. For
        /// other rows, the Rows entry sets each field first, and the Columns entry fills only the
        /// fields the row left at Default or Plain. Example: row Right/Default/Plain and column
        /// Left/Decimaltal_2/Bold with value "12" give Right/Decimaltal_2/Bold.
        /// </summary>
        private CellStyle GetCellStyle(ExcelWorksheet sheet, int row, int column, CustomStylesheet customStylesheet, String value)
        {
            if (sheet.Rows.Length == 0 || sheet.Rows[0] == null)
            {
                // Sätt rubrikformat på första raden om inget annat är angivet
                if (row == 1)
                    return new CellStyle() { FontStyle = ExcelFontStyle.Bold };
            }

            if ((sheet.Rows.Length > 0 && sheet.Rows[0] != null && row == 1))
                return new CellStyle() { Alignment = sheet.Rows[0].Alignment, Format = sheet.Rows[0].Format, FontStyle = ExcelFontStyle.Bold };

            ExcelRow _rowFormat_excelrow = null;
            ExcelColumn _rowFormat_excelcolumn = null;
            if (sheet.Rows.Length > row - 1)
            {
                _rowFormat_excelrow = sheet.Rows[row - 1];
                Decimal outvar;
                // A value that Decimal.TryParse rejects under the current culture loses the
                // numeric format but keeps its alignment and font, so text in a numeric row is
                // written as a string. Hyperlink settings are left unchanged.
                if (_rowFormat_excelrow != null && _rowFormat_excelrow.Format != ExcelFormat.Hyperlink && !Decimal.TryParse(value, out outvar))
                    _rowFormat_excelrow = new ExcelRow() { Alignment = _rowFormat_excelrow.Alignment, Format = ExcelFormat.Default, FontStyle = _rowFormat_excelrow.FontStyle };
            }
            if (sheet.Columns.Length > column)
            {
                _rowFormat_excelcolumn = sheet.Columns[column];
                Decimal outvar;
                // The same fallback applies to the column entry, so text in a numeric column is
                // also written as a string.
                if (_rowFormat_excelcolumn != null && _rowFormat_excelcolumn.Format != ExcelFormat.Hyperlink && !Decimal.TryParse(value, out outvar))
                    _rowFormat_excelcolumn = new ExcelColumn() { Alignment = _rowFormat_excelcolumn.Alignment, Format = ExcelFormat.Default, FontStyle = _rowFormat_excelcolumn.FontStyle };
            }

            ExcelAlignment alignment = ExcelAlignment.Default;
            ExcelFormat format = ExcelFormat.Default;
            ExcelFontStyle fontStyle = ExcelFontStyle.Plain;

            if (_rowFormat_excelrow != null)
            {
                alignment = _rowFormat_excelrow.Alignment;
                format = _rowFormat_excelrow.Format;
                fontStyle = _rowFormat_excelrow.FontStyle;
            }

            if (_rowFormat_excelcolumn != null)
            {
                alignment = alignment == ExcelAlignment.Default ? _rowFormat_excelcolumn.Alignment : alignment;
                format = format == ExcelFormat.Default ? _rowFormat_excelcolumn.Format : format;
                fontStyle = fontStyle == ExcelFontStyle.Plain ? _rowFormat_excelcolumn.FontStyle : fontStyle;
            }

            return new CellStyle()
            {
                Alignment = alignment,
                Format = format,
                FontStyle = fontStyle
            };
        }

        /// <summary>
        /// Returns the longest string length in the column, skipping rows too short to reach it. As
        /// a side effect, it writes String.Empty over null entries in the caller's array.
        /// </summary>
        private int GetMaxNoOfChars(string[][] range, int column)
        {
            int result = 0;
            for (int i = 0; i < range.Length; i++)
                if (column < range[i].Length)
                {
                    if (range[i][column] == null)
                        range[i][column] = String.Empty;
                    else if (range[i][column].Length > result)
                        result = range[i][column].Length;
                }
            return result;
        }

        /// <summary>
        /// Converts the longest text to pixels using the widest digit, adds 5 pixels of padding,
        /// converts back to digit widths truncated to 1/256, then adds another 5. Example: 10
        /// characters with a digit width of 7 give (70 + 5) / 7 = 10.714. That truncates to
        /// 2742/256 = 10.711, for a width of 15.711. The column number is one-based.
        /// </summary>
        internal CustomColumn GetColumn(string[][] range, int column, UInt32Value style)
        {
            double width = (Math.Truncate((((double)(GetMaxNoOfChars(range, column) * mMaxDigitWidth) + 5) / mMaxDigitWidth) * 256)) / 256;

            return
                new CustomColumn((UInt32)(column + 1), width + 5, style);

        }

        /// <summary>
        /// Turns a zero-based column and a row number into a reference such as "AB12". The letters
        /// are cached by column number, and that cache is never cleared, so it is shared by every
        /// document written.
        /// </summary>
        internal string GetColumnName(int row, int col)
        {
            int columnNumber = col + 1;
            string name;

            if (!mColumnNameCache.TryGetValue(columnNumber, out name))
            {
                StringBuilder sb = new StringBuilder();
                int shorterNames = 0;
                // The starting i is the letter count minus one, floor(log26(25 * (n + 1))) - 1.
                // Example: column number 28 gives log26(725) ≈ 2.02, so two letters. At i = 1, (28
                // - 26 - 1) / 26 = 0 writes 'A'. At i = 0, 27 % 26 = 1 writes 'B', giving "AB".
                for (int i = (int)(Math.Log(25 * (columnNumber + 1)) / Math.Log(26)) - 1; i >= 0; i--)
                {
                    // shorterNames is how many names are shorter than i + 1 letters, that is 26 +
                    // … + 26^i. For i = 1 it is 26, so columnNumber 27 gives (27 - 26 - 1) / 26 =
                    // 0, which is 'A', and then 26 % 26 = 0, which is 'A' again.
                    shorterNames = (int)(((Math.Pow(26, i + 1) - 1.0) / 25.0) - 1.0);
                    if (columnNumber > shorterNames)
                    {
                        // Adding 65 maps the values 0 to 25 onto the characters 'A' to 'Z'.
                        sb.Append(Convert.ToChar(((int)((columnNumber - shorterNames - 1) / Math.Pow(26, i) % 26.0)) + 65));
                    }
                }
                name = sb.ToString();
                mColumnNameCache[columnNumber] = name;
            }

            return name + row.ToStringLookup();
        }

        [Obsolete]
        public void VisaSomExcel(string name, string[][] range, bool autofilter)
        {
            VisaSomExcel(new ExcelWorksheet[] { new ExcelWorksheet() { Namn = name, Range = range, Autofilter = autofilter } });
        }

        [Obsolete]
        public void VisaSomExcel(string name, string[][] range, bool autofilter, ExcelColumn[] columns)
        {
            VisaSomExcel(new ExcelWorksheet[] { new ExcelWorksheet() { Namn = name, Range = range, Autofilter = autofilter, Columns = columns } });
        }

        /// <summary>
        /// Writes the worksheets to ExcelTmpPath under a file name built from the current time to
        /// the second, then passes the path to MUtil.getInstance().Oppna.
        /// </summary>
        public void VisaSomExcel(ExcelWorksheet[] worksheets, ExcelOptions options)
        {
            // Reading ExcelTmpPath first deletes the earlier files there. Two calls within the
            // same second get the same name, and the save deletes any file already at that path.
            string file = ExcelTmpPath + Path.DirectorySeparatorChar + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".xlsx";
            SparaSomExcelOpenXml_Impl(file, worksheets, options);
            MUtil.getInstance().Oppna(file);
        }

        public void VisaSomExcel(ExcelWorksheet[] worksheets)
        {
            VisaSomExcel(worksheets, new ExcelOptions());
        }

        /// <summary>
        /// The widest digit of the spreadsheet font, as measured by the constructor. GetColumn
        /// divides by it.
        /// </summary>
        private float mMaxDigitWidth;
        private Regex regex = new Regex("[A-Za-z]+");

        /// <summary>
        /// Returns a ".exceltemp" folder under the local application data folder, creating it if it
        /// is missing. Every read also deletes all files in the folder, skipping any it cannot
        /// delete, for example a file still held open.
        /// </summary>
        public string ExcelTmpPath
        {
            get
            {
                var folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                var excelTmpPath = folderPath + Path.DirectorySeparatorChar + ".exceltemp";
                if (!Directory.Exists(excelTmpPath))
                    Directory.CreateDirectory(excelTmpPath);

                var files = Directory.GetFiles(excelTmpPath);

                foreach (var file in files)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    {

                    }
                }

                return excelTmpPath;
            }
        }

        /// <summary>
        /// Cache of column letters keyed by one-based column number, filled by GetColumnName.
        /// </summary>
        Dictionary<int, string> mColumnNameCache = new Dictionary<int, string>();

        /// <summary>
        /// A stylesheet with five fonts, custom number formats starting at id 164, two empty fills,
        /// one border, and one cell format for each alignment, format and font-style combination.
        /// Each run of the constructor sets the static ids to the same values, and getStyleIndex
        /// looks a combination up in the per-instance styleIndexes map.
        /// </summary>
        internal class CustomStylesheet : Stylesheet
        {
            internal static UInt32Value PLAIN_FONT;
            internal static UInt32Value BOLD_FONT;
            internal static UInt32Value ITALIC_FONT;
            internal static UInt32Value ITALICBOLD_FONT;
            internal static UInt32Value HYPERLINK_FONT;
            /// <summary>
            /// The fill id used by every cell format built below.
            /// </summary>
            internal static UInt32Value TRANSPARENT = 0;
            internal static UInt32Value DUMMY = 1;

            internal static UInt32Value DEFAULT_FORMAT;
            internal static UInt32Value HELTAL_FORMAT;
            internal static UInt32Value DECIMALTAL0_FORMAT;
            internal static UInt32Value DECIMALTAL2_FORMAT;
            internal static UInt32Value DECIMALTAL10_FORMAT;
            Dictionary<int, UInt32Value> styleIndexes;

            public CustomStylesheet()
            {
                styleIndexes = new Dictionary<int, UInt32Value>();
                var fonts = new Fonts();

                // font id 0 -> standard
                Font _fontStd = new Font();
                _fontStd.FontName = new FontName() { Val = Constants.EXCEL_FONT_NAME };
                _fontStd.FontSize = new FontSize() { Val = Constants.EXCEL_FONT_SIZE };
                fonts.Append(_fontStd);
                // Each id is the position of the font just appended, so the ids follow the append
                // order.
                PLAIN_FONT = (UInt32)(fonts.ChildElements.Count - 1);

                // font id 1 -> bold
                Font _fontBold = new Font();
                _fontBold.FontName = new FontName() { Val = Constants.EXCEL_FONT_NAME };
                _fontBold.FontSize = new FontSize() { Val = Constants.EXCEL_FONT_SIZE };
                _fontBold.Bold = new Bold();
                fonts.Append(_fontBold);
                BOLD_FONT = (UInt32)(fonts.ChildElements.Count - 1);

                // font id 2 -> italic
                Font _fontItalic = new Font();
                _fontItalic.FontName = new FontName() { Val = Constants.EXCEL_FONT_NAME };
                _fontItalic.FontSize = new FontSize() { Val = Constants.EXCEL_FONT_SIZE };
                _fontItalic.Italic = new Italic();
                fonts.Append(_fontItalic);
                ITALIC_FONT = (UInt32)(fonts.ChildElements.Count - 1);

                // font id 3 -> italic bold
                Font _fontItalicBold = new Font();
                _fontItalicBold.FontName = new FontName() { Val = Constants.EXCEL_FONT_NAME };
                _fontItalicBold.FontSize = new FontSize() { Val = Constants.EXCEL_FONT_SIZE };
                _fontItalicBold.Italic = new Italic();
                _fontItalicBold.Bold = new Bold();
                fonts.Append(_fontItalicBold);
                ITALICBOLD_FONT = (UInt32)(fonts.ChildElements.Count - 1);

                // font id 4 -> hyperlink
                Font _fontHyperlink = new Font();
                _fontHyperlink.FontName = new FontName() { Val = Constants.EXCEL_FONT_NAME };
                _fontHyperlink.FontSize = new FontSize() { Val = Constants.EXCEL_FONT_SIZE };
                _fontHyperlink.Color = new Color() { Rgb = new HexBinaryValue("0000CC") };
                fonts.Append(_fontHyperlink);
                HYPERLINK_FONT = (UInt32)(fonts.ChildElements.Count - 1);


                this.Fonts = fonts;
                // Custom number formats start at 164 because lower ids are reserved for built-in
                // formats.
                uint numberFormatId = 164;

                var numberingFormats = new NumberingFormats();
                // DEFAULT_FORMAT and HELTAL_FORMAT both carry empty format codes. Cell formats
                // that use DEFAULT_FORMAT set ApplyNumberFormat to false.
                numberingFormats.Append(new NumberingFormat() { NumberFormatId = DocumentFormat.OpenXml.UInt32Value.FromUInt32(numberFormatId++), FormatCode = String.Empty });
                DEFAULT_FORMAT = (UInt32)(numberFormatId - 1);

                numberingFormats.Append(new NumberingFormat() { NumberFormatId = DocumentFormat.OpenXml.UInt32Value.FromUInt32(numberFormatId++), FormatCode = String.Empty });
                HELTAL_FORMAT = (UInt32)(numberFormatId - 1);

                numberingFormats.Append(new NumberingFormat() { NumberFormatId = DocumentFormat.OpenXml.UInt32Value.FromUInt32(numberFormatId++), FormatCode = "#,##0" });
                DECIMALTAL0_FORMAT = (UInt32)(numberFormatId - 1);

                numberingFormats.Append(new NumberingFormat() { NumberFormatId = DocumentFormat.OpenXml.UInt32Value.FromUInt32(numberFormatId++), FormatCode = "#,##0.00" });
                DECIMALTAL2_FORMAT = (UInt32)(numberFormatId - 1);

                numberingFormats.Append(new NumberingFormat() { NumberFormatId = DocumentFormat.OpenXml.UInt32Value.FromUInt32(numberFormatId++), FormatCode = "#,##0.0000000000" });
                DECIMALTAL10_FORMAT = (UInt32)(numberFormatId - 1);

                this.NumberingFormats = numberingFormats;

                var fills = new Fills();
                fills.Append(new Fill(new PatternFill() { PatternType = PatternValues.None }));
                fills.Append(new Fill(new PatternFill() { PatternType = PatternValues.None }));
                this.Fills = fills;

                this.Borders = new Borders();
                this.Borders.Count = 1;
                this.Borders.Append(new Border());

                this.CellStyleFormats = new CellStyleFormats();
                this.CellStyleFormats.Append(new CellFormat());

                this.CellFormats = new CellFormats();
                // Enum.GetValues returns members in order of their values. CellFormats is filled
                // in this nested order, and styleIndexes records each format's position.
                foreach (ExcelAlignment _alignment in Enum.GetValues(typeof(ExcelAlignment)))
                    foreach (ExcelFormat _format in Enum.GetValues(typeof(ExcelFormat)))
                        foreach (ExcelFontStyle _fontstyle in Enum.GetValues(typeof(ExcelFontStyle)))
                        {
                            CellFormats.AppendChild<CellFormat>(new CellFormat()
                            {
                                ApplyAlignment = true,
                                Alignment = GetAlignment(_alignment),
                                NumberFormatId = GetNumberFormatId(_format),
                                ApplyNumberFormat = GetNumberFormatId(_format) == DEFAULT_FORMAT ? false : true,
                                FormatId = 0,
                                FontId = GetFontId(_fontstyle),
                                BorderId = 0,
                                FillId = TRANSPARENT,
                                ApplyFill = false
                            });
                            styleIndexes[getKey(_alignment, _format, _fontstyle)] = (UInt32)CellFormats.ChildElements.Count - 1;
                        }
                this.CellFormats.Count = (UInt32)this.CellFormats.ChildElements.Count;
            }

            /// <summary>
            /// Combines the member positions as alignment * 100 + format * 10 + font style, so
            /// positions 2, 3 and 1 give 231. Keys stay distinct only while ExcelFormat and
            /// ExcelFontStyle each have at most ten members.
            /// </summary>
            private int getKey(ExcelAlignment alignment, ExcelFormat format, ExcelFontStyle fontStyle)
            {
                var _verticalAlignments = Enum.GetValues(typeof(ExcelAlignment));
                var _formats = Enum.GetValues(typeof(ExcelFormat));
                var _fontStyle = Enum.GetValues(typeof(ExcelFontStyle));
                var _verticalAlignmentIndex = Array.IndexOf(_verticalAlignments, alignment);
                var _formatIndex = Array.IndexOf(_formats, format);
                var _fontStyleIndex = Array.IndexOf(_fontStyle, fontStyle);
                return _verticalAlignmentIndex * 100 + _formatIndex * 10 + _fontStyleIndex;
            }

            private Alignment GetAlignment(ExcelAlignment alignment)
            {
                switch (alignment)
                {
                    case ExcelAlignment.Center:
                        return new Alignment() { Horizontal = HorizontalAlignmentValues.Center };
                    case ExcelAlignment.Left:
                        return new Alignment() { Horizontal = HorizontalAlignmentValues.Left };
                    case ExcelAlignment.Right:
                        return new Alignment() { Horizontal = HorizontalAlignmentValues.Right };
                    case ExcelAlignment.Default:
                    default:
                        return new Alignment();
                }
            }

            /// <summary>
            /// Heltal and Hyperlink have no case here and take DEFAULT_FORMAT, so their cells apply
            /// no number format. HELTAL_FORMAT is never returned.
            /// </summary>
            private UInt32Value GetNumberFormatId(ExcelFormat format)
            {
                switch (format)
                {
                    case ExcelFormat.Decimaltal_0:
                        return DECIMALTAL0_FORMAT;
                    case ExcelFormat.Decimaltal_10:
                        return DECIMALTAL10_FORMAT;
                    case ExcelFormat.Decimaltal_2:
                        return DECIMALTAL2_FORMAT;
                    case ExcelFormat.Default:
                    default:
                        return DEFAULT_FORMAT;
                }
            }

            /// <summary>
            /// Maps a font style to the font id recorded when that font was appended. Plain and any
            /// unlisted value get PLAIN_FONT.
            /// </summary>
            private UInt32Value GetFontId(ExcelFontStyle style)
            {
                switch (style)
                {
                    case ExcelFontStyle.Bold:
                        return BOLD_FONT;
                    case ExcelFontStyle.Italic:
                        return ITALIC_FONT;
                    case ExcelFontStyle.ItalicBold:
                        return ITALICBOLD_FONT;
                    case ExcelFontStyle.Hyperlink:
                        return HYPERLINK_FONT;
                    case ExcelFontStyle.Plain:
                    default:
                        return PLAIN_FONT;
                }
            }

            /// <summary>
            /// Returns the position in CellFormats that the constructor recorded for this
            /// combination of alignment, format and font style.
            /// </summary>
            internal UInt32Value getStyleIndex(ExcelAlignment alignment, ExcelFormat format, ExcelFontStyle fontStyle)
            {
                return styleIndexes[getKey(alignment, format, fontStyle)];
            }
        }

        /// <summary>
        /// A plain holder for one cell's resolved alignment, number format and font style, produced
        /// by GetCellStyle.
        /// </summary>
        internal class CellStyle
        {
            internal ExcelAlignment Alignment { get; set; }
            internal ExcelFormat Format { get; set; }
            internal ExcelFontStyle FontStyle { get; set; }
        }



        /// <summary>
        /// A column definition covering a single one-based column. CustomWidth is set so the given
        /// width is used, and the style becomes the default style index for that column.
        /// </summary>
        public class CustomColumn : Column
        {
            public CustomColumn(UInt32 columnIndex, double columnWidth, UInt32Value style)
            {
                Min = columnIndex;
                Max = columnIndex;
                Width = columnWidth;
                CustomWidth = true;
                Style = style;
            }
        }
    }
}
