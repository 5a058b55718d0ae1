/*
 * Lays out a one-page A4 data sheet in millimetres for one or two TauscherParameter cases. It can
 * print onto a printer page through Print, or record into a base64-encoded EMF+ metafile through
 * HoleStringVonBild. Both entry points first call PreparePrint, which stores the Graphics and
 * sheet bounds in fields and derives the column positions. They then call PrintContent, which
 * draws the header, the framed project data box, and the results table with its two case columns.
 * Project notes go beside the table, and dimensions, image, certificates and message blocks go
 * below it. All writers share CurrentY as a cursor advanced in multiples of
 * DruckFunktionen.LineHightInMillimeters, so the call order in PrintContent is the vertical order
 * on the page. Subclasses supply content through the virtual hooks and the abstract
 * StandardLieferzeit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;

namespace CalvoNor.Net {
  /// <summary>
  /// Abstract base for the data-sheet printers. Each render pass rebinds the Graphics, margins and
  /// columns through PreparePrint, and SchreibeKopf resets CurrentY at the start of PrintContent,
  /// so one instance can render repeatedly.
  /// </summary>
  internal abstract class TauscherDrucker {
    /// <summary>
    /// Fixed A4 sheet size in millimetres. Print always lays out on this sheet and scales it onto
    /// the printer page rather than laying out on the printer's own bounds.
    /// </summary>
    private const float m_BlattBreiteInMillilmeter = 210f;
    private const float m_BlattHöheInMillilmeter = 297f;

    /// <summary>
    /// Left label column x. The initial value only holds until PreparePrint replaces it with
    /// HoleLinkenRand(), so every method that reads it must run after PreparePrint.
    /// </summary>
    private float m_Beschriftungsspalte1 = 15.0f;
    /// <summary>
    /// Second label column x used by the project data box. PreparePrint recomputes it as
    /// HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall, which is the left edge of
    /// the right case column.
    /// </summary>
    private float m_Beschriftungsspalte2 = 85.0f;

    /// <summary>
    /// Widths in millimetres shared by the layout. A case column of FallSpaltenbreite (32) is split
    /// into two value sub-columns of WerteSpaltenBreite (16), and the two case columns are
    /// separated by AbstandZwischenFall (4).
    /// </summary>
    protected const float BeschriftungsspaltenBreite = 35f;
    protected const float WerteSpaltenBreite = 16f;
    /// <summary>
    /// Sheet margin of 15 mm applied by the Hole*Rand getters; SchreibeAllgemeinSpalte1 also reuses
    /// it as its label width.
    /// </summary>
    protected const float RandInMillimeter = 15f;
    protected const float FallSpaltenbreite = 32;
    protected const float AbstandZwischenFall = 4;

    private readonly AustrittsAngabeTyp m_AustrittsAngabeTyp;
    private readonly string m_DatenbankKennung;
    private readonly IFallDarstellungen m_FallDarstellungen;
    /// <summary>
    /// The left column always holds a case. The right one is null when only one case was passed,
    /// and every writer checks m_RechterTauscher before drawing into the right column.
    /// </summary>
    private readonly TauscherParameter m_LinkerTauscher;
    /// <summary>
    /// Which case each column shows; these pick the column colours and titles.
    /// m_RechterTauscherFall is Fall.undef when there is no right case.
    /// </summary>
    private readonly Fall m_LinkerTauscherFall;

    private readonly ProjektDaten m_ProjektDaten;
    private readonly TauscherParameter m_RechterTauscher;
    private readonly Fall m_RechterTauscherFall;
    /// <summary>
    /// Copy of the caller's row descriptions, in the order the results table prints them.
    /// SchreibeDatenTabelle also compares their list indices to find the rows after the Leistung
    /// row.
    /// </summary>
    private readonly List<ErgebnisZeilenBeschreibung> m_UnterstützteErgebnisZeilen;
    protected abstract LieferzeitInWochen StandardLieferzeit { get; }
    /// <summary>
    /// Ordered entries for the message area, built in the constructor. It holds an optional heading
    /// for notes followed by one entry per note, then an optional heading for warnings followed by
    /// one entry per warning.
    /// </summary>
    private readonly List<MeldungsBlock> m_MeldungsBlöcke;
    /// <summary>
    /// The Graphics currently drawn to. Only PreparePrint sets it, and every drawing helper uses
    /// it, so no writer may be called before a render pass has started.
    /// </summary>
    private Graphics m_CurrentGraphics;
    /// <summary>
    /// Sheet rectangle in millimetres stored by PreparePrint; all margin getters derive from it.
    /// </summary>
    private RectangleF m_CurrentMarginBoundsInMillimeters;
    /// <summary>
    /// True only while HoleStringVonBild runs. It makes SchreibeKopf skip the letterhead image and
    /// MaleZertifakte skip the certificate images.
    /// </summary>
    private bool m_SchreibeEingebettetesDokument;

    private readonly IProdukt m_Produkt;
    protected UnitSystemManager UnitSystemManager { get; private set; }

    /// <summary>
    /// Validates the inputs, maps the one or two cases to the left and right columns, and splits
    /// the messages into notes and warnings. Throws ArgumentNullException for a null
    /// unitSystemManager and NotSupportedException when both cases are null. meldungen and
    /// unterstützteErgebnisZeilen are enumerated here, so neither may be null.
    /// </summary>
    protected TauscherDrucker (IProdukt produkt, ProjektDaten projektDaten, TauscherParameter fall1Tauscher, TauscherParameter fall2Tauscher, AustrittsAngabeTyp austrittsAngabeTyp,
        List<Meldung> meldungen, IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen, string datenbankKennung, UnitSystemManager unitSystemManager, IFallDarstellungen fallDarstellungen = null) {
      if (unitSystemManager == null) {
        throw new ArgumentNullException("unitSystemManager");
      }

      UnitSystemManager = unitSystemManager;

      if (fall1Tauscher == null && fall2Tauscher == null) {
        throw new NotSupportedException();
      }

      m_AustrittsAngabeTyp = austrittsAngabeTyp;
      m_FallDarstellungen = fallDarstellungen;
      m_DatenbankKennung = datenbankKennung;
      m_UnterstützteErgebnisZeilen = new List<ErgebnisZeilenBeschreibung>(unterstützteErgebnisZeilen);
      m_ProjektDaten = projektDaten;
      m_Produkt = produkt;

      if (fall1Tauscher != null && fall2Tauscher != null) {
        // Fall 1 immer links
        m_LinkerTauscher = fall1Tauscher;
        m_LinkerTauscherFall = Fall.Fall1;

        m_RechterTauscher = fall2Tauscher;
        m_RechterTauscherFall = Fall.Fall2;
      } else if (fall1Tauscher != null) {
        m_LinkerTauscher = fall1Tauscher;
        m_LinkerTauscherFall = Fall.Fall1;

        m_RechterTauscher = null;
        m_RechterTauscherFall = Fall.undef;
      } else {
        m_LinkerTauscher = fall2Tauscher;
        m_LinkerTauscherFall = Fall.Fall2;

        m_RechterTauscher = null;
        m_RechterTauscherFall = Fall.undef;
      }

      m_MeldungsBlöcke = new List<MeldungsBlock>();
      var warnungen = new List<Meldung>();
      var hinweise = new List<Meldung>();

      // Every message whose Typ is not Hinweis counts as a warning, so any other MeldungsTyp value
      // ends up in the warnings group.
      foreach (var meldung in meldungen) {
        if (meldung.Typ == MeldungsTyp.Hinweis) {
          hinweise.Add(meldung);
        } else {
          warnungen.Add(meldung);
        }
      }

      // A group heading is added only when its group is non-empty. With no messages the list stays
      // empty, and PrintContent may then skip the bottom section.
      if (hinweise.Count > 0) {
        m_MeldungsBlöcke.Add(new MeldungsBlock(true, TextService.Get("Allgemein.Ausdruck.Hinweise")));
        foreach (var meldung in hinweise) {
          m_MeldungsBlöcke.Add(new MeldungsBlock(false, meldung.Text));
        }
      }

      if (warnungen.Count > 0) {
        m_MeldungsBlöcke.Add(new MeldungsBlock(true, TextService.Get("Allgemein.Ausdruck.Warnungen")));
        foreach (var meldung in warnungen) {
          m_MeldungsBlöcke.Add(new MeldungsBlock(false, meldung.Text));
        }
      }
    }

    /// <summary>
    /// Returns the project's own delivery terms when they are marked individual. Otherwise it asks
    /// Utilities for the customer-specific pair on every read and drops the payment terms;
    /// Zahlungsbedingungen mirrors this for the other value.
    /// </summary>
    protected string Lieferbedingungen {
      get {
        if (m_ProjektDaten.IstLieferbedingungenIndividuell) {
          return m_ProjektDaten.Lieferbedingungen;
        }
        string lieferbedingungen;
        string zahlungsbedingungen;
        Utilities.HoleKundenspezifischeBedingungen(m_Produkt, out lieferbedingungen, out zahlungsbedingungen);
        return lieferbedingungen;
      }
    }

    protected string Zahlungsbedingungen {
      get {
        if (m_ProjektDaten.IstZahlungsbedingungenIndividuell) {
          return m_ProjektDaten.Zahlungsbedingungen;
        }
        string lieferbedingungen;
        string zahlungsbedingungen;
        Utilities.HoleKundenspezifischeBedingungen(m_Produkt, out lieferbedingungen, out zahlungsbedingungen);
        return zahlungsbedingungen;
      }
    }

    /// <summary>
    /// Vertical cursor in millimetres from the sheet top. SchreibeKopf sets it to 25, and each
    /// writer advances it after drawing, so the order of calls decides the vertical layout.
    /// </summary>
    protected float CurrentY { get; set; }

    protected ProjektDaten ProjektDaten {
      get {
        return m_ProjektDaten;
      }
    }

    protected TauscherParameter LinkerTauscherParameter {
      get {
        return m_LinkerTauscher;
      }
    }

    protected float Beschriftungsspalte1 {
      get {
        return m_Beschriftungsspalte1;
      }
    }

    /// <summary>
    /// Prints one page. It converts the page bounds to millimetres, scales the fixed A4 layout to
    /// fit them, then lays out and draws the content inside a graphics container that is closed
    /// afterwards.
    /// </summary>
    public void Print (PrintPageEventArgs e) {
      // Da ich in Millimeter arbeiten will wird in "PreparePrint" die Einheit auf Millimeter gesetzt.
      // e.PageBounds liefert die Seite in der Systemeinheit 1/100 Inch! D.h. bevor in den
      // Graphics Modus Millimeter gewechselt wird, muss vorher diese Umrechnung erfolgen.
      const float umrechnungsFaktor = 25.4f / 100f;
      RectangleF pageBounds = e.PageBounds;
      // Example: a page width of 827 hundredths of an inch becomes 827 × 0.254 ≈ 210.1 mm.
      pageBounds = new RectangleF(pageBounds.Left * umrechnungsFaktor, pageBounds.Top * umrechnungsFaktor, pageBounds.Width * umrechnungsFaktor, pageBounds.Height * umrechnungsFaktor);
      e.Graphics.PageUnit = GraphicsUnit.Millimeter;
      // e.PageBounds gibt den kleinsten verwendbaren Bereich in 1/100 Inch zurück, d.h. für A4 ist der
      // bereich 826,583,...,1168,11
      var graphicsState = e.Graphics.BeginContainer();
      var zoomFaktor = HoleZoomFaktor(pageBounds);
      // Scaling is skipped when the factor is within 1% of 1, so pages close to A4 are drawn at
      // their natural size.
      if (Math.Abs(zoomFaktor - 1.0) > 0.01) {
        e.Graphics.ScaleTransform(zoomFaktor, zoomFaktor);
      }
      // Layout always uses a 210 × 297 mm sheet at origin 0,0, not the printer bounds; the scale
      // transform maps it onto the page.
      PreparePrint(e.Graphics, new RectangleF(0, 0, m_BlattBreiteInMillilmeter, m_BlattHöheInMillilmeter));
      PrintContent();
      e.Graphics.EndContainer(graphicsState);
    }

    /// <summary>
    /// Computes one uniform scale factor. A side inside its accepted range keeps factor 1;
    /// otherwise its factor is the page side divided by the A4 side, and the smaller of the two
    /// factors wins so the whole sheet fits. Example: 200 × 290 mm gives X = 200 / 210 ≈ 0.952
    /// (below 203.7) and Y = 1 (within 288.09–297), so 0.952 is returned.
    /// </summary>
    private float HoleZoomFaktor (RectangleF pageBoundsInMillimeters) {
      var zoomFaktorX = 1.0f;
      if (pageBoundsInMillimeters.Width < 203.7f || pageBoundsInMillimeters.Width > 210.0f) {
        zoomFaktorX = pageBoundsInMillimeters.Width / m_BlattBreiteInMillilmeter;
      }

      var zoomFaktorY = 1.0f;
      if (pageBoundsInMillimeters.Height < 288.09f || pageBoundsInMillimeters.Height > 297.0f) {
        zoomFaktorY = pageBoundsInMillimeters.Height / m_BlattHöheInMillilmeter;
      }

      return Math.Min(zoomFaktorX, zoomFaktorY);
    }

    /// <summary>
    /// Renders the page into an in-memory EMF+ metafile and returns it as base64, with the format
    /// name taken from ImageFormat.Emf. The letterhead and certificate images are left out through
    /// m_SchreibeEingebettetesDokument.
    /// </summary>
    public void HoleStringVonBild (out String daten, out String format) {
      m_SchreibeEingebettetesDokument = true;

      var pageBoundsInMillimeters = new RectangleF(0.0f, 0.0f, 210.058f ,296.926f);
      var dpiX = 1.0f;
      var dpiY = 1.0f;
      using (var screenGraphics = Graphics.FromHwnd(IntPtr.Zero)) {
        dpiX = screenGraphics.DpiX / 25.4f;
        dpiY = screenGraphics.DpiY / 25.4f;
      }

      Graphics printGraphics;
      Metafile metafile;
      var multipleDocumentModeMs = new MemoryStream();
      // The desktop window's device context serves as the reference device for the metafile. Its
      // handle is only needed while the Metafile is constructed and is released right after.
      using (printGraphics = Graphics.FromHwndInternal(IntPtr.Zero)) {
        var destDeviceContext = printGraphics.GetHdc();
        // The frame is given in millimetres with the same width and height as the layout bounds,
        // so the recorded picture covers exactly the sheet.
        metafile = new Metafile(multipleDocumentModeMs, destDeviceContext, new RectangleF(0.0f, 0.0f, pageBoundsInMillimeters.Width, pageBoundsInMillimeters.Height), MetafileFrameUnit.Millimeter,
            EmfType.EmfPlusOnly);

        printGraphics.ReleaseHdc();
      }

      // Drawing through a Graphics from the metafile records the commands. Disposing it at the end
      // of this block ends the recording, which is why the stream is read only after the block.
      using (Graphics metafileGraphics = Graphics.FromImage(metafile)) {
        metafileGraphics.SmoothingMode = SmoothingMode.HighQuality;
        metafileGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        metafileGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        metafileGraphics.CompositingQuality = CompositingQuality.Default;
        metafileGraphics.PageUnit = GraphicsUnit.Millimeter;
        // The clip and the white fill cover the whole sheet, giving the metafile an opaque white
        // background before PreparePrint and PrintContent draw onto it.
        metafileGraphics.SetClip(new RectangleF(0.0f, 0.0f, pageBoundsInMillimeters.Width, pageBoundsInMillimeters.Height));
        metafileGraphics.Clear(Color.White);
        PreparePrint(metafileGraphics, pageBoundsInMillimeters);
        PrintContent();
      }

      // The complete recorded stream is base64-encoded; HoleBildVonString turns such a string back
      // into an image.
      daten = Convert.ToBase64String(multipleDocumentModeMs.ToArray());

      format = ImageFormat.Emf.ToString();
      multipleDocumentModeMs.Dispose();
      metafile.Dispose();
      m_SchreibeEingebettetesDokument = false;
    }

    /// <summary>
    /// Decodes base64 data back into an Image. A format equal to "Emf", ignoring case, gives a
    /// Metafile; any other format is read as a Bitmap. Invalid base64 makes
    /// Convert.FromBase64String throw a FormatException.
    /// </summary>
    public static Image HoleBildVonString (string daten, string format) {
      if (string.Compare(format, "Emf", true) == 0) {
        var data = Convert.FromBase64String(daten);
        // The MemoryStream is not disposed here, because the returned image is created on top of
        // it.
        var ms = new MemoryStream(data);
        var bild = new Metafile(ms);

        return bild;
      }

      var data2 = Convert.FromBase64String(daten);
      var ms2 = new MemoryStream(data2);
      var bild2 = new Bitmap(ms2);

      return bild2;
    }

    /// <summary>
    /// Fixed page order: header, project data box, a blank line, then the results table on the
    /// left. Properties and notes go on the right, starting at the table's top. Then come another
    /// blank line, the bottom section and the vertical footer.
    /// </summary>
    protected virtual void PrintContent () {
      SchreibeKopf();
      SchreibeAllgemeineDaten();
      SchreibeZeile();
      var startDerDatentabelle = CurrentY;
      SchreibeDatenTabelle();
      var endeDerDatentabelle = CurrentY;
      // Da die Datentabelle rechts von den Daten für den Projekt Probleme dargestellt wird, muss der CurrentY Wert wieder zurückgesetzt werden.
      CurrentY = startDerDatentabelle;
      SchreibeEigenschaften();
      SchreibeProjektHinweise();
      // The cursor continues from the table's end no matter how far the right-hand column reached,
      // so the bottom section always starts below the table.
      CurrentY = endeDerDatentabelle;
      SchreibeZeile();
      // The bottom section is drawn when dimensions are shown, or when there are project notes or
      // message blocks to place there.
      if (!m_ProjektDaten.AbmessungenAusblenden || m_ProjektDaten.HatAlleHinweise() || m_MeldungsBlöcke.Count > 0) {
        SchreibeAbmessungenUndMeldungen();
      }

      SchreibeFusszeile();
    }

    /// <summary>
    /// Writes the notes in the right half, starting 1.5 mm right of the middle line. When both the
    /// HoleFixeHinweise text and the project notes exist they are joined with a line break; when
    /// only one exists it is used alone.
    /// </summary>
    protected virtual void SchreibeProjektHinweise () {
      if (m_ProjektDaten.HatAlleHinweise() || !string.IsNullOrEmpty(HoleFixeHinweise())) {
        var x = HoleMittelLinieX() + HoleAbstandVonText();
        var maxX = HoleRechtenRand();
        var fixeHinweise = HoleFixeHinweise();
        var projektHinweise = ProjektDaten.AlleProjektHinweise;
        if (!string.IsNullOrEmpty(fixeHinweise) && !string.IsNullOrEmpty(projektHinweise)) {
          fixeHinweise = fixeHinweise + Environment.NewLine + projektHinweise;
        } else if (string.IsNullOrEmpty(fixeHinweise)) {
          fixeHinweise = projektHinweise;
        }
        SchreibeZeile(.5f);
        SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("frmProjektDaten.lblHinweise.Text"));
        // A null label with width 0 puts the wrapped text at x itself, limited to the right
        // margin. CurrentY then advances by its line count plus half a line.
        SchreibeSpalte(x, null, fixeHinweise, true, 0, maxX);
      }
    }

    /// <summary>
    /// Hook for a fixed notes text. Null or empty means only the project notes are shown.
    /// </summary>
    protected virtual string HoleFixeHinweise () {
      return null;
    }

    /// <summary>
    /// Lays out the area below the table as a framed box from the current line to the bottom
    /// margin. Dimensions (from SchreibeAbmessungen) and message blocks go on the left; the product
    /// image and certificate logos go on the right. Message blocks that do not fit on the left
    /// continue at the bottom of the right area.
    /// </summary>
    private void SchreibeAbmessungenUndMeldungen () {
      var lineStartY = CurrentY;

      var zertifizierungsLogoYOffset = 0f;
      // Left edge of the right area, the same x as the right case column (value column start + 32
      // + 4).
      var linkerBereichX = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
      var rechterBereichX = HoleLinkenRand() - 1;
      var totalerBereichX = HoleRechtenRand() + 1;
      var totalerBereichYStart = CurrentY;
      var totalerBereichYEnde = HoleUnterenRand();
      ZeichneRand(rechterBereichX, totalerBereichX, totalerBereichYStart, totalerBereichYEnde);
      // Right limit of the left area, leaving the 4 mm case gap before the right area.
      var linkerBereichMaxX = linkerBereichX - AbstandZwischenFall;

      var ersteZeileMitMeldungY = CurrentY;
      var istZertifiziert = HoleIstZertifiziert();
      // With dimensions shown, messages start where SchreibeAbmessungen leaves the cursor. With
      // dimensions hidden and a certificate present, messages start below the 10 mm certificate
      // band plus 1.5 mm.
      if (!m_ProjektDaten.AbmessungenAusblenden) {
        SchreibeAbmessungen();
        ersteZeileMitMeldungY = CurrentY;
      } else {
        if (istZertifiziert) {
          ersteZeileMitMeldungY = ersteZeileMitMeldungY + HoleZertifikatHöheInMillimeter() + HoleAbstandVonText();
        }
      }

      // The default puts every block in one column. It is kept when dimensions are hidden, since
      // then no fit test runs and all blocks go down the left side at full width.
      var meldungsBlockLinkeSpalteAnzahl = m_MeldungsBlöcke.Count;
      if (!m_ProjektDaten.AbmessungenAusblenden) {
        float hoehe1;
        var abbildungBereichTop2 = ersteZeileMitMeldungY + DruckFunktionen.LineHightInMillimeters;
        var abbildungBereichMaxX = m_ProjektDaten.AbmessungenAusblenden ? HoleRechtenRand() : linkerBereichX - AbstandZwischenFall;
        // Counts how many blocks, starting at the first, fit between one line below the first
        // message line and the bottom margin, within the left area's width. Example with a 4 mm
        // line height: a heading and two one-line notes need 4 + 4 + 2 + 4 = 14 mm, where the 2 mm
        // is the half-line gap after the first note.
        meldungsBlockLinkeSpalteAnzahl = AnzahlMeldungsblöckeInSpalte(0, new SizeF(abbildungBereichMaxX - m_Beschriftungsspalte1, totalerBereichYEnde - abbildungBereichTop2), out hoehe1);
      }

      // A second column is used only when at least one block did not fit on the left.
      var hatZweiSpalten = m_MeldungsBlöcke.Count > meldungsBlockLinkeSpalteAnzahl;
      var abbildungBereichTop = ersteZeileMitMeldungY + DruckFunktionen.LineHightInMillimeters;
      if (hatZweiSpalten) {
        var abbildungBereichX = linkerBereichX + HoleAbstandVonText();
        var abbildungBereichMaxX = HoleRechtenRand();

        float höhe;
        // A height of 0 means no limit, so this call counts every remaining block and returns
        // their total height. Subtracting that height from the bottom margin aligns the right-hand
        // messages to the bottom of the box.
        AnzahlMeldungsblöckeInSpalte(meldungsBlockLinkeSpalteAnzahl, new SizeF(abbildungBereichMaxX - abbildungBereichX, 0), out höhe);
        abbildungBereichTop = totalerBereichYEnde - höhe;
      }

      if (!m_ProjektDaten.AbmessungenAusblenden) {
        var bild = HoleBild();
        var bildGrösseInMillimeter = UIUtilities.HoleBildGrösseInMillimeter(bild);
        PointF bildKoordinate;
        bildKoordinate = PointF.Empty;
        SizeF bildAbmessung;
        bildAbmessung = SizeF.Empty;
        // Available image height. With two columns it runs from the section top down to where the
        // right-hand messages start; otherwise it runs down to the bottom margin.
        var verfuebarerHöhe = hatZweiSpalten ? abbildungBereichTop - lineStartY - 3 * zertifizierungsLogoYOffset : totalerBereichYEnde - lineStartY - 2 * zertifizierungsLogoYOffset;
        // When certificates are shown and ZertifikatBereichFürBildVerwenden is false, the 10 mm
        // band is taken off the height and the image is moved down by that amount.
        var verwendeZertifizierungsBereichFürBild = istZertifiziert && !ZertifikatBereichFürBildVerwenden();
        if (verwendeZertifizierungsBereichFürBild) {
          verfuebarerHöhe -= HoleZertifikatHöheInMillimeter();
        }

        // The image is placed only if more than 10 mm of height remain; the certificates are still
        // drawn either way.
        if (verfuebarerHöhe > 10) {
          // HoleRechteckFürBild fits the image size into the right area's width and the available
          // height, returning the size to draw and an offset inside that box. The offset is then
          // shifted to the area's origin plus BreitenOffsetFürBildInMillimeter and the optional
          // band.
          UIUtilities.HoleRechteckFürBild(bildGrösseInMillimeter, new SizeF(HoleRechtenRand() - linkerBereichMaxX - 2 * zertifizierungsLogoYOffset, verfuebarerHöhe), out bildAbmessung, out bildKoordinate);
          bildKoordinate = new PointF(bildKoordinate.X + linkerBereichMaxX + zertifizierungsLogoYOffset + BreitenOffsetFürBildInMillimeter(), bildKoordinate.Y + lineStartY + zertifizierungsLogoYOffset + (verwendeZertifizierungsBereichFürBild ? HoleZertifikatHöheInMillimeter() : 0));
          if (bild != null) {
            // The quality settings are changed on a saved state and restored afterwards, so the
            // text drawn next is not affected.
            var currentGraphicsState = m_CurrentGraphics.Save();
            m_CurrentGraphics.CompositingQuality = CompositingQuality.HighQuality;
            m_CurrentGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            m_CurrentGraphics.SmoothingMode = SmoothingMode.HighQuality;
            // When the fitted size equals bild.Size, the image is drawn unscaled at the
            // integer-truncated position; otherwise it is stretched into the fitted rectangle.
            if (bildAbmessung == bild.Size) {
              m_CurrentGraphics.DrawImageUnscaled(bild, new Point((int) bildKoordinate.X, (int) bildKoordinate.Y));
            } else {
              m_CurrentGraphics.DrawImage(bild, new RectangleF(bildKoordinate, bildAbmessung));
            }
            m_CurrentGraphics.Restore(currentGraphicsState);
          }
        }
      }

      // Certificates are drawn after the image at the top of the section, so they cover it
      // wherever the two overlap.
      MaleZertifakte(lineStartY);

      if (m_MeldungsBlöcke.Count > 0) {
        var x = m_Beschriftungsspalte1;
        float maxX;
        // Right limit for the messages. A single column with dimensions hidden runs to the right
        // margin, and a single column next to dimensions stops at the left area's limit. With two
        // columns the limit is computed from linkerBereichX minus column 1 and 1.5 mm.
        if (m_ProjektDaten.AbmessungenAusblenden && !hatZweiSpalten) {
          maxX = HoleRechtenRand();
        } else if (!hatZweiSpalten) {
          maxX = linkerBereichMaxX;
        } else {
          maxX = linkerBereichX - m_Beschriftungsspalte1 - HoleAbstandVonText();
        }

        CurrentY = ersteZeileMitMeldungY;
        // Blocks are written in list order. When the index reaches the left column's count, the
        // cursor jumps to the top of the bottom-aligned right column and the x range switches to
        // the right area.
        for (var i = 0; i < m_MeldungsBlöcke.Count; i++) {
          if (i == meldungsBlockLinkeSpalteAnzahl) {
            CurrentY = abbildungBereichTop;
            x = linkerBereichX + HoleAbstandVonText();
            maxX = HoleRechtenRand();
          }
          var meldungsBlock = m_MeldungsBlöcke[i];

          var lineCount = DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, meldungsBlock.IstTitel ? TextTyp.Überschrift : TextTyp.Standard, meldungsBlock.Text, maxX);
          // Each block advances by its wrapped line count. Non-title blocks add half a line after
          // them, matching the gap AnzahlMeldungsblöckeInSpalte counts when measuring.
          CurrentY += lineCount * DruckFunktionen.LineHightInMillimeters;
          if (!meldungsBlock.IstTitel) {
            SchreibeZeile(.5f);
          }
        }
      }
    }

    /// <summary>
    /// Returns how many consecutive blocks from startMeldungsblockIndex fit into the given size. It
    /// sums each block's wrapped height plus half a line after every non-title block. When a block
    /// overflows, the count so far is returned and benötigteHöhe stays 0; it is set only when the
    /// loop reaches the end of the list. A height of 0 disables the limit.
    /// </summary>
    private int AnzahlMeldungsblöckeInSpalte (int startMeldungsblockIndex, SizeF vorhandenerPlatz, out float benötigteHöhe) {
      var meldungsBlockHöhe = 0.0f;
      var meldungsblockInSpaltenCount = 0;
      benötigteHöhe = 0;
      for (var j = startMeldungsblockIndex; j < m_MeldungsBlöcke.Count; j++) {
        var meldungsBlock = m_MeldungsBlöcke[j];

        // The gap is charged before a block, for the non-title block preceding it, so no gap is
        // counted after the last block in the column.
        if (j != startMeldungsblockIndex && !m_MeldungsBlöcke[j - 1].IstTitel) {
          meldungsBlockHöhe += 0.5f * DruckFunktionen.LineHightInMillimeters;
        }

        meldungsBlockHöhe += MeldungsBlockHöheInMillimeters(vorhandenerPlatz.Width, meldungsBlock.Text);
        if (meldungsBlockHöhe > vorhandenerPlatz.Height && vorhandenerPlatz.Height != 0) {
          return meldungsblockInSpaltenCount;
        }
        meldungsblockInSpaltenCount++;
      }
      benötigteHöhe = meldungsBlockHöhe;

      return meldungsblockInSpaltenCount;
    }

    /// <summary>
    /// Measures the wrapped height of one text at the given width: the line count that
    /// DruckFunktionen.SchreibeText returns for origin 0,0 with the extra flags, times the line
    /// height.
    /// </summary>
    private float MeldungsBlockHöheInMillimeters (float breite, string warnungText) {
      var zeilenCount = DruckFunktionen.SchreibeText(m_CurrentGraphics, 0, 0, TextTyp.Standard, warnungText, breite, TextAusrichtung.Links, false, true);
      return zeilenCount * DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Draws up to three certificate images in a row at lineStartY, right-aligned at the right
    /// margin minus 1.5 mm, each scaled into a 100 × 10 mm box. The first hook's image sits
    /// rightmost, the second to its left, and the third further left. Nothing is drawn while the
    /// embedded document is being written.
    /// </summary>
    private void MaleZertifakte (float lineStartY) {
      if (!m_SchreibeEingebettetesDokument) {
        var istZertifiziert = HoleIstZertifiziert();
        if (istZertifiziert) {
          var zertifikatBildX = HoleRechtenRand() - HoleAbstandVonText();

          PointF zertifizierungsKoordinate;
          zertifizierungsKoordinate = PointF.Empty;
          SizeF euroventProtoZertifizierungsAbmessung;
          euroventProtoZertifizierungsAbmessung = SizeF.Empty;
          if (HoleIstEuroventZertifiziert()) {
            euroventProtoZertifizierungsAbmessung = UIUtilities.HoleBildGrösseInMillimeter(CalvoNor.Net.Properties.Resources.EuroventCertification);
            UIUtilities.HoleRechteckFürBild(euroventProtoZertifizierungsAbmessung, new SizeF(100, HoleZertifikatHöheInMillimeter()),
                out euroventProtoZertifizierungsAbmessung, out zertifizierungsKoordinate);
            m_CurrentGraphics.DrawImage(CalvoNor.Net.Properties.Resources.EuroventCertification, zertifikatBildX - euroventProtoZertifizierungsAbmessung.Width, lineStartY,
                euroventProtoZertifizierungsAbmessung.Width, euroventProtoZertifizierungsAbmessung.Height);
          }
          SizeF tueroventProtoZertifizierungsAbmessung;
          tueroventProtoZertifizierungsAbmessung = SizeF.Empty;
          if (HoleIstTüvZertifiziert()) {
            tueroventProtoZertifizierungsAbmessung = UIUtilities.HoleBildGrösseInMillimeter(CalvoNor.Net.Properties.Resources.Tuev);
            UIUtilities.HoleRechteckFürBild(tueroventProtoZertifizierungsAbmessung, new SizeF(100, HoleZertifikatHöheInMillimeter()),
                out tueroventProtoZertifizierungsAbmessung, out zertifizierungsKoordinate);
            // The second image's x subtracts the first image's width (0 when it was not drawn) and
            // one 1.5 mm gap.
            m_CurrentGraphics.DrawImage(CalvoNor.Net.Properties.Resources.Tuev, zertifikatBildX - tueroventProtoZertifizierungsAbmessung.Width - euroventProtoZertifizierungsAbmessung.Width - HoleAbstandVonText(), lineStartY,
                tueroventProtoZertifizierungsAbmessung.Width, tueroventProtoZertifizierungsAbmessung.Height);
          }

          if (HoleIstHygZertifiziert()) {
            var hygZertifizierungsAbmessung = UIUtilities.HoleBildGrösseInMillimeter(CalvoNor.Net.Properties.Resources.HygZertifikat);
            UIUtilities.HoleRechteckFürBild(hygZertifizierungsAbmessung, new SizeF(100, HoleZertifikatHöheInMillimeter()), out hygZertifizierungsAbmessung, out zertifizierungsKoordinate);
            // The third image subtracts the widths of the other two and a 1.5 mm gap only for each
            // of them that was drawn. Example: widths 20 and 15 for the first two and 10 for this
            // one give zertifikatBildX − (10 + 20 + 1.5 + 15 + 1.5) = zertifikatBildX − 48.
            var hygBildX = zertifikatBildX - hygZertifizierungsAbmessung.Width - 
                           euroventProtoZertifizierungsAbmessung.Width - 
                           (euroventProtoZertifizierungsAbmessung.Width > 0 ? HoleAbstandVonText() : 0) - 
                           tueroventProtoZertifizierungsAbmessung.Width - 
                           (tueroventProtoZertifizierungsAbmessung.Width >0 ? HoleAbstandVonText() : 0);


            m_CurrentGraphics.DrawImage(CalvoNor.Net.Properties.Resources.HygZertifikat, hygBildX, lineStartY, hygZertifizierungsAbmessung.Width, hygZertifizierungsAbmessung.Height);
          }
        }
      }
    }

    /// <summary>
    /// Hook for the product image. Null skips the drawing, though the value is still passed to
    /// UIUtilities.HoleBildGrösseInMillimeter.
    /// </summary>
    protected virtual Image HoleBild () {
      return null;
    }

    /// <summary>
    /// Hook that writes dimensions into the bottom-left area starting at CurrentY. It must advance
    /// CurrentY past what it draws, because the messages start where it leaves the cursor.
    /// </summary>
    protected virtual void SchreibeAbmessungen () {
      // Default Implmentierung ist leer
    }

    /// <summary>
    /// Hook that writes properties in the right half beside the table, starting at the table's top.
    /// CurrentY is reset after the notes, so its advance only positions the notes that follow.
    /// </summary>
    protected virtual void SchreibeEigenschaften () {
      // Default Implmentierung ist leer
    }

    /// <summary>
    /// Returning true lets the image use the top 10 mm band instead of leaving it free for the
    /// certificates.
    /// </summary>
    protected virtual bool ZertifikatBereichFürBildVerwenden () {
      // Default Implementierung ist false
      return false;
    }

    /// <summary>
    /// Extra horizontal shift in millimetres added to the image's x position.
    /// </summary>
    protected virtual float BreitenOffsetFürBildInMillimeter () {
      return 0;
    }

    /// <summary>
    /// Binds a Graphics and the sheet bounds for one render pass and derives the columns.
    /// m_Beschriftungsspalte1 must be set first because HoleWertSpalteStart reads it. Example with
    /// bounds left 0 and a 4 mm line height: column 1 = 0 + 15 − 2 − 4 = 9, the value columns start
    /// at 54, and column 2 = 54 + 32 + 4 = 90.
    /// </summary>
    protected virtual void PreparePrint (Graphics graphics, RectangleF pageBoundsInMillimeters) {
      graphics.PageUnit = GraphicsUnit.Millimeter;

      m_CurrentGraphics = graphics;
      m_CurrentMarginBoundsInMillimeters = pageBoundsInMillimeters;

      m_Beschriftungsspalte1 = HoleLinkenRand();
      m_Beschriftungsspalte2 = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
    }

    /// <summary>
    /// Writes one line without wrapping and advances by exactly one line.
    /// </summary>
    protected void SchreibeZeile (float x, TextTyp textTyp, string text) {
      DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, textTyp, text);
      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Wrapping variant: the text breaks at maxX and the cursor advances by the returned line
    /// count.
    /// </summary>
    protected void SchreibeZeile (float x, float maxX, TextTyp textTyp, string text) {
      int anzahlZeilen = DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, textTyp, text, maxX);
      CurrentY += DruckFunktionen.LineHightInMillimeters*anzahlZeilen;
    }


    /// <summary>
    /// Advances by one empty line.
    /// </summary>
    protected void SchreibeZeile () {
      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Advances by a fractional number of lines inside the table while painting the case-column
    /// backgrounds for the same height, so the coloured columns stay continuous across gaps.
    /// </summary>
    protected void SchreibeTabellenZeile (float zeilen) {
      MaleFallHintergrund(zeilen);
      CurrentY += zeilen * DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Fractional gap without background; for example, 0.5 adds half a line.
    /// </summary>
    protected void SchreibeZeile (float zeilen) {
      CurrentY += zeilen * DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Label at column 1 and value at the value column start, with no width limit on the value.
    /// </summary>
    protected void SchreibeSpalte1 (string bezeichnung, string wert, bool neueZeile) {
      SchreibeSpalte(m_Beschriftungsspalte1, bezeichnung, wert, neueZeile, HoleWertSpalteStart() - m_Beschriftungsspalte1);
    }

    protected void SchreibeAllgemeinSpalte1 (string bezeichnung, string wert, bool neueZeile) {
      // Left column of the project box: a 15 mm label width, with values cut off by an ellipsis 1
      // mm before column 2.
      SchreibeSpalte(m_Beschriftungsspalte1, bezeichnung, wert, neueZeile, RandInMillimeter, m_Beschriftungsspalte2 - 1, true);
    }

    protected void SchreibeAllgemeinSpalte2 (string bezeichnung, string wert, bool neueZeile) {
      // Right column of the project box: a 35 mm label width, with values cut off by an ellipsis 1
      // mm before the right margin.
      var maxX = HoleRechtenRand() - 1;
      SchreibeSpalte(m_Beschriftungsspalte2, bezeichnung, wert, neueZeile, BeschriftungsspaltenBreite, maxX, true);
    }

    protected void SchreibeSpalte (float x, string bezeichnung, string wert, bool neueZeile, float beschriftungsbreite) {
      SchreibeSpalte(x, bezeichnung, wert, neueZeile, beschriftungsbreite, null);
    }

    protected void SchreibeSpalte (float x, string bezeichnung, string wert, bool neueZeile, float beschriftungsbreite, float? maxX) {
      SchreibeSpalte(x, bezeichnung, wert, neueZeile, beschriftungsbreite, maxX, false);
    }

    /// <summary>
    /// Writes an optional label and a value. With a label width above 0 both sit on one line, the
    /// value at x + width. With width 0 the label takes the current line and the value goes one
    /// line below it at the same x. Empty values print as "---". If neueZeile is false the cursor
    /// stays put so another column can follow on the same line. Example: width 0, a label and a
    /// value wrapping to 2 lines move the cursor 1 + 2.5 = 3.5 lines.
    /// </summary>
    protected void SchreibeSpalte (float x, string bezeichnung, string wert, bool neueZeile, float beschriftungsbreite, float? maxX, bool ellipsis) {
      // Überschrift schreiben
      if (!string.IsNullOrEmpty(bezeichnung)) {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Standard, bezeichnung);
      }

      // Wert schreiben
      float wertX = x + beschriftungsbreite;
      if (beschriftungsbreite == 0 && !string.IsNullOrEmpty(bezeichnung)) {
        // In diese Spalte ist die Überschrift unter
        // dem Wert angeordnet.
        CurrentY += DruckFunktionen.LineHightInMillimeters;
      }

      if (string.IsNullOrEmpty(wert)) {
        wert = "---";
      }
      float anzahlZeilen = 1.0f;
      if (!String.IsNullOrEmpty(wert)) {
        anzahlZeilen = DruckFunktionen.SchreibeText(m_CurrentGraphics, wertX, CurrentY, TextTyp.Farbig, wert, maxX, TextAusrichtung.Links, ellipsis);
      }

      // neue Zeile
      if (neueZeile) {
        if (beschriftungsbreite == 0) { // Die Überschrift ist unter dem Wert
                                        // zeichne einen Abstand nach
          anzahlZeilen += 0.5f;
        }
        CurrentY += DruckFunktionen.LineHightInMillimeters*anzahlZeilen;
      }
    }

    /// <summary>
    /// Draws a rectangle outline from four lines using a 0.2 mm black pen. It is widened by 1.5 mm
    /// above yTop and below yBottom but not sideways.
    /// </summary>
    protected void ZeichneRand (float xLeft, float xRight, float yTop, float yBottom) {
      yTop -= HoleAbstandVonText();
      yBottom += HoleAbstandVonText();
      using (var stift = HoleStiftFürRand()) {
        m_CurrentGraphics.DrawLine(stift, new PointF(xLeft, yTop), new PointF(xRight, yTop));
        m_CurrentGraphics.DrawLine(stift, new PointF(xLeft, yTop), new PointF(xLeft, yBottom));
        m_CurrentGraphics.DrawLine(stift, new PointF(xRight, yTop), new PointF(xRight, yBottom));
        m_CurrentGraphics.DrawLine(stift, new PointF(xLeft, yBottom), new PointF(xRight, yBottom));
      }
    }

    /// <summary>
    /// Helper for subclasses that writes an environment block: altitude with the ambient pressure
    /// in parentheses, then the differential pressure. It follows with the calculation method,
    /// using 33 mm labels and values converted through UnitSystemManager.
    /// </summary>
    protected void SchreibeUmgebungUndBerechnungsmethode (float x, float maxX, double level, double umgebungsDruck, double differenzDruck, AllgemeineTypen.VolumenstromTyp volumenstromTyp) {
      var levelText = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.HeightAboveSeaLevel, level, true);
      var umgebungsDruckText = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.AirPressure, umgebungsDruck, true);
      var levelWithUmgebungsDruckText = levelText + " (" + umgebungsDruckText + ")";
      var differenzDruckText = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureDifference, differenzDruck, true);

      SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Umgebung"));
      SchreibeSpalte(x, TextService.Get("Allgemein.Ausdruck.HöheÜberMeer"), levelWithUmgebungsDruckText, true, 33f, maxX);
      SchreibeSpalte(x, TextService.Get("Allgemein.Ausdruck.Differenzdruck"), differenzDruckText, true, 33f, maxX);
      SchreibeZeile(.5f);
      SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Berechnungsmethode"));
      SchreibeSpalte(x, null, UIUtilities.HoleBerechnungsMethode(UnitSystemManager, volumenstromTyp), true, 0, maxX);
    }

    /// <summary>
    /// Fixed 1.5 mm spacing between text and frames, used for border padding and offsets
    /// throughout.
    /// </summary>
    protected float HoleAbstandVonText () {
      return 1.5f;
    }

    /// <summary>
    /// Returns a new pen on each call; callers dispose it with using.
    /// </summary>
    protected static Pen HoleStiftFürRand () {
      return new Pen(Brushes.Black, .2f);
    }

    public float HoleOberenRand () {
      return m_CurrentMarginBoundsInMillimeters.Top + RandInMillimeter;
    }

    /// <summary>
    /// Right edge of the text area: the sheet's right edge minus 15 mm minus one line height. This
    /// leaves room for the rotated footer, which is drawn at this edge + 1 mm and extends to the
    /// right of it.
    /// </summary>
    protected float HoleRechtenRand () {
      var right = m_CurrentMarginBoundsInMillimeters.Right;
      return right - RandInMillimeter - DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Example: sheet left 0 and a 4 mm line height give 0 + 15 − 2 − 4 = 9 mm.
    /// </summary>
    public float HoleLinkenRand () {
      var left = m_CurrentMarginBoundsInMillimeters.Left;
      return left + RandInMillimeter - 2 - DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// On the A4 layout this is 297 − 15 = 282 mm; the bottom frames and the footer start line end
    /// here.
    /// </summary>
    protected float HoleUnterenRand () {
      var bottom = m_CurrentMarginBoundsInMillimeters.Bottom;
      return bottom - RandInMillimeter;
    }

    /// <summary>
    /// Writes the application name and the database id, separated by spaces, in gray rotated −90°,
    /// so the text runs upward along the right edge from the bottom margin. Save and Restore keep
    /// the rotation away from later drawing.
    /// </summary>
    protected void SchreibeFusszeile () {
      var applikationsName = UIUtilities.HoleApplikationsNameMitVersion();
      var datenbankKennung = m_DatenbankKennung;
      var text = applikationsName + "           " + datenbankKennung;
      var state = m_CurrentGraphics.Save();
      m_CurrentGraphics.TranslateTransform(HoleRechtenRand() + 1, HoleUnterenRand());
      m_CurrentGraphics.RotateTransform(-90);
      m_CurrentGraphics.DrawString(text, DruckFunktionen.HoleFont(TextTyp.Standard), Brushes.Gray, 0, 0);
      m_CurrentGraphics.Restore(state);
    }

    protected void SchreibeKopf () {
      // dieser Offset schiebt alle Elemente im Kopf um einen konstanten Betrag nach oben
      var vertikalerOffset = -5.0f;

      // The letterhead image is right-aligned at the right margin + 1.5 mm and drawn at its
      // natural size. A Logo.jpg in the database folder replaces the built-in resource; embedded
      // documents skip the image.
      if (!m_SchreibeEingebettetesDokument) {
        var bild = SucheBriefKopfBild();
        if (bild == null) {
          bild = Properties.Resources.briefpapier_farbig_druck;
        }

        var size = UIUtilities.HoleBildGrösseInMillimeter(bild);

        var origin = new PointF(HoleRechtenRand() - size.Width + HoleAbstandVonText(), vertikalerOffset);

        m_CurrentGraphics.DrawImage(bild, origin.X, origin.Y);
      }

      // Content starts at 25 mm whether or not a letterhead was drawn and regardless of its
      // height.
      CurrentY = 30 + vertikalerOffset;
    }

    /// <summary>
    /// Returns Logo.jpg from AllgemeineParameter.DatenbankPfad when the folder and file exist, else
    /// null. Any exception while checking or loading also yields null, so SchreibeKopf falls back
    /// to the built-in image.
    /// </summary>
    private Bitmap SucheBriefKopfBild () {
      try {
        if (!string.IsNullOrEmpty(AllgemeineParameter.DatenbankPfad) && Directory.Exists(AllgemeineParameter.DatenbankPfad)) {
          var dateiName = Path.Combine(AllgemeineParameter.DatenbankPfad, "Logo.jpg");

          if (File.Exists(dateiName)) {
            var logoBild = new Bitmap(dateiName);

            return logoBild;
          }
        }
      } catch (Exception) {
        // nothing to do here
      }
      return null;
    }

    /// <summary>
    /// True when any of the three certificate hooks is true. It decides whether the 10 mm band is
    /// reserved and whether logos are drawn.
    /// </summary>
    protected bool HoleIstZertifiziert () {
      return HoleIstEuroventZertifiziert() || HoleIstTüvZertifiziert() || HoleIstHygZertifiziert();
    }

    /// <summary>
    /// Default is false; subclasses override it to enable the first certificate, and the second
    /// follows it unless also overridden.
    /// </summary>
    protected virtual bool HoleIstEuroventZertifiziert () {
      return false;
    }

    protected virtual bool HoleIstHygZertifiziert () {
      return false;
    }

    protected virtual bool HoleIstTüvZertifiziert () {
      return HoleIstEuroventZertifiziert(); // Aktuell können die Produkte immer mit TÜV oder Eurovent zertifiziert werden, nie mit Eurovent alleine.
    }

    /// <summary>
    /// Writes the framed project box. Each line pairs a left item with a right item; left items use
    /// neueZeile false, so the right item on the same line is the one that advances the cursor.
    /// </summary>
    protected void SchreibeAllgemeineDaten () {
      string produkt;
      string typ;
      string preisMitWährung;
      string totalPreis;
      HoleAllgemeineDaten(out produkt, out typ, out preisMitWährung, out totalPreis);

      SchreibeZeile();

      // Top of the frame, taken after the leading blank line; the frame is drawn at the end from
      // here down to the final cursor.
      var linieOben = CurrentY;

      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Überschrift, produkt);
      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2, CurrentY, TextTyp.Standard, TextService.Get("Allgemein.Ausdruck.Referenz"));
      var maxX = HoleRechtenRand() - 1;
      // The reference is written in a coloured heading style and cut off by an ellipsis 1 mm
      // before the right margin.
      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, m_ProjektDaten.Referenz, maxX, TextAusrichtung.Links, true);
      SchreibeZeile();

      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Überschrift, typ);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.EvbetoSachbearbeiter"), m_ProjektDaten.SachbearbeiterEvbeto, true);
      SchreibeZeile(.5f);

      SchreibeAllgemeinSpalte1(TextService.Get("Allgemein.Ausdruck.Kunde"), m_ProjektDaten.Kunde, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Gültigkeit"), string.Format(TextService.Get("Allgemein.Ausdruck.Monate"), m_ProjektDaten.GültigkeitInMonate.ToString()), true);

      SchreibeAllgemeinSpalte1(string.Empty, m_ProjektDaten.SachbearbeiterKunde, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Lieferzeit"), UIUtilities.HoleLieferzeit(m_ProjektDaten, StandardLieferzeit), true);

      SchreibeAllgemeinSpalte1(TextService.Get("Allgemein.Ausdruck.Projekt"), m_ProjektDaten.Projekt, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Lieferbedingungen"), Lieferbedingungen, true);

      SchreibeAllgemeinSpalte1(string.Empty, m_ProjektDaten.Beschreibung, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Zahlungsbedingungen"), Zahlungsbedingungen, true);

      SchreibeZeile(.5f);

      // The price label is always written, and hidden prices show the request text instead of the
      // amount. Neither call advances the cursor, so the date on the left completes this line.
      if (!m_ProjektDaten.PreisAusblenden) {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2, CurrentY, TextTyp.Standard, TextService.Get("Allgemein.Ausdruck.Preis"));
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, preisMitWährung);
      } else {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2, CurrentY, TextTyp.Standard, TextService.Get("Allgemein.Ausdruck.Preis"));
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, TextService.Get("Allgemein.Ausdruck.PreisAnfragen"));
      }
      SchreibeAllgemeinSpalte1(TextService.Get("Allgemein.Ausdruck.Datum"), DateTime.Now.ToShortDateString(), true);
      // The total price goes on the next line under the price, and only in that case is an extra
      // line added before the frame closes.
      if (!string.IsNullOrEmpty(totalPreis) && !m_ProjektDaten.PreisAusblenden) {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, totalPreis);
        SchreibeZeile();
      }

      // Linie links
      var linieLinks = HoleLinkenRand() - 1;
      // Linie rechts
      var linieRechts = HoleRechtenRand() + 1;
      // Linie oben linieOben
      // Linie unten
      var linieUnten = CurrentY;
      ZeichneRand(linieLinks, linieRechts, linieOben, linieUnten);
    }

    /// <summary>
    /// Hook for the four box values. The defaults show "Unbekannt" and no total price, which
    /// SchreibeAllgemeineDaten then skips.
    /// </summary>
    protected virtual void HoleAllgemeineDaten (out string produkt, out string typ, out string preisMitWährung, out string totalPreis) {
      produkt = "Unbekannt";
      typ = "Unbekannt";
      preisMitWährung = "Unbekannt";
      totalPreis = null;
    }

    /// <summary>
    /// Formats a length in display units, with optional extra precision for subclasses.
    /// </summary>
    protected string ConvertLengthToDisplayText (double defaultValue, int extraPrecision = 0) {
      return UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, defaultValue, true, extraPrecision);
    }

    /// <summary>
    /// The value columns start 45 mm right of label column 1. The left case column covers start to
    /// start + 32, and the right one start + 36 to start + 68.
    /// </summary>
    protected float HoleWertSpalteStart () {
      return m_Beschriftungsspalte1 + 45.0f;
    }

    /// <summary>
    /// Middle line: the right case column's end plus 1.5 mm, i.e. column 1 + 45 + 64 + 4 + 1.5 =
    /// column 1 + 114.5 mm. It separates the table from the right half.
    /// </summary>
    protected float HoleMittelLinieX () {
      return HoleWertSpalteStart() + 2 * FallSpaltenbreite + AbstandZwischenFall + HoleAbstandVonText();
    }

    /// <summary>
    /// Writes the tightness row and, optionally, the pressure-loss increase row labelled with
    /// "[%]", for both cases. The rows are WertProFall, so each case shows one centred value; a
    /// missing right case passes null, which is not drawn.
    /// </summary>
    protected void SchreibeDichtheitsDaten (bool mitDruckverlustErhöhung) {
      string druckverlusterhöhungWertLinks;
      string dichtigkeitsWertLinks;
      HoleDichtheitsWerteFürTauscher(m_LinkerTauscher, out druckverlusterhöhungWertLinks, out dichtigkeitsWertLinks);

      string druckverlusterhöhungWertRechts;
      string dichtigkeitsWertRechts;
      HoleDichtheitsWerteFürTauscher(m_RechterTauscher, out druckverlusterhöhungWertRechts, out dichtigkeitsWertRechts);

      var zeilenText = TextService.Get("Allgemein.Ausdruck.Dichtigkeit");
      SchreibeTabellenZeileMitText(zeilenText, dichtigkeitsWertLinks, null, dichtigkeitsWertRechts, null, ErgebnisZeilenTyp.WertProFall);

      if (mitDruckverlustErhöhung) {
        var zeilenText2 = TextService.Get("Allgemein.Ausdruck.Druckverlusterhöhung") + " [%]";
        SchreibeTabellenZeileMitText(zeilenText2, druckverlusterhöhungWertLinks, null, druckverlusterhöhungWertRechts, null, ErgebnisZeilenTyp.WertProFall);
      }
    }

    /// <summary>
    /// Builds display strings from the case's Aussenluft results. The increase is a percent with
    /// one decimal plus the absolute value in parentheses. Tightness is the EATR value, a slash,
    /// then the OACF value. Example: EATR 1.24 and OACF 0.5 give "1.2 / 0.5" in a culture with a
    /// decimal point.
    /// </summary>
    private void HoleDichtheitsWerteFürTauscher (TauscherParameter tauscher, out string druckverlusterhöhungWert, out string dichtigkeitsWert) {
      if (tauscher != null) {
        var druckverlusterhöhungProzent = tauscher.Aussenluft.Ergebnis.DruckverlusterhöhungProzent.ToString("0.0", CultureInfo.CurrentCulture);
        var druckverlusterhöhungAbsolut = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, tauscher.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut, true);
        druckverlusterhöhungWert = druckverlusterhöhungProzent + " (" + druckverlusterhöhungAbsolut + ")";

        var dichtigkeitsWertAussenluft = tauscher.Aussenluft.Ergebnis.DichtigkeitOACF.ToString("0.0", CultureInfo.CurrentCulture);
        var dichtigkeitsWertAbluft = tauscher.Aussenluft.Ergebnis.DichtigkeitEATR.ToString("0.0", CultureInfo.CurrentCulture);

        dichtigkeitsWert = dichtigkeitsWertAbluft + " / " + dichtigkeitsWertAussenluft;
      } else {
        druckverlusterhöhungWert = null;
        dichtigkeitsWert = null;
      }
    }

    /// <summary>
    /// Entry point used by the results table; the default includes the pressure-loss increase row.
    /// </summary>
    protected virtual void SchreibeDichtheitsDaten () {
      SchreibeDichtheitsDaten(true);
    }

    /// <summary>
    /// Returning false suppresses the tightness rows and the half-line gap that follows the
    /// Leistung row.
    /// </summary>
    protected virtual bool SindDichtigkeitsDatenUnterstützt () {
      return true;
    }

    /// <summary>
    /// Draws the results table. It begins with an optional efficiency box and the coloured case
    /// headers, then the configured result rows with a tightness block after the Leistung row.
    /// Inlet and outlet state rows follow, then white separators, the outer frame and the middle
    /// line. Numbers are right-aligned in two 16 mm sub-columns per case.
    /// </summary>
    protected void SchreibeDatenTabelle () {
      // With a single case this is the left case, so the right-column value expressions below
      // never dereference null. Their results are not drawn because the row writers check
      // m_RechterTauscher.
      var tauscherFürAbmessungen = m_RechterTauscher ?? m_LinkerTauscher;

      var tabllenStartY = CurrentY;
      var xLeft = HoleLinkenRand() - 1;
      var xRight = HoleRechtenRand() + 1;
      var lineStartY = tabllenStartY;
      var xFall1 = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
      var mittelLinieX = HoleMittelLinieX();

      // The efficiency box appears only when the left case's LeistungsEffizienz is non-zero. It
      // spans from the frame's left edge to the middle line, with a height of one line plus 3 mm.
      if (m_LinkerTauscher.Aussenluft.Ergebnis.LeistungsEffizienz != 0) {
        var rechteckHöhe = DruckFunktionen.LineHightInMillimeters + 2*HoleAbstandVonText();
        var leistungsEffizienzRechteck = new RectangleF(xLeft, lineStartY - HoleAbstandVonText(), mittelLinieX - xLeft, rechteckHöhe);
        using (var borderPen = HoleStiftFürRand()) {
          m_CurrentGraphics.DrawRectangle(borderPen, leistungsEffizienzRechteck.X, leistungsEffizienzRechteck.Y, leistungsEffizienzRechteck.Width, leistungsEffizienzRechteck.Height);
        }

        var erpEffizienzText = UIUtilities.HoleErpEffizienzWert(m_LinkerTauscher);
        if (!string.IsNullOrEmpty(erpEffizienzText)) {
          DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.FarbigeÜberschrift, TextService.Get("Allgemein.Ausdruck.ErpEffizienz"));

          var xErpBereichStart = HoleWertSpalteStart();
          var xErpBereichEnde = HoleWertSpalteStart() + 64f + AbstandZwischenFall;
          // The efficiency text is centred over both case columns: start + 68 / 2 = start + 34 mm.
          var xErpBereichMitte = xErpBereichStart + (xErpBereichEnde - xErpBereichStart) / 2;
          var erpTextGrösse = DruckFunktionen.MeasureString(m_CurrentGraphics, erpEffizienzText, TextTyp.FarbigeÜberschrift);
          var erpTextX = xErpBereichMitte - erpTextGrösse.Width / 2;
          DruckFunktionen.SchreibeText(m_CurrentGraphics, erpTextX, CurrentY, TextTyp.FarbigeÜberschrift, erpEffizienzText);
          if (m_LinkerTauscher.Aussenluft.Ergebnis.IstErp2018Erfüllt == true) {
            var erpErfülltBildAbmessungen = UIUtilities.HoleBildGrösseInMillimeter(Properties.Resources.Succeeded);
            // The success image sits half its own width to the right of the text, vertically
            // centred in the box and raised by 1.5 mm.
            var erpErfülltBildX = erpTextX + erpTextGrösse.Width + erpErfülltBildAbmessungen.Width / 2;
            m_CurrentGraphics.DrawImage(Properties.Resources.Succeeded, erpErfülltBildX, CurrentY + (rechteckHöhe - erpErfülltBildAbmessungen.Height) / 2 - 1.5f);
          }
        }
        // The cursor moves by the box height even when the efficiency text was empty.
        CurrentY += rechteckHöhe;
      }

      var xKopfFallLinks = HoleWertSpalteStart();
      using (Brush evbetoBlau = new SolidBrush(UIUtilities.HoleEvbetoBlau()))
      using (Brush evbetoOrange = new SolidBrush(UIUtilities.HoleEvbetoOrange()))
      {
        // Header colours: a column showing Fall1 gets the blue brush and one showing Fall2 the
        // orange brush. With undef on the right the brush is blue, but it is not painted.
        var fall1Farbe = m_LinkerTauscherFall == Fall.Fall1 ? evbetoBlau : evbetoOrange;
        var fall2Farbe = m_RechterTauscherFall == Fall.Fall2 ? evbetoOrange : evbetoBlau;
        MaleFallHintergrund(1.0f, fall1Farbe, fall2Farbe);
        var fall1Titel = m_LinkerTauscherFall == Fall.Fall1 ? HoleFall1Titel() : HoleFall2Titel();
        var fall2Titel = m_RechterTauscherFall == Fall.Fall1 ? HoleFall1Titel() : HoleFall2Titel();
        // Titles are centred on x + 16, the middle of the 32 mm case column.
        DruckFunktionen.SchreibeText(m_CurrentGraphics, xKopfFallLinks + WerteSpaltenBreite, CurrentY, TextTyp.ÜberschriftWeiss, fall1Titel, null,
          TextAusrichtung.Zentriert);

        if (m_RechterTauscher != null) {
          DruckFunktionen.SchreibeText(m_CurrentGraphics, xFall1 + WerteSpaltenBreite, CurrentY, TextTyp.ÜberschriftWeiss, fall2Titel, null,
            TextAusrichtung.Zentriert);
        }
      }

      SchreibeZeile(m_Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.TechnischeDaten"));

      // State for the sub-header drawn once, on the first row after the Leistung row. Its y is
      // kept for the white separator lines drawn at the end.
      var firstDichtigkeitsLinieY = 0f;
      var ersteZeileMitBrauchtDichtigkeitsZeile = int.MaxValue;
      var ersteZeileMitBrauchtDichtigkeitsZeileWurdeUsgegeben = false;
      foreach (var ergebnisZeilenBeschreibung in m_UnterstützteErgebnisZeilen) {
        // These two rows are skipped here; SchreibeDichtheitsDaten writes them right after the
        // Leistung row.
        if (ergebnisZeilenBeschreibung.ErgebnisZeile == ErgebnisZeile.DichtigkeitOACFUndEATR || ergebnisZeilenBeschreibung.ErgebnisZeile == ErgebnisZeile.Druckverlusterhöhung) {
          continue;
        }

        var zeilenText = HoleZeilenText(UnitSystemManager, ergebnisZeilenBeschreibung);

        var ausserLuftZuluftWert = default(string);
        var ausserLuftAbluftWert = default(string);
        // Values are fetched only for cases the row supports; otherwise they stay null and the
        // cell stays empty.
        if (ergebnisZeilenBeschreibung.IstFallUnterstützt(m_LinkerTauscherFall)) {
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, m_LinkerTauscher, ergebnisZeilenBeschreibung, LuftTyp.Aussenluft, out ausserLuftZuluftWert);
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, m_LinkerTauscher, ergebnisZeilenBeschreibung, LuftTyp.Abluft, out ausserLuftAbluftWert);
        }

        var ausserLuftZuluftWert2 = default(string);
        var ausserLuftAbluftWert2 = default(string);
        if (ergebnisZeilenBeschreibung.IstFallUnterstützt(m_RechterTauscherFall)) {
          // Right-column values come from tauscherFürAbmessungen, which is the left case when
          // there is no right one.
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, tauscherFürAbmessungen, ergebnisZeilenBeschreibung, LuftTyp.Aussenluft, out ausserLuftZuluftWert2);
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, tauscherFürAbmessungen, ergebnisZeilenBeschreibung, LuftTyp.Abluft, out ausserLuftAbluftWert2);
        }

        // The Leistung row gets a half-line gap before it, and its index is remembered.
        if (ergebnisZeilenBeschreibung.ErgebnisZeile == ErgebnisZeile.Leistung) {
          ersteZeileMitBrauchtDichtigkeitsZeile = m_UnterstützteErgebnisZeilen.IndexOf(ergebnisZeilenBeschreibung);
          SchreibeTabellenZeile(0.5f);
        } else if (ersteZeileMitBrauchtDichtigkeitsZeile < m_UnterstützteErgebnisZeilen.IndexOf(ergebnisZeilenBeschreibung) && !ersteZeileMitBrauchtDichtigkeitsZeileWurdeUsgegeben) {
          ersteZeileMitBrauchtDichtigkeitsZeileWurdeUsgegeben = true;
          SchreibeTabellenZeile(.5f);
          firstDichtigkeitsLinieY = CurrentY;
          using (Brush fall1BrushEvenColorsOnly = new SolidBrush(UIUtilities.HoleEvbetoBlau()))
          using (Brush fall2BrushEvenColorsOnly = new SolidBrush(UIUtilities.HoleEvbetoOrange()))
          {
            var fall1BrushColored = m_LinkerTauscherFall == Fall.Fall1 ? fall1BrushEvenColorsOnly : fall2BrushEvenColorsOnly;
            var fall2BrushColored = m_RechterTauscherFall == Fall.Fall2 ? fall2BrushEvenColorsOnly : fall1BrushEvenColorsOnly;
            MaleFallHintergrund(1.0f, fall1BrushColored, fall2BrushColored);
          }
          var fall1GBezeichnungTitelAussenluft = HoleFallLuftstrom(m_LinkerTauscherFall, LuftTyp.Aussenluft);
          var fall1GBezeichnungTitelAbluft = HoleFallLuftstrom(m_LinkerTauscherFall, LuftTyp.Abluft);
          var fall2GBezeichnungTitelAussenluft = HoleFallLuftstrom(m_RechterTauscherFall, LuftTyp.Aussenluft);
          var fall2GBezeichnungTitelAbluft = HoleFallLuftstrom(m_RechterTauscherFall, LuftTyp.Abluft);
          DruckFunktionen.SchreibeText(m_CurrentGraphics, xKopfFallLinks + WerteSpaltenBreite / 2, CurrentY, TextTyp.StandardWeiss, fall1GBezeichnungTitelAussenluft, null,
            TextAusrichtung.Zentriert);
          DruckFunktionen.SchreibeText(m_CurrentGraphics, xKopfFallLinks + WerteSpaltenBreite + WerteSpaltenBreite / 2, CurrentY, TextTyp.StandardWeiss, fall1GBezeichnungTitelAbluft, null,
            TextAusrichtung.Zentriert);
          if (m_RechterTauscher != null) {
            DruckFunktionen.SchreibeText(m_CurrentGraphics, xFall1 + WerteSpaltenBreite / 2, CurrentY, TextTyp.StandardWeiss, fall2GBezeichnungTitelAussenluft, null,
              TextAusrichtung.Zentriert);
            DruckFunktionen.SchreibeText(m_CurrentGraphics, xFall1 + WerteSpaltenBreite + WerteSpaltenBreite / 2, CurrentY, TextTyp.StandardWeiss, fall2GBezeichnungTitelAbluft, null,
              TextAusrichtung.Zentriert);
          }
          SchreibeZeile();
        }
        SchreibeTabellenZeileMitText(zeilenText, ausserLuftZuluftWert, ausserLuftAbluftWert, ausserLuftZuluftWert2, ausserLuftAbluftWert2, ergebnisZeilenBeschreibung.ErgebnisZeilenTyp);
        // The tightness rows go directly below the Leistung row, before the next configured row
        // and its sub-header.
        if (SindDichtigkeitsDatenUnterstützt() && ergebnisZeilenBeschreibung.ErgebnisZeile == ErgebnisZeile.Leistung) {
          SchreibeTabellenZeile(.5f);
          SchreibeDichtheitsDaten();
        }
        // A half-line gap follows the AussenluftAbkühlung row.
        if (ergebnisZeilenBeschreibung.ErgebnisZeile == ErgebnisZeile.AussenluftAbkühlung) {
          SchreibeTabellenZeile(.5f);
        }
      }
      // A half-line gap closes the results block. The next call paints the column backgrounds for
      // the heading line, because SchreibeZeile does not.
      SchreibeTabellenZeile(0.5f);
      MaleFallHintergrund(1.0f);
      SchreibeZeile(m_Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Eintritt"));

      // The left case's StromTyp picks the inlet flow rows for both columns. Massenstrom shows
      // mass, then the computed operating volume. Otherwise a given-volume row appears unless
      // EffektivesVolumen (labelled nominal for NennVolumen), a computed operating volume appears
      // unless StandardVolumen, and mass comes last.
      if (m_LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom) {
        SchreibeTabellenZeile(TextService.Get("frmMain.lblMassenstrommAustritt.Text"), m_LinkerTauscher.Aussenluft.Eintritt.Massenstrom, m_LinkerTauscher.Abluft.Eintritt.Massenstrom, tauscherFürAbmessungen.Aussenluft.Eintritt.Massenstrom,tauscherFürAbmessungen.Abluft.Eintritt.Massenstrom, PhysicalQuantityType.AirMass);
        // The operating volumes for both columns use the left case's Umgebung altitude.
        SchreibeTabellenZeile(TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom"), BerechneBetriebsvolumen(m_LinkerTauscher.Aussenluft.Eintritt, m_LinkerTauscher.Umgebung), BerechneBetriebsvolumen(m_LinkerTauscher.Abluft.Eintritt, m_LinkerTauscher.Umgebung), BerechneBetriebsvolumen(tauscherFürAbmessungen.Aussenluft.Eintritt, m_LinkerTauscher.Umgebung), BerechneBetriebsvolumen(tauscherFürAbmessungen.Abluft.Eintritt, m_LinkerTauscher.Umgebung), PhysicalQuantityType.AirVolume);
      } else {
        if (m_LinkerTauscher.StromTyp != AllgemeineTypen.VolumenstromTyp.EffektivesVolumen) {
          var volumenstromText = m_LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen ? TextService.Get("Plattentauscher.Ausdruck.NennVolumen") : TextService.Get("frmMain.lblVolumenstromAustritt.Text");
          SchreibeTabellenZeile(volumenstromText, m_LinkerTauscher.Aussenluft.Eintritt.Volumenstrom, m_LinkerTauscher.Abluft.Eintritt.Volumenstrom, tauscherFürAbmessungen.Aussenluft.Eintritt.Volumenstrom,tauscherFürAbmessungen.Abluft.Eintritt.Volumenstrom, PhysicalQuantityType.AirVolume);
        }
        if (m_LinkerTauscher.StromTyp != AllgemeineTypen.VolumenstromTyp.StandardVolumen) {
          SchreibeTabellenZeile(TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom"), BerechneBetriebsvolumen(m_LinkerTauscher.Aussenluft.Eintritt, m_LinkerTauscher.Umgebung), BerechneBetriebsvolumen(m_LinkerTauscher.Abluft.Eintritt, m_LinkerTauscher.Umgebung), BerechneBetriebsvolumen(tauscherFürAbmessungen.Aussenluft.Eintritt, m_LinkerTauscher.Umgebung), BerechneBetriebsvolumen(tauscherFürAbmessungen.Abluft.Eintritt, m_LinkerTauscher.Umgebung), PhysicalQuantityType.AirVolume);
        }
        SchreibeTabellenZeile(TextService.Get("frmMain.lblMassenstrommAustritt.Text"), m_LinkerTauscher.Aussenluft.Eintritt.Massenstrom, m_LinkerTauscher.Abluft.Eintritt.Massenstrom, tauscherFürAbmessungen.Aussenluft.Eintritt.Massenstrom,tauscherFürAbmessungen.Abluft.Eintritt.Massenstrom, PhysicalQuantityType.AirMass);
      }

      SchreibeTabellenZeile(TextService.Get("frmMain.lblDichteAustritt.Text"), m_LinkerTauscher.Aussenluft.Eintritt.Dichte, m_LinkerTauscher.Abluft.Eintritt.Dichte, tauscherFürAbmessungen.Aussenluft.Eintritt.Dichte,tauscherFürAbmessungen.Abluft.Eintritt.Dichte, PhysicalQuantityType.Density);

      SchreibeTabellenZeile(.5f);

      SchreibeTabellenZeile(HoleTemperaturText(LuftStromSeite.Eintritt), m_LinkerTauscher.Aussenluft.Eintritt.Temperatur, m_LinkerTauscher.Abluft.Eintritt.Temperatur, tauscherFürAbmessungen.Aussenluft.Eintritt.Temperatur, tauscherFürAbmessungen.Abluft.Eintritt.Temperatur,PhysicalQuantityType.Temperature);

      // This row shows either relative humidity in % or the wet-bulb temperature, with a matching
      // format. HoleAlternativeFeuchteWert already returns display values, and this overload takes
      // a format string, so they are not converted again.
      SchreibeTabellenZeile(HoleAlternativeFeuchteTextMitEinheit(LuftStromSeite.Eintritt), HoleAlternativeFeuchteWert(m_LinkerTauscher.Aussenluft.Eintritt.RelativeFeuchte, m_LinkerTauscher.Aussenluft.Eintritt.FeuchtTemperatur),
        HoleAlternativeFeuchteWert(m_LinkerTauscher.Abluft.Eintritt.RelativeFeuchte, m_LinkerTauscher.Abluft.Eintritt.FeuchtTemperatur),
        HoleAlternativeFeuchteWert(tauscherFürAbmessungen.Aussenluft.Eintritt.RelativeFeuchte, tauscherFürAbmessungen.Aussenluft.Eintritt.FeuchtTemperatur),
        HoleAlternativeFeuchteWert(tauscherFürAbmessungen.Abluft.Eintritt.RelativeFeuchte, tauscherFürAbmessungen.Abluft.Eintritt.FeuchtTemperatur),
        HoleAlternativeFeuchteFormat());

      SchreibeTabellenZeile(TextService.Get("frmMain.lblAbsFeuchteEintritt.Text"), m_LinkerTauscher.Aussenluft.Eintritt.AbsoluteFeuchte, m_LinkerTauscher.Abluft.Eintritt.AbsoluteFeuchte, tauscherFürAbmessungen.Aussenluft.Eintritt.AbsoluteFeuchte,tauscherFürAbmessungen.Abluft.Eintritt.AbsoluteFeuchte, PhysicalQuantityType.AbsoluteHumidity);

      SchreibeTabellenZeile(TextService.Get("frmMain.lblEnthalpieEintritt.Text"), m_LinkerTauscher.Aussenluft.Eintritt.Enthalpie, m_LinkerTauscher.Abluft.Eintritt.Enthalpie, tauscherFürAbmessungen.Aussenluft.Eintritt.Enthalpie,tauscherFürAbmessungen.Abluft.Eintritt.Enthalpie, PhysicalQuantityType.Enthalpy);

      SchreibeTabellenZeile(0.5f);
      MaleFallHintergrund(1.0f);
      SchreibeZeile(m_Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Austritt"));

      // Outlet rows: Massenstrom shows mass, then the stored volume. Otherwise one volume row
      // appears, labelled for standard volume when StandardVolumen, with mass added only for
      // StandardVolumen.
      if (m_LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom) {
        SchreibeTabellenZeile(TextService.Get("frmMain.lblMassenstrommAustritt.Text"), m_LinkerTauscher.Aussenluft.Austritt.Massenstrom, m_LinkerTauscher.Abluft.Austritt.Massenstrom, tauscherFürAbmessungen.Aussenluft.Austritt.Massenstrom,tauscherFürAbmessungen.Abluft.Austritt.Massenstrom, PhysicalQuantityType.AirMass);
        SchreibeTabellenZeile(TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom"), m_LinkerTauscher.Aussenluft.Austritt.Volumenstrom, m_LinkerTauscher.Abluft.Austritt.Volumenstrom, tauscherFürAbmessungen.Aussenluft.Austritt.Volumenstrom, tauscherFürAbmessungen.Abluft.Austritt.Volumenstrom, PhysicalQuantityType.AirVolume);
      } else {
        var volumenstromText = m_LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen ? TextService.Get("frmMain.lblVolumenstromAustritt.Text") : TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom");
        SchreibeTabellenZeile(volumenstromText, m_LinkerTauscher.Aussenluft.Austritt.Volumenstrom, m_LinkerTauscher.Abluft.Austritt.Volumenstrom, tauscherFürAbmessungen.Aussenluft.Austritt.Volumenstrom, tauscherFürAbmessungen.Abluft.Austritt.Volumenstrom, PhysicalQuantityType.AirVolume);
        if (m_LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen) {
          SchreibeTabellenZeile(TextService.Get("frmMain.lblMassenstrommAustritt.Text"), m_LinkerTauscher.Aussenluft.Austritt.Massenstrom, m_LinkerTauscher.Abluft.Austritt.Massenstrom, tauscherFürAbmessungen.Aussenluft.Austritt.Massenstrom, tauscherFürAbmessungen.Abluft.Austritt.Massenstrom, PhysicalQuantityType.AirMass);
        }
      }

      SchreibeTabellenZeile(TextService.Get("frmMain.lblDichteAustritt.Text"), m_LinkerTauscher.Aussenluft.Austritt.Dichte, m_LinkerTauscher.Abluft.Austritt.Dichte, tauscherFürAbmessungen.Aussenluft.Austritt.Dichte, tauscherFürAbmessungen.Abluft.Austritt.Dichte, PhysicalQuantityType.Density);

      SchreibeTabellenZeile(.5f);

      SchreibeTabellenZeile(HoleTemperaturText(LuftStromSeite.Austritt), m_LinkerTauscher.Aussenluft.Austritt.Temperatur, m_LinkerTauscher.Abluft.Austritt.Temperatur, tauscherFürAbmessungen.Aussenluft.Austritt.Temperatur,tauscherFürAbmessungen.Abluft.Austritt.Temperatur, PhysicalQuantityType.Temperature);
      SchreibeTabellenZeile(HoleAlternativeFeuchteTextMitEinheit(LuftStromSeite.Austritt), HoleAlternativeFeuchteWert(m_LinkerTauscher.Aussenluft.Austritt.RelativeFeuchte,m_LinkerTauscher.Aussenluft.Austritt.FeuchtTemperatur),
        HoleAlternativeFeuchteWert(m_LinkerTauscher.Abluft.Austritt.RelativeFeuchte, m_LinkerTauscher.Abluft.Austritt.FeuchtTemperatur),
        HoleAlternativeFeuchteWert(tauscherFürAbmessungen.Aussenluft.Austritt.RelativeFeuchte, tauscherFürAbmessungen.Aussenluft.Austritt.FeuchtTemperatur),
        HoleAlternativeFeuchteWert(tauscherFürAbmessungen.Abluft.Austritt.RelativeFeuchte, tauscherFürAbmessungen.Abluft.Austritt.FeuchtTemperatur),
        HoleAlternativeFeuchteFormat());
      SchreibeTabellenZeile(TextService.Get("frmMain.lblAbsFeuchteAustritt.Text"), m_LinkerTauscher.Aussenluft.Austritt.AbsoluteFeuchte, m_LinkerTauscher.Abluft.Austritt.AbsoluteFeuchte, tauscherFürAbmessungen.Aussenluft.Austritt.AbsoluteFeuchte,tauscherFürAbmessungen.Abluft.Austritt.AbsoluteFeuchte, PhysicalQuantityType.AbsoluteHumidity);
      SchreibeTabellenZeile(TextService.Get("frmMain.lblEnthalpieAustritt.Text"), m_LinkerTauscher.Aussenluft.Austritt.Enthalpie, m_LinkerTauscher.Abluft.Austritt.Enthalpie, tauscherFürAbmessungen.Aussenluft.Austritt.Enthalpie,tauscherFürAbmessungen.Abluft.Austritt.Enthalpie, PhysicalQuantityType.Enthalpy);

      // White 0.2 mm lines: a horizontal one over each case column (±1 mm) at the sub-header's
      // top, and a vertical one at x + 16 between the two value sub-columns, from there to the
      // table end.
      using (var borderpen = new Pen(Brushes.White, .2f)) {
        m_CurrentGraphics.DrawLine(borderpen, new PointF(xKopfFallLinks - 1, firstDichtigkeitsLinieY), new PointF(xKopfFallLinks + FallSpaltenbreite + 1, firstDichtigkeitsLinieY));
        m_CurrentGraphics.DrawLine(borderpen, new PointF(xFall1 - 1, firstDichtigkeitsLinieY), new PointF(xFall1 + FallSpaltenbreite + 1, firstDichtigkeitsLinieY));
        m_CurrentGraphics.DrawLine(borderpen, new PointF(xKopfFallLinks + WerteSpaltenBreite, firstDichtigkeitsLinieY), new PointF(xKopfFallLinks + WerteSpaltenBreite, CurrentY));
        m_CurrentGraphics.DrawLine(borderpen, new PointF(xFall1 + WerteSpaltenBreite, firstDichtigkeitsLinieY), new PointF(xFall1 + WerteSpaltenBreite, CurrentY));
      }

      var lineEndY = CurrentY;

      // The frame spans from the table start to its end, and the middle line extends 1.5 mm beyond
      // both ends.
      ZeichneRand(xLeft, xRight, tabllenStartY, lineEndY);

      using (var borderpen = HoleStiftFürRand()) {
        m_CurrentGraphics.DrawLine(borderpen, new PointF(mittelLinieX, tabllenStartY - HoleAbstandVonText()), new PointF(mittelLinieX, lineEndY + HoleAbstandVonText()));
      }
    }

    /// <summary>
    /// Divides mass flow × 3600 by the density at the stream's temperature and humidity for the
    /// given altitude. Example: mass 0.5 and density 1.2 give 0.5 × 3600 / 1.2 = 1500. The table
    /// row treats the result as a default-unit value and converts it.
    /// </summary>
    private double BerechneBetriebsvolumen (TauscherParameter.EintrittsParameter stromParameter, TauscherParameter.UmgebungsParamter umgebungsParamter) {
      var dichte = BerechneDichte(stromParameter.Temperatur, umgebungsParamter.Level, stromParameter.AbsoluteFeuchte);
      var result = stromParameter.Massenstrom * 3600 / dichte;
      return result;
    }

    /// <summary>
    /// Builds an HX for the altitude and passes its P0 and the absolute humidity, each divided by
    /// 1000, together with the temperature to HXFormeln.rho.
    /// </summary>
    private static double BerechneDichte (double temperatur, double level, double absoluteFeuchte) {
      var hx = new HX(level);
      var result = HXFormeln.rho(hx.P0 / 1000.0, absoluteFeuchte / 1000.0, temperatur);
      return result;
    }

    /// <summary>
    /// The temperature label depends on the humidity input type and on the outlet specification
    /// type given to the constructor.
    /// </summary>
    private string HoleTemperaturText (LuftStromSeite seite) {
      var baseText = UIUtilities.HoleTemperaturBasisText(seite, UnitSystemManager.AlternativeHumidityInputType, m_AustrittsAngabeTyp);
      return baseText;
    }

    /// <summary>
    /// Appends "[%]" for percentual input, or the display temperature unit for wet-bulb input.
    /// </summary>
    private string HoleAlternativeFeuchteTextMitEinheit (LuftStromSeite seite) {
      var baseText = UIUtilities.HoleAlternativeFeuchteText(seite, UnitSystemManager.AlternativeHumidityInputType);
      var einheitId = "%";
      if (UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.WetBulbTemperature) {
        einheitId = UnitSystemManager.GetUnit(PhysicalQuantityType.Temperature);
      }

      return baseText + " [" + einheitId + "]";
    }

    /// <summary>
    /// Percentual input returns the relative humidity unchanged; otherwise the wet-bulb temperature
    /// is converted from default to display units.
    /// </summary>
    private double HoleAlternativeFeuchteWert (double relativeFeuchte, double feuchtTemperatur) {
      if (UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.Percentual) {
        return relativeFeuchte;
      }
      return UnitSystemManager.ConvertFromDefault(PhysicalQuantityType.Temperature, feuchtTemperatur);
    }

    /// <summary>
    /// "####0" prints the percentage without decimals, e.g. 45.6 → "46".
    /// </summary>
    private string HoleAlternativeFeuchteFormat () {
      if (UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.Percentual) {
        return "####0";
      }
      return UnitSystemManager.GetFormat(PhysicalQuantityType.Temperature);
    }

    /// <summary>
    /// Row label with a unit taken from the first output info: the manager's unit for a physical
    /// quantity, otherwise its fixed unit. AusgabeInfos therefore needs at least one entry.
    /// </summary>
    private string HoleZeilenText (UnitSystemManager unitSystemManager, ErgebnisZeilenBeschreibung ergebnisZeile) {
      var textId = UIUtilities.HoleErgebnisZeilenTextId(ergebnisZeile.ErgebnisZeile);
      var sb = new StringBuilder(TextService.Get(textId));
      sb.Append(" [");
      sb.Append(ergebnisZeile.AusgabeInfos[0].Grösse.HasValue ? unitSystemManager.GetUnit(ergebnisZeile.AusgabeInfos[0].Grösse.Value) : ergebnisZeile.AusgabeInfos[0].FixeEinheit);
      sb.Append("]");

      return sb.ToString();
    }

    /// <summary>
    /// Writes a numeric row whose values are already converted. It paints the background, writes
    /// the label at column 1, and right-aligns values at x + 16 and x + 32 of each case column.
    /// Null or NaN leaves a cell empty, and the right column is skipped without a right case; the
    /// cursor then advances one line.
    /// </summary>
    private void SchreibeTabellenZeile (string text, double? fall1Zuluft, double? fall1Fortluft, double? fall2Zuluft, double? fall2Fortluft, string format) {
      MaleFallHintergrund(1.0f);

      var xKopfFallLinks = HoleWertSpalteStart();

      if (!string.IsNullOrEmpty(text)) {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Standard, text);
      }

      SchreibeTabellenWert(xKopfFallLinks + WerteSpaltenBreite, fall1Zuluft, format);
      SchreibeTabellenWert(xKopfFallLinks + FallSpaltenbreite, fall1Fortluft, format);

      var xKopfFallRechts = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
      if (m_RechterTauscher != null) {
        SchreibeTabellenWert(xKopfFallRechts + WerteSpaltenBreite, fall2Zuluft, format);
        SchreibeTabellenWert(xKopfFallRechts + FallSpaltenbreite, fall2Fortluft, format);
      }

      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Appends the unit in brackets and converts each present value from default to display units
    /// before delegating; null values stay null.
    /// </summary>
    private void SchreibeTabellenZeile (string text, double? fall1Zuluft, double? fall1Fortluft, double? fall2Zuluft, double? fall2Fortluft, PhysicalQuantityType physicalQuantityType) {
      var format = UnitSystemManager.GetFormat(physicalQuantityType);
      var unit = UnitSystemManager.GetUnit(physicalQuantityType);
      text = text + " [" + unit + "]";

      if(fall1Zuluft.HasValue) {
        fall1Zuluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall1Zuluft.Value);
      }
      if (fall1Fortluft.HasValue) {
        fall1Fortluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall1Fortluft.Value);
      }

      if (fall2Zuluft.HasValue) {
        fall2Zuluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall2Zuluft.Value);
      }

      if (fall2Fortluft.HasValue) {
        fall2Fortluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall2Fortluft.Value);
      }

      SchreibeTabellenZeile(text, fall1Zuluft, fall1Fortluft, fall2Zuluft, fall2Fortluft, format);
    }

    /// <summary>
    /// Paints the pale case backgrounds for the given height at CurrentY without moving the cursor,
    /// using the same left/right brush mapping as the header colours.
    /// </summary>
    private void MaleFallHintergrund (float zeilenhöhe) {
      using (Brush fall1BrushEvenColorsOnly = new SolidBrush(UIUtilities.HoleFall1Hintergrund()))
      using (Brush fall2BrushEvenColorsOnly = new SolidBrush(UIUtilities.HoleFall2Hintergrund()))
      {
        var fall1BrushColored = m_LinkerTauscherFall == Fall.Fall1 ? fall1BrushEvenColorsOnly : fall2BrushEvenColorsOnly;
        var fall2BrushColored = m_RechterTauscherFall == Fall.Fall2 ? fall2BrushEvenColorsOnly : fall1BrushEvenColorsOnly;
        MaleFallHintergrund(zeilenhöhe, fall1BrushColored, fall2BrushColored);
      }
    }

    /// <summary>
    /// Fills a 32 mm-wide rectangle of zeilenhöhe lines at CurrentY on the left, and on the right
    /// only when a right case exists.
    /// </summary>
    private void MaleFallHintergrund (float zeilenhöhe, Brush linkerBrush, Brush rechterBrush) {
      var xKopfFallLinks = HoleWertSpalteStart();

      var linksHintergrund = new RectangleF(xKopfFallLinks, CurrentY, FallSpaltenbreite, DruckFunktionen.LineHightInMillimeters * zeilenhöhe);
      m_CurrentGraphics.FillRectangle(linkerBrush, linksHintergrund);

      if (m_RechterTauscher != null) {
        var xKopfFallRechts = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
        var rechtsHintergrund = new RectangleF(xKopfFallRechts, CurrentY, FallSpaltenbreite, DruckFunktionen.LineHightInMillimeters * zeilenhöhe);

        m_CurrentGraphics.FillRectangle(rechterBrush, rechtsHintergrund);
      }
    }

    /// <summary>
    /// Text row: WertProLuftStrom shows two right-aligned values per case. Any other type shows
    /// only the first value per case, centred at x + 16, and ignores the second.
    /// </summary>
    private void SchreibeTabellenZeileMitText (string text, string fall1Zuluft, string fall1Fortluft, string fall2Zuluft, string fall2Fortluft, ErgebnisZeilenTyp typ) {
      MaleFallHintergrund(1.0f);

      var xKopfFallLinks = HoleWertSpalteStart();

      if (!string.IsNullOrEmpty(text)) {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Standard, text);
      }

      if (typ == ErgebnisZeilenTyp.WertProLuftStrom) {
        SchreibeTabellenWert(xKopfFallLinks + WerteSpaltenBreite, fall1Zuluft);
        SchreibeTabellenWert(xKopfFallLinks + FallSpaltenbreite, fall1Fortluft);
      } else {
        var zentrum = xKopfFallLinks + WerteSpaltenBreite;
        SchreibeTabellenWertFürFall(zentrum, fall1Zuluft);
      }

      var xKopfFallRechts = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
      if (m_RechterTauscher != null) {
        if (typ == ErgebnisZeilenTyp.WertProLuftStrom) {
          SchreibeTabellenWert(xKopfFallRechts + WerteSpaltenBreite, fall2Zuluft);
          SchreibeTabellenWert(xKopfFallRechts + FallSpaltenbreite, fall2Fortluft);
        } else {
          var zentrum = xKopfFallRechts + WerteSpaltenBreite;
          SchreibeTabellenWertFürFall(zentrum, fall2Zuluft);
        }

      }

      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Formats with the given numeric format string and draws right-aligned, so x is the text's
    /// right edge.
    /// </summary>
    private void SchreibeTabellenWert (float x, double? wert, string format) {
      if (wert != null && !double.IsNaN(wert.Value)) {
        var proTuasendTemperatur = wert.Value.ToString(format);
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Farbig, proTuasendTemperatur, null, TextAusrichtung.Rechts);
      }
    }

    private void SchreibeTabellenWert (float x, string wert) {
      if (!string.IsNullOrEmpty(wert)) {
        var msg = wert;
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Farbig, msg, null, TextAusrichtung.Rechts);
      }
    }

    /// <summary>
    /// Draws the text centred on x, used for single values per case.
    /// </summary>
    private void SchreibeTabellenWertFürFall (float x, string wert) {
      if (!string.IsNullOrEmpty(wert)) {
        var msg = wert;
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Farbig, msg, null, TextAusrichtung.Zentriert);
      }
    }

    /// <summary>
    /// Height of the certificate band, used for the logo box, the message start offset and the
    /// image shift.
    /// </summary>
    private float HoleZertifikatHöheInMillimeter () {
      return 10f;
    }

    /// <summary>
    /// Uses the case representation's title when representations were given, else the localized
    /// default.
    /// </summary>
    private string HoleFall1Titel () {
      if (m_FallDarstellungen != null) {
        return m_FallDarstellungen.HoleFallDarstellung(Fall.Fall1).Bezeichnung;
      }
      return TextService.Get("Allgemein.Ausdruck.Fall1");
    }

    /// <summary>
    /// Air-stream label for a case. Any case other than Fall1, including undef, uses the Fall2
    /// representation; without representations the localized defaults are used.
    /// </summary>
    private string HoleFallLuftstrom (Fall fall, LuftTyp luftTyp) {
      if (m_FallDarstellungen != null) {
        if (luftTyp == LuftTyp.Aussenluft) {
          return m_FallDarstellungen.HoleFallDarstellung(fall == Fall.Fall1 ? Fall.Fall1 : Fall.Fall2).Luftstrom1Bezeichnung;
        }
        return m_FallDarstellungen.HoleFallDarstellung(fall == Fall.Fall1 ? Fall.Fall1 : Fall.Fall2).Luftstrom2Bezeichnung;
      }

      if (luftTyp == LuftTyp.Aussenluft) {
        return TextService.Get("Allgemein.Ausdruck.Aussenluft");
      }
      return TextService.Get("Allgemein.Ausdruck.Abluft");
    }

    private string HoleFall2Titel () {
      if (m_FallDarstellungen != null) {
        return m_FallDarstellungen.HoleFallDarstellung(Fall.Fall2).Bezeichnung;
      }
      return TextService.Get("Allgemein.Ausdruck.Fall2");
    }

    /// <summary>
    /// One entry in the message area: either a heading, drawn in heading style with no gap after
    /// it, or a text, drawn in standard style followed by a half-line gap.
    /// </summary>
    private class MeldungsBlock {
      public bool IstTitel { get; set; }
      public string Text { get; set; }

      public MeldungsBlock (bool istTitel, string text) {
        IstTitel = istTitel;
        Text = text;
      }
    }
  }
}
