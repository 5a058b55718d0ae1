using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using CalvoNor.Net.Properties;

// ReSharper disable once CheckNamespace
namespace CalvoNor.Net
{
  #region Klassendefinitionen

  abstract internal class TauscherDrucker
  {
    /// <summary>
    /// Inner margin used by all four HoleXRand methods; subclasses may override it. With 15 mm on a
    /// 210 mm page starting at 0, the right text edge is 210 - 15 - L = 195 - L, where L is
    /// DruckFunktionen.LineHightInMillimeters.
    /// </summary>
    protected virtual float RandInMillimeter { get { return 15F; } }

    protected UnitSystemManager UnitSystemManager { get; private set; }
    /// <summary>
    /// The left case always holds an exchanger; the right one is null with Fall.undef whenever only
    /// one case was passed to the constructor.
    /// </summary>
    protected TauscherParameter LinkerTauscher { get; }
    protected Fall LinkerTauscherFall { get; }
    protected TauscherParameter RechterTauscher { get; }
    protected Fall RechterTauscherFall { get; }
    protected EnvironmentMode EnvironmentMode { get; }

    /// <summary>
    /// Size in mm of the coordinate space the content is laid out in, 210 x 297 by default; Print
    /// lays out in this space and HoleZoomFaktor compares the printer page against it.
    /// </summary>
    protected virtual SizeF HoleDesignPapierformat()
    {
      return new SizeF(m_BlattBreiteInMillilmeter, m_BlattHöheInMillimeter);
    }

    /// <summary>
    /// Returns the Graphics stored by PreparePrint, so it is null until PreparePrint has run.
    /// </summary>
    protected Graphics HoleGraphics()
    {
      return m_CurrentGraphics;
    }

    private const float m_BlattBreiteInMillilmeter = 210F;
    private const float m_BlattHöheInMillimeter = 297F;

    /// <summary>
    /// Table geometry in mm: each case occupies 32 mm split into two 16 mm value columns and the
    /// cases are 4 mm apart, so the second case starts 36 mm after HoleWertSpalteStart.
    /// MaleFallHintergrund repeats 32 and 4 as literals, so changes here must be mirrored there.
    /// </summary>
    protected const float BeschriftungsspaltenBreite = 35F;
    protected const float WerteSpaltenBreite = 16F;
    protected const float FallSpaltenbreite = 32F;
    protected const float AbstandZwischenFall = 4F;
    private readonly AustrittsAngabeTyp m_AustrittsAngabeTyp;
    private readonly string m_DatenbankKennung;
    private readonly IFallDarstellungen m_FallDarstellungen;
    private readonly ProjektDaten m_ProjektDaten;
    private readonly List<ErgebnisZeilenBeschreibung> m_UnterstützteErgebnisZeilen;
    private readonly List<MeldungsBlock> m_MeldungsBlöcke;
    /// <summary>
    /// Set by PreparePrint and used by every drawing helper; this class neither creates nor
    /// disposes the object it holds.
    /// </summary>
    private Graphics m_CurrentGraphics;
    /// <summary>
    /// Page rectangle in mm from PreparePrint; all margins and therefore all column positions are
    /// derived from it.
    /// </summary>
    private RectangleF m_CurrentMarginBoundsInMillimeters;
    /// <summary>
    /// True only while HoleStringVonBild runs; SchreibeKopf and MaleZertifikate then skip their
    /// logos.
    /// </summary>
    private bool m_SchreibeEingebettetesDokument;
    /// <summary>
    /// Starting values only; PreparePrint recomputes both columns from the current page before
    /// anything is drawn.
    /// </summary>
    private float m_Beschriftungsspalte1 = 15F;
    private float m_Beschriftungsspalte2 = 85F;
    private readonly IProdukt m_Produkt;

    /// <summary>
    /// Requires a UnitSystemManager and at least one of the two case exchangers, places them into
    /// the left and right table columns, and groups the messages into blocks for later layout.
    /// fallDarstellungen is optional; without it the fixed case and air-stream titles from
    /// TextService are used.
    /// </summary>
    protected TauscherDrucker(IProdukt produkt, ProjektDaten projektDaten, TauscherParameter fall1Tauscher, TauscherParameter fall2Tauscher, AustrittsAngabeTyp austrittsAngabeTyp, List<Meldung> meldungen, IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen, EnvironmentMode mode, string datenbankKennung, UnitSystemManager unitSystemManager, IFallDarstellungen fallDarstellungen=null)
    {
      // Checked first so no state is assigned when the unit manager is missing.
      if (unitSystemManager == null)
      {
        throw new ArgumentNullException(nameof(unitSystemManager));
      }

      this.UnitSystemManager = unitSystemManager;

      // Passing neither exchanger throws NotSupportedException; every other part of the class
      // assumes LinkerTauscher is non-null.
      if (fall1Tauscher == null && fall2Tauscher == null)
      {
        throw new NotSupportedException();
      }
      m_AustrittsAngabeTyp = austrittsAngabeTyp;
      m_FallDarstellungen = fallDarstellungen;
      m_DatenbankKennung = datenbankKennung;
      // The rows are copied into a new list, so later changes to the caller's sequence do not
      // affect the output; the order in this list is the order of the technical data rows.
      m_UnterstützteErgebnisZeilen = new List<ErgebnisZeilenBeschreibung>(unterstützteErgebnisZeilen);
      m_ProjektDaten = projektDaten;
      m_Produkt = produkt;
      EnvironmentMode = mode;

      // With both cases, case 1 goes left and case 2 right. With only one, it always goes left,
      // keeps its own case number for colours and titles, and the right side is null with
      // Fall.undef.
      if (fall1Tauscher != null && fall2Tauscher != null)
      {
        LinkerTauscher = fall1Tauscher;
        LinkerTauscherFall = Fall.Fall1;
        RechterTauscher = fall2Tauscher;
        RechterTauscherFall = Fall.Fall2;
      }
      else if (fall1Tauscher != null)
      {
        LinkerTauscher = fall1Tauscher;
        LinkerTauscherFall = Fall.Fall1;
        RechterTauscher = null;
        RechterTauscherFall = Fall.undef;
      }
      else
      {
        LinkerTauscher = fall2Tauscher;
        LinkerTauscherFall = Fall.Fall2;
        RechterTauscher = null;
        RechterTauscherFall = Fall.undef;
      }

      // Messages are flattened into a list of blocks: a title block followed by one block per
      // message, notes (MeldungsTyp.Hinweis) first and every other type as a warning. Example: one
      // note and two warnings give five blocks: notes title, note, warnings title, warning,
      // warning. An empty list gives no blocks; meldungen itself must not be null.
      m_MeldungsBlöcke = new List<MeldungsBlock>();

      List<Meldung> warnungen = new List<Meldung>();
      List<Meldung> hinweise = new List<Meldung>();

      foreach (Meldung meldung in meldungen)
      {
        if (meldung.Typ == MeldungsTyp.Hinweis)
        {
          hinweise.Add(meldung);
        }
        else
        {
          warnungen.Add(meldung);
        }
      }

      if (hinweise.Count > 0)
      {
        m_MeldungsBlöcke.Add(new MeldungsBlock(true, TextService.Get("Allgemein.Ausdruck.Hinweise")));
        foreach (Meldung hinweis in hinweise)
        {
          m_MeldungsBlöcke.Add(new MeldungsBlock(false, hinweis.Text));
        }
      }

      if (warnungen.Count > 0)
      {
        m_MeldungsBlöcke.Add(new MeldungsBlock(true, TextService.Get("Allgemein.Ausdruck.Warnungen")));
        foreach (Meldung warnung in warnungen)
        {
          m_MeldungsBlöcke.Add(new MeldungsBlock(false, warnung.Text));
        }
      }
    }

    /// <summary>
    /// Default without weeks; passed to UIUtilities.HoleLieferzeit when printing, and subclasses
    /// override it with product-specific values.
    /// </summary>
    protected virtual LieferzeitInWochen StandardLieferzeit
    {
      get { return new LieferzeitInWochen(null, null); }
    }

    protected string Lieferbedingungen
    {
      get
      {
        // Project-specific text when the project marks it as individual; otherwise the
        // customer-specific default for the product, and the payment text returned by the same
        // call is discarded.
        if (m_ProjektDaten.IstLieferbedingungenIndividuell)
        {
          return m_ProjektDaten.Lieferbedingungen;
        }

        Utilities.HoleKundenspezifischeBedingungen(m_Produkt, out string lieferbedingungen, out string zahlungsbedingungen);
        return lieferbedingungen;
      }
    }

    protected string Zahlungsbedingungen
    {
      get
      {
        // Mirrors Lieferbedingungen: the project text when flagged individual, otherwise the
        // customer-specific payment default, discarding the delivery text from the same call.
        if (m_ProjektDaten.IstZahlungsbedingungenIndividuell)
        {
          return m_ProjektDaten.Zahlungsbedingungen;
        }

        Utilities.HoleKundenspezifischeBedingungen(m_Produkt, out string lieferbedingungen, out string zahlungsbedingungen);
        return zahlungsbedingungen;
      }
    }

    /// <summary>
    /// Vertical write position in mm from the top of the layout. SchreibeKopf sets it absolutely;
    /// most Schreibe* helpers advance it by whole or half line heights, and PrintContent rewinds it
    /// to lay out two columns side by side.
    /// </summary>
    protected float CurrentY { get; set; }
    protected ProjektDaten ProjektDaten { get { return m_ProjektDaten; } }
    protected TauscherParameter LinkerTauscherParameter { get { return LinkerTauscher; } }
    protected float Beschriftungsspalte1 { get { return m_Beschriftungsspalte1; } }
    /// <summary>
    /// Draws one printer page: converts the page bounds to mm, switches the Graphics to mm, applies
    /// an optional uniform scale inside a container, lays out in the design coordinate space and
    /// draws the content.
    /// </summary>
    public virtual void Print(PrintPageEventArgs e, PrintAction printAction)
    {
      // PageBounds arrive in hundredths of an inch; they are converted to mm so HoleZoomFaktor can
      // compare them with the design size.
      RectangleF pageBoundsInMillimeters = DruckFunktionen.Zoll100StelRechteckInMillimeterRechteckUmwandeln((RectangleF)e.PageBounds);
      e.Graphics.PageUnit = GraphicsUnit.Millimeter;

      // The container isolates the scale transform; EndContainer undoes it after the content has
      // been drawn.
      GraphicsContainer graphicsContainer = e.Graphics.BeginContainer();
      float zoomFaktor = HoleZoomFaktor(pageBoundsInMillimeters);
      // Factors within 1% of 1 are ignored, so pages that nearly match the design are drawn
      // unscaled.
      if (Math.Abs(zoomFaktor - 1.0F) > 0.01)
      {
        e.Graphics.ScaleTransform(zoomFaktor, zoomFaktor);
      }

      SizeF size = HoleDesignPapierformat();
      // The layout rectangle is the design size at the origin, not the printer bounds, so margins
      // come from the design size and the scale maps the result onto the page.
      PreparePrint(e.Graphics, new RectangleF(0.0F, 0.0F, size.Width, size.Height));

      PrintContent();
      e.Graphics.EndContainer(graphicsContainer);
    }

    /// <summary>
    /// Returns one uniform scale factor that maps the design size onto the printer page.
    /// </summary>
    protected virtual float HoleZoomFaktor(RectangleF pageBoundsInMillimeters)
    {
      SizeF size = HoleDesignPapierformat();
      float breitenzoomFaktor = 1.0F;
      // A dimension is scaled only when the page is more than 3% smaller or in any way larger than
      // the design. Example: a width of 205 mm against 210 mm is above 203.7 mm (97%) and keeps
      // the factor 1.
      if (pageBoundsInMillimeters.Width < size.Width * 0.97F || pageBoundsInMillimeters.Width > size.Width)
      {
        breitenzoomFaktor = pageBoundsInMillimeters.Width / size.Width;
      }

      float hoehenzoomFaktor = 1.0F;
      if (pageBoundsInMillimeters.Height < size.Height * 0.97F || pageBoundsInMillimeters.Height > size.Height)
      {
        hoehenzoomFaktor = pageBoundsInMillimeters.Height / size.Height;
      }

      // The smaller factor keeps the whole layout on the page. Example: a page of 215.9 x 279.4 mm
      // gives width 215.9 / 210 = 1.028 and height 279.4 / 297 = 0.941 (below 288.09), so the
      // result is 0.941.
      return Math.Min(breitenzoomFaktor, hoehenzoomFaktor);
    }

