/*
 * Builds a printable selection report for one air handling unit as a WPF FlowDocument and passes
 * it to a PDF helper. GenerateReport reads the unit's calculated data and derives season,
 * unit-type and accessory flags once. It loads a language resource dictionary into the shared
 * repDict field, then fills several tables through the private row helpers, each of which appends
 * rows to the single row group made by GenerateTable. The tables go into the document in a fixed
 * order, with an optional specification section on a new page. ReportPaginator then draws a header
 * and footer around every page.
 */
using AKompakt.Classes;
using AKompakt.Enums;
using AKompakt.Structures;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Xml;

namespace AKompakt.Helpers
{
	#region Class ReportPaginator
	/// <summary>
	/// Every member is static, so repDict, _ahuCode and pdfFileName keep the values of the most
	/// recent GenerateReport call until the next call overwrites them. The helpers and the
	/// paginator read these fields instead of taking them as parameters.
	/// </summary>
	internal class Report
	{
		/// <summary>
		/// Base font size. Table text is drawn at FONT_SIZE - 1 = 11, small notes and footer text
		/// at FONT_SIZE - 3 = 9, and big headings at FONT_SIZE + 3 = 15, so changing this value
		/// scales all of them together.
		/// </summary>
		private const byte FONT_SIZE = 12;
		/// <summary>
		/// Used both as the left and right page padding of the FlowDocument and as the x origin of
		/// the lines and text that the paginator draws in the header and footer. Changing it moves
		/// the flow content and the drawn decorations together, so they stay aligned.
		/// </summary>
		private const double LEFT_SIDE_EDGE = 67.2;
		/// <summary>
		/// Indents used only inside the multi-line cells of the specification index. INDENT marks a
		/// group line such as the supply or exhaust heading, and INDENT_DOUBLE marks the inlet or
		/// outlet line beneath it.
		/// </summary>
		private const string INDENT = "  ";
		private const string INDENT_DOUBLE = "      ";
		private const string FONT_NAME = "Arial";
		/// <summary>
		/// Bracketed unit labels that go into the second (unit) column of data rows. Resource texts
		/// that already end in a unit are cut down with RemoveSubstring or Replace, so that the
		/// unit appears only once, in this column.
		/// </summary>
		private const string MM = "[mm]";
		private const string KG = "[kg]";
		private const string KG_S = "[kg/s]";
		private const string KG_H = "[kg/h]";
		private const string A = "[A]";
		private const string V = "[V]";
		private const string DM3_H = "[dm³/h]";
		private const string M_S = "[m/s]";
		private const string M3_S = "[m³/s]";
		private const string M3_H = "[m³/h]";
		private const string PA = "[Pa]";
		private const string KPA = "[kPa]";
		private const string TEMPERATURE = "[°C]";
		private const string PERCENT = "[%]";
		private const string W = "[W]";
		private const string KW = "[kW]";
		private const string KW_KW = "[kW/kW]";
		private const string RPM = "[RPM]";
		private const string W_M3_S = "[W/(m³/s)]";
		private const string W_M3_H = "[W/(m³/h)]";
		private const string KW_M3_S = "[kW/(m³/s)]";
		private const string INCH = "[″]";
		private const string HZ = "[Hz]";
		private const string DB = "[dB]";
		private const string DBA = "[dBA]";
		private const string BAR = "[bar]";
		private const string KELVIN = "[K]";
		/// <summary>
		/// Filter class labels. The code picks FILTER_M5 only when the class Description() is
		/// exactly "M5", and prints FILTER_F7 for every other class value.
		/// </summary>
		private const string FILTER_F7 = "ePM1 55% (F7)";
		private const string FILTER_M5 = "ePM10 50% (M5)";
		/// <summary>
		/// Set at the very end of GenerateReport from the PDF helper's fileName. A caller must read
		/// it after GenerateReport returns. If ReportData is null, the method returns early and the
		/// field keeps the name from the previous report.
		/// </summary>
		public static string pdfFileName;
		/// <summary>
		/// Loaded at the start of every GenerateReport call from the chosen language. Every row
		/// helper that looks up text uses it, so none of them may run before GenerateReport has
		/// assigned it.
		/// </summary>
		private static ResourceDictionary repDict;
		/// <summary>
		/// Copy of the unit code taken when GenerateReport starts. ReportPaginator.GetPage prints
		/// it in the header of every page except the first.
		/// </summary>
		private static string _ahuCode;

		#region Method GenerateTable
		/// <summary>
		/// Creates a table whose column widths are taken in order from columnsWidth, in
		/// device-independent units, and which has exactly one row group. For example,
		/// GenerateTable(0, 300, 90) gives two columns of 300 and 90. Every row helper appends to
		/// RowGroups[0], so the tables they write to must come from here.
		/// </summary>
		private static Table GenerateTable(byte cellSpacing, params int[] columnsWidth)
		{
			var table = new Table
			{
				Margin = new Thickness(0),
				FontFamily = new FontFamily(FONT_NAME),
				FontSize = FONT_SIZE - 1,
				CellSpacing = cellSpacing
			};
			// Each width becomes a fixed GridLength, so the table does not stretch to the page.
			// The sum of the widths decides how much of the roughly 659-unit content width the
			// table uses.
			for (byte i = 0; i < columnsWidth.Length; i++)
			{
				table.Columns.Add(new TableColumn());
				table.Columns[i].Width = new GridLength(columnsWidth[i]);
			}
			// The one row group that every helper addresses as RowGroups[0]. Without it, the first
			// helper call on this table would throw.
			table.RowGroups.Add(new TableRowGroup());

			return table;
		}
		#endregion

		#region Method GetFluidlType()
		/// <summary>
		/// Maps the numeric fluid type to a resource key for the glycol row label. Values 0 and 1
		/// share the same key, 2 to 4 map to their own keys, and any other value returns an empty
		/// key.
		/// </summary>
		private static string GetFluidlType(int fluidType)
		{
			switch (fluidType)
			{
				case 0:
				case 1:
					return "repEtilenglycolByVolume";
				case 2:
					return "repEtilenglycolByWeight";
				case 3:
					return "repProphylenglycolByVolume";
				case 4:
					return "repProphylenglycolByWeight";
				default:
					return "";
			}
		}
		#endregion

		#region Method CheckAirPressureDropNotTooSmall()
		/// <summary>
		/// Limits the heat exchanger pressure drop shown in the report so that, added to the
		/// external pressure, it does not exceed the fan static pressure. Example: fan 150,
		/// external 100, drop 60 gives 160 &gt; 150, so the result is 150 - 100 - 2 = 48. With fan
		/// 100 and external 100, the result is -2, raised to the floor of 1. When the sum does not
		/// exceed the fan pressure, the drop is returned unchanged.
		/// </summary>
		private static double CheckAirPressureDropNotTooSmall(double fanStaticPress, int supplyPress, double pressDrop)
		{
			if (supplyPress + pressDrop > fanStaticPress)
			{
				var compensationValue = fanStaticPress - supplyPress - 2;
				// Floor of 1 so that the printed drop never becomes zero or negative, even when
				// the external pressure alone reaches the fan pressure.
				return compensationValue < 1 ? 1 : compensationValue;
			}
			return pressDrop;
		}
		#endregion

		#region Method EmptyRow
		/// <summary>
		/// Appends rowQuantity blank rows. Each holds a single empty cell, which in a multi-column
		/// table occupies only the first column but still adds one line of vertical space. The
		/// helpers use these rows as spacing between blocks.
		/// </summary>
		private static void EmptyRow(Table table, int rowQuantity = 1)
		{
			for (byte i = 0; i < rowQuantity; i++)
			{
				table.RowGroups[0].Rows.Add(new TableRow());
				table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1].Cells.Add(new TableCell());
			}
		}
		#endregion

		#region Method AddNewCell
		/// <summary>
		/// Appends one cell to the row and puts text in it. The code reads the new cell back as
		/// row.Cells[index], so callers must add cells in order 0, 1, 2 and so on, with index equal
		/// to the current cell count. blackUnderLine selects a black rather than light gray bottom
		/// rule, and withUnderLine = false removes that rule.
		/// </summary>
		private static void AddNewCell(TableRow row, string text, byte index, bool blackUnderLine, bool alignTextToCenter = false,
			bool withUnderLine = true, bool withBorder = false)
		{
			var cell = new TableCell
			{
				BorderBrush = blackUnderLine ? Brushes.Black : Brushes.LightGray,
				BorderThickness = new Thickness(0, 0, 0, withUnderLine ? 1 : 0),
				Padding = new Thickness(5, 3, 0, 3),
				TextAlignment = alignTextToCenter ? TextAlignment.Center : TextAlignment.Left
			};
			// A full border replaces the bottom-only rule. It is used for the boxed specification
			// index, where the border brush is black because those callers pass blackUnderLine =
			// true.
			if (withBorder)
			{
				cell.BorderThickness = new Thickness(1, 1, 1, 1);
			}
			row.Cells.Add(cell);
			row.Cells[index].Blocks.Add(new Paragraph(new Run(text)));
			// For heading rows with a black underline, adding the sixth cell merges the row. Cell
			// 0 then spans two columns and the just-added sixth cell is removed, so the heading
			// text covers the label and unit columns and the sixth text is dropped. For example,
			// six cells 0 to 5 become five cells, the first spanning two.
			if (blackUnderLine & index == 5)
			{
				row.Cells[0].ColumnSpan = 2;
				row.Cells.RemoveAt(index);
			}
		}
		#endregion

		#region Method WriteTextFiveColumnsWithBorder
		/// <summary>
		/// Adds one boxed row with one cell per text. It is used for the specification index, where
		/// the header row is centred throughout and data rows are centred except for the name
		/// column.
		/// </summary>
		private static void WriteTextFiveColumnsWithBorder(Table table, bool alignTextToCenterAll, bool alignSecondColumn, params string[] text)
		{
			table.RowGroups[0].Rows.Add(new TableRow());
			var row = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
			for (byte i = 0; i < text.Length; i++)
			{
				// The second column takes its own alignment flag so that the multi-line item names
				// in the index can stay left aligned while numbers and units are centred. Index 5
				// is never reached with five texts, so the merge in AddNewCell does not apply
				// here.
				AddNewCell(row, text[i], i, true, i == 1 ? alignSecondColumn : alignTextToCenterAll, false, true);
			}
		}
		#endregion

		#region Method WriteText
		/// <summary>
		/// The general row writer. By default it writes three cells (label, unit, value).
		/// sixColumns adds a fourth cell and, unless fourColumnsShort is set, a fifth and sixth
		/// cell. blackUnderLine makes the row a demi-bold section heading. fourColumns merges pairs
		/// of value cells. Other named writers below call this with fixed flag combinations.
		/// </summary>
		private static void WriteText(Table table, string text1, string text2 = "", string text3 = "", string text4 = "", string text5 = "", string text6 = "",
			bool sixColumns = false, bool blackUnderLine = false, bool fourColumns = false, bool fourColumnsShort = false)
		{
			table.RowGroups[0].Rows.Add(new TableRow());
			var row = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
			// Heading rows are demi-bold. Combined with the black underline set in AddNewCell,
			// this is how section titles are distinguished from data rows.
			if (blackUnderLine) {
				row.FontWeight = FontWeights.DemiBold;
			}
			AddNewCell(row, text1, 0, blackUnderLine, false);
			AddNewCell(row, text2, 1, blackUnderLine, false);
			AddNewCell(row, text3, 2, blackUnderLine, false);
			// With fourColumnsShort, the row has four cells: label, unit and two values. This
			// matches the supply and exhaust layout used for filters and fans.
			if (sixColumns) {
				AddNewCell(row, text4, 3, blackUnderLine, false);
				if (!fourColumnsShort)
				{
					AddNewCell(row, text5, 4, blackUnderLine, false);
					AddNewCell(row, text6, 5, blackUnderLine, false);
				}
			}
			// Needs the six cells added by sixColumns. Cell 2 is widened over two columns and cell
			// 3 (text4) is removed. The former cell 4 (text5) is now at index 3, widened, and the
			// former cell 5 is removed. The result is label, unit, text3 over columns 2 and 3, and
			// text5 over columns 4 and 5.
			if (fourColumns) {
				row.Cells[2].ColumnSpan = 2;
				row.Cells.RemoveAt(3);
				row.Cells[3].ColumnSpan = 2;
				row.Cells.RemoveAt(4);
			}
		}
		#endregion

		#region Method WriteTextOneColumn
		/// <summary>
		/// Writes a single-cell row. bigFont makes a 15-point demi-bold heading, normalFontLongLine
		/// makes a normal-size line that may span columns, smallFont makes a 9-point note, and the
		/// default writes "text1: text2". For the heading and long-line modes, text2 is ignored.
		/// </summary>
		private static void WriteTextOneColumn(Table table, string text1, string text2, bool bigFont = false, bool smallFont = false,
			bool normalFontLongLine = false)
		{
			table.RowGroups[0].Rows.Add(new TableRow());
			var row = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];

			row.Cells.Add(new TableCell());

			if (bigFont | normalFontLongLine)
			{
				if (bigFont)
				{
					row.FontWeight = FontWeights.DemiBold;
					row.Cells[0].FontSize = FONT_SIZE + 3;
				}
				// Spanning depends on the column count. A two-column table spans both columns, and
				// any table with more than five columns spans five. Tables with one or three to
				// five columns keep the text in column 0, as with the five-column specification
				// table.
				if (table.Columns.Count == 2)
				{
					row.Cells[0].ColumnSpan = 2;
				}
				if (table.Columns.Count > 5)
				{
					row.Cells[0].ColumnSpan = 5;
				}
				row.Cells[0].Blocks.Add(new Paragraph(new Run(text1)));

				return;
			}

			// Small notes show only text1. This is how warnings and footnotes that start with "* "
			// are written.
			if (smallFont)
			{
				row.Cells[0].FontSize = FONT_SIZE - 3;
				row.Cells[0].Blocks.Add(new Paragraph(new Run(text1)));

				return;
			}

