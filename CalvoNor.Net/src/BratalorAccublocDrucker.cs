/*
 * Lays out and draws a one-page data sheet for an Accubloc heat exchanger on a fixed 215.9 × 279.4
 * mm design page, scaled to fit the printer's page. Print converts the page and printable area to
 * millimetres, opens a graphics container, shifts and zooms it, then calls PreparePrint and
 * PrintContent. PrintContent sets the shared m_Graphics and column positions and cuts the page
 * into title, project data, dimensions, comments, performance, specifications and special notes,
 * each drawn by its own method. Values come from the chosen Accubloc, the base class's case
 * parameters, localized text keys and UnitSystemManager conversions. HoleWinterTauscher and
 * HoleSommerTauscher decide which case fills the winter and summer columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CalvoNor.Net
{
	/// <summary>
	/// Klasse zum Drucken von Accublocs im Bratalor-Design.
	/// </summary>
	internal sealed class BratalorAccublocDrucker : TauscherDrucker
	{
		#region Felder

		/// <summary>
		/// Drawing surface for all section methods. PrintContent sets it before drawing any
		/// section, so these helpers only work when called from PrintContent.
		/// </summary>
		private Graphics m_Graphics;

		//"Mittelachsen" der Spalten im linken und rechten Abschnitt
		private float m_LinkeSpalteLabelBreite; //Breite der Spalte mit den Labels (Wert zum linken Rand)
		/// <summary>
		/// PrintContent sets this to 40. The performance table also uses it as the offset from
		/// m_RechteSpalteX at which the value columns begin.
		/// </summary>
		private float m_RechteSpalteLabelBreite; //Breite der Spalte mit den Labels (Wert zum linken Rand)
		/// <summary>
		/// Left edge of the left text column. PrintContent computes it as left margin plus padding,
		/// which gives 1 mm with the zero margin.
		/// </summary>
		private float m_LinkeSpalteX;
		/// <summary>
		/// Left edge of the right text column, half-way across the page after the gap. On the
		/// design page this is (215.9 + 2.5) / 2 + 1 = 110.2 mm.
		/// </summary>
		private float m_RechteSpalteX;

		/// <summary>
		/// Height of the orange header strip of every section frame. Section contents start below
		/// it.
		/// </summary>
		private const float m_AbschnittsrahmenHöhe = 5f;
		private const float m_AbschnittPaddingOben = 1f;
		private const float m_AbschnittPaddingLinks = 1f;
		/// <summary>
		/// Gap between neighbouring sections. PrintContent also uses it for vertical gaps; the Y
		/// constant is not read there.
		/// </summary>
		private const float m_AbschnittAbstandX = 2.5f;
		private const float m_AbschnittAbstandY = 2.5f;

		/// <summary>
		///     Die Höhe einer Performancedaten-Zeile
		/// </summary>
		private const float m_Zeilenhöhe = 4f;

		/// <summary>
		/// Copy of the supported result row descriptions. The ErgebnisZeile overload of
		/// PerformanceZeileAusgeben searches it for units and row types.
		/// </summary>
		private readonly List<ErgebnisZeilenBeschreibung> m_ErgebnisZeilenBeschreibungen;
		/// <summary>
		/// The one Accubloc the sheet describes. It supplies type number, dimensions, storage
		/// material, layout and project data.
		/// </summary>
		private readonly Accubloc m_Tauscher;

		#endregion

		#region Construction Destruction

		/// <summary>
		/// Passes all case data to the base class with the standard environment mode and a null
		/// last argument. The base class serves LinkerTauscher and RechterTauscher.
		/// </summary>
		public BratalorAccublocDrucker(IProdukt produkt,
			Accubloc fall1Tauscher,
			Accubloc fall2Tauscher,
			TauscherParameter fall1Parameter,
			TauscherParameter fall2Parameter,
			ProjektDaten projektDaten,
			AustrittsAngabeTyp austrittsAngabeTyp,
			List<Meldung> meldungen,
			IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen,
			string datenbankKennung,
			UnitSystemManager unitSystemManager)
			: base(produkt,
				projektDaten, fall1Parameter, fall2Parameter,
				austrittsAngabeTyp, meldungen, unterstützteErgebnisZeilen, EnvironmentMode.Standard, datenbankKennung,
				unitSystemManager, null)
		{
			// Copied so later changes to the caller's sequence do not change which rows are
			// described.
			m_ErgebnisZeilenBeschreibungen = new List<ErgebnisZeilenBeschreibung>(unterstützteErgebnisZeilen);
			// Uses the case-1 Accubloc and falls back to the case-2 one when case 1 is null. If
			// both are null, m_Tauscher stays null and the section methods that read it cannot
			// run.
			m_Tauscher = fall1Tauscher;
			if (m_Tauscher == null) {
				m_Tauscher = fall2Tauscher;
			}
		}

		#endregion

		#region public Methoden

		/// <summary>
		/// Draws the whole sheet onto one printer or preview page. The design page is scaled into
		/// the page bounds minus the printer margins, and every transform is undone at the end
		/// through the graphics container.
		/// </summary>
		public override void Print(PrintPageEventArgs e, PrintAction printAction)
		{
			Graphics g = e.Graphics;

			// PageBounds are in hundredths of an inch; the helper turns them into millimetres so
			// all later arithmetic is in mm.
			RectangleF boundsInMillimeters = DruckFunktionen.Zoll100StelRechteckInMillimeterRechteckUmwandeln(e.PageBounds);
			RectangleF printableArea = e.PageSettings.PrintableArea;
			// PrintableArea is given for portrait orientation, so in landscape its X/Y and
			// width/height are swapped to match the rotated page bounds before converting.
			RectangleF printableAreaInMillimeters = new RectangleF(e.PageSettings.Landscape ? printableArea.Y : printableArea.X,
				e.PageSettings.Landscape ? printableArea.X : printableArea.Y,
				e.PageSettings.Landscape ? printableArea.Height : printableArea.Width,
				e.PageSettings.Landscape ? printableArea.Width : printableArea.Height
			);
			printableAreaInMillimeters = DruckFunktionen.Zoll100StelRechteckInMillimeterRechteckUmwandeln(printableAreaInMillimeters);
			float druckerRandLinks = printableAreaInMillimeters.Left;
			// Margin on each side is the distance between the page edge and the printable edge.
			// Right and bottom come from the differences of the far edges.
			float druckerRandRechts = boundsInMillimeters.Right - printableAreaInMillimeters.Right;
			float druckerRandOben = printableAreaInMillimeters.Top;
			float druckerRandUnten = boundsInMillimeters.Bottom - printableAreaInMillimeters.Bottom;
			// Uses the larger side plus 1 mm so the content stays centred with equal margins. If
			// the printable area starts 4 mm in and ends 4 mm before the right edge, druckerRandX
			// is 5.
			float druckerRandX = Math.Max(druckerRandLinks, druckerRandRechts) + 1f;
			float druckerRandY = Math.Max(druckerRandOben, druckerRandUnten) + 1f;

			RectangleF contentBoundsInMillimeters = boundsInMillimeters;
			// Shrinks the page by at least 3 mm on each side. With druckerRandX = 5 a 215.9 mm
			// wide page leaves 205.9 mm of content width.
			contentBoundsInMillimeters.Inflate(-Math.Max(3f, druckerRandX), -Math.Max(3f, druckerRandY));

			// Everything from here to EndContainer (page unit, translations, scale) is local to
			// this container. Print therefore leaves e.Graphics in the state it received.
			GraphicsContainer graphicsContainer = e.Graphics.BeginContainer();
			e.Graphics.PageUnit = GraphicsUnit.Millimeter;

			//Verschiebung
			if (printAction != PrintAction.PrintToPreview) {
				float hundrethInchInMillimeter = 25.4f / 100f;
				e.Graphics.TranslateTransform((-e.PageSettings.HardMarginX) * hundrethInchInMillimeter,
					(-e.PageSettings.HardMarginY) * hundrethInchInMillimeter);
			}
			// Moves the origin to the top-left corner of the content area, so the layout can draw
			// from (0, 0).
			e.Graphics.TranslateTransform(contentBoundsInMillimeters.Left, contentBoundsInMillimeters.Top);

			//Skalierung
			float zoom = HoleZoomFaktor(contentBoundsInMillimeters);
			if (Math.Abs(zoom - 1f) > 0.01) {
				e.Graphics.ScaleTransform(zoom, zoom);
			}

			SizeF papierFormatGröße = HoleDesignPapierformat();
			// Hands the base class the full design page in mm, after the scaling, so PrintContent
			// can lay out in design-page units.
			PreparePrint(e.Graphics, new RectangleF(0f, 0f, papierFormatGröße.Width, papierFormatGröße.Height));
			PrintContent();
			e.Graphics.EndContainer(graphicsContainer);
		}

		#endregion

		#region Designabhängigkeiten

		/// <summary>
		/// Fixed design page size in mm. Margins, zoom and the whole layout are computed from it,
		/// not from the real paper.
		/// </summary>
		protected override SizeF HoleDesignPapierformat()
		{
			return new SizeF(215.9f, 279.4f);
		}

		/// <summary>
		/// Zero, so the edges returned below are exactly the design-page edges: left 0, top 0,
		/// right 215.9, bottom 279.4.
		/// </summary>
		protected override float RandInMillimeter
		{
			get { return 0f; }
		}

		#endregion

		#region Designabhängigkeit Inneres Layout (Designabhängigkeiten)

		protected override float HoleRechtenRand()
		{
			SizeF papierFormatBreiteInMillimeter = HoleDesignPapierformat();
			return papierFormatBreiteInMillimeter.Width - RandInMillimeter;
		}

		public override float HoleLinkenRand()
		{
			float horLocation = 0F;
			return horLocation + RandInMillimeter;
		}

		public override float HoleOberenRand()
		{
			float vertLocation = 0F;
			return vertLocation + RandInMillimeter;
		}

		protected override float HoleUnterenRand()
		{
			SizeF papierFormatBreiteInMillimeter = HoleDesignPapierformat();
			return papierFormatBreiteInMillimeter.Height - RandInMillimeter;
		}

		/// <summary>
		/// Returns one uniform scale, the smaller of the width and height ratios between the given
		/// area and the design page. The whole page then fits without distortion; equal sizes give
		/// 1.
		/// </summary>
		protected override float HoleZoomFaktor(RectangleF pageBoundsInMillimeters)
		{
			SizeF soll = HoleDesignPapierformat();

			float x;
			if (pageBoundsInMillimeters.Width < soll.Width * 1f || pageBoundsInMillimeters.Width > soll.Width) {
				x = pageBoundsInMillimeters.Width / soll.Width;
			} else {
				x = 1.0f;
			}

			float y;
			if (pageBoundsInMillimeters.Height < soll.Height * 1f || pageBoundsInMillimeters.Height > soll.Height) {
				y = pageBoundsInMillimeters.Height / soll.Height;
			} else {
				y = 1.0f;
			}

			return Math.Min(x, y);
		}

		#endregion

		#region Print

		/// <summary>
		/// Builds the page from fixed-height blocks stacked from the top. The title is 46 mm and
		/// the project block 20 mm. Then the left column holds dimensions and comments, the right
		/// column the 110 mm performance table, and specifications fill the rest, with special
		/// notes placed in their lower right corner.
		/// </summary>
		protected override void PrintContent()
		{
			float linkerRand = HoleLinkenRand();
			float rechterRand = HoleRechtenRand();
			float oberenRand = HoleOberenRand();
			float unterenRand = HoleUnterenRand();
			float breite = rechterRand - linkerRand;
			float höhe = unterenRand - oberenRand;

			m_Graphics = HoleGraphics();

			m_LinkeSpalteX = linkerRand + m_AbschnittPaddingLinks;
			// Half of the width plus the gap puts the right column just past the middle, then the
			// same padding as the left column is added.
			m_RechteSpalteX = linkerRand + ((breite + m_AbschnittAbstandX)/ 2f) + m_AbschnittPaddingLinks;

			m_LinkeSpalteLabelBreite = 27;
			m_RechteSpalteLabelBreite = 40;

			// Title
			RectangleF titleRect = new RectangleF(linkerRand, oberenRand, breite, 46f);
			TitelAusgeben(titleRect);

			RectangleF projektInformationenRect = new RectangleF(linkerRand, titleRect.Bottom, breite, 20f);
			ProjektInformationenAusgeben(projektInformationenRect);

			int performanceHöhe = 110;
			int kommentareHöhe = 45;

			// Left column upper block: starts 2.5 mm below the project block at y = 68.5, is 106.7
			// mm wide and 110 − 2.5 − 45 = 62.5 mm high. Together with the gap and the 45 mm
			// comments block it matches the 110 mm of the performance block.
			RectangleF abschnitt1 = new RectangleF(linkerRand, projektInformationenRect.Bottom + m_AbschnittAbstandX, (breite - m_AbschnittAbstandX) / 2f, performanceHöhe - m_AbschnittAbstandX - kommentareHöhe);
			DimensionenAusgeben(abschnitt1);

			// Comments block below the dimensions, from y = 133.5 to 178.5, the same bottom as the
			// performance block beside it.
			RectangleF abschnitt2 = new RectangleF(linkerRand, abschnitt1.Bottom + m_AbschnittAbstandX, abschnitt1.Width, kommentareHöhe);
			KommentareAusgeben(abschnitt2);

			// Right column starts at 106.7 + 2.5 = 109.2 mm and runs the full 110 mm down to
			// 178.5.
			RectangleF abschnitt3 = new RectangleF(abschnitt1.Right + m_AbschnittAbstandX, projektInformationenRect.Bottom + m_AbschnittAbstandX, (breite - m_AbschnittAbstandX) / 2f, performanceHöhe);
			PerformanceAusgeben(abschnitt3);

			const int spezifikationenHöhe = 35;

			//Abschnitt Spezifikationen - benötigt spezielle Anmerkungen => rechnet die Höhe beider Abschnitte aus
			RectangleF abschnitt4 = new RectangleF(linkerRand, abschnitt3.Bottom + m_AbschnittAbstandX, breite, höhe - abschnitt3.Bottom - m_AbschnittAbstandX);
			SpezifikationenAusgeben(abschnitt4, spezifikationenHöhe);

			// Special notes sit in the last 35 mm of the specifications block, under the right
			// column, from y = 244.4 to the page bottom. SpezifikationenAusgeben keeps its image
			// above this area.
			RectangleF abschnitt5 = new RectangleF(abschnitt3.Left, abschnitt4.Bottom - spezifikationenHöhe, abschnitt3.Width, spezifikationenHöhe);
			SpezielleAnmerkungenAusgeben(abschnitt5);
		}

		/// <summary>
		/// Draws the logo fitted into the area above a 15 mm footer, or a text with the available
		/// size if no logo file loads. It then centres the type number in the footer.
		/// </summary>
		private void TitelAusgeben(RectangleF rect)
		{
			const float fusszeileHöhe = 15f;
			Image logo = HoleLogo();
			if (logo != null) {
				SizeF logoGröße;
				PointF logoLage;
				// The helper fits the image's aspect ratio into the given size and returns size
				// and offset. The offset is used as an absolute position, which matches because
				// the title area starts at (0, 0).
				UIUtilities.HoleRechteckFürBild(logo.PhysicalDimension, new SizeF(rect.Width, rect.Height - fusszeileHöhe), out logoGröße, out logoLage);
				RectangleF titleImageRect = new RectangleF(logoLage.X, logoLage.Y, logoGröße.Width, logoGröße.Height);
				m_Graphics.DrawImage(logo, titleImageRect);
			}
			else {
				RectangleF platzhalter = new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height - fusszeileHöhe);
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				m_Graphics.DrawString(string.Format("Logo.jpg not found ({0} : {1}).", platzhalter.Width, platzhalter.Height), BratalorPrintingHelper.SectionHeaderFont, Brushes.Black, platzhalter, sf);
			}
			// Footer strip is the bottom 15 mm of the title area. For the 46 mm title it spans 31
			// to 46 mm.
			RectangleF fusszeileRect = new RectangleF(rect.Left, rect.Bottom - fusszeileHöhe, rect.Width, fusszeileHöhe);
			StringFormat sf2 = new StringFormat();
			sf2.Alignment = StringAlignment.Center;
			sf2.LineAlignment = StringAlignment.Center;
			string typ = HoleTypNummer();
			m_Graphics.DrawString(typ, BratalorPrintingHelper.TitleFont, Brushes.Black, fusszeileRect, sf2);
		}

		/// <summary>
		/// Frames the project section and writes three rows of two label/value pairs, one pair per
		/// column. Missing values show "---", except the superblock count, which falls back to "1".
		/// </summary>
		private void ProjektInformationenAusgeben(RectangleF rect)
		{
			ProjektDaten projektDaten = m_Tauscher.ProjektDaten;

			AbschnittsrahmenAusgeben(GetPrjText("Title"), rect);

			// Each pair gets half the block width minus the gap; labels are cut to the column's
			// label width.
			float fallBreite = (rect.Width - m_AbschnittAbstandX) / 2f;
			// First row starts below the header strip plus padding. Each following row is
			// m_Zeilenhöhe (4 mm) lower.
			float y = rect.Top + m_AbschnittsrahmenHöhe + m_AbschnittPaddingOben;

			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetPrjText("ProjectName"), projektDaten.Projekt, m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite, fallbackWert: "---");
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetPrjText("OurReference"), projektDaten.Referenz, m_RechteSpalteX, y, fallBreite, m_RechteSpalteLabelBreite, fallbackWert: "---");
			y += m_Zeilenhöhe;
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetPrjText("UnitTag"), projektDaten.ExtensionFeld1, m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite, fallbackWert: "---");
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetPrjText("ApplicationEngineer"), projektDaten.SachbearbeiterEvbeto, m_RechteSpalteX, y, fallBreite, m_RechteSpalteLabelBreite, fallbackWert: "---");
			y += m_Zeilenhöhe;
			// Prints the current date at print time in the current culture's short format, not a
			// date stored in the project.
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetPrjText("Date"), DateTime.Now.ToShortDateString(), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite, fallbackWert: "---");
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetPrjText("NumberOfSuperblocks"), projektDaten.ExtensionFeld2, m_RechteSpalteX, y, fallBreite, m_RechteSpalteLabelBreite, fallbackWert: "1");
		}

		/// <summary>
		/// Writes four dimension rows in the left part of the section and draws a layout image with
		/// a title on the right. The image depends on whether the air streams lie side by side or
		/// over/under.
		/// </summary>
		private void DimensionenAusgeben(RectangleF rect)
		{
			AbschnittsrahmenAusgeben(GetDimsText("Title"), rect);

			float fallBreite = (rect.Width - m_AbschnittAbstandX) / 2f;
			// Centres the 16 mm block of four 4 mm rows vertically. For the 62.5 mm section the
			// first row is at 68.5 + 5 + (62.5 − 16) / 2 = 96.75.
			float y = rect.Top + m_AbschnittsrahmenHöhe + ((rect.Height - 16) / 2f);

			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetDimsText("Height"), ConvertLengthToDisplayText(AccublocUtilities.HoleHöhe(m_Tauscher), 0), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y += m_Zeilenhöhe;
			string strBreite = ConvertLengthToDisplayText(AccublocUtilities.HoleBreite(m_Tauscher), 0);
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetDimsText("Width"), strBreite, m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y = y + m_Zeilenhöhe;
			string strLänge = ConvertLengthToDisplayText(AccublocUtilities.HoleLänge(m_Tauscher), 0);
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetDimsText("TotalLength"), strLänge, m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y += m_Zeilenhöhe;
			// The weight helper formats with the current unit system and returns "---" when no
			// weight is available.
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetDimsText("AssemblyWeight"), AccublocUtilities.HoleGewicht(UnitSystemManager, m_Tauscher, false, "---"), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);

			// Restarts at the top for the right half: image title just below the header, image
			// below that.
			y = rect.Top + m_AbschnittsrahmenHöhe + 2;
			// With m_LinkeSpalteX = 1 and label width 27, x = 1 + 40.5 = 41.5 and xM = 42.5. The
			// image title and image start at xM.
			float x = m_LinkeSpalteX + (m_LinkeSpalteLabelBreite * 1.5f);
			float xM = m_LinkeSpalteX + x;

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			RectangleF topNameRect = new RectangleF(xM, y, rect.Right - xM, m_AbschnittsrahmenHöhe - 1);
			topNameRect.Offset(0f, 0.5f); // der Titel liegt zu hoch

			// AnordnungLiegend picks both the title key and the image resource, so the two always
			// agree.
			string luftrichtungTitel = m_Tauscher.AnordnungLiegend ? GetDimsText("Layout.AirStreamsSideBySide") : GetDimsText("Layout.AirStreamsOverUnder");
			m_Graphics.DrawString(luftrichtungTitel, BratalorPrintingHelper.DefaultFontBold, Brushes.Black, topNameRect, format);
			y += m_AbschnittsrahmenHöhe - 1;
			string bildres = m_Tauscher.AnordnungLiegend ? "SuperBlock-SideSide.png" : "SuperBlock-Upon.png";

			Image image = HoleBildResource(bildres);
			// The image area spans from xM to the section's right side and down to 2 mm above its
			// bottom. HoleRechteckFürBild then keeps the picture's aspect ratio inside it.
			var bildBereich = new RectangleF(xM, y, rect.Width - x, rect.Bottom - y - 2f);
			SizeF bildGröße;
			PointF bildPosition;
			UIUtilities.HoleRechteckFürBild(image.PhysicalDimension, bildBereich.Size, out bildGröße, out bildPosition);
			var destRect = new RectangleF(bildBereich.Left + bildPosition.X, bildBereich.Top + bildPosition.Y, bildGröße.Width, bildGröße.Height);
			m_Graphics.DrawImage(image, destRect);
		}

		/// <summary>
		/// Writes storage material, environment conditions, calculation basis and frost prevention
		/// as label/value rows. Blank rows between groups come from advancing y by two row heights.
		/// </summary>
		private void KommentareAusgeben(RectangleF rect)
		{
			AbschnittsrahmenAusgeben(GetCommentsText("Title"), rect);

			float fallBreite = (rect.Width - m_AbschnittAbstandX) / 2f;
			float y = rect.Top + m_AbschnittsrahmenHöhe + m_AbschnittPaddingOben;

			// Only AluminiumSorption selects the desiccant text; every other storage material
			// prints the plain aluminium text.
			string storageMaterial = m_Tauscher.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption ? "StorageMaterial.AluminiumDesiccant" : "StorageMaterial.Aluminium";
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetCommentsText("StorageMaterial"), GetCommentsText(storageMaterial), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y += m_Zeilenhöhe * 2;
			// diese ConvertTo-funktionen geben entweder "xx.xx mbar" oder "x.xxx inch water gauge" bzw. "254 m" oder "1000 ft" zurück
			string strDifferenzDruck = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureDifference, LinkerTauscher.Umgebung.DifferenzDruck, true, 0, null);
			string strLevelAmeer = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.HeightAboveSeaLevel, LinkerTauscher.Umgebung.Level, true, 0, null);
			string strUmgebungsdruck = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.AirPressure, LinkerTauscher.Umgebung.Umgebungsdruck, true, 0, null);
			// The localized text is a format string with two placeholders, altitude then ambient
			// pressure.
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetCommentsText("Environment"), string.Format(GetCommentsText("Environment.ElevationAboveSeaLevel"), strLevelAmeer, strUmgebungsdruck), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y += m_Zeilenhöhe;
			// A null label leaves the label column empty, so the line reads as a continuation of
			// the row above.
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, null, string.Format(GetCommentsText("Environment.PressureDifference"), strDifferenzDruck), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y += m_Zeilenhöhe * 2;
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetCommentsText("CalculationBase"), GetCommentsText("CalculationBase.NominalVolume"), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y += m_Zeilenhöhe;
			string strNennvolumenTemperatur = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, 20d, true, -1, null); // Temperatur in Display-Einheiten geben, ohne Nachkommastellen
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, null, string.Format(GetCommentsText("CalculationBase.Specification"), strNennvolumenTemperatur), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
			y += m_Zeilenhöhe * 2;
			BratalorPrintingHelper.NameWertAusgeben(m_Graphics, GetCommentsText("FrostPrevention"), GetCommentsText("FrostPrevention.NotRequired"), m_LinkeSpalteX, y, fallBreite, m_LinkeSpalteLabelBreite);
		}

		/// <summary>
		/// Fills the performance section as a 25-row table over a shaded two-case background. There
		/// are ten summary rows, then a titled block for entering air (seven rows) and leaving air
		/// (six rows, without airflow). Each row call returns the next y.
		/// </summary>
		private void PerformanceAusgeben(RectangleF rect)
		{
			AbschnittsrahmenAusgeben(GetPerfDataText("Title"), rect);

			// Table starts 1.5 mm lower than other section contents. The Rahmen call below and the
			// first row both use this y, so background and text line up.
			float y = rect.Top + m_AbschnittsrahmenHöhe + m_AbschnittPaddingOben + 1.5f;

			// 25 matches the number of rows written below: 10 + 1 + 7 + 1 + 6.
			PerformanceRahmenMalen(y, 25, 6);

			// Header row: winter text goes into the case-1 column and summer text into the case-2
			// column, as the WinterSommer type reads only those two strings.
			y = PerformanceZeileAusgeben(null, y, GetPerfDataText("Winter"), null, GetPerfDataText("Summer"), null, PerformanceZeilenTyp.WinterSommer);
			y = PerformanceZeileAusgeben(GetPerfDataText("SensibleEffectiveness"), ErgebnisZeile.SensibleEffektivität, y);
			y = PerformanceZeileAusgeben(GetPerfDataText("LatentEffectiveness"), ErgebnisZeile.LatenteEffektivität, y);
			y = PerformanceZeileAusgeben(GetPerfDataText("TotalEffectiveness"), ErgebnisZeile.TotalEffektivität, y);
			y = PerformanceZeileAusgeben(GetPerfDataText("RecuperationPower"), ErgebnisZeile.Leistung, y);
			y = PerformanceZeileAusgeben(GetPerfDataText("EATROACF"), ErgebnisZeile.DichtigkeitOACFUndEATR, y);
			// Column headers for the two air streams, repeated under winter and summer.
			y = PerformanceZeileAusgeben(null, y, GetPerfDataText("Supply"), GetPerfDataText("Exhaust"), GetPerfDataText("Supply"), GetPerfDataText("Exhaust"), PerformanceZeilenTyp.AussenluftAbluft); // spezielle Zeile für "Outside Air / Exhaust Air"
			y = PerformanceZeileAusgeben(GetPerfDataText("StdPressureDrop"), ErgebnisZeile.StandardDruckverlust, y);
			y = PerformanceZeileAusgeben(GetPerfDataText("FaceVelocity"), ErgebnisZeile.Geschwindigkeit, y);
			y = PerformanceZeileAusgeben(GetPerfDataText("Condensate"), ErgebnisZeile.Kondensation, y);

			TauscherParameter fall1Tauscher = HoleWinterTauscher();
			TauscherParameter fall2Tauscher = HoleSommerTauscher();

			// wenn einer der Tauscher nicht vorhanden ist werden die Werte verdoppelt - Layout setzt immer zwei Spalten voraus
			if (fall1Tauscher == null) {
				fall1Tauscher = fall2Tauscher;
			}
			else if (fall2Tauscher == null) {
				fall2Tauscher = fall1Tauscher;
			}

			y = PerformanceZeileAusgeben(GetPerfDataText("EnteringSuperblock"), y, null, null, null, null, PerformanceZeilenTyp.Titel);
			y = PerformanceZeilenFürStromAusgeben(y,
				fall1Tauscher.Aussenluft.Eintritt, fall1Tauscher.Abluft.Eintritt,
				fall2Tauscher.Aussenluft.Eintritt, fall2Tauscher.Abluft.Eintritt);

			y = PerformanceZeileAusgeben(GetPerfDataText("LeavingSuperblock"), y, null, null, null, null, PerformanceZeilenTyp.Titel);
			// Leaving air omits the nominal airflow row, which the entering block already shows.
			y = PerformanceZeilenFürStromAusgeben(y,
				fall1Tauscher.Aussenluft.Austritt, fall1Tauscher.Abluft.Austritt,
				fall2Tauscher.Aussenluft.Austritt, fall2Tauscher.Abluft.Austritt, false);
		}

		/// <summary>
		/// Draws the table background: two shaded case columns of anzahlZeilen rows, an outline
		/// around the first column and around both, a framed row and a thin line under the header
		/// row.
		/// </summary>
		private void PerformanceRahmenMalen(float y, int anzahlZeilen, int aussenLuftAbluftZeile)
		{
			float rect1Höhe = m_Zeilenhöhe * anzahlZeilen;
			float fallBreite = HoleFallBreite();
			float pen2Breite = 0.2f;

			// blaues Rechteck
			RectangleF rect1 = new RectangleF(m_RechteSpalteX + m_RechteSpalteLabelBreite, y, fallBreite, rect1Höhe);
			using (SolidBrush b = new SolidBrush(Color.FromArgb(217, 225, 242)))
			{
				m_Graphics.FillRectangle(b, rect1);
			}

			// oranges Rechteck
			RectangleF rect2 = new RectangleF(m_RechteSpalteX + m_RechteSpalteLabelBreite + fallBreite, y, fallBreite, rect1Höhe);
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 242, 204)))
			{
				m_Graphics.FillRectangle(brush, rect2);
			}

			using (Pen pen2 = new Pen(Color.Black, pen2Breite))
			{
				m_Graphics.DrawRectangle(pen2, rect1.X, rect1.Y, rect1.Width, rect1.Height);
				m_Graphics.DrawRectangle(pen2, rect1.X, rect1.Y, rect1.Width + rect2.Width, rect1.Height);

				// Rahmen um die Zeile mit Aussenluft/Abluft ziehen
				m_Graphics.DrawRectangle(pen2, rect1.X, y + m_Zeilenhöhe * (aussenLuftAbluftZeile - 1), rect1.Width + rect2.Width, m_Zeilenhöhe);
			}

			using (Pen pen3 = new Pen(Color.Black, pen2Breite / 3))
			{
				// The thin line runs under the winter/summer header row.
				float yLinie = y + m_Zeilenhöhe;
				m_Graphics.DrawLine(pen3, rect1.X, yLinie, rect1.X + 2 * fallBreite, yLinie);
			}
		}

		/// <summary>
		/// Writes a heading and thirteen bulleted, wrapped specification items in the left half,
		/// then fits a common superblock image into the right half above the special-notes area.
		/// </summary>
		private void SpezifikationenAusgeben(RectangleF rect, float spezielleAnmerkungenHöhe)
		{
			float fallBreite = (rect.Width - m_AbschnittAbstandX) / 2f;
			// y is computed before the frame is drawn, but both use the same top, so the heading
			// lands below the header strip.
			float y = rect.Top + m_AbschnittsrahmenHöhe + m_AbschnittPaddingOben;

			AbschnittsrahmenAusgeben(GetSpecsText("Title"), rect);

			m_Graphics.DrawString(GetSpecsText("DetailsOptions"), BratalorPrintingHelper.DefaultFontBoldItalic, Brushes.Black, new PointF(m_LinkeSpalteX, y));

			y += m_Zeilenhöhe;

			const int itemCount = 13;
			// Items are read as keys Item1 to Item13. Each call returns its wrapped height, so
			// long texts push the next item down.
			for (int i = 1; i <= itemCount; i++) {
				y += SpezifikationsElementAusgeben(i, m_LinkeSpalteX, y, fallBreite);
			}

			// Image of superblock
			Image image = HoleBildResource("Superblock-Common.png");
			// Image area is the right half, from below the header to spezielleAnmerkungenHöhe
			// above the bottom, so it does not overlap the notes box. With the 98.4 mm block that
			// leaves 98.4 − 35 − 5 − 1 = 57.4 mm.
			var bildBereich = new RectangleF(rect.Right - fallBreite, rect.Top + m_AbschnittsrahmenHöhe + m_AbschnittPaddingOben, fallBreite, rect.Height - spezielleAnmerkungenHöhe - m_AbschnittsrahmenHöhe - m_AbschnittPaddingOben);
			SizeF bildGröße;
			PointF bildPosition;
			UIUtilities.HoleRechteckFürBild(image.PhysicalDimension, bildBereich.Size, out bildGröße, out bildPosition);
			var destRect = new RectangleF(bildBereich.Left + bildPosition.X, bildBereich.Top + bildPosition.Y, bildGröße.Width, bildGröße.Height);
			m_Graphics.DrawImage(image, destRect);
		}

		/// <summary>
		/// Frames the notes box and prints the project's product notes, if any, as one unwrapped
		/// string from the right column's x.
		/// </summary>
		private void SpezielleAnmerkungenAusgeben(RectangleF rect)
		{
			AbschnittsrahmenAusgeben(GetText("Bratalor.PrintingSection.SpecialNotes.Title"), rect, spezielleAnmerkungenBox: true);

			float y = rect.Top + m_AbschnittsrahmenHöhe + m_AbschnittPaddingOben;
			if (!string.IsNullOrEmpty(m_Tauscher.ProjektDaten.ProduktHinweise)) {
				m_Graphics.DrawString(m_Tauscher.ProjektDaten.ProduktHinweise, BratalorPrintingHelper.DefaultFont, Brushes.Black, new PointF(m_RechteSpalteX, y));
			}
		}

		/// <summary>
		/// Draws a section frame: orange header with rounded top, a line under the header, a
		/// rounded outline around the whole rect and the centred title. spezielleAnmerkungenBox is
		/// passed through to both rounded-shape helpers.
		/// </summary>
		private void AbschnittsrahmenAusgeben(string titel, RectangleF rect, bool spezielleAnmerkungenBox = false)
		{
			float abschnittHeaderHöhe = m_AbschnittsrahmenHöhe;
			float radius = 2f;
			RectangleF headerRect = new RectangleF(rect.Location, new SizeF(rect.Width, abschnittHeaderHöhe));

			using (var brush = new SolidBrush(Color.FromArgb(255, 91, 0)))
			{
				BratalorPrintingHelper.FillRoundedRectangle(m_Graphics, brush, headerRect, radius, spezielleAnmerkungenBox);
				// Refills the lower half of the header square, so only the upper corners stay
				// rounded and the strip meets the body below without a gap.
				m_Graphics.FillRectangle(brush, new RectangleF(headerRect.Left, headerRect.Bottom - abschnittHeaderHöhe / 2f, headerRect.Width, abschnittHeaderHöhe / 2f));
			}

			using (Pen pen = new Pen(Color.Black, 0.3f))
			{
				// Line für Header
				m_Graphics.DrawLine(pen, headerRect.Left, headerRect.Bottom, headerRect.Right, headerRect.Bottom);
			}

			using (Pen pen = new Pen(Color.Black, 0.5f))
			{
				BratalorPrintingHelper.DrawRoundedRectangle(m_Graphics, pen, rect, radius, spezielleAnmerkungenBox);
			}

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			RectangleF headerTextRect = headerRect;
			headerTextRect.Offset(0f, 0.5f); // der Titel liegt zu hoch

			m_Graphics.DrawString(titel, BratalorPrintingHelper.SectionHeaderFont, Brushes.Black, headerTextRect, format);
		}

		#endregion

		#region Print-Hilfsmethoden

		/// <summary>
		/// Writes the airflow, density, temperatures, humidities and enthalpy rows for one air
		/// state. The four stream parameters go into winter outside, winter exhaust, summer outside
		/// and summer exhaust columns.
		/// </summary>
		private float PerformanceZeilenFürStromAusgeben(float y,
			TauscherParameter.StromParameter aussenLuftstromParameterWinter,
			TauscherParameter.StromParameter abLuftstromParameterWinter,
			TauscherParameter.StromParameter aussenLuftstromParameterSommer,
			TauscherParameter.StromParameter abLuftstromParameterSommer,
			bool mitVolumenAusgabe = true)
		{
			// Cases are looked up again only for the nominal airflow row, which reads the cases
			// directly and not the passed stream parameters.
			TauscherParameter fall1Tauscher = HoleWinterTauscher();
			TauscherParameter fall2Tauscher = HoleSommerTauscher();

			// wenn einer der Tauscher nicht vorhanden ist werden die Werte verdoppelt - Layout setzt immer zwei Spalten voraus
			if (fall1Tauscher == null) {
				fall1Tauscher = fall2Tauscher;
			}
			else if (fall2Tauscher == null) {
				fall2Tauscher = fall1Tauscher;
			}

			if (mitVolumenAusgabe) {
				// Nominal Airflow
				y = PerformanceZeileAusgeben(GetPerfDataText("NominalAirflow"), y, PhysicalQuantityType.AirVolume,
					BerechneNennvolumen(fall1Tauscher.Aussenluft.Austritt, fall1Tauscher.Umgebung.Level), BerechneNennvolumen(fall1Tauscher.Abluft.Austritt, fall1Tauscher.Umgebung.Level),
					BerechneNennvolumen(fall2Tauscher.Aussenluft.Austritt, fall2Tauscher.Umgebung.Level), BerechneNennvolumen(fall2Tauscher.Abluft.Austritt, fall2Tauscher.Umgebung.Level), "0");
			}

			y = PerformanceZeileAusgeben(GetPerfDataText("Density"), y, PhysicalQuantityType.Density,
				aussenLuftstromParameterWinter.Dichte, abLuftstromParameterWinter.Dichte,
				aussenLuftstromParameterSommer.Dichte, abLuftstromParameterSommer.Dichte, "0");
			y = PerformanceZeileAusgeben(GetPerfDataText("DryBulbTemperature"), y, PhysicalQuantityType.Temperature,
				aussenLuftstromParameterWinter.Temperatur, abLuftstromParameterWinter.Temperatur,
				aussenLuftstromParameterSommer.Temperatur, abLuftstromParameterSommer.Temperatur, "0");
			y = PerformanceZeileAusgeben(GetPerfDataText("WetBulbTemperature"), y, PhysicalQuantityType.Temperature,
				aussenLuftstromParameterWinter.FeuchtTemperatur, abLuftstromParameterWinter.FeuchtTemperatur,
				aussenLuftstromParameterSommer.FeuchtTemperatur, abLuftstromParameterSommer.FeuchtTemperatur, "0");
			// No quantity type: the value is printed as stored with one decimal and no unit in the
			// label.
			y = PerformanceZeileAusgeben(GetPerfDataText("RelativeHumidity"), y, null,
				aussenLuftstromParameterWinter.RelativeFeuchte, abLuftstromParameterWinter.RelativeFeuchte,
				aussenLuftstromParameterSommer.RelativeFeuchte, abLuftstromParameterSommer.RelativeFeuchte, "0.0");
			y = PerformanceZeileAusgeben(GetPerfDataText("AbsoluteHumidity"), y, PhysicalQuantityType.AbsoluteHumidity,
				aussenLuftstromParameterWinter.AbsoluteFeuchte, abLuftstromParameterWinter.AbsoluteFeuchte,
				aussenLuftstromParameterSommer.AbsoluteFeuchte, abLuftstromParameterSommer.AbsoluteFeuchte, "0");
			// Enthalpy is converted here, because its conversion needs temperature and absolute
			// humidity. A null type is passed so the row method neither converts again nor adds a
			// second unit; HoleTextMitEinheit adds the unit.
			y = PerformanceZeileAusgeben(HoleTextMitEinheit(GetPerfDataText("Enthalpy"), PhysicalQuantityType.Enthalpy), y, null,
					HoleEntahlpieUmgerechnet(aussenLuftstromParameterWinter), HoleEntahlpieUmgerechnet(abLuftstromParameterWinter),
					HoleEntahlpieUmgerechnet(aussenLuftstromParameterSommer), HoleEntahlpieUmgerechnet(abLuftstromParameterSommer),
					UnitSystemManager.GetFormat(PhysicalQuantityType.Enthalpy));
			return y;
		}

		/// <summary>
		/// Converts the stored enthalpy from the default unit, giving the converter the stream's
		/// temperature and absolute humidity.
		/// </summary>
		private double? HoleEntahlpieUmgerechnet(TauscherParameter.StromParameter strom)
		{
			EnthalpieConverterParameters enthalpieParameter = new EnthalpieConverterParameters(strom.Temperatur, strom.AbsoluteFeuchte);
			return UnitSystemManager.ConvertFromDefault(PhysicalQuantityType.Enthalpy, strom.Enthalpie, enthalpieParameter);
		}

		private string HoleTextMitEinheit (string name, PhysicalQuantityType physicalQuantityType) {
			string einheit = UnitSystemManager.GetUnit(physicalQuantityType);
			name = name + " [" + einheit + "]";
			return name;
		}

		/// <summary>
		/// Converts up to four raw values from default units, appends the unit to the label, and
		/// formats them. It then passes strings to the string overload. With a quantity type, the
		/// unit system's format replaces the format argument.
		/// </summary>
		private float PerformanceZeileAusgeben(string name, float y,
			PhysicalQuantityType? physicalQuantityType,
			double? winterAussenluft, double? winterAbluft,
			double? sommerAussenluft, double? sommerAbluft,
			string format = "0")
		{
			if (physicalQuantityType != null) {
				format = UnitSystemManager.GetFormat((PhysicalQuantityType)physicalQuantityType);
				string einheit = UnitSystemManager.GetUnit((PhysicalQuantityType)physicalQuantityType);
				name = name + " [" + einheit + "]";
				if (winterAussenluft != null) {
					winterAussenluft = UnitSystemManager.ConvertFromDefault((PhysicalQuantityType)physicalQuantityType, (double)winterAussenluft, null);
				}
				if (winterAbluft != null) {
					winterAbluft = UnitSystemManager.ConvertFromDefault((PhysicalQuantityType)physicalQuantityType, (double)winterAbluft, null);
				}
				if (sommerAussenluft != null) {
					sommerAussenluft = UnitSystemManager.ConvertFromDefault((PhysicalQuantityType)physicalQuantityType, (double)sommerAussenluft, null);
				}
				if (sommerAbluft != null) {
					sommerAbluft = UnitSystemManager.ConvertFromDefault((PhysicalQuantityType)physicalQuantityType, (double)sommerAbluft, null);
				}
			}
			// wenn einer der Tauscher nicht vorhanden ist werden null übergeben --> "—"
			if (HoleWinterTauscher() == null) {
				winterAbluft = null;
				winterAussenluft = null;
			}
			if (HoleSommerTauscher() == null) {
				sommerAbluft = null;
				sommerAussenluft = null;
			}

			return PerformanceZeileAusgeben(name, y,
				winterAussenluft != null ? ((double)winterAussenluft).ToString(format) : null,
				winterAbluft != null ? ((double)winterAbluft).ToString(format) : null,
				sommerAussenluft != null ? ((double)sommerAussenluft).ToString(format) : null,
				sommerAbluft != null ? ((double)sommerAbluft).ToString(format) : null
				);
		}

		/// <summary>
		/// Builds a summary row from a result row description. It looks up the description, appends
		/// its unit, and asks UIUtilities for the formatted value of each present case.
		/// </summary>
		private float PerformanceZeileAusgeben(string name, ErgebnisZeile ergebnisZeile, float y)
		{
			ErgebnisZeilenBeschreibung beschreibung = m_ErgebnisZeilenBeschreibungen.FirstOrDefault(a => a.ErgebnisZeile == ergebnisZeile);
			if (beschreibung == null) {
				// Rows not in the supported list still print, using a default description for both
				// cases.
				beschreibung = new ErgebnisZeilenBeschreibung(ergebnisZeile, Fall.Beide);
			}
			StringBuilder nameBuilder = new StringBuilder(name);
			// The EATR/OACF row gets no unit bracket; all others use the first output info's unit
			// system unit, or its fixed unit when no quantity is set.
			if (ergebnisZeile != ErgebnisZeile.DichtigkeitOACFUndEATR) {
				nameBuilder.Append(" [");
				nameBuilder.Append(beschreibung.AusgabeInfos[0].Grösse != null ? UnitSystemManager.GetUnit((PhysicalQuantityType)beschreibung.AusgabeInfos[0].Grösse) : (beschreibung.AusgabeInfos[0].FixeEinheit));
				nameBuilder.Append("]");
			}
			name = nameBuilder.ToString();
			TauscherParameter fall1Tauscher = HoleWinterTauscher();
			TauscherParameter fall2Tauscher = HoleSommerTauscher();
			string fall1Aussenluft = null;
			string fall1Abluft = null;
			if (fall1Tauscher != null) {
				UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, null, fall1Tauscher, beschreibung, LuftTyp.Aussenluft, out fall1Aussenluft);
				// Exhaust values are only fetched for rows with one value per air type. Otherwise
				// the exhaust string stays null and the outside-air value is drawn across the full
				// case width.
				if (beschreibung.ErgebnisZeilenTyp == ErgebnisZeilenTyp.WertProLuftTyp) {
					UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, null, fall1Tauscher, beschreibung, LuftTyp.Abluft, out fall1Abluft);
				}
			}
			string fall2Aussenluft = null;
			string fall2Abluft = null;
			if (fall2Tauscher != null) {
				UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, null, fall2Tauscher, beschreibung, LuftTyp.Aussenluft, out fall2Aussenluft);
				if (beschreibung.ErgebnisZeilenTyp == ErgebnisZeilenTyp.WertProLuftTyp) {
					UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, null, fall2Tauscher, beschreibung, LuftTyp.Abluft, out fall2Abluft);
				}
			}

			return PerformanceZeileAusgeben(name, y, fall1Aussenluft, fall1Abluft, fall2Aussenluft, fall2Abluft);
		}

		/// <summary>
		/// Width of one case column: space right of the label column minus a 2 mm gap, halved. On
		/// the design page: (215.9 − 110.2 − 2 − 40) / 2 = 31.85 mm.
		/// </summary>
		private float HoleFallBreite()
		{
			const float abstandsBreite = 2;
			return (HoleRechtenRand() - m_RechteSpalteX - abstandsBreite - m_RechteSpalteLabelBreite) / 2;
		}

		/// <summary>
		/// Draws one table row at y and returns y plus one row height. Every row type uses exactly
		/// 4 mm, so the count of calls fixes the table height.
		/// </summary>
		private float PerformanceZeileAusgeben(string name, float y,
			string fall1Aussenluft, string fall1Abluft,
			string fall2Aussenluft, string fall2Abluft,
			PerformanceZeilenTyp zeilenTyp = PerformanceZeilenTyp.Standard)
		{
			float x = m_RechteSpalteX;
			float labelBreite = m_RechteSpalteLabelBreite;
			float fallBreite = HoleFallBreite();
			// Each case column holds two half-width cells, outside air on the left and exhaust on
			// the right, 15.925 mm each on the design page.
			float wertBreite = fallBreite / 2;

			switch (zeilenTyp) {
				case PerformanceZeilenTyp.Standard:
					// Wert ausgeben

					m_Graphics.DrawString(name, BratalorPrintingHelper.DefaultFont, Brushes.Black, new PointF(x, y));
					x += labelBreite;

					RectangleF rect1 = new RectangleF(x, y, wertBreite, m_Zeilenhöhe);

					// wenn Abluftwert nicht vorhanden ist wird der Luftwert breiter gezeichnet
					if (string.IsNullOrEmpty(fall1Abluft)) {
						rect1 = new RectangleF(x, y, fallBreite, m_Zeilenhöhe);
					}

					ZentriertAusgeben(fall1Aussenluft, rect1, BratalorPrintingHelper.DefaultFont, Brushes.Black);
					if (!string.IsNullOrEmpty(fall1Abluft)) {
						RectangleF rect2 = new RectangleF(x + wertBreite, y, wertBreite, m_Zeilenhöhe);
						ZentriertAusgeben(fall1Abluft, rect2, BratalorPrintingHelper.DefaultFont, Brushes.Black);
					}
					x += fallBreite;

					// Unlike case 1, the case-2 outside-air cell is only built when there is a
					// value; an empty value skips it.
					if (!string.IsNullOrEmpty(fall2Aussenluft)) {
						// wenn Abluftwert nicht vorhanden ist wird der Luftwert breiter gezeichnet
						RectangleF rect1Fall2 = new RectangleF(x, y, wertBreite, m_Zeilenhöhe);
						if (string.IsNullOrEmpty(fall2Abluft)) {
							rect1Fall2 = new RectangleF(x, y, fallBreite, m_Zeilenhöhe);
						}

						ZentriertAusgeben(fall2Aussenluft, rect1Fall2, BratalorPrintingHelper.DefaultFont, Brushes.Black);
					}
					
					if (!string.IsNullOrEmpty(fall2Abluft)) {
						RectangleF rect2 = new RectangleF(x + wertBreite, y, wertBreite, m_Zeilenhöhe);
						ZentriertAusgeben(fall2Abluft, rect2, BratalorPrintingHelper.DefaultFont, Brushes.Black);
					}
					break;

				case PerformanceZeilenTyp.WinterSommer:
					x += labelBreite;
					RectangleF rectWinter = new RectangleF(x, y, fallBreite, m_Zeilenhöhe);
					ZentriertAusgeben(fall1Aussenluft, rectWinter, BratalorPrintingHelper.DefaultFontBold, Brushes.Blue);
					x += fallBreite;
					RectangleF rectSommer = new RectangleF(x, y, fallBreite, m_Zeilenhöhe);
					ZentriertAusgeben(fall2Aussenluft, rectSommer, BratalorPrintingHelper.DefaultFontBold, Brushes.Red);
					break;

				case PerformanceZeilenTyp.AussenluftAbluft:

					x += labelBreite;
					RectangleF rect3 = new RectangleF(x, y, wertBreite, m_Zeilenhöhe);
					ZentriertAusgeben(fall1Aussenluft, rect3, BratalorPrintingHelper.DefaultFontBold, Brushes.Black);
					rect3 = new RectangleF(x + wertBreite, y, wertBreite, m_Zeilenhöhe);
					ZentriertAusgeben(fall1Abluft, rect3, BratalorPrintingHelper.DefaultFontBold, Brushes.Black);
					x += fallBreite;
					RectangleF rect4 = new RectangleF(x, y, wertBreite, m_Zeilenhöhe);
					ZentriertAusgeben(fall2Aussenluft, rect4, BratalorPrintingHelper.DefaultFontBold, Brushes.Black);
					rect4 = new RectangleF(x + wertBreite, y, wertBreite, m_Zeilenhöhe);
					ZentriertAusgeben(fall2Abluft, rect4, BratalorPrintingHelper.DefaultFontBold, Brushes.Black);
					break;

				// Title rows draw only the name at the label position; the value strings are
				// ignored.
				case PerformanceZeilenTyp.Titel:
					m_Graphics.DrawString(name, BratalorPrintingHelper.DefaultFontBoldItalicUnderline, Brushes.Black, new PointF(x, y));
					break;

				default:
					throw new ArgumentOutOfRangeException("zeilenTyp", zeilenTyp, null);
			}

			return y + m_Zeilenhöhe;
		}

		/// <summary>
		/// Null or empty text draws nothing. Text is centred horizontally and aligned to the cell's
		/// top.
		/// </summary>
		private void ZentriertAusgeben(string text, RectangleF rect, Font font, Brush brush)
		{
			if (string.IsNullOrEmpty(text)) {
				return;
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Near;
			m_Graphics.DrawString(text, font, brush, rect, format);
		}
		#endregion

		#region DruckText, DruckBild Helfer-Methoden

		/// <summary>
		/// Looks up a localized text by id for the current language's two-letter code. The helpers
		/// below only prefix the id with the section's key path.
		/// </summary>
		private static string GetText(string textId)
		{
			return UiCustomization.Instance.GetText(TextService.Instance.CurrentLanguage.TwoLetterIsoCode, textId);
		}

		private static string GetPrjText(string textId)
		{
			return GetText("Bratalor.PrintingSection.ProjectInformation." + textId);
		}

		private static string GetPerfDataText(string textId)
		{
			return GetText("Bratalor.PrintingSection.PerformanceData." + textId);
		}

		private static string GetCommentsText(string textId)
		{
			return GetText("Bratalor.PrintingSection.CommentsNotes." + textId);
		}

		private static string GetDimsText(string textId)
		{
			return GetText("Bratalor.PrintingSection.DimensionalData." + textId);
		}

		private static string GetSpecsText(string textId)
		{
			return GetText("Bratalor.PrintingSection.Specifications." + textId);
		}

		/// <summary>
		/// Loads a named image from the customization resources and decodes it from the returned
		/// stream.
		/// </summary>
		private Image HoleBildResource(string resourceId)
		{
			Stream resource = UiCustomization.Instance.GetResource(resourceId);
			return Image.FromStream(resource);
		}

		/// <summary>
		/// Multiplies the leaving mass flow by Constants.HourToSeconds and divides by the nominal
		/// density for the given altitude.
		/// </summary>
		private double BerechneNennvolumen(TauscherParameter.AustrittsParameter strom, double höheÜberMeer)
		{
			return (strom.Massenstrom * Constants.HourToSeconds) / HXFormeln.BerechneNennvolumenDichte(höheÜberMeer);
		}

		/// <summary>
		/// Builds the type code as material prefix, storage length, plate spacing, height, width
		/// and layout letter. For example, a 300 mm length gives ceil(300 / 25.4) = ceil(11.81) =
		/// 12, and 1000 mm height gives 39.37, printed as "39.4".
		/// </summary>
		private string HoleTypNummer()
		{
			AccublocTypInfo accublocTyp = AccublocTypInfo.Create(m_Tauscher.AccublocTyp, m_Tauscher.SpeicherMaterial);
			StringBuilder typNummerBuilder = new StringBuilder();
			// "SBD" for AluminiumSorption storage, "SBA" for every other material.
			typNummerBuilder.Append(m_Tauscher.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption ? "SBD" : "SBA");
			typNummerBuilder.Append("-");
			// Die Speicherbreite muss im amerikanischen Zahlenformat ausgegeben werden
			typNummerBuilder.Append((Math.Ceiling(accublocTyp.SpeicherlängeInMillimeter / 25.4f)).ToString(CultureInfo.InvariantCulture));
			typNummerBuilder.Append("-");
			typNummerBuilder.Append(accublocTyp.Plattenabstand.ToString(CultureInfo.InvariantCulture));
			typNummerBuilder.Append("/");
			// Inches are first rounded to two decimals, then formatted with one decimal in
			// invariant culture, so the separator is always a point.
			typNummerBuilder.Append(MillimeterInZollUmwandeln(m_Tauscher.Höhe).ToString("0.0", CultureInfo.InvariantCulture));
			typNummerBuilder.Append("/");
			typNummerBuilder.Append(MillimeterInZollUmwandeln(m_Tauscher.Breite).ToString("0.0", CultureInfo.InvariantCulture));
			// "C" for side-by-side layout, "D" for the over/under layout.
			typNummerBuilder.Append(m_Tauscher.AnordnungLiegend ? "C" : "D");
			return typNummerBuilder.ToString();
		}

		private double MillimeterInZollUmwandeln(double längeInMillimeter)
		{
			return Math.Round((längeInMillimeter / 25.4), 2); // 2 nachkommastellen benötigt
		}

		/// <summary>
		/// Tries logo files next to the executing assembly in a fixed order: current language PNG
		/// and JPG, then "Logo-en", then "Logo", PNG before JPG each time. It returns the first
		/// that exists and loads, or null when none does.
		/// </summary>
		private Image HoleLogo()
		{
			string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			List<string> logoDateien = new List<string>();
			// The language code is upper-cased here, while the fallback names use a fixed
			// spelling.
			logoDateien.Add("Logo-" + TextService.Instance.CurrentLanguage.TwoLetterIsoCode.ToUpperInvariant() + ".png");
			logoDateien.Add("Logo-" + TextService.Instance.CurrentLanguage.TwoLetterIsoCode.ToUpperInvariant() + ".jpg");
			logoDateien.Add("Logo-en.png");
			logoDateien.Add("Logo-en.jpg");
			logoDateien.Add("Logo.png");
			logoDateien.Add("Logo.jpg");

			//ladet das logo wenn es vorhanden ist, wenn nicht wird abgespeert das logo ist nicht vorhanden
			foreach (string logoDatei in logoDateien) {
				// A file that exists but fails to load is skipped and the search continues with
				// the next name.
				try {
					string logoDateiPfad = Path.Combine(appPath, logoDatei);
					if (File.Exists(logoDateiPfad)) {
						return Image.FromFile(logoDateiPfad);
					}
				}
				catch (Exception) {
					// Ignore 
				}
			}
			return null;
		}

		/// <summary>
		/// Draws a bullet and one wrapped specification text beside it and returns the vertical
		/// space used. The x argument is replaced, so items always start at the left column.
		/// </summary>
		private float SpezifikationsElementAusgeben(int itemNumber, float x, float y, float breite)
		{
			// Zeichnet das Aufzählungszeichen
			const string text = "▪ ";
			m_Graphics.DrawString(text, BratalorPrintingHelper.DefaultFont, Brushes.Black, new PointF(m_LinkeSpalteX, y));
			float bulletWidth = HoleTextBreite(text);
			x = m_LinkeSpalteX + bulletWidth;
			// Text width is what remains after the bullet, so wrapped lines align under the first
			// text line and not under the bullet.
			breite -= bulletWidth;
			string spezifikationsText = GetSpecsText("Item" + itemNumber.ToString(CultureInfo.InvariantCulture));
			int charsFitted;
			int linesFilled;
			// A zero height lets the measurement wrap without a height limit. linesFilled gives
			// the number of wrapped lines, and the measured height sizes the drawing rectangle.
			SizeF gezeichnet = m_Graphics.MeasureString(spezifikationsText, BratalorPrintingHelper.DefaultFont, new SizeF(breite, 0), new StringFormat(), out charsFitted, out linesFilled);
			m_Graphics.DrawString(spezifikationsText, BratalorPrintingHelper.DefaultFont, Brushes.Black, new RectangleF(x, y, breite, gezeichnet.Height));
			// This returns the advance in mm, one row height per line.
			return linesFilled * m_Zeilenhöhe;
		}

		/// <summary>
		/// Ermittelt die Breite eines Textes.
		/// Der Font wird aus dem statischen Member genommen.
		/// </summary>
		private float HoleTextBreite(string text)
		{
			// Measures with the default font only, so it suits the bullet and the specification
			// text, which both use that font.
			return m_Graphics.MeasureString(text, BratalorPrintingHelper.DefaultFont).Width;
		}

		/// <summary>
		/// With two cases the left one is always winter. With one case it is winter only when its
		/// entering outside-air temperature is below 1.6666667; otherwise null. Exactly one of this
		/// and HoleSommerTauscher returns the left case then.
		/// </summary>
		private TauscherParameter HoleWinterTauscher()
		{
			if (RechterTauscher == null) {
				if (LinkerTauscher.Aussenluft.Eintritt.Temperatur < 1.6666667f) {
					return LinkerTauscher;
				}
				return null;
			}
			return LinkerTauscher;
		}

		/// <summary>
		/// Counterpart of HoleWinterTauscher: the right case when present. Otherwise the left case
		/// when its entering outside-air temperature is at least 1.6666667, else null.
		/// </summary>
		private TauscherParameter HoleSommerTauscher()
		{
			if (RechterTauscher == null) {
				if (LinkerTauscher.Aussenluft.Eintritt.Temperatur >= 1.6666667f) {
					return LinkerTauscher;
				}
				return null;
			}
			return RechterTauscher;
		}

		#endregion
	}

}