    /// <summary>
    /// Renders the page into an in-memory EMF+ metafile and returns it as Base64 with the format
    /// name "Emf" (a PNG named "Png" where no EMF is recorded). The embedding flag suppresses the
    /// header logos and certificate logos in this output.
    /// </summary>
    public void HoleStringVonBild(out string daten, out string format)
    {
      m_SchreibeEingebettetesDokument = true;
      // Frame in mm used both as the metafile bounds and as the layout rectangle for PreparePrint,
      // so the margins here are computed from this size rather than from HoleDesignPapierformat.
      RectangleF rect = new RectangleF(0.0F, 0.0F, 210.05801F, 296.926F);
      
      float heightPixels210MmInch = 1.0F;
      float widthPixels210MmInch = 1.0F;
      using (Graphics referenceGraphics = Graphics.FromHwnd(IntPtr.Zero))
      {
        heightPixels210MmInch = referenceGraphics.DpiX/25.4F;
        widthPixels210MmInch = referenceGraphics.DpiY/25.4F;
      }

      MemoryStream stream = new MemoryStream();
      Metafile newMetafile;
      // The recording Metafile needs a reference device context; the HDC of a screen Graphics is
      // taken for the constructor and released right after.
      using (Graphics referenceGraphics = Graphics.FromHwndInternal(IntPtr.Zero))
      {
        IntPtr hDC = referenceGraphics.GetHdc();
        // Records GDI+ commands only, with the frame given in millimetres, into the MemoryStream.
        newMetafile = new Metafile(stream, hDC, rect, MetafileFrameUnit.Millimeter, EmfType.EmfPlusOnly);
        referenceGraphics.ReleaseHdc();
      }

      // Commands drawn on this Graphics are recorded into the metafile; leaving the using block
      // disposes it and completes the recording before the stream length is checked below.
      using (Graphics graphics = Graphics.FromImage(newMetafile))
      {
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
        graphics.PageUnit = GraphicsUnit.Millimeter;
        // Clip and white fill cover the whole frame so the recorded page has an opaque background.
        graphics.SetClip(new RectangleF(0.0F, 0.0F, rect.Width, rect.Height));
        graphics.Clear(System.Drawing.Color.White);
        PreparePrint(graphics, rect);
        PrintContent();
      }

      format = ImageFormat.Emf.ToString();
      if (stream.Length == 0)
      {
        // Where GDI+ records no EMF (libgdiplus under Mono) the page is stored as a PNG at 100 dpi:
        // one pixel per 1/100 inch, the unit in which the preview draws it (HoleBildVonString).
        using (var bitmap = new Bitmap((int)(rect.Width / 0.254F), (int)(rect.Height / 0.254F)))
        {
          // At 100 dpi the millimetre page unit maps 1 mm to 100 / 25.4 ≈ 3.94 pixels, so the
          // layout fills the bitmap.
          bitmap.SetResolution(100F, 100F);
          using (Graphics graphics = Graphics.FromImage(bitmap))
          {
            graphics.PageUnit = GraphicsUnit.Millimeter;
            graphics.Clear(System.Drawing.Color.White);
            PreparePrint(graphics, rect);
            PrintContent();
          }
          bitmap.Save(stream, ImageFormat.Png);
        }
        format = ImageFormat.Png.ToString();
      }

      // The Base64 text is taken from the whole stream, which holds either the recorded EMF or the
      // PNG fallback.
      daten = System.Convert.ToBase64String(stream.ToArray());
      stream.Dispose();
      newMetafile.Dispose();
      // Cleared so later Print calls draw the logos again.
      m_SchreibeEingebettetesDokument = false;
    }

    /// <summary>
    /// Reverses HoleStringVonBild: a format equal to "Emf" ignoring case gives a Metafile, any
    /// other format string is decoded as a Bitmap. The MemoryStreams are not disposed because GDI+
    /// images keep reading from their source stream; the caller owns the returned Image. Invalid
    /// Base64 throws from Convert.FromBase64String.
    /// </summary>
    public static Image HoleBildVonString(string daten, string format)
    {
      if (string.Compare(format, "Emf", true) == 0)
      {
        byte[] bytes = System.Convert.FromBase64String(daten);
        MemoryStream mem = new MemoryStream(bytes);
        Metafile metafile = new Metafile(mem);
        return metafile;
      }

      byte[] bytes2 = System.Convert.FromBase64String(daten);
      MemoryStream mem2 = new MemoryStream(bytes2);
      Bitmap bitmap = new Bitmap(mem2);
      return bitmap;
    }

    /// <summary>
    /// Fixed drawing order for one page; every step depends on CurrentY as left by the previous
    /// one.
    /// </summary>
    protected virtual void PrintContent()
    {
      SchreibeKopf();
      SchreibeAllgemeineDaten();
      SchreibeZeile();
      // The table and the right-hand properties and notes begin at the same height: the table is
      // drawn first and its end remembered, the cursor is rewound for the right side, then
      // restored to the table's end so the lower box starts below the table.
      float tabellenStartY = CurrentY;
      SchreibeDatenTabelle();
      float ausgabeHoeheInMillimeter = CurrentY;
      CurrentY = tabellenStartY;
      SchreibeEigenschaften();
      SchreibeProjektHinweise();
      CurrentY = ausgabeHoeheInMillimeter;
      SchreibeZeile();
      // The lower box is drawn when dimensions are shown, when the project has notes or when there
      // are message blocks; otherwise only the footer follows.
      if (!m_ProjektDaten.AbmessungenAusblenden || m_ProjektDaten.HatAlleHinweise() || m_MeldungsBlöcke.Count > 0)
      {
        SchreibeAbmessungenUndMeldungen();
      }

      SchreibeFusszeile();
    }

    /// <summary>
    /// Writes fixed and project notes in the right half, from the centre line plus 1.5 mm up to the
    /// right margin. When both are present they are joined with a line break, fixed notes first;
    /// with no fixed notes only the project notes are written.
    /// </summary>
    protected virtual void SchreibeProjektHinweise()
    {
      if (m_ProjektDaten.HatAlleHinweise() || !string.IsNullOrEmpty(HoleFixeHinweise()))
      {
        float linkerRand = HoleMittelLinieX()+HoleAbstandVonText();
        float rechterRand = HoleRechtenRand();
        string fixeHinweise = HoleFixeHinweise();
        string hinweise = ProjektDaten.AlleProjektHinweise;

        if (!string.IsNullOrEmpty(fixeHinweise) && !string.IsNullOrEmpty(hinweise))
        {
          fixeHinweise = fixeHinweise + Environment.NewLine + hinweise;
        }
        else if (string.IsNullOrEmpty(fixeHinweise))
        {
          fixeHinweise = hinweise;
        }

        SchreibeZeile(0.5F);
        SchreibeZeile(linkerRand, TextTyp.Überschrift, TextService.Get("frmProjektDaten.lblHinweise.Text"));
        // Null label and label width 0: the text starts at linkerRand, wraps at rechterRand, and
        // neueZeile adds half a line after it.
        SchreibeSpalte(linkerRand, null, fixeHinweise, true, 0.0F, rechterRand);
      }
    }
    /// <summary>
    /// Default has no fixed notes; subclasses return product-specific text.
    /// </summary>
    protected virtual string HoleFixeHinweise() { return null; }
    /// <summary>
    /// Lays out the framed lower box: subclass dimensions and an image on the right, certificate
    /// logos at its top edge and the message blocks in one or two columns. Column split and image
    /// height are computed from the blocks' measured heights before anything is placed.
    /// </summary>
    private void SchreibeAbmessungenUndMeldungen()
    {
      float startY = CurrentY;
      float ausgabeHoeheInMillimeter = 0.0F;
      // x where the second case column starts; the image area and the second message column both
      // start from here.
      float zweiteSpalteX = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
      float linkerRandX = HoleLinkenRand() - 1f;
      float rechterRand = HoleRechtenRand() + 1f;
      float obererRandY = CurrentY;
      float unterenRand = HoleUnterenRand();
      // The frame runs from the current cursor to the bottom margin; ZeichneRand widens it by 1.5
      // mm above and below.
      ZeichneRand(linkerRandX, rechterRand, obererRandY, unterenRand);
      float bildSpalteX = zweiteSpalteX - AbstandZwischenFall;

      float meldungenStartY = CurrentY;
      bool zertifikatsInformationenAusgeben = HatAusgabeZertifikate();

      // Subclass dimensions advance the cursor and the messages start below them. With dimensions
      // hidden, messages start below the space reserved for the 10 mm certificate row when
      // certificates are printed.
      if (!m_ProjektDaten.AbmessungenAusblenden)
      {
        SchreibeAbmessungen();
        meldungenStartY = CurrentY;
      }
      else
      {
        if (zertifikatsInformationenAusgeben)
        {
          meldungenStartY += HoleZertifikatHöheInMillimeter() + HoleAbstandVonText();
        }
      }

      // By default every block goes into the first column. Only when dimensions are shown is the
      // first column limited to the height between the first message line and the bottom margin
      // and to the width up to 4 mm before the second case column.
      int meldungBlockIndex = m_MeldungsBlöcke.Count;

      if (!m_ProjektDaten.AbmessungenAusblenden)
      {
        float minimalBenötigteHöhe;
        float meldungenObenY = meldungenStartY + DruckFunktionen.LineHightInMillimeters;
        float rechteBreite = m_ProjektDaten.AbmessungenAusblenden ? HoleRechtenRand() : zweiteSpalteX - 4.0F;
        meldungBlockIndex = AnzahlMeldungsblöckeInSpalte(0, new SizeF(rechteBreite - m_Beschriftungsspalte1, unterenRand - meldungenObenY), out minimalBenötigteHöhe);
      }

      // Blocks that did not fit into the first column go into a second column to the right.
      bool zweiteMeldungsSpalteZeichnen = m_MeldungsBlöcke.Count > meldungBlockIndex;
      float ausgabeHoeheInMillimeter2 = meldungenStartY + DruckFunktionen.LineHightInMillimeters;
      if (zweiteMeldungsSpalteZeichnen)
      {
        float linkeBreite = zweiteSpalteX + HoleAbstandVonText();
        float rechteBreite = HoleRechtenRand();
        float minimalBenötigteHöhe;
        // Height 0 removes the limit, so this call counts all remaining blocks and returns their
        // total height. The second column is bottom-aligned by starting it that far above the
        // bottom margin; example: bottom margin 282 mm and 20 mm of blocks give a start at 262 mm.
        AnzahlMeldungsblöckeInSpalte(meldungBlockIndex, new SizeF(rechteBreite - linkeBreite, 0), out minimalBenötigteHöhe);
        ausgabeHoeheInMillimeter2 = unterenRand - minimalBenötigteHöhe;
      }

      if (!m_ProjektDaten.AbmessungenAusblenden)
      {
        Image image = HoleBild();
        SizeF bildGrösseInMillimeterQuelle = UIUtilities.HoleBildGrösseInMillimeter(image);
        // ausgabeHoeheInMillimeter stays 0 in this method, so the image may use the height from
        // startY down to the top of the second message column, or down to the bottom margin when
        // there is no second column.
        float verfügbareBildHöhe = zweiteMeldungsSpalteZeichnen ? ausgabeHoeheInMillimeter2 - startY - 3.0F*ausgabeHoeheInMillimeter : unterenRand - startY - 2.0F * ausgabeHoeheInMillimeter;
        // Unless the subclass allows the image to share the certificate area, the 10 mm
        // certificate row is taken from the available height and the image is moved down by the
        // same amount.
        bool verwendeZertifikatsBereichFürBild = zertifikatsInformationenAusgeben && !ZertifikatBereichFürBildVerwenden();
        if (verwendeZertifikatsBereichFürBild)
        {
          verfügbareBildHöhe -= HoleZertifikatHöheInMillimeter();
        }

        string bildHinweis = HoleBildHinweis();
        // A caption reserves three line heights below the image.
        float bildHinweisHöhe = string.IsNullOrEmpty(bildHinweis) ? 0 : 3.0f * DruckFunktionen.LineHightInMillimeters;
        verfügbareBildHöhe -= bildHinweisHöhe;

        // With 10 mm or less of free height neither the image nor its caption is drawn.
        const float MindestBildHoehe = 10;
        if (verfügbareBildHöhe > MindestBildHoehe)
        {
          SizeF bildGrösseInMillimeterZiel;
          PointF bildPosition;
          // HoleRechteckFürBild fits the source size into a box from the image column to the right
          // margin; the returned position is relative to that box and is shifted here into page
          // coordinates, plus the subclass's horizontal offset.
          UIUtilities.HoleRechteckFürBild(bildGrösseInMillimeterQuelle, new SizeF(HoleRechtenRand() - bildSpalteX - 2.0F * ausgabeHoeheInMillimeter, verfügbareBildHöhe), out bildGrösseInMillimeterZiel, out bildPosition);
          bildPosition = new PointF(bildPosition.X + bildSpalteX + ausgabeHoeheInMillimeter + BreitenOffsetFürBildInMillimeter(), bildPosition.Y + startY + ausgabeHoeheInMillimeter + (verwendeZertifikatsBereichFürBild ? HoleZertifikatHöheInMillimeter() : 0.0F));

          if (image != null)
          {
            // Quality settings change only between Save and Restore, so later text drawing keeps
            // the previous settings.
            var state = m_CurrentGraphics.Save();
            m_CurrentGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            m_CurrentGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            m_CurrentGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Drawn unscaled when the fitted size equals the image's own Size, otherwise stretched
            // into the target rectangle in mm.
            if (bildGrösseInMillimeterZiel == image.Size)
            {
              m_CurrentGraphics.DrawImageUnscaled(image, new Point((int) bildPosition.X, (int) bildPosition.Y));
            }
            else
            {
              m_CurrentGraphics.DrawImage(image, new RectangleF(bildPosition, bildGrösseInMillimeterZiel));
            }
            m_CurrentGraphics.Restore(state);

            if (!string.IsNullOrEmpty(bildHinweis))
            {
              // The caption is 55 mm wide, flush with the right margin and placed at the image's
              // bottom edge; it uses an explicit y, so CurrentY is not moved.
              const float hinweisBreite = 55.0f;
              float oben = bildPosition.Y + bildGrösseInMillimeterZiel.Height;
              float rechts = HoleRechtenRand() - hinweisBreite;
              SchreibeZeile(rechts, oben, rechts + hinweisBreite, TextTyp.StandardRot, bildHinweis);
            }
          }
        }
      }

      // Logos are placed at the top of the box, independent of where the messages start.
      MaleZertifikate(startY);
      if (m_MeldungsBlöcke.Count > 0)
      {
        float meldungsX = m_Beschriftungsspalte1;
        // Right limit of the first message column: the right margin when dimensions are hidden and
        // all blocks fit one column, the image column when dimensions are shown with one column,
        // and otherwise just before the second column.
        float meldungsXMax = m_ProjektDaten.AbmessungenAusblenden && !zweiteMeldungsSpalteZeichnen ? HoleRechtenRand() : !zweiteMeldungsSpalteZeichnen ? bildSpalteX : zweiteSpalteX - m_Beschriftungsspalte1 - HoleAbstandVonText();

        CurrentY = meldungenStartY;
        for (int i = 0; i < m_MeldungsBlöcke.Count; i++)
        {
          // Once the loop reaches the first block that did not fit, the cursor jumps to the
          // bottom-aligned second column.
          if (i == meldungBlockIndex)
          {
            CurrentY = ausgabeHoeheInMillimeter2;
            meldungsX = zweiteSpalteX + HoleAbstandVonText();
            meldungsXMax = HoleRechtenRand();
          }
          MeldungsBlock meldungsBlock = m_MeldungsBlöcke[i];
          int zeilenAnzahl = DruckFunktionen.SchreibeText(m_CurrentGraphics, meldungsX, CurrentY, meldungsBlock.IstTitel ? TextTyp.Überschrift : TextTyp.Standard, meldungsBlock.Text, meldungsXMax);
          CurrentY += zeilenAnzahl * DruckFunktionen.LineHightInMillimeters;
          // Half a line after each message (not after titles); AnzahlMeldungsblöckeInSpalte adds
          // the same gap, so measured and drawn heights agree.
          if (!meldungsBlock.IstTitel)
          {
            SchreibeZeile(0.5F);
          }
        }
      }
    }

