/*
 * Stateless helpers for the calculation forms: filling and re-selecting combo boxes, building
 * report texts, fitting images, merging case 1 and case 2 messages, efficiency and pressure-loss
 * checks, result-row metadata, window-placement strings, file-dialog filters, binary cloning and
 * DPI scaling. Result rows flow through HoleErgebnisZeilenAusgabeInfo, which names the
 * ErgebnisParameter properties and formats for a row. HoleErgebnisZeilenWert then reads those
 * properties by reflection from a TauscherParameter result and renders them through the
 * UnitSystemManager. Shared state is limited to two exclusion lists filled by the static
 * constructor, lazily cached warning and info bitmaps, and DPI factors computed on first use.
 * Apart from those, the methods keep nothing between calls, so their call order does not matter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using CalvoNor.Net._UI._Main;

using System.Runtime.Serialization.Formatters.Binary;

namespace CalvoNor.Net
{
    /// <summary>
    /// Static, so every form calls these helpers without an instance; the static constructor runs
    /// before first use and fills the exclusion lists.
    /// </summary>
    static class UIUtilities
    {
        #region Konstanten

        /// <summary>
        /// BindestricheMitMinusErsetzen puts this character in place of every ASCII hyphen, so a
        /// value such as "-5" is not split across lines at the sign.
        /// </summary>
        public const char NonBreakingHyphen = '‑';

        #endregion

        #region Static Felder

        /// <summary>
        /// Rows never shown on the outside-air side; HoleErgebnisZeilenLuftTyp reports a row found
        /// here as Abluft only.
        /// </summary>
        private static List<ErgebnisZeile> m_AussenluftAusschlüsse;
        /// <summary>
        /// Rows never shown on the exhaust side; a row found here is reported as Aussenluft only,
        /// and this list is checked before the outside-air list.
        /// </summary>
        private static List<ErgebnisZeile> m_AbluftAusschlüsse;
        
        #endregion

        /// <summary>
        /// Fills both exclusion lists once; nothing in this class changes them afterwards.
        /// </summary>
        static UIUtilities()
        {
            m_AussenluftAusschlüsse = new List<ErgebnisZeile>();
            m_AussenluftAusschlüsse.Add(ErgebnisZeile.Wasserbedarf);

            // Ten rows, from the sensible effectivities to the net supply volume, become
            // outside-air-only rows.
            m_AbluftAusschlüsse = new List<ErgebnisZeile>();
            m_AbluftAusschlüsse.Add(ErgebnisZeile.SensibleEffektivitätFeucht);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.SensibleEffektivitätTrocken);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.RückwärmezahlFeucht);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.RückwärmezahlTrocken);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.Leistung);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.LatenteEffektivität);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.Rückfeuchtzahl);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.AussenluftAbkühlung);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.TotalEffektivität);
            m_AbluftAusschlüsse.Add(ErgebnisZeile.NettoZuluftVolumen);
        }

        #region Konvertierung der Spectrum Steuerparameter in Dezimalwerte

        /// <summary>
        /// Ersetzt alle Bindestriche durch das korrekte Minuszeichen.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string BindestricheMitMinusErsetzen(string text)
        {
            // Null and empty input both return null, so callers get null rather than an empty
            // string for "".
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            else
            {
                // Every '-' is replaced, not only a leading one: "1-2-3" keeps its digits and gets
                // two NonBreakingHyphen characters.
                return text.Replace('-', NonBreakingHyphen);
            }
        }

        #endregion

        #region Steuerungsfunktionen

        /// <summary>
        /// Füllt eine Combobox mit den übergebenen Werten auf und erhält dabei bestmöglich die aktuelle Selektion.
        /// </summary>
        /// <typeparam name="T">In diesem Fall der Datentyp eine der NumdropDowns oder Enums.
        ///  </typeparam>
        /// <param name="comboBox"></param>
        /// <param name="einträge"></param>
        /// <param name="clearSelectionIfDeleted">Clears the selection of the ComboBoxEintrag if previsualselection was deleted.</param>
        public static void FülleComboBox<T>(ComboBox comboBox, IEnumerable<T> einträge, bool clearSelectionIfDeleted = false) where T : class
        {
            // The cast to the non-generic IEnumerable makes overload resolution pick the overload
            // below, so both entry points share one implementation.
            FülleComboBox<T>(comboBox, (IEnumerable)einträge, clearSelectionIfDeleted);
        }

        /// <summary>
        /// T is the type the previous selection is read back as. With T other than string, old and
        /// new entries are compared as ComboBoxEintrag by Value, so every entry must be a
        /// ComboBoxEintrag.
        /// </summary>
        public static void FülleComboBox<T>(ComboBox comboBox, IEnumerable einträge, bool clearSelectionIfDeleted = false) where T : class
        {
            if (comboBox == null)
            {
                throw new ArgumentNullException("comboBox");
            }
            T previsualSelection = (comboBox.SelectedItem as T); // We need to save the selected item, because if the user replaces the combobox with something equal to the previously selected ComboBoxEintrag the SelectedIndexChanged-Event will not be fired (since the SelectedIndex will not change).

            // Items.Clear also drops the current selection, which is why the old selected item has
            // to be captured before this line.
            comboBox.Items.Clear();
            // A null sequence leaves the box empty without error; otherwise items are added in
            // enumeration order.
            if (einträge != null)
            {
                foreach (Object eintrag in einträge)
                {
                    comboBox.Items.Add(eintrag);
                }
            }

            // For an empty result no index is set, because the box has no selection after Clear.
            if (comboBox.Items.Count > 0)
            {
                // Fallback when the old selection is gone: the first entry (0), or no selection
                // (-1) if clearSelectionIfDeleted is set. Example: old Value 7 and new Values 3,
                // 7, 9 select index 1; new Values 3, 9 select index 0, or -1 with the flag.
                int selektierterEintragIndex = clearSelectionIfDeleted ? -1 : 0;
                if (previsualSelection != null)
                {
                    // Matching is by value, not by reference, so a freshly created entry equal to
                    // the old one is selected again.
                    int previsualIndex = HoleIndexVonComboBoxEintrag(comboBox, previsualSelection);

                    if (previsualIndex >= 0)
                    {
                        selektierterEintragIndex = previsualIndex;
                    }
                }

                comboBox.SelectedIndex = selektierterEintragIndex;
            }
        }

        /// <summary>
        /// Sucht den Eintrag einer ComboBox mit dem angegebenen Wert.
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ComboBoxEintrag SucheComboBoxEintrag(ComboBox comboBox, int value)
        {
            // Linear scan that returns the first entry with that Value, or null if there is none.
            // Every item must be a ComboBoxEintrag, otherwise the foreach cast throws
            // InvalidCastException.
            foreach (ComboBoxEintrag eintrag in comboBox.Items)
            {
                if (eintrag.Value == value)
                {
                    return eintrag;
                }
            }

            return null;
        }

        /// <summary>
        /// Sucht den Eintrag einer ComboBox mit dem angegebenen String.
        /// </summary>
        public static TypedComboBoxEintrag<string> SucheComboBoxEintrag(ComboBox comboBox, string value)
        {
            // Compares TypedValue with ordinal, case-sensitive string equality, and the first
            // match wins; all items must be TypedComboBoxEintrag<string>.
            foreach (TypedComboBoxEintrag<string> eintrag in comboBox.Items)
            {
                if (eintrag.TypedValue == value)
                {
                    return eintrag;
                }
            }

            return null;
        }

        /// <summary>
        /// Sucht den Eintrag in einer ComboBox und setzt den SelectedIndex entsprechend.
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="value"></param>
        public static void SetzeComboBoxSelektion(ComboBox comboBox, int value)
        {
            // When no entry has the value, eintrag is null, and assigning null to SelectedItem
            // clears the selection instead of keeping the previous one.
            ComboBoxEintrag eintrag = SucheComboBoxEintrag(comboBox, value);
            comboBox.SelectedItem = eintrag;
        }

        /// <summary>
        /// Returns the position of the first item equal to wert, or -1. For T = string, items are
        /// compared as strings; for any other T, both sides are treated as ComboBoxEintrag and
        /// compared by Value.
        /// </summary>
        private static int HoleIndexVonComboBoxEintrag<T>(ComboBox comboBox, T wert) where T : class
        {
            int index = -1;
            if (comboBox.Items.Count > 0)
            {
                int i = 0;
                foreach (object entry in comboBox.Items)
                {
                    // The type test depends only on T, so every item in one call takes the same
                    // branch.
                    if (typeof(T) == typeof(string))
                    {
                        string item = wert as string;
                        
                        if (((string) entry) == item)
                        {
                            index = i;
                            break;
                        }
                    }
                    else
                    {
                        ComboBoxEintrag item = wert as ComboBoxEintrag;
                        if (((ComboBoxEintrag) entry).Value == item.Value)
                        {
                            index = i;
                            break;
                        }
                    }
                    i++; // Index inkrementieren.
                }
            }

            return index;
        }

        #endregion

        #region Generieren der Textbausteine für Text-Fenster

        /// <summary>
        /// Bildet einen String für besonderen Hinweis auf die Ausgabe des Druckreport.
        /// </summary>
        /// <param name="tauscherParameter"></param>
        /// <returns></returns>
        public static string HoleHöheÜberMeer(TauscherParameter tauscherParameter)
        {
            // Example: Level 450.4 and pressure 963.2 give "450 m (963.20 hPa)"; both numbers use
            // the current culture's number format.
            return tauscherParameter.Umgebung.Level.ToString("###0") + " m (" + tauscherParameter.Umgebung.Umgebungsdruck.ToString("###0.00") + " hPa)";
        }

        /// <summary>
        /// Bildet einen String für besonderen Hinweis auf die Ausgabe des Druckreport.
        /// </summary>
        /// <param name="stromTyp"></param>
        /// <returns></returns>
        public static string HoleBerechnungsMethode(UnitSystemManager unitSystemManager, AllgemeineTypen.VolumenstromTyp stromTyp)
        {
            // Both stay null for a VolumenstromTyp without a case, so the result is then just the
            // newline.
            string überschrift = null;
            string kommentarText = null;

            switch (stromTyp)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    // StandardVolumen and NennVolumen share the comment text and differ only in
                    // the heading.
                    if (stromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
                    {
                        überschrift = TextService.Get("Allgemein.Berechnungsmethode.Klimatechnik");
                    }
                    else
                    {
                        überschrift = TextService.Get("Allgemein.Berechnungsmethode.NennVolumen");
                    }
                    kommentarText = TextService.Get("Allgemein.Berechnungsmethode.KlimatechnikKommentar");
                    // The comment text has a placeholder that receives 20.0 as a Temperature,
                    // converted to display text by the UnitSystemManager in the active unit
                    // system.
                    kommentarText = String.Format(kommentarText, unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, 20.0, true, -1));
                    break;

                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    überschrift = TextService.Get("Allgemein.Berechnungsmethode.Massenstrom");
                    kommentarText = TextService.Get("Allgemein.Berechnungsmethode.MassenstromKommentar");
                    break;

                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                    überschrift = TextService.Get("Allgemein.Berechnungsmethode.Verfahrenstechnik");
                    kommentarText = TextService.Get("Allgemein.Berechnungsmethode.VerfahrenstechnikKommentar");
                    break;
            }

            // Heading and comment are joined with a newline, so the report shows them on two
            // lines.
            return überschrift + "\n" + kommentarText;
        }

        #endregion

        #region Hilfsfunktionen für Array-Arbeit

        /// <summary>
        /// Ermittelt die physikalische Größe der übergebenene Bilddatei anhand der Metadaten (Auflösung und Pixel-Dimensionen).
        /// </summary>
        /// <param name="bild"></param>
        /// <returns></returns>
        public static SizeF HoleBildGrösseInMillimeter(Image bild)
        {
            // A null image yields an empty size instead of an exception.
            if (bild == null)
            {
                return new SizeF(0, 0);
            }
            else
            {
                // Behandlung der Einheiten in inch (eigentlich mm -> bild.VerticalResolution  / 10 / 2.54F )
                float dx = bild.Width / bild.HorizontalResolution * 25.4f;
                // Pixels divided by dots per inch give inches, and times 25.4 give millimetres:
                // 300 px at 150 dpi is 2 in, that is 50.8 mm.
                float dy = bild.Height / bild.VerticalResolution * 25.4f;
                return new SizeF(dx, dy);
            }
        }

        public static SizeF GetRealImageSize(Image image, System.Drawing.Graphics g)
        {
            // Rescales from the image's own resolution to the resolution of the target Graphics:
            // 300 px stored at 300 dpi, drawn on a 96 dpi surface, gives 300 × 96 / 300 = 96 px.
            float factorX = g.DpiX / image.HorizontalResolution;
            float factorY = g.DpiY / image.VerticalResolution;
            return new SizeF(image.Width * factorX, image.Height * factorY);
        }

        /// <summary>
        /// Fits originalImageSize into vorhandenerPlatz, keeping the aspect ratio, and centres it;
        /// an image that already fits is never enlarged.
        /// </summary>
        public static void HoleRechteckFürBild(SizeF originalImageSize, SizeF vorhandenerPlatz, out SizeF imageSize, out PointF location)
        {
            imageSize = originalImageSize;
            SizeF imageMaxSize = new SizeF(vorhandenerPlatz.Width, vorhandenerPlatz.Height);
            // Shrinking happens only when either side is too big; a fitting image keeps its size
            // and is only centred.
            if ((imageSize.Width > imageMaxSize.Width) || (imageSize.Height > imageMaxSize.Height))
            {
                double ratioX = (double)imageMaxSize.Width / (double)imageSize.Width;
                double ratioY = (double)imageMaxSize.Height / (double)imageSize.Height;

                // The smaller ratio makes both sides fit: 400×200 into 200×200 gives ratioX 0.5
                // and ratioY 1.0, so 0.5 and a size of 200×100.
                double ratio = ratioX < ratioY ? ratioX : ratioY;
                // Going through Size rounds the scaled sides to whole numbers with Convert.ToInt32
                // (half to even) before they are stored back as SizeF.
                imageSize = new Size(Convert.ToInt32(ratio * imageSize.Width), Convert.ToInt32(ratio * imageSize.Height));
            }

            // The offsets centre the image inside the space, giving (0, 50) for the 200×100
            // example; they are relative to the top-left of the available space, not absolute
            // coordinates.
            float x = (vorhandenerPlatz.Width - imageSize.Width) / 2;
            float y = (vorhandenerPlatz.Height - imageSize.Height) / 2;

            location = new PointF(x, y);
        }

        #endregion

        #region XML-Hilfsfunktionen

        /// <summary>
        /// Creates the element through the parent's OwnerDocument, because AppendChild only accepts
        /// nodes of the same document, and appends it after any existing children.
        /// </summary>
        public static XmlElement CreateChildElement(XmlElement parent, string name)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            XmlElement element = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(element);

            return element;
        }

        #endregion

        #region Hilfsfunktionen zur Effizienz

        /// <summary>
        /// Returns all warnings followed by all hints. Within each type, case 1 messages come
        /// first, then the case 2 messages whose text is not already present; a null fall means
        /// both cases.
        /// </summary>
        public static IEnumerable<Meldung> HoleAlleMeldungen(IProduktControl control, Fall? fall = null)
        {
            List<Meldung> warnungen = new List<Meldung>(HoleAlleMeldungen(control, MeldungsTyp.Warnung, fall));
            warnungen.AddRange(HoleAlleMeldungen(control, MeldungsTyp.Hinweis, fall));
            return warnungen;
        }

        private static List<Meldung> HoleAlleMeldungen(IProduktControl control, MeldungsTyp typ, Fall? fall = null)
        {
            // A case is included when no case was requested, that case was requested, or Beide was
            // requested, and only if its calculation succeeded; a failed case contributes nothing.
            bool fall1PlausiPrüfungDurchführen = ((!fall.HasValue) || (fall.Value == Fall.Fall1) || (fall.Value == Fall.Beide)) && control.IstFall1Erfolgreich;
            bool fall2PlausiPrüfungDurchführen = ((!fall.HasValue) || (fall.Value == Fall.Fall2) || (fall.Value == Fall.Beide)) && control.IstFall2Erfolgreich;

            // Copied into a new list because case 2 messages are appended to it below, which
            // leaves the control's own collection unchanged.
            List<Meldung> plausiFall1 = fall1PlausiPrüfungDurchführen ? new List<Meldung>(control.HoleAktuelleMeldungen(Fall.Fall1, typ)) : new List<Meldung>();
            // The filter on the next line is materialized with ToList before anything is appended,
            // so it compares only against case 1 texts: two case 2 messages with the same text are
            // both kept.
            IEnumerable<Meldung> plausiFall2 = fall2PlausiPrüfungDurchführen ? control.HoleAktuelleMeldungen(Fall.Fall2, typ) : new List<Meldung>();

            // Meldungen von Fall 2 nur anfügen, wenn ihr Text nicht schon vorhanden ist (wie VereinigeListen).
            plausiFall1.AddRange(plausiFall2.Where(m => !plausiFall1.Any(a => a.Text == m.Text)).ToList());
            return plausiFall1;
        }

        /// <summary>
        /// Overload that returns hints before warnings within each case and then merges the cases.
        /// Unlike the public overload, duplicates are detected by MeldungsId, not by text.
        /// </summary>
        internal static List<Meldung> HoleAlleMeldungen(IProduktControl control)
        {
            List<Meldung> meldungenFall1 = new List<Meldung>();
            if (control.IstFall1Erfolgreich)
            {
                meldungenFall1.AddRange(control.HoleAktuelleMeldungen(Fall.Fall1, MeldungsTyp.Hinweis));
                meldungenFall1.AddRange(control.HoleAktuelleMeldungen(Fall.Fall1, MeldungsTyp.Warnung));
            }

            List<Meldung> meldungenFall2 = new List<Meldung>();
            if (control.IstFall2Erfolgreich)
            {
                meldungenFall2.AddRange(control.HoleAktuelleMeldungen(Fall.Fall2, MeldungsTyp.Hinweis));
                meldungenFall2.AddRange(control.HoleAktuelleMeldungen(Fall.Fall2, MeldungsTyp.Warnung));
            }

            // If one case has no messages, the other list is returned as is, without merging; with
            // both empty, the empty case 2 list is returned.
            if (meldungenFall1.Count == 0)
            {
                return meldungenFall2;
            }
            else if (meldungenFall2.Count == 0)
            {
                return meldungenFall1;
            }

            // A control implementing IMeldungenSupport decides the merge itself; otherwise the
            // loop below appends each case 2 message whose MeldungsId is not yet present.
            IMeldungenSupport support = control as IMeldungenSupport;
            if (support != null)
            {
                return support.MeldungenVereinen(meldungenFall1, meldungenFall2).ToList();
            }
            else
            {
                // Gleiche Meldungen entfernen, da der Statusbereich beide Fälle anzeigt.
                foreach (Meldung fall2Meldung in meldungenFall2)
                {
                    // Example: case 1 ids {4, 7} and case 2 ids {7, 9} give {4, 7, 9}, keeping the
                    // case 1 entry for 7. Appended messages join meldungenFall1, so an id repeated
                    // within case 2 is also added only once.
                    bool enthalten = false;
                    foreach (Meldung fall1Meldung in meldungenFall1)
                    {
                        if (fall1Meldung.MeldungsId == fall2Meldung.MeldungsId)
                        {
                            enthalten = true;
                            break;
                        }
                    }
                    if (!enthalten)
                    {
                        meldungenFall1.Add(fall2Meldung);
                    }
                }

                return meldungenFall1;
            }
        }

        /// <summary>
        /// Projects each message to its Text in input order, duplicates included; null input gives
        /// an empty list rather than null.
        /// </summary>
        public static List<string> HoleMeldungsTexte(IEnumerable<Meldung> warnungen)
        {
            List<string> resultWarnungen = new List<string>();
            if (warnungen != null)
            {
                foreach (Meldung hinweis in warnungen)
                {
                    resultWarnungen.Add(hinweis.Text);
                }
            }

            return resultWarnungen;
        }

        /// <summary>
        /// Same projection as HoleMeldungsTexte, but collecting MeldungsId values.
        /// </summary>
        public static List<int> HoleMeldungsIds(IEnumerable<Meldung> warnungen)
        {
            List<int> resultWarnungen = new List<int>();
            if (warnungen != null)
            {
                foreach (Meldung hinweis in warnungen)
                {
                    resultWarnungen.Add(hinweis.MeldungsId);
                }
            }

            return resultWarnungen;
        }

        /// <summary>
        /// The result starts as a copy of liste1, with its own duplicates kept, and then gets each
        /// liste2 entry not already in the result. Example: [a, b, a] and [b, c, c] give [a, b, a,
        /// c]. Neither input is modified, and a null input throws.
        /// </summary>
        public static List<string> VereinigeListen(List<string> liste1, List<string> liste2)
        {
            List<string> resultWarnungen = new List<string>(liste1);

            // Füge für die Listen eindeutig vorhandenen Elemente von Liste2 hinzu, wenn in der Ergebnis-Liste nicht bereits vorhanden.
            foreach (string hinweis in liste2)
            {
                if (!resultWarnungen.Contains(hinweis))
                {
                    resultWarnungen.Add(hinweis);
                }
            }
            return resultWarnungen;
        }

        #endregion

        #region Effizienzen

        /// <summary>
        /// Derives an efficiency percentage and an H class from the dry heat-recovery ratio, the
        /// mass flow, both pressure losses and the dry power.
        /// </summary>
        public static void Berechne13053Effizienz(double rwzTrocken, double masse, double druckverlustAbluft, double druckverlustAussenluft, double leistungTrocken, out int hKlasse, out double leistungsEffizienz)
        {
            // Worked example: masse 1.0 gives lambda 3000; pressure losses 100 + 100 give delta_p
            // 200; e_F = 3000 / 3600 × 200 × 22.5 / 13.5 ≈ 277.8.
            double lambda = (masse * 3600.0 / 1.2);
            double delta_p = druckverlustAbluft + druckverlustAussenluft;
            double e_F = (lambda / 3600.0 * delta_p * (22.5/13.5));

            // float e_F in W/(m3/h) = W/( ( m3/s) / 3600 ), 1 W = 1 J/s. Das gleich wird in den Zeilen danach verwendet.
            double Vkh = Math.Abs(leistungTrocken) * 1000 / e_F;
            // Continuing: leistungTrocken 50 gives Vkh = 50 × 1000 / 277.8 = 180, and with
            // rwzTrocken 0.75 the result is 0.75 × (1 − 1/180) × 100 ≈ 74.6, which is class 1.
            // Math.Abs makes the sign of the power irrelevant.
            leistungsEffizienz = rwzTrocken * (1 - 1 / Vkh) * 100;
            hKlasse = HoleHKlasse(leistungsEffizienz);
        }

        /// <summary>
        /// ErP 2018 nur nach der thermischen Effizienz (mindestens 73 %), ohne Druckverlustprüfung.
        /// </summary>
        public static void BerechneErpWerte(double rückwärmzahl, out bool istErp2018Erfüllt, out double thermischeEffizienzErp2018)
        {
            // The ratio passes through unchanged as a fraction (0.75, not 75). The 0.73 limit is
            // inclusive: 0.73 passes and 0.7299 fails.
            thermischeEffizienzErp2018 = rückwärmzahl;
            istErp2018Erfüllt = thermischeEffizienzErp2018 >= 0.73;
        }

        /// <summary>
        /// Effektivität bezogen auf den kleineren Massenstrom: grösserer / kleinerer Massenstrom mal
        /// Wirkungsgrad (VDI 6022), z.B. 1.2 kg/s zu 1.0 kg/s bei 0.6 gibt 0.72.
        /// </summary>
        public static double BerechneSensibleEffektivität(double masse1, double masse2, double wirkungsgrad)
        {
            // Argument order does not matter because Max and Min are taken. Equal masses return
            // wirkungsgrad unchanged, and a zero mass divides by zero, giving infinity.
            return Math.Max(masse1, masse2) / Math.Min(masse1, masse2) * wirkungsgrad;
        }

        /// <summary>
        /// Gleiche Umrechnung wie die sensible Effektivität, mit der Rückfeuchtzahl.
        /// </summary>
        public static double BerechneLatenteEffektivität(double masse1, double masse2, double rückfeuchtzahl)
        {
            // Delegates so that both effectivities use the same mass-flow ratio.
            return BerechneSensibleEffektivität(masse1, masse2, rückfeuchtzahl);
        }

        /// <summary>
        /// Totale Effektivität (Enthalpie) nach AHRI 1060 als Anteil: Enthalpieänderung der Aussenluft
        /// mal ihrem Massenstrom, bezogen auf den kleineren Massenstrom mal der Enthalpiedifferenz der
        /// Eintritte. Strom 1 ist die Abluft (11 Eintritt, 12 Austritt), Strom 2 die Aussenluft (21, 22);
        /// Feuchten in g/kg.
        /// </summary>
        public static double BerechneTotalEffektivität(double masse1, double t11, double x11, double t12, double x12, double masse2, double t21, double x21, double t22, double x22)
        {
            // Enthalpies come from GegenstromUtilities, for the exhaust inlet and for both
            // outside-air states.
            double h11 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t11, x11);
            double h21 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t21, x21);
            double h22 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t22, x22);
            // The result is a fraction; when both inlets have the same enthalpy, the denominator
            // is zero and the result is infinite or NaN.
            return masse2 * (h21 - h22) / (Math.Min(masse1, masse2) * (h21 - h11));
        }

        /// <summary>
        /// Nettozuluftvolumen nach AHRI 1060: Zuluftvolumen ohne den Anteil übertragener Abluft
        /// (EATR in %).
        /// </summary>
        public static double NettoZuluftVolumen(double zuluftVolumen, double eatrInProzent)
        {
            // Example: 1000 with EATR 5 gives 1000 × 0.95 = 950; EATR 0 returns the volume
            // unchanged.
            return zuluftVolumen * (1 - eatrInProzent / 100.0);
        }

        /// <summary>
        /// Full check: the thermal ratio must reach 0.73, and the total exchanger pressure loss
        /// must not exceed a limit that grows with the ratio and depends on q.
        /// </summary>
        public static void BerechneErpWerte(double rückwärmzahl, double gesamtTauscherDruckverlust, double q, out bool istErp2018Erfüllt, out double thermischeEffizienzErp2018)
        {
            // Ermitteln, ob die ERP-Spezifikation erfüllt wird. Nach  http://www.ecodesign-ventilation.cecced.org/faq/
            // Weiter Informationen: http://bre-niwg.uk/niwg/erp/
            thermischeEffizienzErp2018 = rückwärmzahl;
            // Below the threshold the pressure check is skipped, but the efficiency out value has
            // already been set.
            if (thermischeEffizienzErp2018 < 0.73)
            {
                istErp2018Erfüllt = false;
                return;
            }

            double pTcDelta = gesamtTauscherDruckverlust;
            // Allowance above 0.73 of 30 per percentage point, e.g. 0.80 gives 7 × 30 = 210.
            double berechneterWert = (thermischeEffizienzErp2018 - 0.73) * 100 * 30;

            double maxDruckverlust;
            // For q below 2 the base falls linearly from 1100 at q = 0 towards 800 at q = 2, where
            // it meets the else branch. Example: q = 1 with ratio 0.80 gives 1100 + 210 − 150 =
            // 1160.
            if (q < 2) // ausschließlich im Interval [0.0; 2.0[ (2.0 ist repräsentiert durch exakte Gleichheit)
            {
                maxDruckverlust = 1100 + berechneterWert - 300 * q / 2.0 - 0;
            }
            else
            {
                maxDruckverlust = 800 + berechneterWert - 0        /* 0 ist der Wert für Ventilatoren */;
            }

            // Continuing the example: 0.63 × 1160 − 115 = 615.8, so a total loss of 600 passes and
            // 620 fails; with q ≥ 2 and the same ratio, the limit is 0.63 × 1010 − 115 = 521.3.
            double maxDruckverlustNachErpInclVentilatoren = 0.63 * maxDruckverlust - 115;

            // A loss exactly equal to the limit still passes; only a strictly greater loss fails.
            if (pTcDelta > maxDruckverlustNachErpInclVentilatoren)
            {
                istErp2018Erfüllt = false;
                return;
            }
            
            istErp2018Erfüllt = true;
        }

        #endregion

        /// <summary>
        /// Walks up the parent chain because only sited controls report DesignMode: a child inside
        /// a designed form has no Site of its own, but one of its ancestors does.
        /// </summary>
        public static bool IsDesignerHosted(Control ctrl)
        {
            while (ctrl != null)
            {
                if (ctrl.Site != null && ctrl.Site.DesignMode)
                {
                    return true;
                }
                ctrl = ctrl.Parent;
            }
            return false;
        }

        /// <summary>
        /// Thresholds are inclusive lower bounds, checked from the top: 71 → 1, 70.9 → 2, 36 → 5,
        /// 35.9 → 6. NaN fails every comparison and yields 6.
        /// </summary>
        private static int HoleHKlasse(double effizienz)
        {
            // Effizienzklasse und Leistung nach ECO DESIGN gem. LCP Satzung ZVEI
            if (effizienz >= 71)
            {
                return 1;
            }
            else if (effizienz >= 64)
            {
                return 2;
            }
            else if (effizienz >= 55)
            {
                return 3;
            }
            else if (effizienz >= 45)
            {
                return 4;
            }
            else if (effizienz >= 36)
            {
                return 5;
            }
            else
            {
                return 6;
            }
        }

        /// <summary>
        /// All three volume-flow kinds share AirVolume, and Massenstrom maps to AirMass; any other
        /// VolumenstromTyp throws NotSupportedException.
        /// </summary>
        public static PhysicalQuantityType HolePhysicalQuantityType(AllgemeineTypen.VolumenstromTyp stromTyp)
        {
            switch (stromTyp)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                    return PhysicalQuantityType.AirVolume;

                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                    return PhysicalQuantityType.AirVolume;

                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    return PhysicalQuantityType.AirVolume;

                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    return PhysicalQuantityType.AirMass;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Formats one result row. The first value may be followed by a second one, either in
        /// parentheses for AlternativAngabe or after " / " for any other output type; an
        /// unsupported row returns false with wert null.
        /// </summary>
        public static bool HoleErgebnisZeilenWert(UnitSystemManager unitSystemManager, List<ErgebnisZeilenBeschreibung> unterstützteZeilen, TauscherParameter tauscher, ErgebnisZeilenBeschreibung zeile, LuftTyp luftTyp, out string wert)
        {
            double doubleWert = 0;
            double? zweierDoubleWert = null;

            if (HoleErgebnisZeilenWert(unterstützteZeilen, tauscher, zeile, luftTyp, out doubleWert, out zweierDoubleWert))
            {
                // The first AusgabeInfo decides the format of the first value, so every row needs
                // at least one info.
                wert = HoleWertAlsString(unitSystemManager, zeile.AusgabeInfos[0], doubleWert);

                if (zweierDoubleWert != null)
                {
                    string zweiter = HoleWertAlsString(unitSystemManager, zeile.AusgabeInfos[1], zweierDoubleWert.Value);
                    // The second info must have ErgebnisAusgabeTyp set;
                    // HoleErgebnisZeilenAusgabeInfo sets it for both of its two-value rows.
                    if (zeile.AusgabeInfos[1].ErgebnisAusgabeTyp.Value == AlternativAusgabeTyp.AlternativAngabe)
                    {
                        // Values a and b give "a (b)" here and "a / b" in the other branch.
                        wert += " (" + zweiter + ")";
                    }
                    else
                    {
                        wert += " / " + zweiter;
                    }
                }

                return true;
            }
            else
            {
                wert = null;
                return false;
            }
        }

        /// <summary>
        /// A physical quantity is formatted by the UnitSystemManager in the active unit system;
        /// otherwise Genauigkeit sets the decimals. The info's unit text is not applied in either
        /// branch.
        /// </summary>
        private static string HoleWertAlsString(UnitSystemManager unitSystemManager, ErgebniszeilenAusgabeInfo ausgabeInfo, double doubleWert)
        {
            if (ausgabeInfo.Grösse.HasValue)
            {
                return unitSystemManager.ConvertToDisplayText(ausgabeInfo.Grösse.Value, doubleWert, false, 0);
            }
            else
            {
                // Builds the format from the precision: 1 gives "0.".PadRight(3, '0') = "0.0", and
                // 2 gives "0.00". Genauigkeit must have a value whenever Grösse is missing, and
                // the number uses the current culture.
                return doubleWert.ToString("0.".PadRight(2 + ausgabeInfo.Genauigkeit.Value, '0'));
            }
        }

        /// <summary>
        /// Describes how a result row is read and shown: a first info and, for two-value rows, a
        /// second one. Each info names the ErgebnisParameter property that HoleErgebnisZeilenWert
        /// reads by reflection, so each name here must match an existing double property.
        /// </summary>
        public static List<ErgebniszeilenAusgabeInfo> HoleErgebnisZeilenAusgabeInfo(ErgebnisZeile zeile)
        {
            string einheitString = null;
            PhysicalQuantityType? typ = null;
            int? genauigkeitEinheitString = null;
            // By default the property has the same name as the enum member; the cases below
            // override it where rows share data.
            string propertyName = zeile.ToString();
            ErgebniszeilenAusgabeInfo firstInfo = null;
            ErgebniszeilenAusgabeInfo secondInfo = null;

            switch (zeile)
            {
                case ErgebnisZeile.LeistungsEffizienz:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.AussenluftAbkühlung:
                    typ = PhysicalQuantityType.Temperature;
                    break;

                // UmluftAbkühlung reads the same property as AussenluftAbkühlung and differs only
                // in its label.
                case ErgebnisZeile.UmluftAbkühlung:
                    typ = PhysicalQuantityType.Temperature;
                    propertyName = ErgebnisZeile.AussenluftAbkühlung.ToString();
                    break;

                case ErgebnisZeile.SensibleEffektivitätFeucht:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.SensibleEffektivitätTrocken:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.SensibleEffektivität:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.LatenteEffektivität:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.RückwärmezahlFeucht:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.RückwärmezahlTrocken:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                // The TempWirkungsgrad rows read the Rückwärmezahl properties, so they show the
                // same numbers under different labels.
                case ErgebnisZeile.TempWirkungsgradFeucht:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    propertyName = ErgebnisZeile.RückwärmezahlFeucht.ToString();
                    break;

                case ErgebnisZeile.TempWirkungsgradTrocken:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    propertyName = ErgebnisZeile.RückwärmezahlTrocken.ToString();
                    break;

                case ErgebnisZeile.Rückwärmezahl:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.Rückfeuchtzahl:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.Leistung:
                    typ = PhysicalQuantityType.Power;
                    break;

                case ErgebnisZeile.Wasserbedarf:
                    typ = PhysicalQuantityType.WaterDemand;
                    break;

                case ErgebnisZeile.Druckverlust:
                    typ = PhysicalQuantityType.PressureLoss;
                    break;

                case ErgebnisZeile.StandardDruckverlust:
                    typ = PhysicalQuantityType.PressureLoss;
                    break;

                case ErgebnisZeile.Geschwindigkeit:
                    typ = PhysicalQuantityType.FaceVelocity;
                    break;

                case ErgebnisZeile.Kondensation:
                    typ = PhysicalQuantityType.Condensate;
                    break;

                // Builds both infos directly, each with its own text id, so the generic single
                // info below is not created for this row.
                case ErgebnisZeile.DichtigkeitOACFUndEATR:
                    firstInfo = new ErgebniszeilenAusgabeInfo("%", 1, null, "DichtigkeitEATR", null, "Allgemein.Ausdruck.DichtigkeitEATR");
                    secondInfo = new ErgebniszeilenAusgabeInfo(null, 1, null, "DichtigkeitOACF", AlternativAusgabeTyp.Zusatz, "Allgemein.Ausdruck.DichtigkeitOACF");
                    break;

                case ErgebnisZeile.TotalEffektivität:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    break;

                case ErgebnisZeile.NettoZuluftVolumen:
                    typ = PhysicalQuantityType.StandardAirVolume;
                    break;

                // The first value is the percentage; the second is the absolute pressure loss,
                // shown in parentheses through AlternativAngabe.
                case ErgebnisZeile.Druckverlusterhöhung:
                    einheitString = "%";
                    genauigkeitEinheitString = 1;
                    propertyName = "DruckverlusterhöhungProzent";
                    secondInfo = new ErgebniszeilenAusgabeInfo(null, 1, PhysicalQuantityType.PressureLoss, "DruckverlusterhöhungAbsolut", AlternativAusgabeTyp.AlternativAngabe, null);
                    break;

                // A row without a case throws, so any new ErgebnisZeile needs a case here before
                // it can be described.
                default:
                    throw new NotSupportedException();
            }

            // Single-value rows get one info built from the collected unit, precision, quantity
            // and property name, plus the row's label text id.
            if (firstInfo == null)
            {
                firstInfo = new ErgebniszeilenAusgabeInfo(einheitString, genauigkeitEinheitString, typ, propertyName, null, HoleErgebnisZeilenTextId(zeile));
            }

            List<ErgebniszeilenAusgabeInfo> ausgabeInfos = new List<ErgebniszeilenAusgabeInfo>();
            ausgabeInfos.Add(firstInfo);

            if (secondInfo != null)
            {
                ausgabeInfos.Add(secondInfo);
            }

            return ausgabeInfos;
        }

        public static string HoleHKlasseEffizienz(UnitSystemManager unitSystemManager, TauscherParameter tauscher)
        {
            // Exactly 0 gives null, and NaN gives "---". Any other value, including a negative
            // one, gives "H" plus HKlasse in invariant digits, e.g. "H3".
            if (tauscher.Aussenluft.Ergebnis.LeistungsEffizienz == 0)
            {
                return null; // Effizienz deaktiviert -> Rückgabe string leer
            }
            else if (double.IsNaN(tauscher.Aussenluft.Ergebnis.LeistungsEffizienz))
            {
                return "---";
            }
            else
            {
                return "H" + tauscher.Aussenluft.Ergebnis.HKlasse.ToString(CultureInfo.InvariantCulture);
            }
        }

        public static string HoleErpEffizienzWert(TauscherParameter tauscherParameter)
        {
            if (tauscherParameter == null)
            {
                throw new ArgumentNullException("tauscherParameter");
            }

            // Both nullable results must be set; otherwise null is returned.
            if (tauscherParameter.Aussenluft.Ergebnis.IstErp2018Erfüllt != null && tauscherParameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018 != null)
            {
                // The fraction is rounded to a whole percent before formatting, so the decimal is
                // always zero: 0.784 gives 78 and "78.0%", with the decimal separator of the
                // current culture.
                string effizienzText = ((int)Math.Round(tauscherParameter.Aussenluft.Ergebnis.ThermischeEffizienzErp2018.Value * 100)).ToString("0.0", CultureInfo.CurrentCulture) + "%";
                string erpReady = null;
                if (tauscherParameter.Aussenluft.Ergebnis.IstErp2018Erfüllt.Value)
                {
                    erpReady = TextService.Get("Allgemein.Ausdruck.ErpReady");
                }

                // The ready text is appended only when the check is fulfilled and the lookup
                // returned something non-empty, separated by three spaces.
                if (!string.IsNullOrEmpty(erpReady))
                {
                    effizienzText += "   " + erpReady;
                }

                return effizienzText;
            }

            return null;
        }

        /// <summary>
        /// Gibt den einzelnen Wert der Ergebniszeile zurück.
        /// </summary>
        /// <param name="zeile"></param>
        /// <param name="tauscher"></param>
        /// <returns></returns>
        public static bool HoleErgebnisZeilenWert(List<ErgebnisZeilenBeschreibung> unterstützteZeilen, TauscherParameter tauscher, ErgebnisZeilenBeschreibung zeile, LuftTyp luftTyp, out double wert, out double? zweiterWert)
        {
            // The out values are set first so they are defined on every return path.
            wert = 0;
            zweiterWert = null;

            // A null list skips the support check; otherwise the row must be listed with the same
            // ErgebnisZeile and must support the requested air type.
            if (unterstützteZeilen != null)
            {
                bool zeileUnterstützt = false;
                foreach (ErgebnisZeilenBeschreibung supportedZeile in unterstützteZeilen)
                {
                    if (supportedZeile.ErgebnisZeile == zeile.ErgebnisZeile && supportedZeile.IstLuftTypUnterstützt(luftTyp))
                    {
                        zeileUnterstützt = true;
                        break;
                    }
                }

                if (!zeileUnterstützt)
                {
                    return false;
                }
            }

            TauscherParameter.ErgebnisParameter ergebnis = null;

            // Abluft reads the exhaust result; every other LuftTyp, including Beide, reads the
            // outside-air result.
            if (luftTyp == LuftTyp.Abluft)
            {
                ergebnis = tauscher.Abluft.Ergebnis;
            }
            else
            {
                ergebnis = tauscher.Aussenluft.Ergebnis;
            }

            // Reads the value by property name from the selected result; the named property must
            // exist on ErgebnisParameter and return a double.
            PropertyInfo ergebnisPropertyInfo = typeof(TauscherParameter.ErgebnisParameter).GetProperty(zeile.AusgabeInfos[0].PropertyName);
            wert = (double)ergebnisPropertyInfo.GetValue(ergebnis, null);

            // Only two-info rows fill zweiterWert. It stays null otherwise, and the string
            // overload uses that to decide whether to append a second value.
            if (zeile.AusgabeInfos.Count == 2)
            {
                PropertyInfo zweiterErgPropertyInfo = typeof(TauscherParameter.ErgebnisParameter).GetProperty(zeile.AusgabeInfos[1].PropertyName);
                zweiterWert = (double)zweiterErgPropertyInfo.GetValue(ergebnis, null);
            }

            return true;
        }

        /// <summary>
        /// Maps a row to the TextService key of its label; an unknown row returns "0" instead of
        /// throwing.
        /// </summary>
        public static string HoleErgebnisZeilenTextId(ErgebnisZeile zeile)
        {
            switch (zeile)
            {
                case ErgebnisZeile.LeistungsEffizienz: return "frmMain.lblEffizienz.Text";
                case ErgebnisZeile.SensibleEffektivitätFeucht: return "frmMain.lblSensibleEffektiviätFeucht.Text";
                case ErgebnisZeile.SensibleEffektivitätTrocken: return "frmMain.lblSensibleEffektiviätTrocken.Text";
                case ErgebnisZeile.SensibleEffektivität: return "frmMain.lblSensibleEffektiviät.Text";
                case ErgebnisZeile.LatenteEffektivität: return "frmMain.lblLatenteEffektivität.Text";
                case ErgebnisZeile.RückwärmezahlFeucht: return "frmMain.lblRückwärmezahlLatent.Text";
                case ErgebnisZeile.RückwärmezahlTrocken: return "frmMain.lblRückwärmezahlTrocken.Text";
                case ErgebnisZeile.Rückwärmezahl: return "frmMain.lblRückwärmezahl.Text";
                case ErgebnisZeile.Rückfeuchtzahl: return "frmMain.lblRückfeuchtzahl.Text";
                case ErgebnisZeile.Druckverlust: return "frmMain.lblDruckverlust.Text";
                case ErgebnisZeile.StandardDruckverlust: return "frmMain.lblStandardDruckverlust.Text";
                case ErgebnisZeile.Leistung: return "frmMain.lblWärmerückgewinnung.Text";
                case ErgebnisZeile.Geschwindigkeit: return "frmMain.lblAnströmgeschwindigkeit.Text";
                case ErgebnisZeile.Kondensation: return "frmMain.lblKondensation.Text";
                case ErgebnisZeile.Druckverlusterhöhung: return "Allgemein.Ausdruck.Druckverlusterhöhung";
                case ErgebnisZeile.DichtigkeitOACFUndEATR: return "Allgemein.Ausdruck.Dichtigkeit";
                case ErgebnisZeile.AussenluftAbkühlung: return "frmMain.lblAussenluftAbkühlung.Text";
                case ErgebnisZeile.UmluftAbkühlung: return "frmMain.lblUmluftAbkühlung.Text";
                case ErgebnisZeile.Wasserbedarf: return "frmMain.lblWasserbedarf.Text";
                case ErgebnisZeile.TempWirkungsgradTrocken: return "frmMain.lblTempWirkungsgradTrocken.Text";
                case ErgebnisZeile.TempWirkungsgradFeucht: return "frmMain.lblTempWirkungsgradFeucht.Text";
                case ErgebnisZeile.TotalEffektivität: return "Plattentauscher.Suchergebnis.TotaleEffektivität";
                case ErgebnisZeile.NettoZuluftVolumen: return "Allgemein.Ausdruck.NettoZuluftVolumen";
                default: return "0";
            }
        }

        /// <summary>
        /// Rows in the first group hold one value per case. LeistungsEffizienz, Kondensation, the
        /// two cooling rows and any unlisted row hold one value per air type.
        /// </summary>
        public static ErgebnisZeilenTyp HoleErgebnisZeilenTyp(ErgebnisZeile zeile)
        {
            switch (zeile)
            {
                case ErgebnisZeile.Rückfeuchtzahl:
                case ErgebnisZeile.Rückwärmezahl:
                case ErgebnisZeile.SensibleEffektivitätFeucht:
                case ErgebnisZeile.SensibleEffektivitätTrocken:
                case ErgebnisZeile.SensibleEffektivität:
                case ErgebnisZeile.LatenteEffektivität:
                case ErgebnisZeile.RückwärmezahlFeucht:
                case ErgebnisZeile.RückwärmezahlTrocken:
                case ErgebnisZeile.TempWirkungsgradFeucht:
                case ErgebnisZeile.TempWirkungsgradTrocken:
                case ErgebnisZeile.Leistung:
                case ErgebnisZeile.Druckverlust:
                case ErgebnisZeile.StandardDruckverlust:
                case ErgebnisZeile.Geschwindigkeit:
                case ErgebnisZeile.Druckverlusterhöhung:
                case ErgebnisZeile.Wasserbedarf:
                case ErgebnisZeile.DichtigkeitOACFUndEATR:
                case ErgebnisZeile.TotalEffektivität:
                case ErgebnisZeile.NettoZuluftVolumen:
                    return ErgebnisZeilenTyp.WertProFall;

                case ErgebnisZeile.LeistungsEffizienz:
                case ErgebnisZeile.Kondensation:
                case ErgebnisZeile.AussenluftAbkühlung:
                case ErgebnisZeile.UmluftAbkühlung:
                default:
                    return ErgebnisZeilenTyp.WertProLuftTyp;
            }
        }

        /// <summary>
        /// Exhaust exclusions are checked first: a row in that list shows only on the outside-air
        /// side, a row in the outside-air list only on the exhaust side, and anything else on both.
        /// Example: Leistung → Aussenluft, Wasserbedarf → Abluft, Druckverlust → Beide.
        /// </summary>
        public static LuftTyp HoleErgebnisZeilenLuftTyp(ErgebnisZeile zeile)
        {
            if (m_AbluftAusschlüsse.Contains(zeile))
            {
                return LuftTyp.Aussenluft;
            }
            else if (m_AussenluftAusschlüsse.Contains(zeile))
            {
                return LuftTyp.Abluft;
            }
            else
            {
                // Anzeigen bei beiden LuftTypen.
                return LuftTyp.Beide;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        public static string HoleApplikationsNameMitVersion(EnvironmentMode environmentMode = EnvironmentMode.Standard)
        {
            // Only the AHRI environment mode changes the prefix; the version text follows the
            // trailing "V" without a space.
            return (environmentMode == EnvironmentMode.AHRI ? "Winpoly.Net AHRI V" : "Winpoly.Net V") + Utilities.GetWinpolyVersion();
        }

        /// <summary>
        /// Dateiname (ohne Pfad) der geladenen Auslegung, oder null, wenn sie aus keiner Datei stammt.
        /// </summary>
        public static string HoleGeladeneDatei(IProdukt produkt)
        {
            // Path.GetFileName drops the directory part, so "dir\b.ext" gives "b.ext".
            return String.IsNullOrEmpty(produkt.Dateipfad) ? null : Path.GetFileName(produkt.Dateipfad);
        }

        /// <summary>
        /// Beim Nennvolumen wird der Standard-Druckverlust statt des Druckverlusts angezeigt.
        /// </summary>
        public static bool IstVolumentstromMitStandardDruckverlust(AllgemeineTypen.VolumenstromTyp stromTyp)
        {
            return stromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen;
        }

        /// <summary>
        /// Lieferbestandteile einer Zeile, z.B. "3 Wärmetauscher + Bypass + 2 x Bypassklappe".
        /// Bypass und Klappen zählen nur bei einem Bypass mit Blech.
        /// </summary>
        public static string HoleLieferbestandteile(int anzahlWärmetauscher, bool mitBypass, bool bypassOhneBlech, int anzahlKlappen, int anzahlSprühaggregate)
        {
            // The exchanger count always comes first, filled into a format placeholder; all parts
            // are joined with " + ".
            List<string> teile = new List<string>();
            teile.Add(String.Format(TextService.Get("Lieferbestandteile.AnzahlWärmetauscher"), anzahlWärmetauscher));
            if (mitBypass && !bypassOhneBlech)
            {
                teile.Add(TextService.Get("Lieferbestandteile.Bypass"));
                if (anzahlKlappen > 0)
                {
                    // A single flap gets no count prefix, while two or more get "n x " in front,
                    // e.g. "2 x " plus the flap text. Zero flaps add nothing, even with a bypass.
                    teile.Add((anzahlKlappen > 1 ? anzahlKlappen + " x " : "") + TextService.Get("Lieferbestandteile.Bypassklappe"));
                }
            }
            // Sprayers are independent of the bypass and are listed whenever at least one is
            // present, with the same count-prefix rule.
            if (anzahlSprühaggregate > 0)
            {
                teile.Add((anzahlSprühaggregate > 1 ? anzahlSprühaggregate + " x " : "") + TextService.Get("Lieferbestandteile.Sprühaggregat"));
            }
            return String.Join(" + ", teile);
        }

        /// <summary>
        /// Mehrere Zeilen werden geklammert und mit " + " verbunden: "(a + b) + (c)".
        /// </summary>
        public static string HoleLieferbestandteile(List<string> zeilen)
        {
            // A single row is returned without brackets. An empty list gives an empty string from
            // Join, and a null list throws.
            if (zeilen.Count == 1)
            {
                return zeilen[0];
            }
            return String.Join(" + ", zeilen.Select(a => "(" + a + ")"));
        }

        /// <summary>
        /// Gets window left, top as strings.
        /// </summary>
        /// <param name="thisWindowGeometry"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public static bool GetWindowStartupPlacementFromString(string thisWindowGeometry, out int left, out int top)
        {
            // Both outputs start at 0. If parsing top fails after left succeeded, the method
            // returns false with left already set.
            left = 0;
            top = 0;
            try
            {
                if (String.IsNullOrEmpty(thisWindowGeometry))
                {
                    return false;
                }

                char[] delimiter = new char[1];
                delimiter[0] = '|';

                // Expected format is "left|top|screens" as written by
                // GetWindowStartupPlacementAsString; any other number of parts is rejected.
                string[] parsed = thisWindowGeometry.Split(delimiter);

                if (parsed.Length != 3)
                {
                    return false;
                }

                // The whole screens string must match exactly, so a saved position is used only
                // with identical monitor working areas.
                if (UIUtilities.ScreensGeometryToString() != parsed[2])
                {
                    // value may change if screens were added, removed or resolution was changed
                    return false;
                }

                // Invariant culture matches the writer. A non-numeric or out-of-range part throws,
                // is caught below, and makes the method return false.
                left = Convert.ToInt32(parsed[0], CultureInfo.InvariantCulture);
                top = Convert.ToInt32(parsed[1], CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetWindowStartupPlacementAsString(int left, int top)
        {
            String s;
            // Example: left 10 and top 20 on one screen give "10|20|" followed by that screen's
            // working-area rectangle text, such as {X=0,Y=0,Width=1920,Height=1040}.
            s = left.ToString(CultureInfo.InvariantCulture) + "|" + top.ToString(CultureInfo.InvariantCulture) + "|" + ScreensGeometryToString();
            return s;
        }

        /// <summary>
        /// Concatenates all monitor resolution,  for detect change of display configuration
        /// </summary>
        /// <returns></returns>
        public static string ScreensGeometryToString()
        {
            string s = "";
            // Appends each screen's WorkingArea rectangle text in Screen.AllScreens order, so
            // adding, removing or resizing a screen, or moving the taskbar, changes the string.
            foreach (Screen scr in Screen.AllScreens)
            {
                s += scr.WorkingArea;
            }
            return s;
        }

        #region Bilder

        /// <summary>
        /// Each bitmap is created on first request and then shared: every caller gets the same
        /// Image instance, so disposing it would affect all later callers.
        /// </summary>
        private static Image m_WarnungImage = null;
        private static Image m_InfoImage = null;

        internal static Image HoleWarnungBild()
        {
            if (m_WarnungImage == null)
            {
                m_WarnungImage = CalvoNor.Net.Properties.Resources.warning.ToBitmap();
            }

            return m_WarnungImage;
        }

        internal static Image HoleInfoBild()
        {
            if (m_InfoImage == null)
            {
                m_InfoImage = CalvoNor.Net.Properties.Resources.info.ToBitmap();
            }

            return m_InfoImage;
        }

        /// <summary>
        /// Fixed opaque colours; each call builds a new Color value.
        /// </summary>
        public static Color HoleEvbetoBlau()
        {
            return Color.FromArgb(255,1, 156, 220);
        }

        public static Color HoleEvbetoOrange()
        {
            return Color.FromArgb(255,246, 167, 72);
        }

        public static Color HoleEvbetoOrangeHell()
        {
            return Color.FromArgb(255,252, 219, 177);
        }

        /// <summary>
        /// Background colours that tell case 1 and case 2 apart.
        /// </summary>
        public static Color HoleFall1Hintergrund()
        {
            return Color.FromArgb(255, 185, 236, 255);
        }

        public static Color HoleFall2Hintergrund()
        {
            return Color.FromArgb(255, 253, 232, 206);
        }


        #endregion

        #region BinaryObject

        /// <summary>
        /// Serialisiert das übergebene Objekt, und gibt den binären Inhalt als base64 codierten String zurück
        /// </summary>
        /// <param name="objectToSerialize"></param>
        /// <returns></returns>
        public static string GetUTF8DataFromObject(object objectToSerialize)
        {

            // Produces Base64 text of the binary-formatted object, which GetObjectFromUTF8String
            // reads back with the same formatter settings. The object graph must be serializable,
            // otherwise Serialize throws.
            BinaryFormatter formatter = new BinaryFormatter();
            // The simple assembly style and SimpleBinder are set the same way in all three
            // formatter uses in this class, so data written by one can be read by the others.
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            formatter.Binder = new SimpleBinder();
            // The stream is disposed only after ToArray has copied its bytes.
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, objectToSerialize);
                byte[] buffer = ms.ToArray();
                return Convert.ToBase64String(buffer);
            }
        }

        /// <summary>
        /// deserialisiert einen binären Inhalt eines aserialisiertem Objektes. Der Inhalt wird im Base64 übergeben.
        /// </summary>
        /// <param name="utf8Object"></param>
        /// <returns></returns>
        public static object GetObjectFromUTF8String(string utf8Object)
        {
            // Any failure, including null or malformed Base64 and deserialization errors, returns
            // null.
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                formatter.Binder = new SimpleBinder();
                // FromBase64String runs inside the try, so malformed input also ends in null
                // instead of an exception.
                byte[] buffer = Convert.FromBase64String(utf8Object);

                using (MemoryStream ms = new MemoryStream(buffer))
                {
                    return formatter.Deserialize(ms);
                }
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// clones an object, uses serialization and deserialization to break all data references.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Clone<T>(T source)
        {
            // The check uses the static type T, not the runtime type of source; the runtime object
            // graph must still be serializable, or Serialize throws.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }
            // Don't serialize a null object, simply return the default for that object
            if (Object.ReferenceEquals(source, null))
            {
                // A null source returns default(T) without any serialization.
                return default(T);
            }
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            formatter.Binder = new SimpleBinder();
            using (Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // Rewinds to the start, because Serialize leaves the position at the end and
                // Deserialize reads from the current position.
                stream.Seek(0, SeekOrigin.Begin);
                // The deserialized graph shares no references with source, so changing the copy
                // leaves the original untouched.
                return (T)formatter.Deserialize(stream);
            }
        }
        #endregion

        /// <summary>
        /// Ermittelt den zu verwendenden Pfad für die Speicherung bzw. das Laden von Projektdateien.
        /// </summary>
        /// <param name="letzterPfad"></param>
        /// <param name="defaultPfad"></param>
        /// <returns></returns>
        public static string HolePfad(string letzterPfad, string defaultPfad)
        {
            // Pfad aufbereiten
            string pfad = null;

            // Preference order: last used path, then the default, then the user's Personal folder.
            // The path is not checked for existence.
            if (String.IsNullOrEmpty(letzterPfad))
            {
                pfad = defaultPfad;
            }
            else
            {
                pfad = letzterPfad;
            }

            if (String.IsNullOrEmpty(pfad))
            {
                pfad = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            return pfad;
        }

        /// <summary>
        /// Gibt den Dateinamen des übergebenen Projektes zurück, falls es bereits gespeichert wurde. Ansonsten wird der text der Projektbeschreibung zurückgegeben.
        /// </summary>
        public static string HoleProduktName(IProdukt produkt)
        {
            // A saved product shows its file name without the directory; an unsaved one shows its
            // localized product name.
            if (!String.IsNullOrEmpty(produkt.Dateipfad))
            {
                return Path.GetFileName(produkt.Dateipfad);
            }
            return TextService.Get(produkt.ProduktBeschreibung.NameId);
        }

        /// <summary>
        /// Gibt die Beschreibung und die Dateierweiterung zurück, die in der SaveFileDialog verwendet werden, um die Dateien nach dem aktuellen Produkt zu filtern.
        /// </summary>
        public static String HoleSpeichernUnterFilter(IProduktbeschreibung beschreibung)
        {
            if (beschreibung == null)
            {
                throw new ArgumentNullException("beschreibung");
            }

            // Produces one SaveFileDialog filter pair "description|pattern", e.g. "Name-Files
            // (*.ext)|*.ext" with localized words.
            return TextService.Get(beschreibung.NameId) + "-" + TextService.Get("Allgemein.Dateien") +
                        " (*." + beschreibung.DateiErweiterung + ")|*." + beschreibung.DateiErweiterung;
        }

        public static string HoleAlleWinpolyDateienFilter()
        {
            // The first loop joins all extensions with ';' for the combined entry, e.g. "*.a;*.b".
            // With no product descriptions, the variable stays null and the combined entry has an
            // empty pattern.
            string additionalFilters = null;
            foreach (IProduktbeschreibung beschribung in AllgemeineParameter.Produktbeschreibungen)
            {
                if (!String.IsNullOrEmpty(additionalFilters))
                {
                    additionalFilters += ";";
                    additionalFilters += "*." + beschribung.DateiErweiterung;
                }
                else
                {
                    additionalFilters = "*." +beschribung.DateiErweiterung;
                }
            }
            // Example for extensions a and b: "All  (*.a;*.b)|*.a;*.b|NameA (*.a)|*.a|NameB
            // (*.b)|*.b". The combined filter is listed first.
            string text = TextService.Get("Allgemein.AlleWinpolyDateien") + "  (" + additionalFilters + ")|" + additionalFilters;

            foreach (IProduktbeschreibung beschribung in AllgemeineParameter.Produktbeschreibungen)
            {
                // The variable is reused here for the single extension of each product.
                additionalFilters = "*." + beschribung.DateiErweiterung;
                text += "|" + TextService.Get(beschribung.NameId) + " (" + additionalFilters + ")|" + additionalFilters;
            }

            return text;
        }

        /// <summary>
        /// Returns the position of the first description for the row, or -1; a null list throws.
        /// </summary>
        public static int IndexOfErgebnisZeile(List<ErgebnisZeilenBeschreibung> zeilen, ErgebnisZeile zeile)
        {
            int index = 0;
            foreach (ErgebnisZeilenBeschreibung zeilenbeschreibung in zeilen)
            {
                if (zeilenbeschreibung.ErgebnisZeile == zeile)
                {
                    return index;
                }
                index++;
            }

            return -1;
        }
        /// <summary>
        /// Only the two pressure-loss rows and the four heat- and humidity-recovery rows return
        /// true.
        /// </summary>
        public static bool IstErgebnisZeileFett(ErgebnisZeile zeile)
        {
            if (zeile == ErgebnisZeile.Druckverlust || zeile == ErgebnisZeile.StandardDruckverlust || zeile == ErgebnisZeile.RückwärmezahlFeucht || zeile == ErgebnisZeile.RückwärmezahlTrocken || zeile == ErgebnisZeile.Rückfeuchtzahl || zeile == ErgebnisZeile.Rückwärmezahl)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets faktors for calculated +/- 96 dpi
        /// </summary>
        private static void BerechneDPIFaktoren()
        {
            // Graphics for the null window handle reports the screen's DPI and is disposed right
            // after both factors are read.
            Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);

            // Factors are relative to 96 dpi: 144 dpi gives 1.5, and 96 dpi gives 1.
            m_FactorXFrom96Dpi = graphics.DpiX / 96;
            m_FactorYFrom96Dpi = graphics.DpiY / 96;
            graphics.Dispose();
        }

        #region DPI Handling

        /// <summary>
        /// 0 means not yet computed; the first GetScaledX or GetScaledY call fills both.
        /// </summary>
        static float m_FactorXFrom96Dpi = 0;
        static float m_FactorYFrom96Dpi = 0;

        /// <summary>
        /// gets scaled x value depending on screen resolution
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int GetScaledX(int value)
        {
            if (m_FactorXFrom96Dpi == 0)
            {
                BerechneDPIFaktoren();
            }

            // Example at factor 1.5: 10 → 15, and 3 → 4.5, which Convert.ToInt32 rounds half to
            // even to 4.
            return Convert.ToInt32(value * m_FactorXFrom96Dpi);
        }

        /// <summary>
        /// gets scaled y value depending on screen resolution
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int GetScaledY(int value)
        {
            // Both factors are set together, so testing the X factor also tells whether the Y
            // factor is ready.
            if (m_FactorXFrom96Dpi == 0)
            {
                BerechneDPIFaktoren();
            }

            return Convert.ToInt32(value * m_FactorYFrom96Dpi);
        }
        #endregion

        internal static IFallDarstellungen HoleFallDarstellungen(IProdukt produkt)
        {
            // Uses the product's own service if it offers one; otherwise a new
            // DefaultFallDarstellungen is created on each call.
            IFallDarstellungen fallDarstellungen = GetServiceOfObjectOrNull<IFallDarstellungen>(produkt);

            return fallDarstellungen ?? new DefaultFallDarstellungen();
        }

        // copy from Support lib
        public static T GetServiceOfObjectOrNull<T>(object someObject) where T : class
        {
            IServiceProvider p = someObject as IServiceProvider;

            // An IServiceProvider is asked for the service and its answer is final, even if the
            // object itself implements T. Any other object is simply cast, giving null when it
            // does not implement T.
            return p == null ? (someObject as T) : GetOrNull<T>(p);
        }

        // copy from Support lib
        public static T GetOrNull<T>(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider");
            }

            
            // A null answer from the provider is returned as null for reference types; an answer
            // of another type makes the cast throw InvalidCastException.
            var result = serviceProvider.GetService(typeof(T));
            return (T)result;
        }

        internal static IEintrittMinMaxWerte HoleMinMaxWerte(IProdukt produkt, Fall fall, LuftTyp luftTyp)
        {
            IEintrittMinMaxWerte minMaxWerte = null;
            IProduktEintrittMinMaxWerte minMaxWerteService = GetServiceOfObjectOrNull<IProduktEintrittMinMaxWerte>(produkt);
            if (minMaxWerteService != null)
            {
                minMaxWerte = minMaxWerteService.HoleEintrittMinMaxWerte(fall, luftTyp);
            }
            // Falls back to the defaults both when the product offers no service and when the
            // service returns null for this case and air type.
            if (minMaxWerte == null)
            {
                minMaxWerte = new DefaultEintrittMinMaxWerte().HoleEintrittMinMaxWerte(fall, luftTyp);
            }

            return minMaxWerte;
        }

        /// <summary>
        /// Fixed row height and paragraph spacing for masks; these constants are not DPI-scaled
        /// here.
        /// </summary>
        internal static int ZeilenHöheInMaske
        {
            get
            {
                return 24;
            }
        }

        internal static int AbsatzZeilenHöheInMaske
        {
            get
            {
                return 9;
            }
        }

        internal static string AustrittsWertTypAlsString(AustrittsAngabeTyp typ)
        {
            // The leading space lets the result follow a label word directly. Feucht and Trocken
            // get localized text, and any other type gets an empty string.
            if (typ == AustrittsAngabeTyp.Feucht)
            {
                return " " + TextService.Get("Allgemein.Ausdruck.Feucht");
            }
            else if (typ == AustrittsAngabeTyp.Trocken)
            {
                return " " + TextService.Get("Allgemein.Ausdruck.Trocken");
            }
            else
            {
                return String.Empty;
            }
        }

        internal static string HoleLieferzeit(ProjektDaten projektDaten, LieferzeitInWochen standardLieferzeit)
        {
            // A project-specific delivery time overrides the standard one; an empty string counts
            // as not set.
            if (!String.IsNullOrEmpty(projektDaten.Lieferzeit))
            {
                return projektDaten.Lieferzeit;
            }
            else
            {
                return HoleStandardLieferzeit(standardLieferzeit);
            }
        }

        /// <summary>
        /// Refresh the combo box.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        internal static void RefreshComboBox(ComboBox comboBox)
        {
            // Any exception, for example when the private method cannot be found, is swallowed, so
            // the call then has no effect.
            try
            {
                // http://www.microsoft.com/dotnet/framework/compatibility?VERSION=4.0&TARGETVERSION=4.0
                // RefreshItems is not virtual because in .NET 4.0 ComboBox is derived from ListControl which derives from Control which has the properties:
                // 	- virtual UserPreferenceCategory UserPreferenceCategory
                // 	- virtual string UserPreferenceCategory UserPreferenceCategory
                // If you customize an owner-drawn or variable sized ComboBox, its Item.Add method might fail. The following workaround avoids the issue:
                // Using reflection, call the private RefreshItems method from the control’s OnHandleCreated method.

                typeof(ComboBox).InvokeMember(
                    "RefreshItems", 
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, 
                    null, 
                    comboBox, 
                    new object[0]);
            }
            catch (Exception) { }
        }

        internal static string HoleStandardLieferzeit(LieferzeitInWochen standardLieferzeit)
        {
            // Null input gives null. Without Von, the LieferzeitNachVereinbarung text is returned
            // even if Bis is set. Von with Bis fills the range format (e.g. 4 and 6), and Von
            // alone fills the single-value format.
            if (standardLieferzeit != null)
            {
                if (standardLieferzeit.Von == null)
                {
                    return TextService.Get("Allgemein.Ausdruck.LieferzeitNachVereinbarung");
                }
                else if (standardLieferzeit.Bis != null)
                {
                    return String.Format(TextService.Get("Allgemein.Ausdruck.LieferzeitInWochenBereich"), standardLieferzeit.Von.Value, standardLieferzeit.Bis.Value);
                }
                else
                {
                    return String.Format(TextService.Get("Allgemein.Ausdruck.LieferzeitInWochen"), standardLieferzeit.Von.Value);
                }
            }

            return null;
        }

        internal static UnitSystemManager GetUnitSystemManager(Control control)
        {
            // The control must sit on a form implementing IUnitSystemMangerSupport. A form of
            // another type makes the cast throw InvalidCastException, and a control without a form
            // fails when the property is read.
            Form form = control.FindForm();
            IUnitSystemMangerSupport usmSupport = (IUnitSystemMangerSupport)form;
            return usmSupport.UnitSystemManager;
        }

        /// <summary>
        /// Holt den Text für die Feucht/Temperatur-Ausgabemaske abhängig von der Eingabe.
        /// </summary>
        /// <param name="seite"></param>
        /// <param name="alternativeHumidityInputType"></param>
        /// <returns></returns>
        /// <remarks>
        /// Es wird nur der Text für den zweiten der zwei Eingabelemente zurückgegeben. Die Bezeichnung des ersten Elements ist immer abhängig von der Seite.
        /// </remarks>
        internal static string HoleTemperaturBasisText(LuftStromSeite seite, AlternativeHumidityInputType alternativeHumidityInputType, AustrittsAngabeTyp austrittsAngabeTyp)
        {
            // With relative-humidity input, the temperature label depends on the side, and an exit
            // label gets the Feucht or Trocken suffix. Other input types use the dry-temperature
            // label, with an empty suffix at the entry.
            if (alternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
            {
                if (seite == LuftStromSeite.Eintritt)
                {
                    return TextService.Get("frmMain.lblTemperaturEintritt.Text");
                }
                else
                {
                    string typ = UIUtilities.AustrittsWertTypAlsString(austrittsAngabeTyp);
                    return String.Format(TextService.Get("frmMain.lblTemperaturAustritt.Text"), typ);
                }
            }
            else
            {
                if (seite == LuftStromSeite.Eintritt)
                {
                    return String.Format(TextService.Get("frmMain.lblTrockenTemperatur.Text"), "");
                }
                else
                {
                    string typ = UIUtilities.AustrittsWertTypAlsString(austrittsAngabeTyp);
                    return String.Format(TextService.Get("frmMain.lblTrockenTemperatur.Text"), typ);
                }
            }
        }

        /// <summary>
        /// Holt den Text für die Feucht/Temperatur-Ausgabemaske abhängig von der Eingabe.
        /// </summary>
        /// <param name="seite"></param>
        /// <param name="alternativeHumidityInputType"></param>
        /// <returns></returns>
        /// <remarks>
        /// Es wird nur der Text für den zweiten der zwei Eingabelemente zurückgegeben. Die Bezeichnung des ersten Elements ist immer abhängig von der Seite.
        /// </remarks>
        internal static string HoleAlternativeFeuchteText(LuftStromSeite seite, AlternativeHumidityInputType alternativeHumidityInputType)
        {
            // The label depends only on the input type: the relative-humidity label, or otherwise
            // the FeuchtTemperatur label.
            if (alternativeHumidityInputType == AlternativeHumidityInputType.RelativeHumidity)
            {

                return TextService.Get("frmMain.lblRelFeuchteEintritt.Text");

            }
            else
            {
                return TextService.Get("frmMain.lblFeuchtTemperatur.Text");
            }
        }
    }
}
