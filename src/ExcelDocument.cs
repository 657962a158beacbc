/*
 * Describes a workbook as plain data: a worksheet holds its name, an autofilter flag, a jagged
 * array of cell strings and arrays of per-column and per-row formatting, while the options hold
 * page orientation. Constructors set every style to Default or Plain, so an unset column or row
 * carries no explicit alignment, number format or font style.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using static System.Net.WebRequestMethods;

namespace DRAVATRO
{
	public class ExcelColumn
	{
		public ExcelColumn()
		{
			this.Alignment = ExcelAlignment.Default;
			this.Format = ExcelFormat.Default;
			this.FontStyle = ExcelFontStyle.Plain;
		}
		/// <summary>
		/// Kolumnens justering (höger, vänster, centrerad)
		/// </summary>
		public ExcelAlignment Alignment { get; set; }
		/// <summary>
		/// Kolumnens format (text, datum, tal)
		/// </summary>
		public ExcelFormat Format { get; set; }
		/// <summary>
		/// Kolumnens fonstil (vanlig, halvfet, kursiv)
		/// </summary>
		public ExcelFontStyle FontStyle { get; set; }
	}

	public class ExcelRow
	{
		public ExcelRow()
		{
			this.Alignment = ExcelAlignment.Default;
			this.Format = ExcelFormat.Default;
			this.FontStyle = ExcelFontStyle.Plain;
		}
		public ExcelFormat Format { get; set; }
		public ExcelFontStyle FontStyle { get; set; }
		public ExcelAlignment Alignment { get; set; }
	}

	public class ExcelWorksheet
	{
		public ExcelWorksheet()
		{
			this.Namn = string.Empty;
			this.Autofilter = true;
			// Empty arrays rather than null let callers iterate Range, Columns and Rows without
			// null checks.
			this.Range = new string[0][];
			this.Columns = new ExcelColumn[0];
			this.Rows = new ExcelRow[0];
		}
		/// <summary>
		/// Excel allows at most 31 characters in a sheet name, the limit kept in
		/// Constants.EXCEL_MAX_SHEETNAME_LENGTH.
		/// </summary>
		public string Namn { get; set; }
		public bool Autofilter { get; set; }
		public string[][] Range { get; set; }
		public ExcelColumn[] Columns { get; set; }
		public ExcelRow[] Rows { get; set; }
	}
	public class ExcelOptions
	{
		public enum PageOrientation
		{
			Default = 0,
			Portrait = 1,
			Landscape = 2
		};
		/// <summary>
		/// Orientation is left at its zero value, Default.
		/// </summary>
		public ExcelOptions()
		{
		}
		public PageOrientation Orientation { get; set; }
	}

	public enum ExcelAlignment
	{
		Default,
		Left,
		Center,
		Right
	}

	public enum ExcelFormat
	{
		Default,
		Heltal,
		Decimaltal_0,
		Decimaltal_2,
		Decimaltal_10,
		Hyperlink
	}

	public enum ExcelFontStyle
	{
		Plain,
		Bold,
		Italic,
		ItalicBold,
		Hyperlink
	}
}