    /// <summary>
    /// Counts, from startMeldungsblockIndex, how many blocks fit into vorhandenerPlatz.Height,
    /// adding half a line before each block whose predecessor is not a title. Height 0 disables the
    /// limit. benötigteHöhe receives the total only when all blocks fit; when counting stops early
    /// it stays 0. Example with line height L: title L, 2-line message 2L, then a 1-line message
    /// 0.5L + L sums to 4.5L; with 4L of space the result is 2.
    /// </summary>
    private int AnzahlMeldungsblöckeInSpalte(int startMeldungsblockIndex, SizeF vorhandenerPlatz, out float benötigteHöhe)
    {
      float height = 0.0f;
      int result = 0;
      benötigteHöhe = 0.0f;
      for (int i = startMeldungsblockIndex; i < m_MeldungsBlöcke.Count; i++)
      {
        MeldungsBlock meldungsBlock = m_MeldungsBlöcke[i];
        if (i != startMeldungsblockIndex && !m_MeldungsBlöcke[i - 1].IstTitel)
        {
          height += 0.5F * DruckFunktionen.LineHightInMillimeters;
        }

        height += MeldungsBlockHöheInMillimeters(vorhandenerPlatz.Width, meldungsBlock.Text);
        if (height > vorhandenerPlatz.Height && !(vorhandenerPlatz.Height == 0.0f))
        {
          return result;
        }

        result++;
      }

      benötigteHöhe = height;
      return result;
    }

    /// <summary>
    /// Height of one block when wrapped to breite: the line count SchreibeText returns for the text
    /// at the origin, times the line height.
    /// </summary>
    private float MeldungsBlockHöheInMillimeters(float breite, string warnungText)
    {
      int zeilenAnzahl = DruckFunktionen.SchreibeText(m_CurrentGraphics, 0f, 0f, TextTyp.Standard, warnungText, breite, TextAusrichtung.Links, false, true);
      return (float)zeilenAnzahl * DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Draws certificate logos from right to left, starting 1.5 mm inside the right margin at
    /// lineStartY; each logo is fitted into a 100 x 10 mm box and the next one is placed 1.5 mm to
    /// the left of it. In AHRI mode only the AHRI logo can appear, otherwise only the other three.
    /// </summary>
    private void MaleZertifikate(float lineStartY)
    {
      if (m_SchreibeEingebettetesDokument)
      {
        return;
      }

      bool zertifikatsInformationenAusgeben = HatAusgabeZertifikate();
      bool ahri = EnvironmentMode == EnvironmentMode.AHRI;
      if (!zertifikatsInformationenAusgeben)
      {
        return;
      }

      float rechteKante = HoleRechtenRand() - HoleAbstandVonText();
      if (HoleIstEuroventZertifiziert() && !ahri)
      {
        var euroventGrösse = UIUtilities.HoleBildGrösseInMillimeter(Resources.EuroventCertification);
        UIUtilities.HoleRechteckFürBild(euroventGrösse, new SizeF(100F, HoleZertifikatHöheInMillimeter()), out euroventGrösse, out _);
        m_CurrentGraphics.DrawImage(Resources.EuroventCertification, rechteKante-euroventGrösse.Width, lineStartY, euroventGrösse.Width, euroventGrösse.Height);
        rechteKante -= euroventGrösse.Width + HoleAbstandVonText();
      }

      if (HoleIstTüvZertifiziert() && !ahri)
      {
        var tuevGrösse = UIUtilities.HoleBildGrösseInMillimeter(Resources.Tuev);
        UIUtilities.HoleRechteckFürBild(tuevGrösse, new SizeF(100F, HoleZertifikatHöheInMillimeter()), out tuevGrösse, out _);
        m_CurrentGraphics.DrawImage(Resources.Tuev, rechteKante - tuevGrösse.Width, lineStartY, tuevGrösse.Width, tuevGrösse.Height);
        rechteKante -= tuevGrösse.Width + HoleAbstandVonText();
      }

      if (HoleIstHygZertifiziert() && !ahri)
      {
        var hygGrösse = UIUtilities.HoleBildGrösseInMillimeter(Resources.HygZertifikat);
        UIUtilities.HoleRechteckFürBild(hygGrösse, new SizeF(100F, HoleZertifikatHöheInMillimeter()), out hygGrösse, out _);
        float hygX = rechteKante - hygGrösse.Width;
        m_CurrentGraphics.DrawImage(Resources.HygZertifikat, hygX, lineStartY, hygGrösse.Width, hygGrösse.Height);
        rechteKante -= hygGrösse.Width + HoleAbstandVonText();
      }

      if (HoleIstAhriZertifiziert() && ahri)
      {
        var ahriGrösse = UIUtilities.HoleBildGrösseInMillimeter(Resources.AHRI_Zertifikat);
        UIUtilities.HoleRechteckFürBild(ahriGrösse, new SizeF(100F, HoleZertifikatHöheInMillimeter()), out ahriGrösse, out _);
        float ahriX = rechteKante - ahriGrösse.Width;
        m_CurrentGraphics.DrawImage(Resources.AHRI_Zertifikat, ahriX, lineStartY, ahriGrösse.Width, ahriGrösse.Height);
      }
    }

    /// <summary>
    /// Hooks for subclasses; by default there is no image, caption, dimensions or properties, and
    /// the image does not use the certificate area.
    /// </summary>
    protected virtual Image HoleBild() { return null; }
    protected virtual string HoleBildHinweis() { return null; }
    protected virtual void SchreibeAbmessungen() { }
    protected virtual void SchreibeEigenschaften() { }
    protected virtual bool ZertifikatBereichFürBildVerwenden() { return false; }
    
    protected virtual float BreitenOffsetFürBildInMillimeter() { return 0.0F; }

    /// <summary>
    /// Must run before any drawing. The label column 1 is set before column 2 because
    /// HoleWertSpalteStart reads it. Example for a page starting at x = 0: column 1 = 0 + 15 - 2 -
    /// L = 13 - L, column 2 = column 1 + 45 + 36 = column 1 + 81.
    /// </summary>
    protected virtual void PreparePrint(Graphics graphics, RectangleF pageBoundsInMillimeters)
    {
      graphics.PageUnit = GraphicsUnit.Millimeter;
      m_CurrentGraphics = graphics;
      m_CurrentMarginBoundsInMillimeters = pageBoundsInMillimeters;
      m_Beschriftungsspalte1 = HoleLinkenRand();
      m_Beschriftungsspalte2 = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;
    }

    /// <summary>
    /// Advances exactly one line regardless of how the text is drawn.
    /// </summary>
    protected void SchreibeZeile(float x, TextTyp textTyp, string text)
    {
      DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, textTyp, text);
      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Wraps at maxX and advances by the number of lines SchreibeText reports, e.g. three lines for
    /// a text that wraps twice.
    /// </summary>
    protected void SchreibeZeile(float x, float maxX, TextTyp textTyp, string text)
    {
      int zeilenAnzahl = DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, textTyp, text, maxX);
      CurrentY += DruckFunktionen.LineHightInMillimeters*zeilenAnzahl;
    }

    /// <summary>
    /// Draws at an explicit y and leaves CurrentY unchanged.
    /// </summary>
    protected void SchreibeZeile(float x, float y, float maxX, TextTyp textTyp, string text)
    {
      DruckFunktionen.SchreibeText(m_CurrentGraphics, x, y, textTyp, text, maxX);
    }