			// Default form, for example a label "Date" with a value prints as "Date: value" in one
			// cell.
			row.Cells[0].Blocks.Add(new Paragraph(new Run(text1 + ": " + text2)));
		}
		#endregion

		#region Method WriteTextOneLongColumn
		/// <summary>
		/// Writes a demi-bold, black-underlined heading whose only cell spans six columns. It is
		/// used for coil section titles that append a product code to the label text.
		/// </summary>
		private static void WriteTextOneLongColumn(Table table, string text1)
		{
			table.RowGroups[0].Rows.Add(new TableRow());
			var row = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];

			row.FontWeight = FontWeights.DemiBold;
			AddNewCell(row, text1, 0, true, false);

			row.Cells[0].ColumnSpan = 6;
		}
		#endregion

		#region Method WriteTextFourColumnsShort
		/// <summary>
		/// Four-cell row (label, unit, supply value, exhaust value) without a heading style. It is
		/// built through WriteText with sixColumns and fourColumnsShort.
		/// </summary>
		private static void WriteTextFourColumnsShort(Table table, string text1, string text2, string text3, string text4)
		{
			WriteText(table, text1, text2, text3, text4, "", "", true, false, false, true);
		}
		#endregion

		#region WriteTextWinterSummerFourColumns
		/// <summary>
		/// Row whose two values each span two columns. text3 sits under the winter column pair and
		/// text4 under the summer pair. text4 is passed as WriteText's fifth text because the merge
		/// in WriteText keeps text3 and text5.
		/// </summary>
		private static void WriteTextWinterSummerFourColumns(Table table, string text1, string text2, string text3, string text4)
		{
			WriteText(table, text1, text2, text3, "", text4, "", true, false, true);
		}
		#endregion

		#region WriteTextWinterSummerSixColumns
		/// <summary>
		/// Six-column season row. text3 and text4 are winter supply and exhaust, and text5 and
		/// text6 are summer supply and exhaust. A value is blanked when its season is off, and both
		/// exhaust cells are blanked for isOtk. Callers may therefore pass computed values and let
		/// these flags hide them.
		/// </summary>
		private static void WriteTextWinterSummerSixColumns(Table table, string text1, string text2, string text3, string text4, string text5, string text6,
			bool isWinter, bool isSummer, bool isOtk)
		{
			WriteText(table, text1, text2, isWinter ? text3 : "", isWinter & !isOtk ? text4 : "", isSummer ? text5 : "", isSummer & !isOtk ? text6 : "", true);
		}
		#endregion

		#region Method WriteTextTwentyColumns
		/// <summary>
		/// Writes 20 cells, one per text. With isTitle, the row is rebuilt as four cells: two
		/// single cells, then cell 2 spanning nine columns and cell 3 spanning nine columns (2 + 9
		/// + 9 = 20 columns).
		/// </summary>
		private static void WriteTextTwentyColumns(Table table, string text1, string text2, string text3, string text4, string text5, string text6, string text7, string text8, string text9, string text10,
			string text11, string text12, string text13, string text14, string text15, string text16, string text17, string text18, string text19, string text20, bool isTitle = false)
		{
			table.RowGroups[0].Rows.Add(new TableRow());
			var row = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
			string[] allText = new string[] { text1, text2, text3, text4, text5, text6, text7, text8, text9, text10,
				text11, text12, text13, text14, text15, text16, text17, text18, text19, text20 };
			for (byte i = 0; i < allText.Length; i++)
			{
				AddNewCell(row, allText[i], i, false, false);
			}
			// After cell 2 is widened, eight removals at index 3 delete the original cells 3 to
			// 10. The original cell 11 then sits at index 3 and is widened in the same way over
			// the original cells 12 to 19.
			if (isTitle)
			{
				row.Cells[2].ColumnSpan = 9;
				for (byte i = 0; i < 8; i++)
				{
					row.Cells.RemoveAt(3);
				}
				row.Cells[3].ColumnSpan = 9;
				for (byte i = 0; i < 8; i++)
				{
					row.Cells.RemoveAt(4);
				}
			}
		}
		#endregion

		#region Method WriteTextElevenColumns
		/// <summary>
		/// Writes 11 cells, matching the acoustics table's label, unit and nine band or total
		/// columns. With isTitle, the nine value cells are merged into one cell spanning nine
		/// columns.
		/// </summary>
		private static void WriteTextElevenColumns(Table table, string text1, string text2, string text3, string text4, string text5, string text6, string text7, string text8, string text9, string text10, 
			string text11, bool isTitle = false)
		{
			table.RowGroups[0].Rows.Add(new TableRow());
			var row = table.RowGroups[0].Rows[table.RowGroups[0].Rows.Count - 1];
			string[] allText = new string[] { text1, text2, text3, text4, text5, text6, text7, text8, text9, text10, text11 };
			for (byte i = 0; i < allText.Length; i++)
			{
				AddNewCell(row, allText[i], i, false, false);
			}
			// Cell 2 is widened to nine columns, and the eight following cells (original indexes 3
			// to 10) are removed, leaving three cells.
			if (isTitle)
			{
				row.Cells[2].ColumnSpan = 9;
				for (byte i = 0; i < 8; i++)
				{
					row.Cells.RemoveAt(3);
				}
			}
		}
		#endregion

		#region Method WriteSilencer
		/// <summary>
		/// Writes the inlet or outlet silencer block: a title, the silencer type and its air
		/// pressure drop. An empty type writes nothing at all, so callers can pass every position
		/// without checking it first. isEmptyRow adds a spacer after the block.
		/// </summary>
		private static void WriteSilencer(Table table, bool isInlet, string silencerType, double silencerPressure, bool isEmptyRow)
		{
			if (silencerType != "")
			{
				WriteTextWinterSummerFourColumns(table, repDict[isInlet ? "AccessoriesInlet" : "AccessoriesOutlet"].ToString(), "", "", "");
				WriteTextWinterSummerFourColumns(table, repDict["repAhuType"].ToString(), "", silencerType, "");
				// A pressure below 1 is printed as "1". Otherwise it is rounded half away from
				// zero to a whole number, so for example 0.4 shows as 1 and 12.5 shows as 13.
				WriteTextWinterSummerFourColumns(table, repDict["repAirPressDrop"].ToString(), PA,
					((silencerPressure < 1) ? "1" : Math.Round(silencerPressure, 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture)), "");
				if (isEmptyRow)
				{
					EmptyRow(table);
				}
			}
		}
		#endregion

		#region Method RemoveSubstring
		/// <summary>
		/// Returns the text before the first comma, for example "Name, unit" becomes "Name". The
		/// text must contain a comma, because IndexOf returns -1 otherwise and Substring then
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private static string RemoveSubstring(string text)
		{
			return text.Substring(0, text.IndexOf(","));
		}
		#endregion

		/// <summary>
		/// Builds the whole report and hands it to PdfCreatingHelper, then stores the resulting
		/// file name in pdfFileName. Before calling, "tmpchart.xaml" must exist in the current
		/// directory, and the unit's calculated data must be present for the seasons and components
		/// that the flags select. If ReportData is null, the method returns without creating
		/// anything. The unit code may be rewritten on obrobexAhu itself for isRHP units.
		/// </summary>
		public static void GenerateReport(ObrobexAhu obrobexAhu, PrintoutData printoutData, RemoteVersion remoteVersion, PrintoutLanguage printoutLanguage, bool showSpecifications)
		{
			// Rounds half away from zero and formats with the current culture. For example, 2.25
			// to one decimal gives "2.3" (round-half-to-even would give 2.2), and in a culture
			// with a decimal comma it gives "2,3".
			string RoundAndConvertToString(double input, byte roundTo)
			{
				return Math.Round(input, roundTo, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture);
			}
			// Nothing is generated and pdfFileName keeps its previous value.
			if (obrobexAhu.ReportData == null) { return; }
			// Captured before the isRHP replacement below. The page headers therefore show the
			// code as it was on entry, while the model heading, the specification and the PDF name
			// read the rewritten ReportData.AhuCode.
			_ahuCode = obrobexAhu.ReportData.AhuCode;

			#region Initial check
			// Season flags. Almost every value below picks winter data when isWinter is set and
			// falls back to summer data otherwise, so winter has precedence when both seasons are
			// used.
			bool isWinter = obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed;
			bool isSummer = obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.IsUsed;
			// Unit-type flags that decide which heat exchanger rows appear: dry efficiency and
			// energy recovery for Recu, Cf and CFER, and humidity efficiency for CFER, Rego and
			// Rhp.
			bool isHerForTempInfo = obrobexAhu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Recu || obrobexAhu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Cf;
			bool isHerForHumInfo = obrobexAhu.SelectUnitData.AhuOptionsData.AhuType == AhuType.CFER;
			bool isOtk = obrobexAhu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Otk;
			bool isRHP = obrobexAhu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rhp;
			bool isREGO = obrobexAhu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rego;
			bool waterHeater = obrobexAhu.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.Water;
			// Set to true only in the coil section of the selection data. It is read later by the
			// specification condition, so that section must run after the coil section.
			bool isDH = false;
			bool isDCWused = obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.DuctChangeoverDHCW;
			bool isDuctAirCoolerUsed = obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed != 0;
			bool isDX = obrobexAhu.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.DX;
			bool summerIsChangeOver = false;
			if (obrobexAhu.CalculationUnitData.SummerHcd != null)
			{
				summerIsChangeOver = obrobexAhu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.WaterChangeOver;
			}
			// A heater or cooler section applies when winter is used, or summer is used with a
			// water change-over coil, and the unit has a heater at all. Example: winter off,
			// summer on with change-over, heater Water gives true. The same case without
			// change-over gives false.
			bool isCoolerOrHeater = ((isWinter || (isSummer & summerIsChangeOver)) & !(obrobexAhu.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.None));
			string silencerTypeSupplyInlet;
			string silencerTypeSupplyOutlet;
			string silencerTypeExhaustInlet;
			string silencerTypeExhaustOutlet;
			double silencerSupplyInletPressure;
			double silencerSupplyOutletPressure;
			double silencerExhaustInletPressure;
			double silencerExhaustOutletPressure;
			string silencerSupplyInletAccountingCode;
			string silencerSupplyOutletAccountingCode;
			string silencerExhaustInletAccountingCode;
			string silencerExhaustOutletAccountingCode;
			// Silencer data comes from the winter calculation when winter is used, otherwise from
			// summer. All four positions (supply and exhaust, each inlet and outlet) always come
			// from the same season.
			if (isWinter)
			{
				silencerTypeSupplyInlet = obrobexAhu.CalculationUnitData.WinterVd.SilencerTypeSupplyInlet;
				silencerTypeSupplyOutlet = obrobexAhu.CalculationUnitData.WinterVd.SilencerTypeSupplyOutlet;
				silencerTypeExhaustInlet = obrobexAhu.CalculationUnitData.WinterVd.SilencerTypeExhaustInlet;
				silencerTypeExhaustOutlet = obrobexAhu.CalculationUnitData.WinterVd.SilencerTypeExhaustOutlet;
				silencerSupplyInletPressure = obrobexAhu.CalculationUnitData.WinterVd.SilencerSupplyInletPressure;
				silencerSupplyOutletPressure = obrobexAhu.CalculationUnitData.WinterVd.SilencerSupplyOutletPressure;
				silencerExhaustInletPressure = obrobexAhu.CalculationUnitData.WinterVd.SilencerExhaustInletPressure;
				silencerExhaustOutletPressure = obrobexAhu.CalculationUnitData.WinterVd.SilencerExhaustOutletPressure;
				silencerSupplyInletAccountingCode = obrobexAhu.CalculationUnitData.WinterVd.SilencerSupplyInletAccountingCode;
				silencerSupplyOutletAccountingCode = obrobexAhu.CalculationUnitData.WinterVd.SilencerSupplyOutletAccountingCode;
				silencerExhaustInletAccountingCode = obrobexAhu.CalculationUnitData.WinterVd.SilencerExhaustInletAccountingCode;
				silencerExhaustOutletAccountingCode = obrobexAhu.CalculationUnitData.WinterVd.SilencerExhaustOutletAccountingCode;
			}
			else
			{
				silencerTypeSupplyInlet = obrobexAhu.CalculationUnitData.SummerVd.SilencerTypeSupplyInlet;
				silencerTypeSupplyOutlet = obrobexAhu.CalculationUnitData.SummerVd.SilencerTypeSupplyOutlet;
				silencerTypeExhaustInlet = obrobexAhu.CalculationUnitData.SummerVd.SilencerTypeExhaustInlet;
				silencerTypeExhaustOutlet = obrobexAhu.CalculationUnitData.SummerVd.SilencerTypeExhaustOutlet;
				silencerSupplyInletPressure = obrobexAhu.CalculationUnitData.SummerVd.SilencerSupplyInletPressure;
				silencerSupplyOutletPressure = obrobexAhu.CalculationUnitData.SummerVd.SilencerSupplyOutletPressure;
				silencerExhaustInletPressure = obrobexAhu.CalculationUnitData.SummerVd.SilencerExhaustInletPressure;
				silencerExhaustOutletPressure = obrobexAhu.CalculationUnitData.SummerVd.SilencerExhaustOutletPressure;
				silencerSupplyInletAccountingCode = obrobexAhu.CalculationUnitData.SummerVd.SilencerSupplyInletAccountingCode;
				silencerSupplyOutletAccountingCode = obrobexAhu.CalculationUnitData.SummerVd.SilencerSupplyOutletAccountingCode;
				silencerExhaustInletAccountingCode = obrobexAhu.CalculationUnitData.SummerVd.SilencerExhaustInletAccountingCode;
				silencerExhaustOutletAccountingCode = obrobexAhu.CalculationUnitData.SummerVd.SilencerExhaustOutletAccountingCode;
			}
			
			// An empty type string means no silencer at that position. The silencer sections and
			// index rows appear when any of the four positions is non-empty.
			bool silencerIsUsed = silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "" || silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "";
			bool HCelectric = false;
			bool winterHCelectric = false;
			string dcwHCcode = "";
			// Coil code for the heater or cooler. It is read from summer first and then
			// overwritten by winter when winter has one, so winter wins when both exist.
			if (obrobexAhu.CalculationUnitData.SummerHcd != null)
			{
				HCelectric = obrobexAhu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.Electric;
				if (obrobexAhu.CalculationUnitData.SummerHcd.CoilData.DHcode != null)
				{
					dcwHCcode = obrobexAhu.CalculationUnitData.SummerHcd.CoilData.DHcode;
				}
			}
			if (obrobexAhu.CalculationUnitData.WinterHcd != null)
			{
				winterHCelectric = obrobexAhu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.Electric;
				if (obrobexAhu.CalculationUnitData.WinterHcd.CoilData.DHcode != null)
				{
					dcwHCcode = obrobexAhu.CalculationUnitData.WinterHcd.CoilData.DHcode;
				}
			}

			string changeOverCoilDataStr = "";
			// Same precedence as for dcwHCcode: the winter duct change-over code replaces the
			// summer one when both are present.
			if (obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW != null)
			{
				if (obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.DHcode != null)
				{
					changeOverCoilDataStr = obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.DHcode;
				}
			}
			if (obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW != null)
			{
				if (obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.DHcode != null)
				{
					changeOverCoilDataStr = obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.DHcode;
				}
			}

			// The valve type is read from winter data only, but it drives the valve section for
			// both seasons.
			AhuValveType valveType = (AhuValveType)obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.PPUvalveType;
			// Valve and pump rows apply only when neither coil is electric, a valve type is
			// chosen, and a heater or cooler section applies.
			bool isPPUbuh = !(winterHCelectric | HCelectric) & (valveType != AhuValveType.None) & isCoolerOrHeater;
			bool ppuIsSelected = false;
			if (isPPUbuh)
			{
				// Decides whether valve or pump data was actually calculated. A two-way valve
				// needs a Valve value, and any other type needs a PumpFullCode. Winter data is
				// checked when winter is used, summer change-over data otherwise. Example: TwoWay,
				// winter on, WinterPPU.Valve set gives true. ThreeWay, winter off, summer
				// change-over, SummerPPU.PumpFullCode null gives false.
				ppuIsSelected =
				(
					(
						(valveType == AhuValveType.TwoWay)
						&& ((isWinter && (obrobexAhu.CalculationUnitData.WinterPPU.Valve != null))
						|| (isSummer & summerIsChangeOver && !isWinter && (obrobexAhu.CalculationUnitData.SummerPPU.Valve != null)))
					) || (
						(valveType != AhuValveType.TwoWay)
						&& ((isWinter && (obrobexAhu.CalculationUnitData.WinterPPU.PumpFullCode != null))
						|| (isSummer & summerIsChangeOver && !isWinter && (obrobexAhu.CalculationUnitData.SummerPPU.PumpFullCode != null)))
					)
				);
			}
			#endregion

			// 2. Read in resource dictionary
			repDict = new ResourceDictionary { Source = new Uri("pack://application:,,,/AKompakt;component/Resources/Languages/" + printoutLanguage.ToString() + ".xaml") };

			// 3. Create in memory package and document
			var ms = new MemoryStream();
			// The XPS package lives in a memory stream and is registered in PackageStore under a
			// fixed pack URI, so each call replaces the previous registration.
			var package = Package.Open(ms, FileMode.Create, FileAccess.ReadWrite);
			var packUri = new Uri("pack://InMemoryDocument.xps");
			try
			{
				PackageStore.RemovePackage(packUri);
			}
			catch (Exception)
			{
				throw;
			}
			// Any package left from an earlier call has already been removed just above.
			// PackageStore.AddPackage fails if the URI is still registered, so the removal must
			// come first.
			PackageStore.AddPackage(packUri, package);

			// Opens an XPS document over the in-memory package at the registered URI, using fast
			// compression.
			var doc = new XpsDocument(package, CompressionOption.Fast, packUri.AbsoluteUri);

			XpsDocument.CreateXpsDocumentWriter(doc);

			// A4 page in device-independent units at 96 per inch: 21 cm / 2.54 × 96 ≈ 793.7 wide
			// and 29.7 cm / 2.54 × 96 ≈ 1122.5 high.
			var reportDocument = new FlowDocument
			{
				PageWidth = 21.0 / 2.54 * 96.0,
				PageHeight = 29.7 / 2.54 * 96.0
			};

			// Setting the column width to the full page width keeps each page to a single column.
			// A FlowDocument otherwise chooses its own column width and may lay text out in
			// several columns.
			reportDocument.ColumnWidth = reportDocument.PageWidth;
			// Top padding of 130 leaves room for the header the paginator draws (logo, title and
			// underline near y 90, code text at y 100). Bottom padding of 74 leaves room for the
			// footer drawn from height - 72. The content width is about 793.7 - 2 × 67.2 ≈ 659.3,
			// so 655-wide tables fit.
			reportDocument.PagePadding = new Thickness(LEFT_SIDE_EDGE, 130, LEFT_SIDE_EDGE, 74);
			TableRow row;

			#region General data

			// General block: a single 655-wide column holding the header data, the model, the
			// sketch and footnotes, with 5 units of cell spacing.
			var genTable = GenerateTable(5, 655);

			// Date row in the plain "label: value" form, using the short date format of the
			// current culture.
			WriteTextOneColumn(genTable, repDict["ResultsDate"].ToString(), printoutData.Date.ToShortDateString(), false, false, false);

			// Each optional field gets a row only when it is neither null nor empty.
			if (printoutData.Number != null & printoutData.Number != "")
			{
				string numberShortDescr = "ResultsOrderNo";
				// The number type selects the label. Types 0 to 2 each have their own key, and any
				// other value keeps the order-number label set just above.
				switch (printoutData.NumberType)
				{
					case 0:
						numberShortDescr = "ResultsOrderNo";
						break;
					case 1:
						numberShortDescr = "ResultsInquiryNo";
						break;
					case 2:
						numberShortDescr = "ResultsOfferNo";
						break;
				}
				WriteTextOneColumn(genTable, repDict[numberShortDescr].ToString(), printoutData.Number, false, false, false);
			}
			if (printoutData.Customer != null & printoutData.Customer != "")
			{
				WriteTextOneColumn(genTable, repDict["ResultsCustomer"].ToString(), printoutData.Customer, false, false, false);
			}
			if (printoutData.Project != null & printoutData.Project != "")
			{
				WriteTextOneColumn(genTable, repDict["ResultsProject"].ToString(), printoutData.Project, false, false, false);
			}
			if (printoutData.WorkingPlace != null & printoutData.WorkingPlace != "")
			{
				WriteTextOneColumn(genTable, repDict["ResultsWorkingPlace"].ToString(), printoutData.WorkingPlace, false, false, false);
			}
			if (printoutData.WorkedOut != null & printoutData.WorkedOut != "")
			{
				WriteTextOneColumn(genTable, repDict["ResultsWorkedOut"].ToString(), printoutData.WorkedOut, false, false, false);
			}
			if (printoutData.Notes != null & printoutData.Notes != "")
			{
				WriteTextOneColumn(genTable, repDict["repNotes"].ToString(), printoutData.Notes, false, false, false);
			}
			// Spacer between the customer data and the model heading.
			EmptyRow(genTable);

			WriteTextOneColumn(genTable, repDict["repAirHandlingUnitModel"].ToString(), "", false, false, false);
			// For isRHP units, one prefix text in the unit code is replaced with another directly
			// on the passed object. Everything after this line that reads ReportData.AhuCode sees
			// the replaced code.
			if (isRHP)
			{
				obrobexAhu.ReportData.AhuCode = obrobexAhu.ReportData.AhuCode.Replace("DOMEKT", "VERSO");
			}
			// Model code as a 15-point demi-bold heading.
			WriteTextOneColumn(genTable, obrobexAhu.ReportData.AhuCode, "", true);
			// Prints the second space-separated word of the search description inside a note. The
			// description must contain at least one space; otherwise index [1] throws
			// IndexOutOfRangeException.
			if (!String.IsNullOrEmpty(obrobexAhu.SearchData.Description))
			{
				WriteTextOneColumn(genTable, "(" + repDict["AhuListNotAvailable"] + " " + obrobexAhu.SearchData.Description.Split(' ')[1] + ")", "", 
					false, false, true);
			}
			else if (obrobexAhu.ReportData.AhuCode.Contains("RHP-400-2.2/1.4-V"))
			{
				// Without a description, one specific model code still gets the note, with a fixed
				// suffix.
				WriteTextOneColumn(genTable, "(" + repDict["AhuListNotAvailable"] + " 2020)", "", false, false, true);
			}
			// An empty sketch name means no drawing row is added.
			string sketch = obrobexAhu.SelectUnitData.AhuGeneralData.Sketch;
			if (sketch != "")
			{
				Paragraph sketchParagraph = new Paragraph() { Margin = new Thickness(0), TextAlignment = TextAlignment.Center };
				var sketchElement = new InlineUIContainer();
				// The sketch resource parses as XAML into either a DrawingImage or, in every other
				// case, a Viewbox. For vertical units the drawing is limited by height (420), and
				// for the others it is stretched to the full 655 table width.
				object obj = XamlReader.Load(new XmlTextReader(DomRes.Resources.GetResource(sketch)));
				if (obj.GetType() == typeof(DrawingImage))
				{
					Image image = new Image { Source = (DrawingImage)obj };
					if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Vertical)
					{
						image.Height = 420;
					}
					else
					{
						image.Width = 655;
					}
					sketchElement.Child = image;
				}
				else
				{
					if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Vertical)
					{
						(obj as Viewbox).Height = 420;
					}
					else
					{
						(obj as Viewbox).Width = 655;
					}
					sketchElement.Child = (Viewbox)obj;
				}
				sketchParagraph.Inlines.Add(sketchElement);
				// The sketch goes into its own one-cell row of the general table, centred by its
				// paragraph.
				genTable.RowGroups[0].Rows.Add(new TableRow());
				row = genTable.RowGroups[0].Rows[genTable.RowGroups[0].Rows.Count - 1];
				row.Cells.Add(new TableCell(sketchParagraph));
			}
			// Only the first matching warning is printed. The order is duct cooler combined with a
			// WaterDh coil, then duct cooler alone, then WaterDh alone, then silencer alone. Each
			// branch picks the key variant that also mentions silencers when silencerIsUsed is
			// set.
			if (isDuctAirCoolerUsed && ((isWinter && obrobexAhu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.WaterDh) 
				|| (isSummer && obrobexAhu.CalculationUnitData.SummerHcd?.HeaterCoolerType == AhuHeaterCooler.WaterDh)))
			{
				WriteTextOneColumn(genTable, "* " + repDict[silencerIsUsed ? "dhDcwSlopWarning" : "dhDcwWarning"], "", false, true);
			}
			else if (isDuctAirCoolerUsed)
			{
				WriteTextOneColumn(genTable, "* " + repDict[silencerIsUsed ? "dcwSlopWarning" : "dcwWarning"], "", false, true);
			}
			else if (isWinter && obrobexAhu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.WaterDh
				|| (isSummer && obrobexAhu.CalculationUnitData.SummerHcd?.HeaterCoolerType == AhuHeaterCooler.WaterDh))
			{
				WriteTextOneColumn(genTable, "* " + repDict[silencerIsUsed ? "dhSlopWarning" : "dhWarning"], "", false, true);
			}
			else if (silencerIsUsed)
			{
				WriteTextOneColumn(genTable, "* " + repDict["slopWarning"], "", false, true);
			}
			// Footnotes printed as 9-point notes. The third and fourth are skipped for isOtk
			// units.
			WriteTextOneColumn(genTable, repDict["repA"].ToString(), "", false, true);
			WriteTextOneColumn(genTable, repDict["repB"].ToString(), "", false, true);
			if (!isOtk)
			{
			WriteTextOneColumn(genTable, repDict["repC"].ToString(), "", false, true);
			WriteTextOneColumn(genTable, repDict["repD"].ToString(), "", false, true);
			}
			// Contains is an ordinal, case-sensitive match, so each listed code must appear in the
			// unit code with exactly the same letters and case. The first list adds one footnote,
			// and the two codes also checked below add another.
			if (obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-200") || obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-190") || 
				obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-250") || obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-300-V") || 
				obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-400-V") || obrobexAhu.ReportData.AhuCode.Contains("Domekt-R-400-F") || 
				obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-450") || obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-500-V") || 
				obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-500-H") || obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-600") || 
				obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-700") || obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-PP-300") || 
				obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-PP-450"))
			{
				WriteTextOneColumn(genTable, repDict["repE"].ToString(), "", false, true);
			}
			if (obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-200") || obrobexAhu.ReportData.AhuCode.Contains("DOMEKT-R-190"))
			{
				WriteTextOneColumn(genTable, repDict["repF"].ToString(), "", false, true);
			}
			#endregion
			#region Technical specification

			// Specification table columns: label 300, unit 90, value 115, an empty 15-wide
			// separator, and a 140-wide fifth column that receives the eco sticker.
			var specTable = GenerateTable(0, 300, 90, 115, 15, 140);
			// The first of these empty rows is reused below as the anchor row of the eco sticker.
			EmptyRow(specTable, 2);

			// This table has five columns, so WriteTextOneColumn sets no span: five is neither
			// equal to two nor greater than five. The heading stays in column 0.
			WriteTextOneColumn(specTable, repDict["repTechnicalSpecification"].ToString().ToUpper(), "", true, false, false);
			EmptyRow(specTable);

			// Shared lookup key for the selection rows below. Each branch sets it immediately
			// before it is used.
			string resourceKey = "";
			// RHP units skip the category, type and heat-recovery rows. The resourceKey below
			// must therefore be set again before every later lookup.
			if (!isRHP)
			{
				// Class equal to one value uses one category key, and every other class uses the
				// other key.
				WriteText(specTable, repDict["repUnitCategory"].ToString(), "",
					(obrobexAhu.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.Domekt ? repDict["repRVU"].ToString() : repDict["repNRVU"].ToString()), 
					"", "", "");

				// The unit type is printed as a literal code rather than a resource text, with one
				// code for isOtk and another for all other types.
				WriteText(specTable, repDict["repUnitType"].ToString(), "", (isOtk ? "UVU" : "BVU"), 
					"", "", "");

				// The heat exchanger description depends on the unit type. Rhp and Rego share one
				// key, and Cf and CFER share another.
				switch (obrobexAhu.SelectUnitData.AhuOptionsData.AhuType)
				{
					case AhuType.Otk:
						resourceKey = "TypeSelectNone";
						break;
					case AhuType.Rhp:
						resourceKey = "repRotorHeatExchanger";
						break;
					case AhuType.Rego:
						resourceKey = "repRotorHeatExchanger";
						break;
					case AhuType.Recu:
						resourceKey = "repPlateHeatExchanger";
						break;
					case AhuType.Cf:
						resourceKey = "repContorFlowHeatExchanger";
						break;
					case AhuType.CFER:
						resourceKey = "repContorFlowHeatExchanger";
						break;
				}
				WriteText(specTable, repDict["repTypeOfHRS"].ToString(), "", repDict[resourceKey].ToString(), 
					"", "", "");
			}

			// Plain technical rows of label, unit and value. Values are printed as stored, except
			// the maximum current, which is rounded to one decimal.
			WriteText(specTable, repDict["repAhuPanelThickness"].ToString(), MM, obrobexAhu.SelectUnitData.AhuGeneralData.PanelThickness.ToString(), "", "", "");

			WriteText(specTable, repDict["repDimensions"].ToString() + " bxhxl", MM, obrobexAhu.SelectUnitData.AhuGeneralData.Dimensions,
				"", "", "");

			WriteText(specTable, repDict["repDuctConnection"].ToString(), MM, obrobexAhu.SelectUnitData.AhuGeneralData.DuctConnection, "", "", "");

			WriteText(specTable, repDict["repFilterDimensions"].ToString() + " bxhxl", MM, obrobexAhu.SelectUnitData.AhuGeneralData.FilterDimensions,
				"", "", "");

			WriteText(specTable, repDict["repAhuMass"].ToString(), KG,
				obrobexAhu.SelectUnitData.AhuGeneralData.Mass.ToString(), "", "", "");

			WriteText(specTable, repDict["repAhuMaxCurrent"].ToString(), A, RoundAndConvertToString(obrobexAhu.SelectUnitData.AhuGeneralData.MaxCurrent, 1), "", "", "");

			WriteText(specTable, repDict["repAhuSupplyVoltage"].ToString(), V,
				obrobexAhu.SelectUnitData.AhuGeneralData.SupplyVoltage, "", "", "");

			WriteText(specTable, repDict["repColor"].ToString(), "", obrobexAhu.SelectUnitData.AhuGeneralData.Color, "", "", "");

			if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Horizontal)
			{
				resourceKey = "repHorizontal";
			}
			else if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.Vertical)
			{
				resourceKey = "repVertical";
			}
			else if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuVersion == AhuVersion.FalseCeiling)
			{
				resourceKey = "repFalseCeil";
			}
			
			// If the version is none of the three listed, resourceKey still holds the previous key
			// and that text is printed.
			WriteText(specTable, repDict["repAhuVersion"].ToString(), "", repDict[resourceKey].ToString(), 
				"", "", "");

			if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuInspSide == AhuInspSide.Left)
			{
				resourceKey = "repLeftInspSide";
			}
			else if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuInspSide == AhuInspSide.Right)
			{
				resourceKey = "repRightInspSide";
			}
			else if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuInspSide == AhuInspSide.None)
			{
				resourceKey = "repNoneInspSide";
			}

			WriteText(specTable, repDict["repAhuInspSide"].ToString(), "", repDict[resourceKey].ToString(), 
				"", "", "");

			// The heater row is written only for electric and water heaters. Other heater options
			// produce no row.
			if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.Electric)
			{
				WriteText(specTable, repDict["repAhuHeater"].ToString(), "", repDict["repElectricHeater"].ToString(), "", "", "");
			}
			else if (obrobexAhu.SelectUnitData.AhuOptionsData.AhuHeater == AhuHeater.Water)
			{
				WriteText(specTable, repDict["repAhuHeater"].ToString(), "", repDict["repWaterHeater"].ToString(), "", "", "");
			}
			// A motor type outside the three cases leaves resourceKey at the inspection-side key
			// chosen above.
			switch (obrobexAhu.SelectUnitData.AhuOptionsData.AhuMotor)
			{
				case AhuMotor.Ec:
					resourceKey = "repECmotor";
					break;
				case AhuMotor.Ac:
					resourceKey = "repACmotor";
					break;
				case AhuMotor.Pm:
					resourceKey = "repPMmotor";
					break;
			}
			WriteText(specTable, repDict["repAhuMotorType"].ToString(), "", repDict[resourceKey].ToString(), "", "", "");

			// The controller text comes from the enum's Description() extension and is printed
			// directly, not looked up in repDict.
			WriteText(specTable, repDict["repAhuController"].ToString(), "", 
				obrobexAhu.SelectUnitData.AhuOptionsData.AhuController.Description(), 
				"", "", "");

			// SPI needs ReportData to be the specific report-data subtype, because the value is
			// read through that cast. Rounded to two decimals.
			if (!isRHP)
			{
				WriteText(specTable, "SPI", W_M3_H, RoundAndConvertToString(((DomektSpecificData)obrobexAhu.ReportData).Spi, 2), "", "", "");
			}
			// The eco sticker is attached to the first row of the table, which EmptyRow created
			// with one cell. Five more cells are added so that index 4 exists, and that cell is
			// placed in the 140-wide fifth column.
			if (!isRHP)
			{
				var ecoStickerHelper = new EcoStickerHelper();
				row = specTable.RowGroups[0].Rows[0];
				for (byte i = 0; i < 5; i++)
				{
					row.Cells.Add(new TableCell());
				}
				row.Cells[4].Blocks.Add(ecoStickerHelper.GenerateEcoSticker(obrobexAhu.ReportData, isOtk, true));
				// RowSpan is set to the number of rows written so far, so the sticker runs down
				// beside all specification rows. It must be set after those rows exist. Accessory
				// rows added below are not covered by the span.
				row.Cells[4].RowSpan = specTable.RowGroups[0].Rows.Count;
			}

			// The accessories list is shown when silencers exist or a valve or pump was
			// calculated. A valve type that is neither two-way nor three-way adds no valve line.
			if (silencerIsUsed || (isPPUbuh && ppuIsSelected))
			{
				EmptyRow(specTable);
				WriteText(specTable, repDict["MainAccessories"].ToString(), "", "", "", "", "", false, true);
				if (silencerIsUsed)
				{
					WriteText(specTable, repDict["AccessoriesSoundAbsorbers"].ToString(), "", "", "", "", "");
				}
				if (isPPUbuh)
				{
					switch (valveType)
					{
						case AhuValveType.TwoWay:
							WriteText(specTable, repDict["AccessoriesTwoWay"].ToString(), "", "", "", "", "");
							break;
						case AhuValveType.ThreeWay:
							WriteText(specTable, repDict["AccessoriesThreeWay"].ToString(), "", "", "", "", "");
							break;
					}
				}
			}
			#endregion
			#region Input data

			// Input table columns: label 210, unit 90, then four 90-wide value columns. These are
			// the same widths as the selection table, so the season columns line up between the
			// two blocks.
			var inputTable = GenerateTable(0, 210, 90, 90, 90, 90, 90);
			// Three spacer rows separate this block from the specification table above.
			EmptyRow(inputTable, 3);

			WriteTextOneColumn(inputTable, repDict["repInputData"].ToString().ToUpper(), "", true, false, false);
			EmptyRow(inputTable);

			WriteText(inputTable, repDict["repSupply"].ToString());
			// Flow and pressure come from winter when winter is used, otherwise from summer.
			WriteText(inputTable, repDict["repNominalFlowRate"].ToString(), M3_H,
				(!isWinter ? obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow.ToString(CultureInfo.CurrentCulture) : obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow.ToString(CultureInfo.CurrentCulture)));

			WriteText(inputTable, repDict["repNominalExternalPressure"].ToString() + " (ΔPs, ext.)", PA,
				(!isWinter ? obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyPress.ToString(CultureInfo.CurrentCulture) : obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyPress.ToString(CultureInfo.CurrentCulture)));

			EmptyRow(inputTable);
			// isOtk units have no exhaust side, so the exhaust flow and pressure are omitted.
			if (!isOtk)
			{
				WriteText(inputTable, repDict["repExhaust"].ToString());
				WriteText(inputTable, repDict["repNominalFlowRate"].ToString(), M3_H,
				(!isWinter ? obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow.ToString(CultureInfo.CurrentCulture) : obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow.ToString(CultureInfo.CurrentCulture)));

				WriteText(inputTable, repDict["repNominalExternalPressure"].ToString() + " (ΔPs, ext.)", PA,
				(!isWinter ? obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustPress.ToString(CultureInfo.CurrentCulture) : obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustPress.ToString(CultureInfo.CurrentCulture)));

				EmptyRow(inputTable);
			}

			WriteText(inputTable, repDict["MainParMeteoData"].ToString(), "", "", "", "", "");
			if (isWinter)
			{
				WriteText(inputTable, repDict["GeneralWinter"].ToString(), "", "", "", "", "");
				// Outdoor temperatures below -30 get a "*" after the value. This links the value
				// to the warning row written further down for non-isRHP units.
				if (obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp < -30.0)
				{
					WriteText(inputTable, repDict["repOutdoorTemperature"].ToString(), TEMPERATURE,
					RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp, 1) + "*");
				}
				else
				{
					WriteText(inputTable, repDict["repOutdoorTemperature"].ToString(), TEMPERATURE,
					RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp, 1));
				}
				WriteText(inputTable, repDict["repOutdoorReativeHumidity"].ToString(), PERCENT,
					RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorRh, 1));
				EmptyRow(inputTable);
			}
			if (isSummer)
			{
				WriteText(inputTable, repDict["GeneralSummer"].ToString(), "", "", "", "", "");
				WriteText(inputTable, repDict["repOutdoorTemperature"].ToString(), TEMPERATURE,
					RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.OutdoorTemp, 1));
				WriteText(inputTable, repDict["repOutdoorReativeHumidity"].ToString(), PERCENT,
					RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.OutdoorRh, 1));
				EmptyRow(inputTable);
			}
			// isRHP units skip the set-point rows and the low-temperature warning row.
			if (!isRHP)
			{
				if (isWinter)
				{
					WriteText(inputTable, repDict["repAirSetPointTemp"].ToString());
					WriteText(inputTable, repDict["GeneralWinter"].ToString(), TEMPERATURE,
					RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.AirOutParameterValue, 1));
				}
				if (isSummer)
				{
					// A summer set point is printed only with a duct change-over, a duct air
					// cooler or a DX heater. For the cooler and DX branches, AirOutParameterType 0
					// prints the entered value, and any other type prints the calculated outlet
					// temperature of that component.
					if (isDCWused)
					{
						WriteText(inputTable, repDict["repAirSetPointTemp"].ToString());
						WriteText(inputTable, repDict["GeneralSummer"].ToString(), TEMPERATURE,
						RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterValue, 1));
					}
					else if (isDuctAirCoolerUsed)
					{
						WriteText(inputTable, repDict["repAirSetPointTemp"].ToString());
						if (obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterType == 0)
						{
							WriteText(inputTable, repDict["GeneralSummer"].ToString(), TEMPERATURE,
							RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterValue, 1));
						}
						else
						{
							WriteText(inputTable, repDict["GeneralSummer"].ToString(), TEMPERATURE,
							RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.OutletTemperature, 1));
						}
					}
					else if (isDX)
					{
						WriteText(inputTable, repDict["repAirSetPointTemp"].ToString());
						if (obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterType == 0)
						{
							WriteText(inputTable, repDict["GeneralSummer"].ToString(), TEMPERATURE,
							RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.AirOutParameterValue, 1));
						}
						else
						{
							WriteText(inputTable, repDict["GeneralSummer"].ToString(), TEMPERATURE,
							RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.OutletTemperature, 1));
						}
					}
				}
				// The warning text sits in one small-font cell spanning all six columns.
				if (isWinter && obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp < -30.0)
				{
					inputTable.RowGroups[0].Rows.Add(new TableRow());
					var unitRow = inputTable.RowGroups[0].Rows[inputTable.RowGroups[0].Rows.Count - 1];
					unitRow.Cells.Add(new TableCell(new Paragraph(new Run(repDict["RepTooLowTemperatureWarning"].ToString()))));
					unitRow.Cells[0].FontSize = FONT_SIZE - 3;
					unitRow.Cells[0].ColumnSpan = 6;
				}
				EmptyRow(inputTable, 3);
			}
			#endregion
			#region Selection data

			// The selection heading is appended to the input table. The selection table itself
			// starts with the filter heading.
			WriteTextOneColumn(inputTable, repDict["repSelectionData"].ToString().ToUpper(), "", true, false, false);
			EmptyRow(inputTable);

			// Same widths as the input table: label 210, unit 90, four 90-wide columns (winter
			// supply, winter exhaust, summer supply, summer exhaust).
			var selectTable = GenerateTable(0, 210, 90, 90, 90, 90, 90);
			// Demi-bold four-cell heading with a black underline. fourColumnsShort stops at four
			// cells, so no merge from AddNewCell applies.
			WriteText(selectTable, repDict["repFilterData"].ToString(), "", "", "", "", "", true, true, false, true);
			// Column headings for supply and exhaust. The exhaust heading is blank for isOtk.
			WriteTextFourColumnsShort(selectTable, "", "", repDict["repSupply"].ToString(), (isOtk ? "" : repDict["repExhaust"].ToString()));
			if (isOtk)
			{
				WriteTextFourColumnsShort(selectTable, repDict["repFilterClass"].ToString() + "(EN ISO 16890)", "",
					((obrobexAhu.SelectUnitData.AhuGeneralData.FilterClassSupply.Description() == "M5") ? FILTER_M5 : FILTER_F7), "");
			}
			else
			{
				WriteTextFourColumnsShort(selectTable, repDict["repFilterClass"].ToString() + "(EN ISO 16890)", "",
					((obrobexAhu.SelectUnitData.AhuGeneralData.FilterClassSupply.Description() == "M5") ? FILTER_M5 : FILTER_F7),
					((obrobexAhu.SelectUnitData.AhuGeneralData.FilterClassExhaust.Description() == "M5") ? FILTER_M5 : FILTER_F7));
			}
			// Clean-filter pressure drops are rounded to whole pascals and taken from the same
			// season as the flows.
			WriteTextFourColumnsShort(selectTable, repDict["repPressureDropCleanFilter"].ToString(), PA,
				RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.FilterPdSupply : obrobexAhu.CalculationUnitData.SummerVd.FilterPdSupply), 0),
				(isOtk ? "" : RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.FilterPdExhaust : obrobexAhu.CalculationUnitData.SummerVd.FilterPdExhaust), 0)));
			// The pre-heater block appears only when winter pre-heater data exists with non-zero
			// usable power. Every row passes isWinter = true, so the winter column is shown
			// whatever the season flags say.
			if (obrobexAhu.CalculationUnitData.WinterPreHeater != null && obrobexAhu.CalculationUnitData.WinterPreHeater.UsablePower != 0)
			{
				EmptyRow(selectTable);
				WriteText(selectTable, repDict["repElectricPreheaterData"].ToString(), "", "", "", "", "", true, true);
				WriteTextWinterSummerSixColumns(selectTable, "", "", repDict["GeneralWinter"].ToString(), "", "", "", true, false, false);
				WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerCapacity"].ToString(), KW, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPreHeater.UsablePower, 2), "", "", "", true, false, false);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirTempInlet"].ToString(), TEMPERATURE, RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp, 1), "", "", "", true, false, false);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirRelHumInlet"].ToString(), PERCENT, RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorRh, 1), "", "", "", true, false, false);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPreHeater.OutletTemperature, 1), "", "", "", true, false, false);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletRelHum"].ToString(), PERCENT, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPreHeater.OutletRelHumidity, 1), "", "", "", true, false, false);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repHeaterCoolerMaxPower"].ToString(), KW, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPreHeater.MaxPower, 2), "", "", "", true, false, false);
			}
			// The heat exchanger section does not apply to isOtk units.
			if (!isOtk)
			{
				EmptyRow(selectTable);
				// The heading gets "*" when either of the conditions exists that produce the
				// footnote written after the table rows.
				if (((DomektSpecificData)obrobexAhu.ReportData).RecairWarning || (obrobexAhu.CalculationUnitData.ErrorCode == 447))
				{
					WriteText(selectTable, repDict["repHeatExchangerData"].ToString() + "*", "", "", "", "", "", true, true);
				}
				else
				{
					WriteText(selectTable, repDict["repHeatExchangerData"].ToString(), "", "", "", "", "", true, true);
				}
				// Two header rows, season names and then supply or exhaust names. The helper
				// blanks the seasons that are not used.
				WriteTextWinterSummerSixColumns(selectTable, "", "", repDict["GeneralWinter"].ToString(), "", repDict["GeneralSummer"].ToString(), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, "", "", repDict["repSupply"].ToString(), repDict["repExhaust"].ToString(), repDict["repSupply"].ToString(), repDict["repExhaust"].ToString(), isWinter, isSummer, isOtk);
				// Efficiencies use the "0.0" format string with the current culture, not
				// RoundAndConvertToString.
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirTempEfficiency"].ToString(), PERCENT,
					(isWinter ? obrobexAhu.CalculationUnitData.WinterHed.SupplyTempEfficiency.ToString("0.0") : ""), "",
					(isSummer ? obrobexAhu.CalculationUnitData.SummerHed.SupplyTempEfficiency.ToString("0.0") : ""), "", isWinter, isSummer, isOtk);
				if (isRHP | isREGO | isHerForHumInfo)
				{
					WriteTextWinterSummerSixColumns(selectTable, repDict["repHumidityEfficiency"].ToString(), PERCENT,
						(isWinter ? obrobexAhu.CalculationUnitData.WinterHed.SupplyHumEfficiency.ToString("0.0") : ""), "",
						(isSummer ? obrobexAhu.CalculationUnitData.SummerHed.SupplyHumEfficiency.ToString("0.0") : ""), "", isWinter, isSummer, isOtk);
				}
				if (isHerForTempInfo | isHerForHumInfo)
				{
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirDryTempEfficiency"].ToString(), PERCENT,
						(isWinter ? obrobexAhu.CalculationUnitData.WinterHed.SupplyDryTempEfficiency.ToString("0.0") : ""), "",
						(isSummer ? obrobexAhu.CalculationUnitData.SummerHed.SupplyDryTempEfficiency.ToString("0.0") : ""), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirEnergyRecovery"].ToString(), KW,
						(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyEnergyRecovery, 1) : ""), "",
						(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyEnergyRecovery, 1) : ""), "", isWinter, isSummer, isOtk);
				}
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirFaceVelocity"].ToString(), M_S,
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyAirFaceVelocity, 1) : ""),
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.ExhaustAirFaceVelocity, 1) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyAirFaceVelocity, 1) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.ExhaustAirFaceVelocity, 1) : ""), isWinter, isSummer, isOtk);
				// Each pressure drop first passes through CheckAirPressureDropNotTooSmall with the
				// fan static pressure and external pressure of the same side and season, then is
				// rounded to whole pascals.
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), PA,
					(isWinter ? RoundAndConvertToString(CheckAirPressureDropNotTooSmall(obrobexAhu.CalculationUnitData.WinterVd.SupplyFanStaticPress, obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyPress, obrobexAhu.CalculationUnitData.WinterHed.SupplyPressDrop), 0) : ""),
					(isWinter ? RoundAndConvertToString(CheckAirPressureDropNotTooSmall(obrobexAhu.CalculationUnitData.WinterVd.ExhaustFanStaticPress, obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustPress, obrobexAhu.CalculationUnitData.WinterHed.ExhaustPressDrop), 0) : ""),
					(isSummer ? RoundAndConvertToString(CheckAirPressureDropNotTooSmall(obrobexAhu.CalculationUnitData.SummerVd.SupplyFanStaticPress, obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyPress, obrobexAhu.CalculationUnitData.SummerHed.SupplyPressDrop), 0) : ""),
					(isSummer ? RoundAndConvertToString(CheckAirPressureDropNotTooSmall(obrobexAhu.CalculationUnitData.SummerVd.ExhaustFanStaticPress, obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustPress, obrobexAhu.CalculationUnitData.SummerHed.ExhaustPressDrop), 0) : ""), isWinter, isSummer, isOtk);

				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repInletTemperature"].ToString(), TEMPERATURE,
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyInletTemperature, 1) : ""),
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.ExhaustInletTemperature, 1) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyInletTemperature, 1) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.ExhaustInletTemperature, 1) : ""), isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repInletRelHumidity"].ToString(), PERCENT,
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyInletRelHumidity, 0) : ""),
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.ExhaustInletRelHumidity, 0) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyInletRelHumidity, 0) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.ExhaustInletRelHumidity, 0) : ""), isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE,
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyOutletTemperature, 1) : ""),
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.ExhaustOutletTemperature, 1) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyOutletTemperature, 1) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.ExhaustOutletTemperature, 1) : ""), isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletRelHum"].ToString(), PERCENT,
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyOutletRelHumidity, 0) : ""),
					(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.ExhaustOutletRelHumidity, 0) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyOutletRelHumidity, 0) : ""),
					(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.ExhaustOutletRelHumidity, 0) : ""), isWinter, isSummer, isOtk);

				// Condensation is printed in the exhaust columns only (fourth and sixth
				// arguments). The supply cells are left empty.
				if (isHerForTempInfo | isHerForHumInfo)
				{
					WriteTextWinterSummerSixColumns(selectTable, repDict["repCondensation"].ToString(), KG_H, "",
						(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.Condensation, 1) : ""), "",
						(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.Condensation, 1) : ""), isWinter, isSummer, isOtk);
				}
				// The same conditions as the heading asterisk. When both hold, the heat exchanger
				// warning wins over the error-code note.
				if (((DomektSpecificData)obrobexAhu.ReportData).RecairWarning)
				{
					WriteTextOneColumn(selectTable, "* " + repDict["RecairUnequalWarning"].ToString(), "", false, true);
				}
				else if (obrobexAhu.CalculationUnitData.ErrorCode == 447)
				{
					WriteTextOneColumn(selectTable, "* " + repDict["tooLowVelocity"].ToString(), "", false, true);
				}

				EmptyRow(selectTable);
				// Rego and Rhp units get an energy recovery block of sensible, latent and total
				// heat. OACF values are already strings and are printed as stored.
				if (isREGO | isRHP)
				{
					EmptyRow(selectTable);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirEnergyRecovery"].ToString(), "", "", "", "", "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repSensibleHeat"].ToString(), KW,
						(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SensibleHeat, 1) : ""), "",
						(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SensibleHeat, 1) : ""), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repLatentHeat"].ToString(), KW,
						(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.LatentHeat, 1) : ""), "",
						(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.LatentHeat, 1) : ""), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repTotalHeat"].ToString(), KW,
						(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.TotalHeat, 1) : ""), "",
						(isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.TotalHeat, 1) : ""), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, "OACF", "",
						(isWinter ? obrobexAhu.CalculationUnitData.WinterHed.OACF : ""), "",
						(isSummer ? obrobexAhu.CalculationUnitData.SummerHed.OACF : ""), "", isWinter, isSummer, isOtk);
				}

				// Heat pump block for isRHP. Each string value falls back to "-" when it is null.
				if (isRHP)
				{
					EmptyRow(selectTable);
					WriteText(selectTable, repDict["repHeatPump"].ToString(), "", "", "", "", "", true, true);
					WriteTextWinterSummerSixColumns(selectTable, "", "", repDict["GeneralWinter"].ToString(), "", repDict["GeneralSummer"].ToString(), "", isWinter, isSummer, isOtk);
					// A season that is not used keeps its flag true. A used season whose total
					// capacity is null sets the flag to false, and the rows that depend on it then
					// print "-" instead of values.
					bool isWinterTotalData = true;
					if (isWinter)
					{
						isWinterTotalData = (obrobexAhu.CalculationUnitData.WinterHed.TotalCapacityRHP != null);
					}
					bool isSummerTotalData = true;
					if (isSummer)
					{
						isSummerTotalData = (obrobexAhu.CalculationUnitData.SummerHed.TotalCapacityRHP != null);
					}
					WriteTextWinterSummerSixColumns(selectTable, repDict["repTotalCapacity"].ToString() + "*", KW, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.TotalCapacityRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.TotalCapacityRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repCompressorCapacity"].ToString(), KW, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.CoilCapacityRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.CoilCapacityRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repSystemCOP_EER"].ToString() + "*", KW_KW, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.SystemCop_EerRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.SystemCop_EerRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repCompressorCOP_EER"].ToString(), KW_KW, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.CopRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.CopRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repSystemTemperatureEfficiency"].ToString() + "*", PERCENT, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.TemperatureEfficiencyRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.TemperatureEfficiencyRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextOneColumn(selectTable, "*-" + repDict["repRotaryHeatExchanger"].ToString() + " + " + repDict["repCompressor"].ToString(), "", false, true);

					EmptyRow(selectTable);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repInlet"].ToString(), "", "", "", "", "", isWinter, isSummer, isOtk);
					// Passing isWinter = true and isSummer = false shows only the winter cells, so
					// the flow appears in the fourth cell. Winter flow is shown when winter has
					// total data, otherwise summer flow when summer has it, otherwise "-".
					WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["MainParSupplyFlow"].ToString()), M3_H, "", 
						(isWinter & isWinterTotalData ? obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow.ToString() :
						(isSummer & isSummerTotalData ? obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow.ToString() : "-")), 
						"", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirVelocity"].ToString(), M_S, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.SupplyAirVelocityRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.SupplyAirVelocityRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repInletAirTemperature"].ToString(), TEMPERATURE, (!isWinterTotalData ? "-" : 
						(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyOutletTemperature, 1) : "")), "",
						(!isSummerTotalData ? "-" : (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyOutletTemperature, 1) : "")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["MainParOutdoorRH"].ToString()), PERCENT, (!isWinterTotalData ? "-" :
						(isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyOutletRelHumidity, 0) : "")), "",
						(!isSummerTotalData ? "-" : (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyOutletRelHumidity, 0) : "")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repOutletAirTemperature"].ToString(), TEMPERATURE, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.SupplyAirOutTemperatureRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.SupplyAirOutTemperatureRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["MainParOutdoorRH"].ToString()), PERCENT, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.SupplyAirOutRelHumidityRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.SupplyAirOutRelHumidityRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressureDropThroughCoil"].ToString(), PA, (!isWinterTotalData ? "-" :
						(isWinter ? Math.Round(obrobexAhu.CalculationUnitData.WinterHed.SupplyAirPressureDropRHP, 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture) : "")), "",
						(!isSummerTotalData ? "-" : (isSummer ? Math.Round(obrobexAhu.CalculationUnitData.SummerHed.SupplyAirPressureDropRHP, 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture) : "")), "", isWinter, isSummer, isOtk);

					EmptyRow(selectTable);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repOutlet"].ToString(), "", "", "", "", "", isWinter, isSummer, isOtk);
					// Same layout as the inlet flow row, but filled from the exhaust flow.
					WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["MainParSupplyFlow"].ToString()), M3_H, "", 
						(isWinter & isWinterTotalData ? obrobexAhu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow.ToString() :
						(isSummer & isSummerTotalData ? obrobexAhu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow.ToString() : "-")), 
						"", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirVelocity"].ToString(), M_S, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.ExhaustAirVelocityRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.ExhaustAirVelocityRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repOutletAirTemperature"].ToString(), TEMPERATURE, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.ExhaustAirOutTemperatureRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.ExhaustAirOutTemperatureRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["MainParOutdoorRH"].ToString()), PERCENT, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.ExhaustAirOutRelHumidityRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.ExhaustAirOutRelHumidityRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressureDropThroughCoil"].ToString(), PA, (!isWinterTotalData ? "-" :
						(isWinter ? Math.Round(obrobexAhu.CalculationUnitData.WinterHed.ExhaustAirPressureDropRHP, 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture) : "")), "",
						(!isSummerTotalData ? "-" : (isSummer ? Math.Round(obrobexAhu.CalculationUnitData.SummerHed.ExhaustAirPressureDropRHP, 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture) : "")), "", isWinter, isSummer, isOtk);
					// Built-in loss is a fixed literal shown for each used season with total data.
					WriteTextWinterSummerSixColumns(selectTable, repDict["repBuiltInLoss"].ToString(), PA, (!isWinterTotalData ? "-" : (isWinter ? "20" : "")), "",
						(!isSummerTotalData ? "-" : (isSummer ? "20" : "")), "", isWinter, isSummer, isOtk);

					EmptyRow(selectTable);
					// Refrigerant, circuit count, charge, compressor type, control, count, voltage
					// and current are single values. They use the same winter-only layout as the
					// flow rows, with winter data preferred and summer data as fallback.
					WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerRefrigerant"].ToString(), "", "", (isWinter & isWinterTotalData | isSummer & isSummerTotalData) ? "R134A" : "-", "", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repCircuitsNumber"].ToString(), "", "", ((isWinter & isWinterTotalData) ? obrobexAhu.CalculationUnitData.WinterHed.CompressorCountRHP : ((isSummer & isSummerTotalData) ? obrobexAhu.CalculationUnitData.SummerHed.CompressorCountRHP : "-")), "", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repRefrigerantCharge"].ToString(), KG, "", ((isWinter & isWinterTotalData) ? obrobexAhu.CalculationUnitData.WinterHed.FreonMassRHP : ((isSummer & isSummerTotalData) ? obrobexAhu.CalculationUnitData.SummerHed.FreonMassRHP : "-")), "", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["HeaterCoolerEvaporativeTemperatur"].ToString()), TEMPERATURE, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.EvaporationTemperatureRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.EvaporationTemperatureRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repCondensationTemperature"].ToString(), TEMPERATURE, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.CondensationTemperatureRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.CondensationTemperatureRHP ?? "-")), "", isWinter, isSummer, isOtk);

					EmptyRow(selectTable);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repCompressor"].ToString(), "", "", (isWinter & isWinterTotalData | isSummer & isSummerTotalData) ? repDict["repRotary"].ToString() : "-", "", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repCapacityControl"].ToString(), "", "", (isWinter & isWinterTotalData | isSummer & isSummerTotalData) ? repDict["repFixedSpeed"].ToString() : "-", "", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repNumberOfCompressors"].ToString(), "", "", ((isWinter & isWinterTotalData) ? obrobexAhu.CalculationUnitData.WinterHed.CompressorCountRHP : ((isSummer & isSummerTotalData) ? obrobexAhu.CalculationUnitData.SummerHed.CompressorCountRHP : "-")), "", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repPowerInput"].ToString(), KW, (!isWinter ? "" : (obrobexAhu.CalculationUnitData.WinterHed.ElectricalPowerRHP ?? "-")), "",
						(!isSummer ? "" : (obrobexAhu.CalculationUnitData.SummerHed.ElectricalPowerRHP ?? "-")), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repVoltage"].ToString(), "", "", ((isWinter & isWinterTotalData) ? obrobexAhu.CalculationUnitData.WinterHed.VoltageRHP : ((isSummer & isSummerTotalData) ? obrobexAhu.CalculationUnitData.SummerHed.VoltageRHP : "-")), "", "", true, false, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxCurrent"].ToString(), A, "", ((isWinter & isWinterTotalData) ? obrobexAhu.CalculationUnitData.WinterHed.MaxCurrentRHP : ((isSummer & isSummerTotalData) ? obrobexAhu.CalculationUnitData.SummerHed.MaxCurrentRHP : "-")), "", "", true, false, isOtk);
				}
			}
			// DX heaters have their own section further down, so this coil section is skipped for
			// them.
			if (isCoolerOrHeater && !isDX)
			{
				// Precedence: (!isDCWused) || (winterHCelectric | HCelectric). The coil block is skipped
				// only when a duct changeover is used and neither coil is electric.
				if (!isDCWused || winterHCelectric | HCelectric)
				{
					// The title key is chosen by the first matching coil type, checked in the
					// order change-over, DH, electric, water. Either season may match.
					if ((isWinter && obrobexAhu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.WaterChangeOver)
					|| (isSummer && obrobexAhu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.WaterChangeOver))
					{
						resourceKey = "repChangeOverData";
					}
					else if (isWinter && obrobexAhu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.WaterDh
					|| (isSummer && obrobexAhu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.WaterDh))
					{
						// Records that a DH coil is present, for the specification index and for
						// the fluid row below.
						isDH = true;
						resourceKey = "repDHData";
					}
					else if (isWinter && obrobexAhu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.Electric
					|| (isSummer && obrobexAhu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.Electric))
					{
						resourceKey = "repElHeaterData";
					}
					else if (isWinter && obrobexAhu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.Water
					|| (isSummer && obrobexAhu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.Water))
					{
						resourceKey = "repWaterHeaterData";
					}
					EmptyRow(selectTable);
					// The title code comes from the winter or summer coil code captured above. If
					// that is empty, the code uses the summer nomenclature, then the winter
					// nomenclature.
					string coilCode = dcwHCcode;
					if (String.IsNullOrEmpty(coilCode))
					{
						if (isSummer)
						{
							coilCode = obrobexAhu.CalculationUnitData.SummerHcd.CoilData.Nomenclature;
						}
						if (isWinter && String.IsNullOrEmpty(coilCode))
						{
							coilCode = obrobexAhu.CalculationUnitData.WinterHcd.CoilData.Nomenclature;
						}
					}
					WriteTextOneLongColumn(selectTable, repDict[resourceKey].ToString() + " " + coilCode);
					// The summer columns in this section are shown only for a summer change-over
					// coil. A summer-only cooling coil without change-over leaves them blank.
					WriteTextWinterSummerSixColumns(selectTable, "", "", repDict["GeneralWinter"].ToString(), "", repDict["GeneralSummer"].ToString(), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerCapacity"].ToString(), KW, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.UsablePower, 2) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.UsablePower, 2) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					// Air velocity and air pressure drop exist only for water heaters.
					if (waterHeater)
					{
						EmptyRow(selectTable);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repVelocity"].ToString(), M_S, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.AirVelocity, 2) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.AirVelocity, 2) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), PA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.AirPressDrop, 0) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.AirPressDrop, 0) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					}
					EmptyRow(selectTable);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.OutletTemperature, 1) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.OutletTemperature, 1) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletRelHum"].ToString(), PERCENT, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.OutletRelHumidity, 1) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.OutletRelHumidity, 1) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					EmptyRow(selectTable);
					// DH coils print the fluid as water.
					if (isDH)
					{
						WriteTextWinterSummerSixColumns(selectTable, repDict["repFluid"].ToString(), "", (isWinter ? repDict["MainWater"].ToString() : ""), "", (isSummer & summerIsChangeOver ? repDict["MainWater"].ToString() : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					}
					if (waterHeater)
					{
						WriteTextWinterSummerSixColumns(selectTable, repDict["repAirTempInlet"].ToString(), TEMPERATURE, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempIn, 1) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterInTemperatureChangeOver, 1) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempOut, 1) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterOutTemperatureChangeOver, 1) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repFlowRate"].ToString(), DM3_H, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.WaterFlowRate, 0) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.WaterFlowRate, 0) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), KPA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.HydrPressDrop, 2) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.HydrPressDrop, 2) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
						// The fluid label comes from the winter fluid type for both seasons. The
						// summer value is the change-over glycol ratio stored with the winter
						// data.
						WriteTextWinterSummerSixColumns(selectTable, repDict[GetFluidlType(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.FluidType)].ToString(), PERCENT, (isWinter ? obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatio.ToString(CultureInfo.CurrentCulture) : ""), "", (isSummer & summerIsChangeOver ? obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatioSummerChangeOver.ToString(CultureInfo.CurrentCulture) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
						EmptyRow(selectTable);
						// Connection sizes pass isSummer rather than the change-over flag. The
						// summer cell is filled only when winter is not used, so a unit with both
						// seasons shows winter sizes alone.
						WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionIn"].ToString(), INCH, (isWinter ? obrobexAhu.CalculationUnitData.WinterHcd.CoilData.ConnectionIn : ""), "", ((!isWinter & isSummer) ? obrobexAhu.CalculationUnitData.SummerHcd.CoilData.ConnectionIn : ""), "", isWinter, isSummer, isOtk);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionOut"].ToString(), INCH, (isWinter ? obrobexAhu.CalculationUnitData.WinterHcd.CoilData.ConnectionOut : ""), "", ((!isWinter & isSummer) ? obrobexAhu.CalculationUnitData.SummerHcd.CoilData.ConnectionOut : ""), "", isWinter, isSummer, isOtk);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repRestrictions"].ToString(), "", "", "", "", "", isWinter, isSummer & summerIsChangeOver, isOtk);
						// Hydraulic and fluid temperature limits are fixed literals. They appear
						// in the summer column only for a summer change-over when winter is not
						// used.
						WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxHidraulicPressure"].ToString(), BAR, (isWinter ? "21" : ""), "", (isSummer & summerIsChangeOver & !isWinter ? "21" : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
						WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, (isWinter ? "130" : ""), "", (isSummer & summerIsChangeOver & !isWinter ? "130" : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					}
					else
					{
						// Non-water coils show the maximum power, rounded to one decimal, instead
						// of the hydraulic rows.
						WriteTextWinterSummerSixColumns(selectTable, repDict["repHeaterCoolerMaxPower"].ToString(), KW, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHcd.MaxPower, 1) : ""), "", (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHcd.MaxPower, 1) : ""), "", isWinter, isSummer & summerIsChangeOver, isOtk);
					}
				}
			}
			// Duct change-over block. Both seasons use their own change-over coil data, with water
			// as the fluid and fixed limits.
			if (isDCWused)
			{
				EmptyRow(selectTable);
				WriteText(selectTable, repDict["AccessoriesDuctChangeover"].ToString() + " " + changeOverCoilDataStr, "", "", "", "", "", true, true);
				WriteTextWinterSummerSixColumns(selectTable, "", "", (isWinter ? repDict["GeneralWinter"].ToString() : ""), "", (isSummer ? repDict["GeneralSummer"].ToString() : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerCapacity"].ToString(), KW, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.UsablePower, 2) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.UsablePower, 2) : ""), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repVelocity"].ToString(), M_S, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.AirVelocity, 2) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.AirVelocity, 2) : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), PA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.AirPressDrop, 0) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.AirPressDrop, 0) : ""), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.OutletTemperature, 1) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.OutletTemperature, 1) : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletRelHum"].ToString(), PERCENT, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.OutletRelHumidity, 1) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.OutletRelHumidity, 1) : ""), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repFluid"].ToString(), "", (isWinter ? repDict["MainWater"].ToString() : ""), "", (isSummer ? repDict["MainWater"].ToString() : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirTempInlet"].ToString(), TEMPERATURE, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempIn, 1) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterInTemperatureChangeOver, 1) : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.CoilTempOut, 1) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.SummerWaterOutTemperatureChangeOver, 1) : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repFlowRate"].ToString(), DM3_H, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.WaterFlowRate, 0) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.WaterFlowRate, 0) : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), KPA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.HydrPressDrop, 2) : ""), "", (isSummer ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.HydrPressDrop, 2) : ""), "", isWinter, isSummer, isOtk);
				// As in the coil section, the fluid label and both glycol ratios come from the
				// winter data.
				WriteTextWinterSummerSixColumns(selectTable, repDict[GetFluidlType(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.FluidType)].ToString(), PERCENT, (isWinter ? obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatio.ToString(CultureInfo.CurrentCulture) : ""), "", (isSummer ? obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.GlycolRatioSummerChangeOver.ToString(CultureInfo.CurrentCulture) : ""), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionIn"].ToString(), INCH, (isWinter ? obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.ConnectionIn : ""), "", (isSummer ? obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.ConnectionIn : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionOut"].ToString(), INCH, (isWinter ? obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.CoilData.ConnectionOut : ""), "", (isSummer ? obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.CoilData.ConnectionOut : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repRestrictions"].ToString(), "", "", "", "", "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxHidraulicPressure"].ToString(), BAR, (isWinter ? "21" : ""), "", (isSummer ? "21" : ""), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, (isWinter ? "130" : ""), "", (isSummer ? "130" : ""), "", isWinter, isSummer, isOtk);
			}
			// Valve and pump details use the four-column layout, with winter values over the first
			// value pair and summer change-over values over the second.
			if (isCoolerOrHeater)
			{
				if (isPPUbuh)
				{
					EmptyRow(selectTable);
					WriteText(selectTable, repDict["repWaterMixingPoint"].ToString(), "", "", "", "", "", true, true);
					if (ppuIsSelected)
					{
						if (valveType == AhuValveType.ThreeWay)
						{
							// For a three-way valve, the winter code is shown only when no summer
							// change-over is active. With both active, only the summer code
							// appears.
							WriteTextWinterSummerFourColumns(selectTable, repDict["repMixingPointCode"].ToString(), "", (isWinter & !(isSummer & summerIsChangeOver) ? obrobexAhu.CalculationUnitData.WinterPPU.PpuCode : ""), (isSummer & summerIsChangeOver ? obrobexAhu.CalculationUnitData.SummerPPU.PpuCode : ""));
						}
						WriteTextWinterSummerFourColumns(selectTable, repDict["repCapacity"].ToString(), KW, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPPU.TotalCapacity, 2) : ""), (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerPPU.TotalCapacity, 2) : ""));
						WriteTextWinterSummerFourColumns(selectTable, "Kvs", M3_H, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPPU.Kvs, 2) : ""), (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerPPU.Kvs, 2) : ""));
						WriteTextWinterSummerFourColumns(selectTable, repDict["repValvePressureDrop"].ToString(), KPA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPPU.FinvalValvePD, 2) : ""), (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerPPU.FinvalValvePD, 2) : ""));
						WriteTextWinterSummerFourColumns(selectTable, repDict["repValveAuthority"].ToString(), "", (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPPU.Authority, 2) : ""), (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerPPU.Authority, 2) : ""));
						// Two-way valves list the valve and actuator. Other types list circuit
						// pressures and pump data. The summer valve and pump texts appear only
						// when winter is not used.
						if (valveType == AhuValveType.TwoWay)
						{	
							WriteTextWinterSummerFourColumns(selectTable, repDict["repValve"].ToString(), "", (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.Valve : ""), (isSummer & summerIsChangeOver & !isWinter ? obrobexAhu.CalculationUnitData.SummerPPU.Valve : ""));
							WriteTextWinterSummerFourColumns(selectTable, repDict["repActuator"].ToString(), "", (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.Actuator : ""), (isSummer & summerIsChangeOver & !isWinter ? obrobexAhu.CalculationUnitData.SummerPPU.Actuator : ""));
						}
						else
						{
							WriteTextWinterSummerFourColumns(selectTable, repDict["repSecondaryCircuitPressureDrop"].ToString(), KPA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPPU.SecCircuitPD, 2) : ""), (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerPPU.SecCircuitPD, 2) : ""));
							WriteTextWinterSummerFourColumns(selectTable, repDict["repSafetOnPressure"].ToString(), KPA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPPU.SafetyOnPressure, 2) : ""), (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerPPU.SafetyOnPressure, 2) : ""));
							WriteTextWinterSummerFourColumns(selectTable, repDict["repAvailablePressureDropInPrimaryCircuits"].ToString(), KPA, (isWinter ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterPPU.PrimCircPD, 2) : ""), (isSummer & summerIsChangeOver ? RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerPPU.PrimCircPD, 2) : ""));
							WriteTextWinterSummerFourColumns(selectTable, repDict["repWaterPumpName"].ToString(), "", (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.PumpFullCode : ""), (isSummer & summerIsChangeOver & !isWinter ? obrobexAhu.CalculationUnitData.SummerPPU.PumpFullCode : ""));
							WriteTextWinterSummerFourColumns(selectTable, repDict["repPumpType"].ToString(), "", (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.PumpType : ""), (isSummer & summerIsChangeOver & !isWinter ? obrobexAhu.CalculationUnitData.SummerPPU.PumpType : ""));
						}
						// The warning row is written when the active season's message is non-null:
						// winter when winter is used, otherwise summer.
						bool summerPPUWarningNotNull = false;
						if (obrobexAhu.CalculationUnitData.SummerPPU != null)
						{
							summerPPUWarningNotNull = obrobexAhu.CalculationUnitData.SummerPPU.WarningMessage != null;
						}
						if ((obrobexAhu.CalculationUnitData.WinterPPU != null || summerPPUWarningNotNull))
						{
							if ((isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.WarningMessage : obrobexAhu.CalculationUnitData.SummerPPU.WarningMessage) != null)
							{
								WriteTextWinterSummerFourColumns(selectTable, repDict["repWarningMessage"].ToString(), "", (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.WarningMessage : ""), (isSummer & summerIsChangeOver ? obrobexAhu.CalculationUnitData.SummerPPU.WarningMessage : ""));
							}
						}
					}
					else
					{
						// Heading-style note shown when valve or pump rows apply but no valve or
						// pump was calculated.
						WriteText(selectTable, repDict["repPpuCannotBeCalculated"].ToString(), "", "", "", "", "", true);
					}
				}
			}
			// Duct air cooler block. Every value goes into the summer supply cell (fifth
			// argument), and winter cells stay empty.
			if (isDuctAirCoolerUsed)
			{
				// Mode 2 switches the block to refrigerant data. Any other non-zero mode shows
				// water data.
				bool ductAirRHmod = obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed == 2;
				EmptyRow(selectTable);
				WriteText(selectTable, repDict["repAirCooler"].ToString() + " " + obrobexAhu.CalculationUnitData.SummerDCWDCF.Model, "", "", "", "", "", true, true);
				WriteTextWinterSummerSixColumns(selectTable, "", "", "", "", repDict["GeneralSummer"].ToString(), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerCapacity"].ToString(), KW, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.UsablePower, 2), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repSensible"].ToString(), KW, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.SensibleCapacity, 2), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repLatent"].ToString(), KW, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.LatentCapacity, 2), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repVelocity"].ToString(), M_S, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.AirVelocity, 2), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repPressureDropWet"].ToString(), PA, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.AirPressDrop, 0), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repPressureDropDry"].ToString(), PA, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.DryAirPressureDrop, 0), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				// The unit suffix is stripped from the resource label because the unit column
				// already shows it.
				WriteTextWinterSummerSixColumns(selectTable, repDict["repInletTemperature"].ToString().Replace(", °C", ""), TEMPERATURE, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerInletTemp, 1), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repInletRelHumidity"].ToString().Replace(", %", ""), PERCENT, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerInletRH, 1), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.OutletTemperature, 1), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletRelHum"].ToString(), PERCENT, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.OutletRelHumidity, 1), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				if (ductAirRHmod)
				{
					// The refrigerant is printed as the enum member name of the stored numeric
					// type.
					WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerRefrigerant"].ToString(), repDict["repFreon"].ToString(), "", "", ((RefrigerantType)obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.FluidTypeCoolerOrRefrigerant).ToString(), "", isWinter, isSummer, isOtk);
				}
				else
				{
					WriteTextWinterSummerSixColumns(selectTable, repDict["repFluid"].ToString(), "", "", "", repDict["MainWater"].ToString(), "", isWinter, isSummer, isOtk);
				}
				// In refrigerant mode, the coil temperatures are labelled as condensing and
				// evaporating temperatures instead of inlet and outlet, using the text before the
				// comma.
				WriteTextWinterSummerSixColumns(selectTable, (ductAirRHmod ? RemoveSubstring(repDict["HeaterCoolerCondensingTemperature"].ToString()) : repDict["repInletTemperature"].ToString()),
					TEMPERATURE, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempIn, 1), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, (ductAirRHmod ? RemoveSubstring(repDict["HeaterCoolerEvaporativeTemperatur"].ToString()) : repDict["repAirOutletTemp"].ToString()),
					TEMPERATURE, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempOut, 1), "", isWinter, isSummer, isOtk);
				// Refrigerant mode reports mass flow in kg/s with three decimals. Water mode
				// reports volume flow in dm³/h with no decimals, plus the glycol row.
				if (ductAirRHmod)
				{
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), KPA, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.HydrPressDrop, 2), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repFlowRate"].ToString(), KG_S, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.WaterFlowRate, 3), "", isWinter, isSummer, isOtk);
				}
				else
				{
					WriteTextWinterSummerSixColumns(selectTable, repDict["repFlowRate"].ToString(), DM3_H, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.WaterFlowRate, 0), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), KPA, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.HydrPressDrop, 2), "", isWinter, isSummer, isOtk);
					WriteTextWinterSummerSixColumns(selectTable, repDict[GetFluidlType(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.FluidTypeCoolerOrRefrigerant)].ToString(), PERCENT, "", "", obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.GlycolRatio.ToString(CultureInfo.CurrentCulture), "", isWinter, isSummer, isOtk);
				}
				WriteTextWinterSummerSixColumns(selectTable, repDict["repCondensation"].ToString(), KG_H, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDCWDCF.CondensateFlowRate, 2), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionIn"].ToString(), INCH, "", "", obrobexAhu.CalculationUnitData.SummerDCWDCF.CoilData.ConnectionIn, "", isWinter, isSummer, isOtk);
				// The outlet connection is given in millimetres in refrigerant mode and in inches
				// otherwise. The limits below are fixed literals that also differ by mode.
				WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionOut"].ToString(), ductAirRHmod ? MM : INCH, "", "", obrobexAhu.CalculationUnitData.SummerDCWDCF.ConnectionSizeOut, "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repRestrictions"].ToString(), "", "", "", "", "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxHidraulicPressure"].ToString(), BAR, "", "", ductAirRHmod ? "42" : "21", "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, "", "", ductAirRHmod ? "80" : "52", "", isWinter, isSummer, isOtk);
			}
			// DX block. Values are computed for both seasons, and the helper blanks the season
			// that is not used. Several rows carry summer values only.
			if (isDX)
			{
				EmptyRow(selectTable);
				WriteTextOneLongColumn(selectTable, repDict["HeaterCoolerEvaporativeRefrigerant"].ToString() + " " + obrobexAhu.CalculationUnitData.SummerDX.CoilData.Nomenclature);
				WriteTextWinterSummerSixColumns(selectTable, "", "", repDict["GeneralWinter"].ToString(), "", repDict["GeneralSummer"].ToString(), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerCapacity"].ToString(), KW, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.UsablePower, 2), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.UsablePower, 2), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repSensible"].ToString(), KW, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.SensibleCapacity, 2), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.SensibleCapacity, 2), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repLatent"].ToString(), KW, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.LatentCapacity, 2), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.LatentCapacity, 2), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repVelocity"].ToString(), M_S, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.AirVelocity, 2), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.AirVelocity, 2), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repPressureDropWet"].ToString(), PA, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.AirPressDrop, 0), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.AirPressDrop, 0), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repPressureDropDry"].ToString(), PA, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.DryAirPressureDrop, 0), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				// The DX coil inlet conditions are taken from the heat exchanger supply outlet of
				// each season.
				WriteTextWinterSummerSixColumns(selectTable, repDict["repInletTemperature"].ToString().Replace(", °C", ""), TEMPERATURE, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyOutletTemperature, 1), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyOutletTemperature, 1), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repInletRelHumidity"].ToString().Replace(", %", ""), PERCENT, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterHed.SupplyOutletRelHumidity, 0), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerHed.SupplyOutletRelHumidity, 0), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletTemp"].ToString(), TEMPERATURE, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.OutletTemperature, 1), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.OutletTemperature, 1), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirOutletRelHum"].ToString(), PERCENT, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.OutletRelHumidity, 1), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.OutletRelHumidity, 1), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["HeaterCoolerRefrigerant"].ToString(), repDict["repFreon"].ToString(), "", "", ((RefrigerantType)obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.FluidTypeCoolerOrRefrigerant).ToString(), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["HeaterCoolerSuperheatingK"].ToString()), KELVIN, "", "", obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.Superheating.ToString(CultureInfo.CurrentCulture), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["HeaterCoolerSubcoolingK"].ToString()), KELVIN, obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.Supercooling.ToString(CultureInfo.CurrentCulture), "", obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.Supercooling.ToString(CultureInfo.CurrentCulture), "", isWinter, isSummer, isOtk);
				// The winter condensing temperature and the summer coil inlet temperature share
				// this row under the condensing label.
				WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["HeaterCoolerCondensingTemperature"].ToString()), TEMPERATURE, RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.WinterTempHumidData.WinterCondensingTemperature, 1), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempIn, 1), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, RemoveSubstring(repDict["HeaterCoolerEvaporativeTemperatur"].ToString()), TEMPERATURE, "", "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.UnitOperationData.SummerTempHumidData.CoilTempOut, 1), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repAirPressDrop"].ToString(), KPA, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.HydrPressDrop, 2), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.HydrPressDrop, 2), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repFlowRate"].ToString(), KG_S, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.WaterFlowRate, 3), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.WaterFlowRate, 3), "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repCondensation"].ToString(), KG_H, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterDX.CondensateFlowRate, 2), "", RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerDX.CondensateFlowRate, 2), "", isWinter, isSummer, isOtk);
				EmptyRow(selectTable);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionIn"].ToString(), INCH, "", "", obrobexAhu.CalculationUnitData.SummerDX.CoilData.ConnectionIn, "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repConnectionOut"].ToString(), MM, "", "", obrobexAhu.CalculationUnitData.SummerDX.ConnectionSizeOut, "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repRestrictions"].ToString(), "", "", "", "", "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxHidraulicPressure"].ToString(), BAR, "", "", "42", "", isWinter, isSummer, isOtk);
				WriteTextWinterSummerSixColumns(selectTable, repDict["repMaxFluidTemperature"].ToString(), TEMPERATURE, "", "", "80", "", isWinter, isSummer, isOtk);
			}
			// Fan data uses the four-column short layout. Single values go in the third cell and
			// the fourth cell is left empty.
			EmptyRow(selectTable);
			WriteText(selectTable, repDict["repFansData"].ToString(), "", "", "", "", "", true, true, false, true);
			WriteTextFourColumnsShort(selectTable, repDict["repInputPower"].ToString(), W, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.InputPower : obrobexAhu.CalculationUnitData.SummerVd.InputPower), 1), "");
			WriteTextFourColumnsShort(selectTable, repDict["repMaxCurrent"].ToString(), A, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.MaxCurrent : obrobexAhu.CalculationUnitData.SummerVd.MaxCurrent), 1), "");
			WriteTextFourColumnsShort(selectTable, repDict["repFanNominalVoltage"].ToString(), V, (isWinter ? obrobexAhu.CalculationUnitData.WinterVd.NominalVoltage : obrobexAhu.CalculationUnitData.SummerVd.NominalVoltage), "");
			EmptyRow(selectTable);
			// The overall efficiency is given for the supply fan only.
			WriteTextFourColumnsShort(selectTable, repDict["repFanOverallEfficiency"].ToString(), PERCENT, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.SupplyFanOverallEfficiency : obrobexAhu.CalculationUnitData.SummerVd.SupplyFanOverallEfficiency), 0), "");
			EmptyRow(selectTable);
			// Below this header, the rows carry supply and exhaust values. Exhaust is blank for
			// isOtk.
			WriteTextFourColumnsShort(selectTable, "", "", repDict["repSupply"].ToString(), (isOtk ? "" : repDict["repExhaust"].ToString()));
			WriteTextFourColumnsShort(selectTable, repDict["repFanRotatingSpeed"].ToString(), RPM, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.SupplyFanRotatingSpeed : obrobexAhu.CalculationUnitData.SummerVd.SupplyFanRotatingSpeed), 0), (isOtk ? "" : RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.ExhaustFanRotatingSpeed : obrobexAhu.CalculationUnitData.SummerVd.ExhaustFanRotatingSpeed), 0)));
			WriteTextFourColumnsShort(selectTable, repDict["repFanRunningCurrent"].ToString(), A, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.SupplyFanRunningCurrent : obrobexAhu.CalculationUnitData.SummerVd.SupplyFanRunningCurrent), 2), (isOtk ? "" : RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.ExhaustFanRunningCurrent : obrobexAhu.CalculationUnitData.SummerVd.ExhaustFanRunningCurrent), 2)));
			WriteTextFourColumnsShort(selectTable, repDict["repFanStatPress"].ToString(), PA, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.SupplyFanStaticPress : obrobexAhu.CalculationUnitData.SummerVd.SupplyFanStaticPress), 0), (isOtk ? "" : RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.ExhaustFanStaticPress : obrobexAhu.CalculationUnitData.SummerVd.ExhaustFanStaticPress), 0)));
			WriteTextFourColumnsShort(selectTable, repDict["repFanUsablePower"].ToString(), W, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.SupplyFanUsablePower : obrobexAhu.CalculationUnitData.SummerVd.SupplyFanUsablePower), 0), (isOtk ? "" : RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.ExhaustFanUsablePower : obrobexAhu.CalculationUnitData.SummerVd.ExhaustFanUsablePower), 0)));
			WriteTextFourColumnsShort(selectTable, repDict["repFanSFP"].ToString(), KW_M3_S, RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.SupplyFanSfp : obrobexAhu.CalculationUnitData.SummerVd.SupplyFanSfp), 2), (isOtk ? "" : RoundAndConvertToString((isWinter ? obrobexAhu.CalculationUnitData.WinterVd.ExhaustFanSfp : obrobexAhu.CalculationUnitData.SummerVd.ExhaustFanSfp), 2)));
			// Silencer block. Each side prints its heading only when one of its two positions is
			// used. WriteSilencer skips empty positions.
			if (silencerIsUsed)
			{
				EmptyRow(selectTable);
				WriteText(selectTable, repDict["AccessoriesSoundAbsorbers"].ToString(), "", "", "", "", "", true, true);
				if (silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "")
				{
					WriteTextWinterSummerFourColumns(selectTable, repDict["repSupply"].ToString(), "", "", "");
					WriteSilencer(selectTable, true, silencerTypeSupplyInlet, silencerSupplyInletPressure, true);
					WriteSilencer(selectTable, false, silencerTypeSupplyOutlet, silencerSupplyOutletPressure, true);
				}
				if (silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "")
				{
					WriteTextWinterSummerFourColumns(selectTable, repDict["repExhaust"].ToString(), "", "", "");
					WriteSilencer(selectTable, true, silencerTypeExhaustInlet, silencerExhaustInletPressure, true);
					// The last block in the list is written without a trailing spacer, because
					// three spacer rows follow right after.
					WriteSilencer(selectTable, false, silencerTypeExhaustOutlet, silencerExhaustOutletPressure, false);
				}
			}
			EmptyRow(selectTable, 3);
			#endregion
			#region Noise data

			// The acoustics heading goes into the selection table, which has six columns, so the
			// heading cell spans five.
			WriteTextOneColumn(selectTable, repDict["repAcousticsData"].ToString().ToUpper(), "", true, false, false);
			EmptyRow(selectTable);

			// Acoustics table: a 128-wide label column followed by ten 50-wide columns (unit,
			// eight octave bands, total). Its widths add up to 678.
			var acousticsTable = GenerateTable(0, 128, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50);
			// Sound data comes from the winter calculation when winter is used, otherwise from
			// summer.
			if (isWinter)
			{
				// Header row of frequencies. Each data row below prints nine values: array indexes
				// 0 to 7 under the bands and index 8 under dB(A), so each array needs at least
				// nine entries.
				WriteTextElevenColumns(acousticsTable, repDict["repFrequency"].ToString(), HZ, "63", "125",
					"250", "500", "1000", "2000", "4000", "8000", "dB(A)", false);

				WriteTextElevenColumns(acousticsTable, repDict["repOutdoorLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.OutdoorLw[8], 0), false);

				WriteTextElevenColumns(acousticsTable, repDict["repSupplyLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.SupplyLw[8], 0), false);
				if (!isOtk)
				{
					WriteTextElevenColumns(acousticsTable, repDict["repExtractLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExtractLw[8], 0), false);

					WriteTextElevenColumns(acousticsTable, repDict["repExhaustLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.ExhaustLw[8], 0), false);
				}
				// The bypass row is shown when the short unit code contains an uppercase "B".
				if (obrobexAhu.ReportData.AhuShortCode.Contains("B"))
				{
					WriteTextElevenColumns(acousticsTable, repDict["repBypassLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.BypassLw[8], 0), false);
				}
				WriteTextElevenColumns(acousticsTable, repDict["repCasingLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLw[8], 0), false);

				WriteTextElevenColumns(acousticsTable, repDict["repCasingLp1m"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp1M[8], 0), false);

				WriteTextElevenColumns(acousticsTable, repDict["repCasingLp3m"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.WinterVd.CasingLp3M[8], 0), false);
			}
			else
			{
				WriteTextElevenColumns(acousticsTable, repDict["repFrequency"].ToString(), HZ, "63", "125",
					"250", "500", "1000", "2000", "4000", "8000", "dB(A)", false);

				WriteTextElevenColumns(acousticsTable, repDict["repOutdoorLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.OutdoorLw[8], 0), false);

				WriteTextElevenColumns(acousticsTable, repDict["repSupplyLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.SupplyLw[8], 0), false);
				if (!isOtk)
				{
					WriteTextElevenColumns(acousticsTable, repDict["repExtractLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExtractLw[8], 0), false);
					WriteTextElevenColumns(acousticsTable, repDict["repExhaustLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.ExhaustLw[8], 0), false);
				}
				if (obrobexAhu.ReportData.AhuShortCode.Contains("B"))
				{
					WriteTextElevenColumns(acousticsTable, repDict["repBypassLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.BypassLw[8], 0), false);
				}
				WriteTextElevenColumns(acousticsTable, repDict["repCasingLw"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLw[8], 0), false);

				WriteTextElevenColumns(acousticsTable, repDict["repCasingLp1m"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp1M[8], 0), false);

				WriteTextElevenColumns(acousticsTable, repDict["repCasingLp3m"].ToString(), DB, RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[0], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[1], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[2], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[3], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[4], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[5], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[6], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[7], 0), RoundAndConvertToString(obrobexAhu.CalculationUnitData.SummerVd.CasingLp3M[8], 0), false);
			}
			#endregion
			#region Plot

			// Plot table: a 50-wide column for the seasons image and a 608-wide column for the
			// chart.
			var plotTable = GenerateTable(0, 50, 608);
			EmptyRow(plotTable, 3);
			WriteTextOneColumn(plotTable, repDict["repPlot"].ToString().ToUpper(), "", true, false, false);
			EmptyRow(plotTable);

			var plotCell = new InlineUIContainer();
			Canvas plotCanvas = new Canvas();
			// The chart is read from "tmpchart.xaml" relative to the current directory and must
			// parse to a Canvas. FileMode.Open throws FileNotFoundException when the file does not
			// exist.
			using (FileStream fs = new FileStream("tmpchart.xaml", FileMode.Open, FileAccess.Read))
			{
				plotCanvas = (Canvas)XamlReader.Load(fs);
			}
			// Fixes the chart width to its 608-wide column.
			plotCanvas.Width = 608;
			plotCell.Child = plotCanvas;

			var seasonsCell = new InlineUIContainer();
			// The seasons legend image is loaded from an application resource and placed beside
			// the chart at width 50.
			var seasonsDrawingImage = (DrawingImage)XamlReader.Load(new XmlTextReader(Application.GetResourceStream(new Uri("pack://application:,,,/AKompakt;component/Resources/Images/seasons.xaml")).Stream));
			Image seasonsImage = new Image { Source = seasonsDrawingImage };
			seasonsImage.Width = 50;
			seasonsCell.Child = seasonsImage;

			plotTable.RowGroups[0].Rows.Add(new TableRow());
			row = plotTable.RowGroups[0].Rows[plotTable.RowGroups[0].Rows.Count - 1];
			row.Cells.Add(new TableCell(new Paragraph(seasonsCell)));
			row.Cells.Add(new TableCell(new Paragraph(plotCell)));

			// The table is wrapped in a Figure. WrapDirection.None keeps text from flowing beside
			// it, and CanDelayPlacement = false keeps the figure at its position in the flow
			// instead of letting the layout move it further along.
			Figure plotFigure = new Figure(plotTable);
			plotFigure.WrapDirection = WrapDirection.None;
			plotFigure.CanDelayPlacement = false;
			plotFigure.Margin = new Thickness(0, 0, 0, 0);
			plotFigure.Padding = new Thickness(0, 0, 0, 0);

			Paragraph plotParagraph = new Paragraph();
			plotParagraph.Margin = new Thickness(0, 0, 0, 0);
			// KeepTogether asks the paginator not to split the plot paragraph across pages.
			plotParagraph.KeepTogether = true;
			plotParagraph.Inlines.Add(plotFigure);
			#endregion
			#region Manuals
			// Manual version text. For isRHP units it is "RHP", a language suffix and a fixed
			// ending, for example "RHP1-C5.1-18-04" for Lithuanian. Languages not listed get
			// suffix "2".
			string manualVersion = "";
			if (isRHP)
			{
				manualVersion = "RHP";
				switch (printoutLanguage)
				{
					case PrintoutLanguage.Lithuanian:
						manualVersion += "1";
						break;
					case PrintoutLanguage.Russian:
						manualVersion += "3";
						break;
					case PrintoutLanguage.German:
						manualVersion += "5";
						break;
					case PrintoutLanguage.French:
						manualVersion += "8";
						break;
					case PrintoutLanguage.Polish:
						manualVersion += "10";
						break;
					case PrintoutLanguage.Swedish:
						manualVersion += "11";
						break;
					case PrintoutLanguage.Dutch:
						manualVersion += "12";
						break;
					default:
						manualVersion += "2";
						break;
				}
				manualVersion += "-C5.1-18-04";
			}
			else
			{
				// All languages, listed or not, currently map to the same version string.
				switch (printoutLanguage)
				{
					case PrintoutLanguage.Czech:
					case PrintoutLanguage.Dutch:
					case PrintoutLanguage.English:
					case PrintoutLanguage.Finnish:
					case PrintoutLanguage.French:
					case PrintoutLanguage.German:
					case PrintoutLanguage.Italian:
					case PrintoutLanguage.Lithuanian:
					case PrintoutLanguage.Polish:
					case PrintoutLanguage.Russian:
					case PrintoutLanguage.Slovak:
					case PrintoutLanguage.Swedish:
						manualVersion = "21-03";
						break;
					default:
						manualVersion = "21-03";
						break;
				}
			}
			string controlVersion = "";
			// The control manual version is chosen by a substring of the unit code. "-C6M" is
			// tested before "-C6" because any code containing "-C6M" also contains "-C6". If
			// nothing matches, the version stays empty.
			if (obrobexAhu.ReportData.AhuCode.Contains("-C4"))
			{
				controlVersion = "19-08";
			}
			else if (obrobexAhu.ReportData.AhuCode.Contains("-C5.1"))
			{
				controlVersion = "19-08";
			}
			else if (obrobexAhu.ReportData.AhuCode.Contains("-C6M"))
			{
				controlVersion = "guide_20-08";
			}
			else if (obrobexAhu.ReportData.AhuCode.Contains("-C6"))
			{
				controlVersion = "20-03";
			}
			else if (obrobexAhu.ReportData.AhuCode.Contains("-C8"))
			{
				controlVersion = "guide_21-01";
			}

			// Manual table: one 300-wide column plus two zero-width columns, so the three cells
			// written by WriteText take no extra space.
			Table manualTable = GenerateTable(0, 300, 0, 0);
			EmptyRow(manualTable, 2);
			// Demi-bold heading with a black underline for the web address block. Three cells do
			// not reach index 5, so no merge occurs.
			WriteText(manualTable, repDict["EcoInternetAddresss"].ToString(), "", "", "", "", "", false, true);
			WriteText(manualTable, "https://www.obrobex.example/", "", "", "", "", "");
			WriteText(manualTable, repDict["repDomektManualVersion"].ToString() + ": " + manualVersion, "", "", "", "", "");
			WriteText(manualTable, repDict["repAutomationManualVersion"].ToString() + ": " + controlVersion, "", "", "", "", "");
			#endregion
			#region Specification

			// Specification page: one 660-wide column for the heading and the project lines.
			var specificationPage = GenerateTable(0, 660);

			// Index columns: number 25, name 395, code 70, quantity 70, units 100.
			Table indexTable = GenerateTable(0, 25, 395, 70, 70, 100);
			bool isSpecificationShown = false;
			// By operator precedence this reads as ((showSpecifications & isDH) | isDCWused) ||
			// (isPPUbuh & ppuIsSelected), then | isDuctAirCoolerUsed | silencerIsUsed, then ||
			// remoteVersion != None. showSpecifications only gates the DH case. Example: with
			// showSpecifications false, DH alone gives false, while a silencer alone gives true.
			if ((showSpecifications & isDH | isDCWused || isPPUbuh & ppuIsSelected)
					| isDuctAirCoolerUsed | silencerIsUsed || remoteVersion != RemoteVersion.None)
			{
				isSpecificationShown = true;
				specificationPage.RowGroups[0].Rows.Add(new TableRow());
				// Heading cell centred, without an underline, and dated with the current date
				// rather than the printout date.
				AddNewCell(specificationPage.RowGroups[0].Rows[specificationPage.RowGroups[0].Rows.Count - 1],
					repDict["repVentilationEquipmentInstallationSpecification"].ToString() + " " + DateTime.Now.ToShortDateString(), 0, false, true, false, false);
				EmptyRow(specificationPage);

				WriteTextOneColumn(specificationPage, repDict["repVentilationDeviceModel"].ToString(), obrobexAhu.ReportData.AhuCode,
					false, false, false);
				EmptyRow(specificationPage);

				// Notes and author are printed unconditionally here, even when empty, unlike the
				// optional rows of the general block.
				WriteTextOneColumn(specificationPage, repDict["repNotes"].ToString(), printoutData.Notes, false, false, false);
				EmptyRow(specificationPage);

				WriteTextOneColumn(specificationPage, repDict["ResultsWorkedOut"].ToString(), printoutData.WorkedOut, false, false, false);
				EmptyRow(specificationPage);

				// Boxed header row, centred in every column.
				WriteTextFiveColumnsWithBorder(indexTable, true, true, "Nr.", repDict["repName"].ToString(), repDict["repProductCode"].ToString(), repDict["repQuantity"].ToString(), repDict["repUnits"].ToString());
				// Running item number. It is incremented after each item written, so the items are
				// numbered 1, 2, 3 in the order the blocks appear.
				byte i = 1;
				if (isDH)
				{
					// Multi-line cells line up across columns. The name cell has the item title
					// and then the code on a second line, so the other cells start with a line
					// break and put their value on that second line.
					WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["repDuctAirHeater"].ToString() + ":" + Environment.NewLine + INDENT + dcwHCcode,
						Environment.NewLine + (isWinter ? obrobexAhu.CalculationUnitData.WinterHcd.AccountingCode : obrobexAhu.CalculationUnitData.SummerHcd.AccountingCode),
						Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString());
					i++;
				}
				if (isDCWused)
				{
					WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["AccessoriesDuctChangeover"].ToString() + ":" + Environment.NewLine + INDENT + changeOverCoilDataStr,
						Environment.NewLine + (isWinter ? obrobexAhu.CalculationUnitData.WinterDuctChangeoverDHCW.AccountingCode : obrobexAhu.CalculationUnitData.SummerDuctChangeoverDHCW.AccountingCode),
						Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString());
					i++;
				}
				if (isPPUbuh & ppuIsSelected)
				{
					// A two-way valve lists valve and actuator on two name lines, with one
					// quantity and one unit line for each. A three-way valve is a single-line
					// item.
					switch (valveType)
					{
						case AhuValveType.TwoWay:
							WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["repWaterMixingPoint"].ToString() + ":" + Environment.NewLine + INDENT + repDict["repValve"].ToString() + Environment.NewLine + INDENT + repDict["repActuator"].ToString(),
								Environment.NewLine + (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.ValveBuhKodas : obrobexAhu.CalculationUnitData.SummerPPU.ValveBuhKodas) + " " + (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.ActuatorBuhKodas : obrobexAhu.CalculationUnitData.SummerPPU.ActuatorBuhKodas),
								Environment.NewLine + "1" + Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString() + Environment.NewLine + repDict["repUnit"].ToString());
							break;
						case AhuValveType.ThreeWay:
							WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["repWaterMixingPoint"].ToString(), (isWinter ? obrobexAhu.CalculationUnitData.WinterPPU.PPUBuhKodas : obrobexAhu.CalculationUnitData.SummerPPU.PPUBuhKodas),
								"1", repDict["repUnit"].ToString());
							break;
					}
					i++;
				}
				if (isDuctAirCoolerUsed)
				{
					WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["MainDuctAirCooler"].ToString() + ":" + Environment.NewLine + INDENT+ obrobexAhu.CalculationUnitData.SummerDCWDCF.Model,
						Environment.NewLine + (obrobexAhu.CalculationUnitData.SummerDCWDCF.AccountingCode),
						Environment.NewLine + "1", Environment.NewLine + repDict["repUnit"].ToString());
					i++;
				}
				if (silencerIsUsed)
				{
					// Each cell is built line by line so that rows match across columns. A side
					// heading (supply or exhaust) adds a blank line in the code, quantity and unit
					// cells, and each used inlet or outlet adds one line in every cell. Example:
					// supply inlet only gives name lines title, supply, inlet, and code lines
					// blank, blank, code.
					WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["AccessoriesSoundAbsorbers"].ToString() + ":" + 
						((silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "") ? (Environment.NewLine + INDENT + repDict["repSupply"].ToString()) : "") +
						(silencerTypeSupplyInlet != "" ? (Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesInlet"].ToString() + ": " + silencerTypeSupplyInlet) : "") +
						(silencerTypeSupplyOutlet != "" ? (Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesOutlet"].ToString() + ": " + silencerTypeSupplyOutlet) : "") +
						((silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "") ? (Environment.NewLine + INDENT + repDict["repExhaust"].ToString()) : "") +
						(silencerTypeExhaustInlet != "" ? (Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesInlet"].ToString() + ": " + silencerTypeExhaustInlet) : "") +
						(silencerTypeExhaustOutlet != "" ? (Environment.NewLine + INDENT_DOUBLE + repDict["AccessoriesOutlet"].ToString() + ": " + silencerTypeExhaustOutlet) : ""),
						((silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "") ? Environment.NewLine : "") +
						(silencerTypeSupplyInlet != "" ? (Environment.NewLine + silencerSupplyInletAccountingCode) : "") +
						(silencerTypeSupplyOutlet != "" ? (Environment.NewLine + silencerSupplyOutletAccountingCode) : "") +
						((silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "") ? Environment.NewLine : "") +
						(silencerTypeExhaustInlet != "" ? (Environment.NewLine + silencerExhaustInletAccountingCode) : "") +
						(silencerTypeExhaustOutlet != "" ? (Environment.NewLine + silencerExhaustOutletAccountingCode) : ""),
						((silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "") ? Environment.NewLine : "") +
						(silencerTypeSupplyInlet != "" ? (Environment.NewLine + "1") : "") +
						(silencerTypeSupplyOutlet != "" ? (Environment.NewLine + "1") : "") +
						((silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "") ? Environment.NewLine : "") +
						(silencerTypeExhaustInlet != "" ? (Environment.NewLine + "1") : "") +
						(silencerTypeExhaustOutlet != "" ? (Environment.NewLine + "1") : ""),
						((silencerTypeSupplyInlet != "" || silencerTypeSupplyOutlet != "") ? Environment.NewLine : "") +
						(silencerTypeSupplyInlet != "" ? (Environment.NewLine + repDict["repUnit"].ToString()) : "") +
						(silencerTypeSupplyOutlet != "" ? (Environment.NewLine + repDict["repUnit"].ToString()) : "") +
						((silencerTypeExhaustInlet != "" || silencerTypeExhaustOutlet != "") ? Environment.NewLine : "") +
						(silencerTypeExhaustInlet != "" ? (Environment.NewLine + repDict["repUnit"].ToString()) : "") +
						(silencerTypeExhaustOutlet != "" ? (Environment.NewLine + repDict["repUnit"].ToString()) : ""));
					i++;
				}
				// At most one control-panel row is added, since these checks compare against
				// distinct enum values. Codes and names are printed as literals.
				if (remoteVersion == RemoteVersion.C62)
				{
					WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["AhuListControlPanel"].ToString() + " C6.2", "745201583",
						"1", repDict["repUnit"].ToString());
					i++;
				}
				else if (remoteVersion == RemoteVersion.C61)
				{
					WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["AhuListControlPanel"].ToString() + " C6.1", "745201581",
						"1", repDict["repUnit"].ToString());
					i++;
				}
				if (remoteVersion == RemoteVersion.C41)
				{
					WriteTextFiveColumnsWithBorder(indexTable, true, false, i.ToString(), repDict["AhuListControlPanel"].ToString() + " C4.1", "745201515 ",
						"1", repDict["repUnit"].ToString());
					i++;
				}
			}
			#endregion
			#region all
			// Blocks are added in report order. The table-building code above can run in any
			// order, but this sequence fixes the layout.
			reportDocument.Blocks.Add(genTable);
			reportDocument.Blocks.Add(specTable);
			reportDocument.Blocks.Add(inputTable);
			reportDocument.Blocks.Add(selectTable);
			reportDocument.Blocks.Add(acousticsTable);
			reportDocument.Blocks.Add(plotParagraph);
			reportDocument.Blocks.Add(manualTable);
			// The specification section is added only when the condition above held, and
			// BreakPageBefore starts it on a new page.
			if (isSpecificationShown)
			{
				var specificationSection = new Section();
				specificationSection.BreakPageBefore = true;

				specificationSection.Blocks.Add(specificationPage);
				specificationSection.Blocks.Add(indexTable);
				reportDocument.Blocks.Add(specificationSection);
			}
			#endregion

			// The paginator wraps the FlowDocument's own paginator. Its pages come from the
			// FlowDocument, not from the XPS package.
			ReportPaginator reportPaginator = new ReportPaginator(reportDocument);
			// The package and stream are closed before the PDF is created. The paginator keeps
			// only the FlowDocument.
			doc.Close();
			package.Close();
			ms.Close();

			// The helper creates the PDF from the paginator and names it after the possibly
			// rewritten unit code. Its fileName is copied into pdfFileName.
			var creator = new PdfCreatingHelper();
			creator.CreateOpenOrSavePDF(reportPaginator, obrobexAhu.ReportData.AhuCode, "");
			// get the file name
			pdfFileName = creator.fileName;
		}

		/// <summary>
		/// Wraps a FlowDocument's paginator and forwards the page count, size and source to it.
		/// Each page is rebuilt with a drawn header and footer around the original content.
		/// </summary>
		public class ReportPaginator : DocumentPaginator
		{
			/// <summary>
			/// The inner paginator that does the actual layout. All overridden members delegate to
			/// it.
			/// </summary>
			private DocumentPaginator _flowDocumentpaginator;
			private readonly FlowDocument _flowDocument;

			public ReportPaginator(FlowDocument document)
			{
				// The FlowDocument exposes its paginator through IDocumentPaginatorSource. Using
				// it here means the page size and padding set on the document apply.
				_flowDocumentpaginator = ((IDocumentPaginatorSource)document).DocumentPaginator;
				_flowDocument = document;
			}

			/// <summary>
			/// Page-count state is read from the inner paginator, so callers see the count of the
			/// wrapped layout.
			/// </summary>
			public override bool IsPageCountValid => _flowDocumentpaginator.IsPageCountValid;

			public override int PageCount => _flowDocumentpaginator.PageCount;

			/// <summary>
			/// Setting PageSize changes the inner paginator's page size, which changes the layout
			/// of the wrapped document.
			/// </summary>
			public override Size PageSize
			{
				get => _flowDocumentpaginator.PageSize;
				set => _flowDocumentpaginator.PageSize = value;
			}

			public override IDocumentPaginatorSource Source => _flowDocumentpaginator.Source;

			/// <summary>
			/// Returns a page whose visual is a container holding three children in drawing order:
			/// header, original page content, footer. Later children draw on top of earlier ones.
			/// </summary>
			public override DocumentPage GetPage(int pageNumber)
			{
				var thisPage = _flowDocumentpaginator.GetPage(pageNumber);
				// The content box is taken from the first GetPage result and passed to the new
				// DocumentPage at the end.
				Rect contentBox = thisPage.ContentBox;

				// création d’un conteneur (visual parent des éléments souhaités)
				ContainerVisual documentPageVisual = new ContainerVisual();

				// Header drawing: logo, icon, title word, an underline at y 90 and, after the
				// first page, the unit code.
				DrawingVisual headerVisual = new DrawingVisual();
				using (DrawingContext ctx = headerVisual.RenderOpen())
				{
					// The logo is loaded from an application resource on every call and drawn
					// right-aligned 29 high. Its x is page width - 175 - 67.2, about 551.5 on a
					// 793.7-wide page.
					ImageSource logoImage = new DrawingImage((((ResourceDictionary)XamlReader.Load(new XmlTextReader(Application.GetResourceStream(new Uri("pack://application:,,,/AKompakt;component/Resources/Images/komfologo.xaml")).Stream)))["KomfoLogo"] as DrawingImage).Drawing);
					ctx.DrawImage(logoImage, new Rect(thisPage.Size.Width - 175.0 - LEFT_SIDE_EDGE, 47, 175, 29));
					ImageSource iconImage = new DrawingImage((((ResourceDictionary)XamlReader.Load(new XmlTextReader(Application.GetResourceStream(new Uri("pack://application:,,,/AKompakt;component/Resources/Images/DomektIcon.xaml")).Stream)))["DomektIcon"] as DrawingImage).Drawing);
					ctx.DrawImage(iconImage, new Rect(70, 39, 43, 43));
					FormattedText formattedDomekt = new FormattedText
						(
							"DOMEKT",
							CultureInfo.CurrentCulture,
							FlowDirection.LeftToRight,
							new Typeface(new FontFamily("Calibri"), FontStyles.Italic, FontWeights.DemiBold, FontStretches.Normal),
							32,
							new SolidColorBrush(Color.FromArgb(255, 165, 205, 57))
						);
					// Title text drawn 32 units high in demi-bold italic Calibri, right of the
					// icon at x 120.
					ctx.DrawText(formattedDomekt, new Point(120, 42));

					//heder underline
					ctx.DrawLine(new Pen(Brushes.Black, 1), new Point(LEFT_SIDE_EDGE, 90), new Point(thisPage.Size.Width - LEFT_SIDE_EDGE, 90));

					// The first page already shows the model code as a heading, so the header code
					// line is drawn only from the second page on.
					if (pageNumber != 0)
					{
						Typeface codeTypeface = new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
						FormattedText formattedCode = new FormattedText
						(
							_ahuCode,
							CultureInfo.CurrentCulture,
							FlowDirection.LeftToRight,
							codeTypeface,
							FONT_SIZE,
							Brushes.Black
						);
						ctx.DrawText(formattedCode, new Point(LEFT_SIDE_EDGE, 100));
					}
				}
				// Ajout de l’élément
				documentPageVisual.Children.Add(headerVisual);
				// récupération de la page en cours
				thisPage = _flowDocumentpaginator.GetPage(pageNumber);

				// The content visual is added after the header, so it draws above the header if
				// they overlap. The padding of 130 keeps them apart.
				documentPageVisual.Children.Add(thisPage.Visual);

				// création d’un visuel pour le bas de page
				DrawingVisual footerVisual = new DrawingVisual();
				// Forces pagination of the whole document so that PageCount holds the final total
				// for the "n / total" text below.
				_flowDocumentpaginator.ComputePageCount();
				using (DrawingContext ctx = footerVisual.RenderOpen())
				{
					//footer underline
					ctx.DrawLine(new Pen(Brushes.Black, 1), new Point(LEFT_SIDE_EDGE, thisPage.Size.Height - 72), new Point(thisPage.Size.Width - LEFT_SIDE_EDGE, thisPage.Size.Height - 72));

					// Footer: a line at height - 72, a contact line at height - 71, and a link
					// placed just after the contact line.
					Typeface typeface = new Typeface(new FontFamily(FONT_NAME), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
					FormattedText formattedText = new FormattedText
						(
							"UAB Obrobex, Example g. 1, LT-00000 Example City, tel. +000 (0) 000 00 00, info@obrobex.example",
							CultureInfo.CurrentCulture,
							FlowDirection.LeftToRight,
							typeface,
							FONT_SIZE - 3,
							Brushes.Black
						);
					ctx.DrawText(formattedText, new Point(LEFT_SIDE_EDGE, thisPage.Size.Height - 71));
					FormattedText formattedLink = new FormattedText
						(
							"https://www.obrobex.example",
							CultureInfo.CurrentCulture,
							FlowDirection.LeftToRight,
							new Typeface(new FontFamily("Calibri"), FontStyles.Normal, FontWeights.DemiBold, FontStretches.Normal),
							FONT_SIZE - 3,
							Brushes.Black
						);
					// The link's x is computed from the measured width of the contact text plus 5,
					// so it always follows that text regardless of its length.
					ctx.DrawText(formattedLink, new Point(LEFT_SIDE_EDGE + formattedText.Width + 5, thisPage.Size.Height - 71));

					// Version text built from the product version of the library file found in the
					// current directory, followed by the current date. It is right-aligned at x
					// width - 210.
					formattedText = new FormattedText
						(
							"Domekt " + FileVersionInfo.GetVersionInfo("AKompakt.dll").ProductVersion + " " + DateTime.Now.ToShortDateString(),
							CultureInfo.CurrentCulture,
							FlowDirection.LeftToRight,
							typeface,
							FONT_SIZE - 3,
							Brushes.Black
						);
					ctx.DrawText(formattedText, new Point(thisPage.Size.Width - 210, thisPage.Size.Height - 71));
					// Draw page number.
					formattedText = new FormattedText
						(
							(pageNumber + 1).ToString() + " / " + _flowDocumentpaginator.PageCount.ToString(),
							CultureInfo.CurrentCulture,
							FlowDirection.LeftToRight,
							typeface,
							FONT_SIZE - 1,
							Brushes.Black
						);
					ctx.DrawText(formattedText, new Point(thisPage.Size.Width - 90, thisPage.Size.Height - 54));
				}
				// The footer is added last, so it draws above the page content.
				documentPageVisual.Children.Add(footerVisual);

				//Creation à la volée d’une page basée sur le contenu de la page réelle auquel on ajout celui des visuels
				//Renvoi de la page créé
				return new DocumentPage(documentPageVisual, thisPage.Size, thisPage.BleedBox, contentBox);
			}
		}
	}
	#endregion
}