    protected void SchreibeZeile()
    {
      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Unlike SchreibeZeile(float), paints the case backgrounds over the gap so the coloured
    /// columns stay continuous.
    /// </summary>
    protected void SchreibeTabellenZeile(float zeilen)
    {
      MaleFallHintergrund(zeilen);
      CurrentY += zeilen * DruckFunktionen.LineHightInMillimeters;
    }

    protected void SchreibeZeile(float zeilen)
    {
      CurrentY += zeilen * DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// The label width reaches exactly to the value column, so the value aligns with the table
    /// values.
    /// </summary>
    protected void SchreibeSpalte1(string bezeichnung, string wert, bool neueZeile)
    {
      SchreibeSpalte(m_Beschriftungsspalte1, bezeichnung, wert, neueZeile, HoleWertSpalteStart() - m_Beschriftungsspalte1);
    }

    /// <summary>
    /// Left half of the general data: 15 mm label width and an ellipsis-clipped value ending 1 mm
    /// before the right column. Callers pass neueZeile false and let the paired
    /// SchreibeAllgemeinSpalte2 call advance the cursor.
    /// </summary>
    protected void SchreibeAllgemeinSpalte1(string bezeichnung, string wert, bool neueZeile)
    {
      SchreibeSpalte(m_Beschriftungsspalte1, bezeichnung, wert, neueZeile, 15F, m_Beschriftungsspalte2-1, true);
    }

    /// <summary>
    /// Right half: 35 mm label width, value clipped with an ellipsis 1 mm before the right margin.
    /// </summary>
    protected void SchreibeAllgemeinSpalte2(string bezeichnung, string wert, bool neueZeile)
    {
      float maxX = HoleRechtenRand() - 1f;
      SchreibeSpalte(m_Beschriftungsspalte2, bezeichnung, wert, neueZeile, TauscherDrucker.BeschriftungsspaltenBreite, maxX, true);
    }

    protected void SchreibeSpalte(float x, string bezeichnung, string wert, bool neueZeile, float beschriftungsbreite)
    {
      SchreibeSpalte(x, bezeichnung, wert, neueZeile, beschriftungsbreite, null);
    }

    protected void SchreibeSpalte(float x, string bezeichnung, string wert, bool neueZeile, float beschriftungsbreite, float? maxX)
    {
      SchreibeSpalte(x, bezeichnung, wert, neueZeile, beschriftungsbreite, maxX, false);
    }

    /// <summary>
    /// Draws an optional label at x and its value at x + beschriftungsbreite in the coloured style,
    /// wrapped at maxX when given.
    /// </summary>
    protected void SchreibeSpalte(float x, string bezeichnung, string wert, bool neueZeile, float beschriftungsbreite, float? maxX, bool ellipsis)
    {
      if (!string.IsNullOrEmpty(bezeichnung))
      {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Standard, bezeichnung);
      }

      float wertX = x + beschriftungsbreite;
      // Width 0 puts the value on the line below a non-empty label.
      if (beschriftungsbreite == 0.0f && !string.IsNullOrEmpty(bezeichnung))
      {
        CurrentY += DruckFunktionen.LineHightInMillimeters;
      }

      // Empty values print as "---", so callers that want a blank pass a single space.
      if (string.IsNullOrEmpty(wert))
      {        
        wert = "---";
      }

      float zeilen = 1f;
      if (!string.IsNullOrEmpty(wert))
      {
        zeilen = DruckFunktionen.SchreibeText(m_CurrentGraphics, wertX, CurrentY, TextTyp.Farbig, wert, maxX, TextAusrichtung.Links, ellipsis, false);
      }

      // Advances by the value's line count; width 0 adds half a line. Example: width 0, label
      // present, value on 2 lines: 1 line for the label, then 2.5 lines.
      if (neueZeile)
      {
        if (beschriftungsbreite == 0f)
        {
          zeilen += 0.5f;
        }

        CurrentY += DruckFunktionen.LineHightInMillimeters * zeilen;
      }
    }

    /// <summary>
    /// Draws a rectangle from four lines, 1.5 mm above yTop and 1.5 mm below yBottom, so content
    /// written between those positions has a small gap to the frame.
    /// </summary>
    protected void ZeichneRand(float xLeft, float xRight, float yTop, float yBottom)
    {
      yTop -= HoleAbstandVonText();
      yBottom += HoleAbstandVonText();
      using (Pen pen = HoleStiftFürRand())
      {
        m_CurrentGraphics.DrawLine(pen, new PointF(xLeft, yTop), new PointF(xRight, yTop));
        m_CurrentGraphics.DrawLine(pen, new PointF(xLeft, yTop), new PointF(xLeft, yBottom));
        m_CurrentGraphics.DrawLine(pen, new PointF(xRight, yTop), new PointF(xRight, yBottom));
        m_CurrentGraphics.DrawLine(pen, new PointF(xLeft, yBottom), new PointF(xRight, yBottom));
      }
    }

    /// <summary>
    /// Writes an environment block (height with ambient pressure in parentheses, differential
    /// pressure) and the calculation method, each headed by a title, with a 33 mm label column and
    /// values clipped at maxX.
    /// </summary>
    protected void SchreibeUmgebungUndBerechnungsmethode(float x, float maxX, double level, double umgebungsDruck, double differenzDruck, AllgemeineTypen.VolumenstromTyp volumenstromTyp)
    {
      string höheText = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.HeightAboveSeaLevel, level, true) + " (" + UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.AirPressure, umgebungsDruck, true) + ")";
      string differenzDruckText = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureDifference, differenzDruck, true);
      SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Umgebung"));
      SchreibeSpalte(x, TextService.Get("Allgemein.Ausdruck.HöheÜberMeer"), höheText, true, 33f, maxX);
      // The differential pressure label spans two rows; the first row's value is a single space so
      // no "---" placeholder appears beside it.
      SchreibeSpalte(x, TextService.Get("Allgemein.Ausdruck.Differenzdruck1"), " ", true, 33f, maxX);
      SchreibeSpalte(x, TextService.Get("Allgemein.Ausdruck.Differenzdruck2"), differenzDruckText, true, 33f, maxX);
      SchreibeZeile(0.5f);
      SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Berechnungsmethode"));
      // Null label with width 0: the method text starts at x itself and is followed by half a
      // line.
      SchreibeSpalte(x, null, UIUtilities.HoleBerechnungsMethode(UnitSystemManager, volumenstromTyp), true, 0f, maxX);
    }

    protected float HoleAbstandVonText()
    {
      return 1.5f;
    }

    /// <summary>
    /// A new 0.2 mm black pen on each call; callers dispose it with using.
    /// </summary>
    protected static Pen HoleStiftFürRand()
    {
      return new Pen(Brushes.Black, 0.2f);
    }

    public virtual float HoleOberenRand()
    {
      // Top margin: page top plus RandInMillimeter.
      return m_CurrentMarginBoundsInMillimeters.Top + RandInMillimeter;
    }

    protected virtual float HoleUnterenRand()
    {
      float bottom = m_CurrentMarginBoundsInMillimeters.Bottom;
      return bottom - RandInMillimeter;
    }

    protected virtual float HoleRechtenRand()
    {
      float right = m_CurrentMarginBoundsInMillimeters.Right;
      // The right edge stays one line height further inside than the margin; the footer is drawn
      // rotated in that strip.
      return right - RandInMillimeter - DruckFunktionen.LineHightInMillimeters;
    }

    public virtual float HoleLinkenRand()
    {
      float left = m_CurrentMarginBoundsInMillimeters.Left;
      // Example with a page left edge of 0 and the default margin: 0 + 15 - 2 - L = 13 - L.
      return left + RandInMillimeter - 2f - DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Writes the application name with version, the database identifier and the sales factor in
    /// grey, rotated by -90 degrees around the bottom of the right margin, so the text runs upward
    /// along the right edge; Save and Restore undo the transform.
    /// </summary>
    protected void SchreibeFusszeile()
    {
      string datenbankName = UIUtilities.HoleApplikationsNameMitVersion(EnvironmentMode);
      string datenbankKennung = m_DatenbankKennung;
      string verkaufsFaktor = HoleVerkaufsFaktor();
      string fusszeilenText = datenbankName + "           " + datenbankKennung + " " + verkaufsFaktor;
      var state = m_CurrentGraphics.Save();
      m_CurrentGraphics.TranslateTransform(HoleRechtenRand() + 1f, HoleUnterenRand());
      m_CurrentGraphics.RotateTransform(-90f);
      m_CurrentGraphics.DrawString(fusszeilenText, DruckFunktionen.HoleFont(TextTyp.Standard), Brushes.Gray, 0f, 0f);
      m_CurrentGraphics.Restore(state);
    }

    /// <summary>
    /// Returns "V" followed by ten times the configured factor in invariant format, only when a
    /// factor above 0 is set and the project has no positive alternative price. Example: factor
    /// 1.25 gives "V12.5"; otherwise the result is an empty string.
    /// </summary>
    private string HoleVerkaufsFaktor()
    {
      if (ProjektDaten != null && ProjektDaten.AlternativPreis <= 0.0 && AllgemeineParameter.Einstellungen.Faktor > 0.0)
      {
        double faktor = AllgemeineParameter.Einstellungen.Faktor * 10.0;
        return "V" + faktor.ToString(CultureInfo.InvariantCulture);
      }

      return "";
    }

    /// <summary>
    /// Draws the letterhead in a 25 mm band and then places the cursor below it. A Logo.jpg found
    /// by SucheBriefKopfBild is drawn at its own size, right-aligned, 5 mm above the top; otherwise
    /// two built-in bitmaps are scaled to 17 mm height, one at the left margin and one at the
    /// right.
    /// </summary>
    protected void SchreibeKopf()
    {
      float obenY = 0f;
      float kopfHöhe = 25F;
      float logoHöhe = kopfHöhe - 8f;
      if (!m_SchreibeEingebettetesDokument)
      {
        var image = SucheBriefKopfBild();
        if (image != null)
        {
          SizeF briefKopfGrösse = UIUtilities.HoleBildGrösseInMillimeter(image);
          PointF briefKopfPosition = new PointF(HoleRechtenRand() - briefKopfGrösse.Width + HoleAbstandVonText(), obenY - 5.0f);
          m_CurrentGraphics.DrawImage(image, briefKopfPosition.X, briefKopfPosition.Y);
        }
        else
        {
          Bitmap logoAdresseBitmap = Resources.ausdruck_adresse;
          // Width follows the aspect ratio: a 340 x 100 pixel bitmap becomes 17 / 100 * 340 = 57.8
          // mm wide.
          SizeF adressGrösse = new SizeF(logoHöhe / logoAdresseBitmap.Height * logoAdresseBitmap.Width, logoHöhe);
          PointF adressPosition = new PointF(HoleLinkenRand() - 1f, obenY + 5.0f);
          m_CurrentGraphics.DrawImage(logoAdresseBitmap, new RectangleF(adressPosition.X, adressPosition.Y, adressGrösse.Width, adressGrösse.Height));
          Bitmap logoEvbetoBitmap = Resources.ausdruck_logo;
          SizeF logoGrösse = new SizeF(logoHöhe / logoEvbetoBitmap.Height * logoEvbetoBitmap.Width, logoHöhe);
          PointF logoPosition = new PointF(HoleRechtenRand() - logoGrösse.Width + HoleAbstandVonText() - 0.3F, obenY + 5.0f);
          m_CurrentGraphics.DrawImage(logoEvbetoBitmap, new RectangleF(logoPosition.X, logoPosition.Y, logoGrösse.Width, logoGrösse.Height));
        }
      }

      // Set even when no logo is drawn, so the embedded output keeps the same layout below the
      // header.
      CurrentY = kopfHöhe + obenY;
    }

    /// <summary>
    /// Looks for Logo.jpg in the database folder; a missing folder or file and any exception while
    /// loading all give null.
    /// </summary>
    private Bitmap SucheBriefKopfBild()
    {
      try
      {
        if (!string.IsNullOrEmpty(AllgemeineParameter.DatenbankPfad) && Directory.Exists(AllgemeineParameter.DatenbankPfad))
        {
          string path = Path.Combine(AllgemeineParameter.DatenbankPfad, "Logo.jpg");
          if (File.Exists(path))
          {
            return new Bitmap(path);
          }
        }
      }
      catch (Exception)
      {
        // Kann verschiedene Ausnahmen werfen => einfach alle ignorieren und null zurück geben.
      }

      return null;
    }

    /// <summary>
    /// In AHRI mode only the AHRI flag counts; otherwise any of the Eurovent, TÜV or hygiene flags.
    /// </summary>
    private bool HatAusgabeZertifikate()
    {
      if (EnvironmentMode == EnvironmentMode.AHRI)
      {
        if (HoleIstAhriZertifiziert())
        {
          return true;
        }
        return false;
      }
      return (HoleIstEuroventZertifiziert() || HoleIstTüvZertifiziert() || HoleIstHygZertifiziert());
    }
    
    protected virtual bool HoleIstEuroventZertifiziert() { return false; }
    protected virtual bool HoleIstHygZertifiziert() { return false; }

    protected virtual bool HoleIstAhriZertifiziert() { return false; }

    /// <summary>
    /// By default a TÜV logo is printed whenever the Eurovent flag is set.
    /// </summary>
    protected virtual bool HoleIstTüvZertifiziert()
    {
      return HoleIstEuroventZertifiziert();
    }
    protected virtual bool AustrittsmasseImmerAusgeben() { return false; }

    /// <summary>
    /// Writes the framed general block: product and type headings on the left, reference, contacts,
    /// validity, delivery and payment terms and price on the right, customer and project lines on
    /// the left. Each left-column call leaves the cursor in place and the following right-column
    /// call advances it.
    /// </summary>
    protected void SchreibeAllgemeineDaten()
    {
      string produkt;
      string typ;
      string preisMitWährung;
      string totalPreis;
      HoleAllgemeineDaten(out produkt, out typ, out preisMitWährung, out totalPreis);
      SchreibeZeile();
      float startY = CurrentY;
      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Überschrift, produkt);
      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2, CurrentY, TextTyp.Standard, TextService.Get("Allgemein.Ausdruck.Referenz"));
      float maxX = HoleRechtenRand() - 1f;
      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, m_ProjektDaten.Referenz, maxX, TextAusrichtung.Links, true);
      SchreibeZeile(1f);
      DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Überschrift, typ);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.EvbetoSachbearbeiter"), m_ProjektDaten.SachbearbeiterEvbeto, true);
      SchreibeZeile(0.5f);
      SchreibeAllgemeinSpalte1(TextService.Get("Allgemein.Ausdruck.Kunde"), m_ProjektDaten.Kunde, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Gültigkeit"), string.Format(TextService.Get("Allgemein.Ausdruck.Monate"), m_ProjektDaten.GültigkeitInMonate.ToString()), true);
      SchreibeAllgemeinSpalte1("", m_ProjektDaten.SachbearbeiterKunde, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Lieferzeit"), UIUtilities.HoleLieferzeit(m_ProjektDaten, this.StandardLieferzeit), true);
      SchreibeAllgemeinSpalte1(TextService.Get("Allgemein.Ausdruck.Projekt"), m_ProjektDaten.Projekt, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Lieferbedingungen"), this.Lieferbedingungen, true);
      SchreibeAllgemeinSpalte1("", m_ProjektDaten.Beschreibung, false);
      SchreibeAllgemeinSpalte2(TextService.Get("Allgemein.Ausdruck.Zahlungsbedingungen"), this.Zahlungsbedingungen, true);
      SchreibeZeile(0.5f);      
      
      // When prices are hidden, the price label still appears but the value is the request-price
      // text, and the total price further down is skipped.
      if (!m_ProjektDaten.PreisAusblenden)
      {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2, CurrentY, TextTyp.Standard, TextService.Get("Allgemein.Ausdruck.Preis"));
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, preisMitWährung);
      }
      else
      {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2, CurrentY, TextTyp.Standard, TextService.Get("Allgemein.Ausdruck.Preis"));
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, TextService.Get("Allgemein.Ausdruck.PreisAnfragen"));
      }
      
      // The date is the current date in the current culture's short format.
      SchreibeAllgemeinSpalte1(TextService.Get("Allgemein.Ausdruck.Datum"), DateTime.Now.ToShortDateString(), true);
      if (!string.IsNullOrEmpty(totalPreis) && !m_ProjektDaten.PreisAusblenden)
      {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte2 + BeschriftungsspaltenBreite, CurrentY, TextTyp.FarbigeÜberschrift, totalPreis);
        SchreibeZeile(1f);
      }

      // The frame spans from the first content line to the cursor after the last row.
      float xLeft = HoleLinkenRand() - 1f;
      float xRight = HoleRechtenRand() + 1f;
      float yTop = startY;
      float yBottom = CurrentY;
      ZeichneRand(xLeft, xRight, yTop, yBottom);
    }

    /// <summary>
    /// Defaults when a subclass does not supply product data; a null total price suppresses the
    /// total row.
    /// </summary>
    protected virtual void HoleAllgemeineDaten(out string produkt, out string typ, out string preisMitWährung, out string totalPreis)
    {
      produkt = "Unbekannt";
      typ = "Unbekannt";
      preisMitWährung = "Unbekannt";
      totalPreis = null;
    }

    protected string ConvertLengthToDisplayText(double defaultValue, int extraPrecision=0)
    {
      return UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, defaultValue, true, extraPrecision);
    }

    /// <summary>
    /// Value columns start 45 mm right of the label column.
    /// </summary>
    protected float HoleWertSpalteStart()
    {
      return m_Beschriftungsspalte1 + 45f;
    }

    protected float HoleMittelLinieX()
    {
      // Example: value start S gives S + 64 + 4 + 1.5 = S + 69.5, i.e. 1.5 mm right of the second
      // case's end.
      return HoleWertSpalteStart() + 2F * FallSpaltenbreite + AbstandZwischenFall + HoleAbstandVonText();
    }

    /// <summary>
    /// Writes tightness, optionally net supply air volume and pressure loss increase rows for both
    /// cases; for a missing right exchanger the values are null and nothing is printed in its
    /// columns.
    /// </summary>
    protected void SchreibeDichtheitsDaten(bool mitDruckverlustErhöhung)
    {
      string fall1DruckverlusterhöhungWert;
      string fall1DichtigkeitsWert;
      string fall1NettoZuluftvolumen;
      HoleDichtheitsWerteFürTauscher(LinkerTauscher, out fall1DruckverlusterhöhungWert, out fall1DichtigkeitsWert, out fall1NettoZuluftvolumen);

      string fall2DruckverlusterhöhungWert;
      string fall2DichtigkeitsWert;
      string fall2NettoZuluftvolumen;
      HoleDichtheitsWerteFürTauscher(RechterTauscher, out fall2DruckverlusterhöhungWert, out fall2DichtigkeitsWert, out fall2NettoZuluftvolumen);      

      string dichtigkeitBeschriftung = TextService.Get("Allgemein.Ausdruck.Dichtigkeit");

      SchreibeTabellenZeileMitText(dichtigkeitBeschriftung, fall1DichtigkeitsWert, null, fall2DichtigkeitsWert, null, ErgebnisZeilenTyp.WertProFall);

      // The net supply air row is written only when there is no header row, i.e. in AHRI mode or
      // with IP units.
      if (!IstMitKopfZeile())
      {
        string nettoZuluftvolumenBeschriftung = TextService.Get("Allgemein.Ausdruck.NettoZuluftVolumen") + " [" + UnitSystemManager.GetUnit(PhysicalQuantityType.StandardAirVolume) + "]";
        SchreibeTabellenZeileMitText(nettoZuluftvolumenBeschriftung, fall1NettoZuluftvolumen, null, fall2NettoZuluftvolumen, null, ErgebnisZeilenTyp.WertProFall);
      }

      if (mitDruckverlustErhöhung)
      {
        string druckverlustErhöhungBeschriftung = TextService.Get("Allgemein.Ausdruck.Druckverlusterhöhung") + " [%]";
        SchreibeTabellenZeileMitText(druckverlustErhöhungBeschriftung, fall1DruckverlusterhöhungWert, null, fall2DruckverlusterhöhungWert, null, ErgebnisZeilenTyp.WertProFall);
      }
    }

    /// <summary>
    /// Formats the tightness values of one exchanger's outdoor-air result: increase as percent with
    /// one decimal plus the absolute value in parentheses, tightness as "EATR / OACF" with one and
    /// two decimals, net volume without unit. A null exchanger yields three nulls.
    /// </summary>
    private void HoleDichtheitsWerteFürTauscher(TauscherParameter tauscher, out string druckverlusterhöhungWert, out string dichtigkeitsWert, out string nettoZuluftVolumen)
    {
      if (tauscher != null)
      {
        string prozentWert = tauscher.Aussenluft.Ergebnis.DruckverlusterhöhungProzent.ToString("0.0", CultureInfo.CurrentCulture);
        string absoluterWert = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, tauscher.Aussenluft.Ergebnis.DruckverlusterhöhungAbsolut);
        druckverlusterhöhungWert = prozentWert +" ("+ absoluterWert + ")";

        string oacfWert = tauscher.Aussenluft.Ergebnis.DichtigkeitOACF.ToString("0.00", CultureInfo.CurrentCulture);
        string eatrWert = tauscher.Aussenluft.Ergebnis.DichtigkeitEATR.ToString("0.0", CultureInfo.CurrentCulture);
        dichtigkeitsWert = eatrWert + " / " + oacfWert;

        nettoZuluftVolumen = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.StandardAirVolume, tauscher.Aussenluft.Ergebnis.NettoZuluftVolumen, false);
      }
      else
      {
        druckverlusterhöhungWert = null;
        dichtigkeitsWert = null;
        nettoZuluftVolumen = null;
      }
    }

    /// <summary>
    /// Default includes the pressure loss increase row.
    /// </summary>
    protected virtual void SchreibeDichtheitsDaten()
    {
      SchreibeDichtheitsDaten(true);
    }

    /// <summary>
    /// When false, no tightness rows appear after the performance row.
    /// </summary>
    protected virtual bool SindDichtigkeitsDatenUnterstützt() { return true; }

    /// <summary>
    /// Draws the framed technical data table: an optional efficiency header row, coloured case
    /// headings, the result rows, then inlet and outlet air states, each as two values (outdoor air
    /// and exhaust air) per case. Each row paints its background before writing values, so rows and
    /// gaps form continuous coloured columns.
    /// </summary>
    protected void SchreibeDatenTabelle()
    {
      // When there is only one exchanger its values also feed the second-case arguments; they are
      // not shown because every writer checks RechterTauscher.
      TauscherParameter zweiterTauscher = RechterTauscher ?? LinkerTauscher;
      float startY = CurrentY;
      float linkerRandX = HoleLinkenRand() - 1f;
      float rechterRandX = HoleRechtenRand() + 1f;
      float obenY = startY;
      float zweiteFallSpalteX = HoleWertSpalteStart() + FallSpaltenbreite + AbstandZwischenFall;      
      float mittelLinieX = HoleMittelLinieX();

      // The header row is drawn only with a non-zero efficiency and outside AHRI or IP units; it
      // is a framed cell across the left half, one line plus 3 mm high.
      if (LinkerTauscher.Aussenluft.Ergebnis.LeistungsEffizienz != 0.0 && IstMitKopfZeile())
      {
        float zeilenhöhe = DruckFunktionen.LineHightInMillimeters + 2F * HoleAbstandVonText();
        var rect = new RectangleF(linkerRandX, obenY - HoleAbstandVonText(), mittelLinieX - linkerRandX, zeilenhöhe);

        using (Pen pen = HoleStiftFürRand())
        {
          m_CurrentGraphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height); 
        }

        string pressDropText = UIUtilities.HoleErpEffizienzWert(LinkerTauscher);
        if (!string.IsNullOrEmpty(pressDropText))
        {
          string eceText = "1253/2014: ";
          DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Farbig, eceText);
          SizeF ecesizeF = DruckFunktionen.MeasureString(m_CurrentGraphics, eceText);
          DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1 + ecesizeF.Width, CurrentY, TextTyp.FarbigeÜberschrift, pressDropText);
          SizeF wertGrösse = DruckFunktionen.MeasureString(m_CurrentGraphics, pressDropText, TextTyp.FarbigeÜberschrift);
          float textEndeX = m_Beschriftungsspalte1 + ecesizeF.Width + wertGrösse.Width;

          // The success icon, 5 mm square, sits 1.5 mm after the value text and is centred
          // vertically in the row.
          if (LinkerTauscher.Aussenluft.Ergebnis.IstErp2018Erfüllt == true)
          {
            SizeF symbolGrösse = new SizeF(5F, 5F);
            float symbolX = textEndeX + 1.5F;
            m_CurrentGraphics.DrawImage(Resources.Succeeded_Large, symbolX, CurrentY + (zeilenhöhe - symbolGrösse.Height) / 2F - 1.5f, symbolGrösse.Width, symbolGrösse.Height);
          }
        }

        string hKlasse = UIUtilities.HoleHKlasseEffizienz(UnitSystemManager, LinkerTauscher);
        if (!String.IsNullOrEmpty(hKlasse))
        {
          // The class text is right-aligned at the end of the second case column, with its label
          // placed just before it.
          float cellEdge = HoleWertSpalteStart() + 2F * FallSpaltenbreite + AbstandZwischenFall;
          const string enLabelText = "EN13053: ";
          SizeF sizeFec = DruckFunktionen.MeasureString(m_CurrentGraphics, enLabelText);
          SizeF sizeS = DruckFunktionen.MeasureString(m_CurrentGraphics, hKlasse, TextTyp.FarbigeÜberschrift);
          DruckFunktionen.SchreibeText(m_CurrentGraphics, cellEdge - sizeFec.Width - sizeS.Width, CurrentY, TextTyp.Farbig, enLabelText);
          DruckFunktionen.SchreibeText(m_CurrentGraphics, cellEdge - sizeS.Width, CurrentY, TextTyp.FarbigeÜberschrift, hKlasse);
        }

        CurrentY += zeilenhöhe;                  
      }

      float ersteFallSpalteX = HoleWertSpalteStart();
      using (Brush blauBrush = new SolidBrush(UIUtilities.HoleEvbetoBlau()))
      using (Brush orangeBrush = new SolidBrush(UIUtilities.HoleEvbetoOrange()))
      {
        // Case 1 is always blue and case 2 orange, whichever side they are on; with Fall.undef the
        // right brush is blue but not drawn.
        Brush linkerBrush = LinkerTauscherFall == Fall.Fall1 ? blauBrush : orangeBrush;
        Brush rechterBrush = RechterTauscherFall == Fall.Fall2 ? orangeBrush : blauBrush;
        MaleFallHintergrund(1f, linkerBrush, rechterBrush);
        string fall1Titel = LinkerTauscherFall == Fall.Fall1 ? HoleFall1Titel() : HoleFall2Titel();
        string fall2Titel = RechterTauscherFall == Fall.Fall1 ? HoleFall1Titel() : HoleFall2Titel();
        // +16 is the middle of a 32 mm case column, used for centring.
        DruckFunktionen.SchreibeText(m_CurrentGraphics, ersteFallSpalteX + 16f, CurrentY, TextTyp.ÜberschriftWeiss, fall1Titel, null, TextAusrichtung.Zentriert, false, false);
        if (RechterTauscher != null)
        {
          DruckFunktionen.SchreibeText(m_CurrentGraphics, zweiteFallSpalteX + 16f, CurrentY, TextTyp.ÜberschriftWeiss, fall2Titel, null, TextAusrichtung.Zentriert, false, false);
        }
      }

      SchreibeZeile(m_Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.TechnischeDaten"));
      float luftstromKopfY = 0f;
      int leistungsIndex = int.MaxValue;
      bool luftstromKopfGeschrieben = false;
      // Rows follow the order of m_UnterstützteErgebnisZeilen. Total effectiveness appears only
      // without a header row; the three tightness rows are skipped here because
      // SchreibeDichtheitsDaten writes them after the performance row.
      foreach (ErgebnisZeilenBeschreibung unterstützteErgebnisZeile in m_UnterstützteErgebnisZeilen)
      {
        if (unterstützteErgebnisZeile.ErgebnisZeile == ErgebnisZeile.TotalEffektivität && !IstMitTotalEffektivitätZeile())
        {
          continue;
        }

        if (unterstützteErgebnisZeile.ErgebnisZeile == ErgebnisZeile.DichtigkeitOACFUndEATR || unterstützteErgebnisZeile.ErgebnisZeile == ErgebnisZeile.Druckverlusterhöhung
          || unterstützteErgebnisZeile.ErgebnisZeile == ErgebnisZeile.NettoZuluftVolumen)
        {
          continue;
        }

        string zeilenText = HoleZeilenText(UnitSystemManager, unterstützteErgebnisZeile);
        string fall1AussenluftWert = null;
        string fall1AbluftWert = null;
        // Values are requested only for cases the row supports; unsupported cases keep null and
        // print empty.
        if (unterstützteErgebnisZeile.IstFallUnterstützt(LinkerTauscherFall))
        {
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, LinkerTauscher, unterstützteErgebnisZeile, LuftTyp.Aussenluft, out fall1AussenluftWert);
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, LinkerTauscher, unterstützteErgebnisZeile, LuftTyp.Abluft, out fall1AbluftWert);
        }

        string fall2AussenluftWert = null;
        string fall2AbluftWert = null;
        if (zweiterTauscher != null && unterstützteErgebnisZeile.IstFallUnterstützt(RechterTauscherFall))
        {
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, zweiterTauscher, unterstützteErgebnisZeile, LuftTyp.Aussenluft, out fall2AussenluftWert);
          UIUtilities.HoleErgebnisZeilenWert(UnitSystemManager, m_UnterstützteErgebnisZeilen, zweiterTauscher, unterstützteErgebnisZeile, LuftTyp.Abluft, out fall2AbluftWert);
        }

        // The performance row's list position is remembered; leistungsIndex starts at int.MaxValue
        // so no air-stream heading is written before it.
        if (unterstützteErgebnisZeile.ErgebnisZeile == ErgebnisZeile.Leistung)
        {
          leistungsIndex = m_UnterstützteErgebnisZeilen.IndexOf(unterstützteErgebnisZeile);
          SchreibeTabellenZeile(0.5f);
        }
        else if (leistungsIndex < m_UnterstützteErgebnisZeilen.IndexOf(unterstützteErgebnisZeile) && !luftstromKopfGeschrieben)
        {
          luftstromKopfGeschrieben = true;
          SchreibeTabellenZeile(0.5f);
          luftstromKopfY = CurrentY;          
          Brush linkerBrush3;
          Brush rechterBrush3;
          // Brushes are chosen and used inside the using block; the locals are not used after it.
          using (Brush blauBrush = new SolidBrush(UIUtilities.HoleEvbetoBlau()))
          using (Brush orangeBrush = new SolidBrush(UIUtilities.HoleEvbetoOrange()))
          {
            linkerBrush3 = LinkerTauscherFall == Fall.Fall1 ? blauBrush : orangeBrush;
            rechterBrush3 = RechterTauscherFall == Fall.Fall2 ? orangeBrush : blauBrush;
            MaleFallHintergrund(1f, linkerBrush3, rechterBrush3);
          }

          string luftstrom1Title = HoleFallLuftstrom(LinkerTauscherFall, LuftTyp.Aussenluft);
          string luftstrom2Title = HoleFallLuftstrom(LinkerTauscherFall, LuftTyp.Abluft);
          string luftstrom3Title = HoleFallLuftstrom(RechterTauscherFall, LuftTyp.Aussenluft);
          string luftstrom4Title = HoleFallLuftstrom(RechterTauscherFall, LuftTyp.Abluft);
          // +8 and +24 are the centres of the two 16 mm value columns of a case.
          DruckFunktionen.SchreibeText(m_CurrentGraphics, ersteFallSpalteX + 8, CurrentY, TextTyp.StandardWeiss, luftstrom1Title, null, TextAusrichtung.Zentriert, false, false);
          DruckFunktionen.SchreibeText(m_CurrentGraphics, ersteFallSpalteX + 24, CurrentY, TextTyp.StandardWeiss, luftstrom2Title, null, TextAusrichtung.Zentriert, false, false);
          if (RechterTauscher != null)
          {
            DruckFunktionen.SchreibeText(m_CurrentGraphics, zweiteFallSpalteX + 8, CurrentY, TextTyp.StandardWeiss, luftstrom3Title, null, TextAusrichtung.Zentriert, false, false);
            DruckFunktionen.SchreibeText(m_CurrentGraphics, zweiteFallSpalteX + 24, CurrentY, TextTyp.StandardWeiss, luftstrom4Title, null, TextAusrichtung.Zentriert, false, false);
          }
          SchreibeZeile(1f);
        }

        SchreibeTabellenZeileMitText(zeilenText, fall1AussenluftWert, fall1AbluftWert, fall2AussenluftWert, fall2AbluftWert, unterstützteErgebnisZeile.ErgebnisZeilenTyp);
        // Tightness rows follow the performance row, separated by half a line.
        if (SindDichtigkeitsDatenUnterstützt() && unterstützteErgebnisZeile.ErgebnisZeile == ErgebnisZeile.Leistung)
        {
          SchreibeTabellenZeile(0.5f);
          SchreibeDichtheitsDaten();
        }

        if (unterstützteErgebnisZeile.ErgebnisZeile == ErgebnisZeile.AussenluftAbkühlung)
        {
          SchreibeTabellenZeile(0.5f);          
        }
      }

      SchreibeTabellenZeile(0.5f);
      MaleFallHintergrund(1f);
      SchreibeZeile(m_Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Eintritt"));
      // Inlet rows depend on the left exchanger's flow type: mass flow shows mass, then operating
      // volume computed from density; other types show the nominal or standard volume (not for
      // effective volume), the operating volume when a header row is used or the type is effective
      // volume, and then the mass flow.
      if (LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
      {
        SchreibeTabellenZeile(TextService.Get("frmMain.lblMassenstrommAustritt.Text"), LinkerTauscher.Aussenluft.Eintritt.Massenstrom, LinkerTauscher.Abluft.Eintritt.Massenstrom, zweiterTauscher.Aussenluft.Eintritt.Massenstrom, zweiterTauscher.Abluft.Eintritt.Massenstrom, PhysicalQuantityType.AirMass);
        // Operating volumes of both cases use the left exchanger's ambient level.
        SchreibeTabellenZeile(TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom"), BerechneBetriebsvolumen(LinkerTauscher.Aussenluft.Eintritt, LinkerTauscher.Umgebung), BerechneBetriebsvolumen(LinkerTauscher.Abluft.Eintritt, LinkerTauscher.Umgebung), BerechneBetriebsvolumen(zweiterTauscher.Aussenluft.Eintritt, LinkerTauscher.Umgebung), BerechneBetriebsvolumen(zweiterTauscher.Abluft.Eintritt, LinkerTauscher.Umgebung), PhysicalQuantityType.AirVolume);
      }
      else
      {
        if (LinkerTauscher.StromTyp != AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
        {
          string currentFlowText = LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen ? TextService.Get("Plattentauscher.Ausdruck.NennVolumen") : TextService.Get("Plattentauscher.Ausdruck.StandardVolumen");
          PhysicalQuantityType currentFlowType = LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen ? PhysicalQuantityType.AirVolume : PhysicalQuantityType.StandardAirVolume;
          SchreibeTabellenZeile(currentFlowText, LinkerTauscher.Aussenluft.Eintritt.Volumenstrom, LinkerTauscher.Abluft.Eintritt.Volumenstrom, zweiterTauscher.Aussenluft.Eintritt.Volumenstrom, zweiterTauscher.Abluft.Eintritt.Volumenstrom, currentFlowType);
        }

        if(IstMitKopfZeile() || LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
        {
          SchreibeTabellenZeile(TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom"), BerechneBetriebsvolumen(LinkerTauscher.Aussenluft.Eintritt, LinkerTauscher.Umgebung), BerechneBetriebsvolumen(LinkerTauscher.Abluft.Eintritt, LinkerTauscher.Umgebung), BerechneBetriebsvolumen(zweiterTauscher.Aussenluft.Eintritt, LinkerTauscher.Umgebung), BerechneBetriebsvolumen(zweiterTauscher.Abluft.Eintritt, LinkerTauscher.Umgebung), PhysicalQuantityType.AirVolume);
        }
        SchreibeTabellenZeile(TextService.Get("frmMain.lblMassenstrommAustritt.Text"), LinkerTauscher.Aussenluft.Eintritt.Massenstrom, LinkerTauscher.Abluft.Eintritt.Massenstrom, zweiterTauscher.Aussenluft.Eintritt.Massenstrom, zweiterTauscher.Abluft.Eintritt.Massenstrom, PhysicalQuantityType.AirMass);
      }

      SchreibeTabellenZeile(TextService.Get("frmMain.lblDichteAustritt.Text"), LinkerTauscher.Aussenluft.Eintritt.Dichte, LinkerTauscher.Abluft.Eintritt.Dichte, zweiterTauscher.Aussenluft.Eintritt.Dichte, zweiterTauscher.Abluft.Eintritt.Dichte, PhysicalQuantityType.Density);
      SchreibeTabellenZeile(0.5f);
      // Temperature and the alternative humidity column use labels, units and formats that follow
      // the unit manager's humidity input type.
      SchreibeTabellenZeile(HoleTemperaturText(LuftStromSeite.Eintritt), LinkerTauscher.Aussenluft.Eintritt.Temperatur, LinkerTauscher.Abluft.Eintritt.Temperatur, zweiterTauscher.Aussenluft.Eintritt.Temperatur, zweiterTauscher.Abluft.Eintritt.Temperatur, PhysicalQuantityType.Temperature);
      SchreibeTabellenZeile(HoleAlternativeFeuchteTextMitEinheit(LuftStromSeite.Eintritt), HoleAlternativeFeuchteWert(LinkerTauscher.Aussenluft.Eintritt.RelativeFeuchte, LinkerTauscher.Aussenluft.Eintritt.FeuchtTemperatur), HoleAlternativeFeuchteWert(LinkerTauscher.Abluft.Eintritt.RelativeFeuchte, LinkerTauscher.Abluft.Eintritt.FeuchtTemperatur), HoleAlternativeFeuchteWert(zweiterTauscher.Aussenluft.Eintritt.RelativeFeuchte, zweiterTauscher.Aussenluft.Eintritt.FeuchtTemperatur), HoleAlternativeFeuchteWert(zweiterTauscher.Abluft.Eintritt.RelativeFeuchte, zweiterTauscher.Abluft.Eintritt.FeuchtTemperatur), HoleAlternativeFeuchteFormat());
      SchreibeTabellenZeile(TextService.Get("frmMain.lblAbsFeuchteEintritt.Text"), LinkerTauscher.Aussenluft.Eintritt.AbsoluteFeuchte, LinkerTauscher.Abluft.Eintritt.AbsoluteFeuchte, zweiterTauscher.Aussenluft.Eintritt.AbsoluteFeuchte, zweiterTauscher.Abluft.Eintritt.AbsoluteFeuchte, PhysicalQuantityType.AbsoluteHumidity);
      // Enthalpy conversion needs each state's temperature and absolute humidity, passed as
      // converter parameters.
      SchreibeTabellenZeile(TextService.Get("frmMain.lblEnthalpieEintritt.Text"), LinkerTauscher.Aussenluft.Eintritt.Enthalpie, LinkerTauscher.Abluft.Eintritt.Enthalpie, zweiterTauscher.Aussenluft.Eintritt.Enthalpie, zweiterTauscher.Abluft.Eintritt.Enthalpie, PhysicalQuantityType.Enthalpy, HoleEnthalpieParameter(LinkerTauscher.Aussenluft.Eintritt), HoleEnthalpieParameter(LinkerTauscher.Abluft.Eintritt), HoleEnthalpieParameter(zweiterTauscher.Aussenluft.Eintritt), HoleEnthalpieParameter(zweiterTauscher.Abluft.Eintritt));
      SchreibeTabellenZeile(0.5f);
      MaleFallHintergrund(1f);
      SchreibeZeile(m_Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Austritt"));
      // Outlet mass is shown for mass flow, or always when the subclass asks for it.
      if (LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom || AustrittsmasseImmerAusgeben())
      {
        SchreibeTabellenZeile(TextService.Get("frmMain.lblMassenstrommAustritt.Text"), LinkerTauscher.Aussenluft.Austritt.Massenstrom, LinkerTauscher.Abluft.Austritt.Massenstrom, zweiterTauscher.Aussenluft.Austritt.Massenstrom, zweiterTauscher.Abluft.Austritt.Massenstrom, PhysicalQuantityType.AirMass);
      }

      if (LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
      {
        SchreibeTabellenZeile(TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom"), LinkerTauscher.Aussenluft.Austritt.Volumenstrom, LinkerTauscher.Abluft.Austritt.Volumenstrom, zweiterTauscher.Aussenluft.Austritt.Volumenstrom, zweiterTauscher.Abluft.Austritt.Volumenstrom, PhysicalQuantityType.AirVolume);
      }
      else
      {
        if (LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
        {
          string standardVolumenText = TextService.Get("Plattentauscher.Ausdruck.StandardVolumen");
          // The standard volume row in the outlet section reads the inlet volume values.
          SchreibeTabellenZeile(standardVolumenText, LinkerTauscher.Aussenluft.Eintritt.Volumenstrom, LinkerTauscher.Abluft.Eintritt.Volumenstrom, zweiterTauscher.Aussenluft.Eintritt.Volumenstrom, zweiterTauscher.Abluft.Eintritt.Volumenstrom, PhysicalQuantityType.StandardAirVolume);
        }

        if(IstMitKopfZeile() || LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen || LinkerTauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
        {
          string volumenstromText = TextService.Get("Plattentauscher.Ausdruck.VVolumenstrom");
          SchreibeTabellenZeile(volumenstromText, LinkerTauscher.Aussenluft.Austritt.Volumenstrom, LinkerTauscher.Abluft.Austritt.Volumenstrom, zweiterTauscher.Aussenluft.Austritt.Volumenstrom, zweiterTauscher.Abluft.Austritt.Volumenstrom, PhysicalQuantityType.AirVolume);
        }
      }

      SchreibeTabellenZeile(TextService.Get("frmMain.lblDichteAustritt.Text"), LinkerTauscher.Aussenluft.Austritt.Dichte, LinkerTauscher.Abluft.Austritt.Dichte, zweiterTauscher.Aussenluft.Austritt.Dichte, zweiterTauscher.Abluft.Austritt.Dichte, PhysicalQuantityType.Density);
      SchreibeTabellenZeile(0.5f);
      SchreibeTabellenZeile(HoleTemperaturText(LuftStromSeite.Austritt), LinkerTauscher.Aussenluft.Austritt.Temperatur, LinkerTauscher.Abluft.Austritt.Temperatur, zweiterTauscher.Aussenluft.Austritt.Temperatur, zweiterTauscher.Abluft.Austritt.Temperatur, PhysicalQuantityType.Temperature);
      SchreibeTabellenZeile(HoleAlternativeFeuchteTextMitEinheit(LuftStromSeite.Austritt), HoleAlternativeFeuchteWert(LinkerTauscher.Aussenluft.Austritt.RelativeFeuchte, LinkerTauscher.Aussenluft.Austritt.FeuchtTemperatur), HoleAlternativeFeuchteWert(LinkerTauscher.Abluft.Austritt.RelativeFeuchte, LinkerTauscher.Abluft.Austritt.FeuchtTemperatur), HoleAlternativeFeuchteWert(zweiterTauscher.Aussenluft.Austritt.RelativeFeuchte, zweiterTauscher.Aussenluft.Austritt.FeuchtTemperatur), HoleAlternativeFeuchteWert(zweiterTauscher.Abluft.Austritt.RelativeFeuchte, zweiterTauscher.Abluft.Austritt.FeuchtTemperatur), HoleAlternativeFeuchteFormat());
      SchreibeTabellenZeile(TextService.Get("frmMain.lblAbsFeuchteAustritt.Text"), LinkerTauscher.Aussenluft.Austritt.AbsoluteFeuchte, LinkerTauscher.Abluft.Austritt.AbsoluteFeuchte, zweiterTauscher.Aussenluft.Austritt.AbsoluteFeuchte, zweiterTauscher.Abluft.Austritt.AbsoluteFeuchte, PhysicalQuantityType.AbsoluteHumidity);
      SchreibeTabellenZeile(TextService.Get("frmMain.lblEnthalpieAustritt.Text"), LinkerTauscher.Aussenluft.Austritt.Enthalpie, LinkerTauscher.Abluft.Austritt.Enthalpie, zweiterTauscher.Aussenluft.Austritt.Enthalpie, zweiterTauscher.Abluft.Austritt.Enthalpie, PhysicalQuantityType.Enthalpy, HoleEnthalpieParameter(LinkerTauscher.Aussenluft.Austritt), HoleEnthalpieParameter(LinkerTauscher.Abluft.Austritt), HoleEnthalpieParameter(zweiterTauscher.Aussenluft.Austritt), HoleEnthalpieParameter(zweiterTauscher.Abluft.Austritt));
      // White separator lines: across both case columns at the air-stream heading and vertically
      // between the two value columns of each case down to the table's end.
      using (Pen pen = new Pen(Brushes.White, 0.2f))
      {
        m_CurrentGraphics.DrawLine(pen, new PointF(ersteFallSpalteX - 1f, luftstromKopfY), new PointF(ersteFallSpalteX + FallSpaltenbreite + 1f, luftstromKopfY));
        m_CurrentGraphics.DrawLine(pen, new PointF(zweiteFallSpalteX - 1f, luftstromKopfY), new PointF(zweiteFallSpalteX + FallSpaltenbreite + 1f, luftstromKopfY));
        m_CurrentGraphics.DrawLine(pen, new PointF(ersteFallSpalteX + WerteSpaltenBreite, luftstromKopfY), new PointF(ersteFallSpalteX + WerteSpaltenBreite, CurrentY));
        m_CurrentGraphics.DrawLine(pen, new PointF(zweiteFallSpalteX + WerteSpaltenBreite, luftstromKopfY), new PointF(zweiteFallSpalteX + WerteSpaltenBreite, CurrentY));
      }

      float untenY = CurrentY;
      // Frame around the whole table plus a vertical line at the centre line that separates the
      // table from the properties on the right.
      ZeichneRand(linkerRandX, rechterRandX, obenY, untenY);
      using (Pen pen = HoleStiftFürRand())
      {
        m_CurrentGraphics.DrawLine(pen, new PointF(mittelLinieX, obenY - HoleAbstandVonText()), new PointF(mittelLinieX, untenY + HoleAbstandVonText()));
      }
    }

    private EnthalpieConverterParameters HoleEnthalpieParameter(TauscherParameter.EintrittsParameter eintritt)
    {
      return new EnthalpieConverterParameters(eintritt.Temperatur, eintritt.AbsoluteFeuchte);
    }

    private EnthalpieConverterParameters HoleEnthalpieParameter(TauscherParameter.AustrittsParameter austritt)
    {
      return new EnthalpieConverterParameters(austritt.Temperatur, austritt.AbsoluteFeuchte);
    }

    /// <summary>
    /// Operating volume = mass flow * 3600 / density. Example: mass flow 1.2 and density 1.2 give
    /// 3600.
    /// </summary>
    private double BerechneBetriebsvolumen(TauscherParameter.EintrittsParameter stromParameter, TauscherParameter.UmgebungsParamter umgebungsParamter)
    {
      double dichte = BerechneDichte(stromParameter.Temperatur, umgebungsParamter.Level, stromParameter.AbsoluteFeuchte);
      double volumen = stromParameter.Massenstrom * 3600.0 / dichte;
      return volumen;
    }

    /// <summary>
    /// Density from the pressure at the given level and the absolute humidity, both divided by 1000
    /// before HXFormeln.rho, and the temperature.
    /// </summary>
    private static double BerechneDichte(double temperatur, double level, double absoluteFeuchte)
    {
      HX hx = new HX(level);
      double dichte = HXFormeln.rho(hx.P0 / 1000.0, absoluteFeuchte / 1000.0, temperatur);
      return dichte;
    }

    private string HoleTemperaturText(LuftStromSeite seite)
    {
      string text = UIUtilities.HoleTemperaturBasisText(seite, UnitSystemManager.AlternativeHumidityInputType, m_AustrittsAngabeTyp);
      return text;
    }

    /// <summary>
    /// Label with unit in brackets: "[%]" for relative humidity, the temperature unit for wet-bulb
    /// temperature.
    /// </summary>
    private string HoleAlternativeFeuchteTextMitEinheit(LuftStromSeite seite)
    {
      string input = UIUtilities.HoleAlternativeFeuchteText(seite, UnitSystemManager.AlternativeHumidityInputType);
      string text = "%";
      if (UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.WetBulbTemperature)
      {
        text = UnitSystemManager.GetUnit(PhysicalQuantityType.Temperature);
      }

      return input + " [" + text + "]";
    }

    /// <summary>
    /// Relative humidity is returned as is, wet-bulb temperature converted into the display unit;
    /// the matching format comes from HoleAlternativeFeuchteFormat.
    /// </summary>
    private double HoleAlternativeFeuchteWert(double relativeFeuchte, double feuchtTemperatur)
    {
      if (UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
      {
        return relativeFeuchte;
      }

      return UnitSystemManager.ConvertFromDefault(PhysicalQuantityType.Temperature, feuchtTemperatur);
    }

    private string HoleAlternativeFeuchteFormat()
    {
      if (UnitSystemManager.AlternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
      {
        // Relative humidity is printed as an integer.
        return "####0";
      }

      return UnitSystemManager.GetFormat(PhysicalQuantityType.Temperature);
    }

    /// <summary>
    /// Row label plus unit in brackets, taken from the first output info: the unit of its physical
    /// quantity when set, otherwise its fixed unit text. AusgabeInfos must have at least one entry.
    /// </summary>
    private string HoleZeilenText(UnitSystemManager unitSystemManager, ErgebnisZeilenBeschreibung ergebnisZeile)
    {
      string textId = UIUtilities.HoleErgebnisZeilenTextId(ergebnisZeile.ErgebnisZeile);
      string value = TextService.Get(textId);
      StringBuilder stringBuilder = new StringBuilder(value);
      stringBuilder.Append(" [");
      stringBuilder.Append(ergebnisZeile.AusgabeInfos[0].Grösse.HasValue ? unitSystemManager.GetUnit(ergebnisZeile.AusgabeInfos[0].Grösse.Value) : ergebnisZeile.AusgabeInfos[0].FixeEinheit);
      stringBuilder.Append("]");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Writes a label and up to four numbers right-aligned at the ends of the 16 mm value columns;
    /// the right case is written only when there is a right exchanger, and the cursor advances one
    /// line.
    /// </summary>
    private void SchreibeTabellenZeile(string text, double? fall1Zuluft, double? fall1Fortluft, double? fall2Zuluft, double? fall2Fortluft, string format)
    {
      MaleFallHintergrund(1f);
      float ersteFallX = HoleWertSpalteStart();
      if (!string.IsNullOrEmpty(text))
      {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Standard, text);
      }

      SchreibeTabellenWert(ersteFallX + WerteSpaltenBreite, fall1Zuluft, format);
      SchreibeTabellenWert(ersteFallX + FallSpaltenbreite, fall1Fortluft, format);
      float zweiteFallX = ersteFallX + FallSpaltenbreite + AbstandZwischenFall;
      if (RechterTauscher != null)
      {
        SchreibeTabellenWert(zweiteFallX + WerteSpaltenBreite, fall2Zuluft, format);
        SchreibeTabellenWert(zweiteFallX + FallSpaltenbreite, fall2Fortluft, format);
      }

      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }

    /// <summary>
    /// Appends the unit to the label and converts each present value from the default unit into the
    /// display unit, with its optional converter parameter, before formatting with the unit
    /// system's format.
    /// </summary>
    private void SchreibeTabellenZeile(string text, double? fall1Zuluft, double? fall1Fortluft, double? fall2Zuluft, double? fall2Fortluft, PhysicalQuantityType physicalQuantityType, object fall1ZuluftConverterParameter = null, object fall1FortluftConverterParameter = null, object fall2ZuluftConverterParameter = null, object fall2FortluftConverterParameter = null)
    {
      string format = UnitSystemManager.GetFormat(physicalQuantityType);
      string unit = UnitSystemManager.GetUnit(physicalQuantityType);
      text = text + " [" + unit + "]";
      if (fall1Zuluft.HasValue)
      {
        fall1Zuluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall1Zuluft.Value, fall1ZuluftConverterParameter);
      }

      if (fall1Fortluft.HasValue)
      {
        fall1Fortluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall1Fortluft.Value, fall1FortluftConverterParameter);
      }

      if (fall2Zuluft.HasValue)
      {
        fall2Zuluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall2Zuluft.Value, fall2ZuluftConverterParameter);
      }

      if (fall2Fortluft.HasValue)
      {
        fall2Fortluft = UnitSystemManager.ConvertFromDefault(physicalQuantityType, fall2Fortluft.Value, fall2FortluftConverterParameter);
      }

      SchreibeTabellenZeile(text, fall1Zuluft, fall1Fortluft, fall2Zuluft, fall2Fortluft, format);
    }

    /// <summary>
    /// Uses case 1's background for case 1 and case 2's for case 2, independent of the column the
    /// case is in.
    /// </summary>
    private void MaleFallHintergrund(float zeilenhöhe)
    {
      using (Brush linkerBrush = new SolidBrush(UIUtilities.HoleFall1Hintergrund()))
      using (Brush rechterBrush = new SolidBrush(UIUtilities.HoleFall2Hintergrund()))
      {
        Brush linkerBrush2 = LinkerTauscherFall == Fall.Fall1 ? linkerBrush : rechterBrush;
        Brush rechterBrush2 = RechterTauscherFall == Fall.Fall2 ? rechterBrush : linkerBrush;

        MaleFallHintergrund(zeilenhöhe, linkerBrush2, rechterBrush2);
      }
    }

    /// <summary>
    /// Fills the case column(s) at CurrentY for the given number of lines without moving the
    /// cursor; the right column is filled only when a right exchanger exists.
    /// </summary>
    private void MaleFallHintergrund(float zeilenhöhe, Brush linkerBrush, Brush rechterBrush)
    {
      float ersteFallX = HoleWertSpalteStart();
      RectangleF rect = new RectangleF(ersteFallX, CurrentY, 32, DruckFunktionen.LineHightInMillimeters * zeilenhöhe);
      m_CurrentGraphics.FillRectangle(linkerBrush, rect);
      if (RechterTauscher != null)
      {
        float x = HoleWertSpalteStart() + 32 + 4;
        RectangleF rect2 = new RectangleF(x, CurrentY, 32, DruckFunktionen.LineHightInMillimeters * zeilenhöhe);
        m_CurrentGraphics.FillRectangle(rechterBrush, rect2);
      }
    }

    /// <summary>
    /// WertProFall rows show two right-aligned values per case; any other type shows a single
    /// centred value per case taken from the Zuluft argument, while the Fortluft arguments are
    /// ignored.
    /// </summary>
    private void SchreibeTabellenZeileMitText(string text, string fall1Zuluft, string fall1Fortluft, string fall2Zuluft, string fall2Fortluft, ErgebnisZeilenTyp typ)
    {
      MaleFallHintergrund(1f);
      float ersteFallX = HoleWertSpalteStart();
      if (!string.IsNullOrEmpty(text))
      {
        DruckFunktionen.SchreibeText(m_CurrentGraphics, m_Beschriftungsspalte1, CurrentY, TextTyp.Standard, text);
      }

      if (typ == ErgebnisZeilenTyp.WertProFall)
      {
        SchreibeTabellenWert(ersteFallX + WerteSpaltenBreite, fall1Zuluft);
        SchreibeTabellenWert(ersteFallX + FallSpaltenbreite, fall1Fortluft);
      }
      else
      {
        float ersteMitteX = ersteFallX + 16f;
        SchreibeTabellenWertFürFall(ersteMitteX, fall1Zuluft);
      }

      float zweiteFallX = ersteFallX + FallSpaltenbreite + AbstandZwischenFall;
      if (RechterTauscher != null)
      {
        if (typ == ErgebnisZeilenTyp.WertProFall)
        {
          SchreibeTabellenWert(zweiteFallX + WerteSpaltenBreite, fall2Zuluft);
          SchreibeTabellenWert(zweiteFallX + FallSpaltenbreite, fall2Fortluft);
        }
        else
        {
          float zweiteMitteX = zweiteFallX + 16f;
          SchreibeTabellenWertFürFall(zweiteMitteX, fall2Zuluft);
        }
      }

      CurrentY += DruckFunktionen.LineHightInMillimeters;
    }
    
    /// <summary>
    /// Null and NaN leave the cell empty.
    /// </summary>
    private void SchreibeTabellenWert(float x, double? wert, string format)
    {
      if (wert.HasValue && !double.IsNaN(wert.Value))
      {
        string text = wert.Value.ToString(format);
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Farbig, text, null, TextAusrichtung.Rechts, false, false);
      }
    }
    
    private void SchreibeTabellenWert(float x, string wert)
    {
      if (!string.IsNullOrEmpty(wert))
      {
        string text = wert;
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Farbig, text, null, TextAusrichtung.Rechts, false, false);
      }
    }
        
    /// <summary>
    /// Centred at x, used with the middle of a case column.
    /// </summary>
    private void SchreibeTabellenWertFürFall(float x, string wert)
    {
      if (!string.IsNullOrEmpty(wert))
      {
        string text = wert;
        DruckFunktionen.SchreibeText(m_CurrentGraphics, x, CurrentY, TextTyp.Farbig, text, null, TextAusrichtung.Zentriert, false, false);
      }
    }

    private float HoleZertifikatHöheInMillimeter()
    {
      // Height of the certificate row in mm; used both when reserving space and when fitting the
      // logos.
      return 10f;
    }

    /// <summary>
    /// Title from the case representations when given, otherwise the fixed text.
    /// </summary>
    private string HoleFall1Titel()
    {
      if (m_FallDarstellungen != null)
      {
        return m_FallDarstellungen.HoleFallDarstellung(Fall.Fall1).Bezeichnung;
      }

      return TextService.Get("Allgemein.Ausdruck.Fall1");
    }

    /// <summary>
    /// With case representations, every case other than Fall1, including Fall.undef, uses Fall2's
    /// titles; without them the fixed outdoor-air and exhaust-air texts are used.
    /// </summary>
    private string HoleFallLuftstrom(Fall fall, LuftTyp luftTyp)
    {
      if (m_FallDarstellungen != null)
      {
        if (luftTyp == LuftTyp.Aussenluft)
        {
          return m_FallDarstellungen.HoleFallDarstellung(fall == Fall.Fall1 ? Fall.Fall1 : Fall.Fall2).Luftstrom1Bezeichnung;
        }
        return m_FallDarstellungen.HoleFallDarstellung(fall == Fall.Fall1 ? Fall.Fall1 : Fall.Fall2).Luftstrom2Bezeichnung;
      }
      if (luftTyp == LuftTyp.Aussenluft)
      {
        return TextService.Get("Allgemein.Ausdruck.Aussenluft");
      }
      return TextService.Get("Allgemein.Ausdruck.Abluft");
    }

    private string HoleFall2Titel()
    {
      if (m_FallDarstellungen != null)
      {
        return m_FallDarstellungen.HoleFallDarstellung(Fall.Fall2).Bezeichnung;
      }

      return TextService.Get("Allgemein.Ausdruck.Fall2");
    }

    #region PaketEasy

    /// <summary>
    /// Decides whether the efficiency header row is drawn; it also switches several rows in the
    /// table and the tightness block.
    /// </summary>
    private bool IstMitKopfZeile()
    {
      // AHRI soll immer ohne die Kopfzeile gedruckt werden
      // Dies wird über den Modus gesteuert
      if (EnvironmentMode == EnvironmentMode.AHRI)
      {
        return false;
      }

      // Im IP-Einheitensystem wird die Kopfzeile weggelassen
      return !(UnitSystemManager.UnitSystem is IpUnitSystem);
    }

    /// <summary>
    /// The total effectiveness row appears exactly when the header row does not.
    /// </summary>
    private bool IstMitTotalEffektivitätZeile()
    {
      return !IstMitKopfZeile();
    }

    #endregion

    /// <summary>
    /// One line item of the message area: either a heading (drawn as a title, no gap after it) or a
    /// message text (followed by half a line).
    /// </summary>
    private class MeldungsBlock
    {
      public bool IstTitel { get; set; }
      public string Text { get; set; }
      public MeldungsBlock(bool istTitel, string text)
      {
        IstTitel = istTitel;
        Text = text;
      }
    }
  }

  #endregion
}
