/*
 * Converts a BypassBeschreibung to and from attributes of one XML element, and keeps a per-product
 * default copy of it in a file. Serialize leaves out values that match a reader default.
 * Deserialize rebuilds each missing attribute from a default that often depends on other
 * attributes and on the target's BypassMöglichkeiten, so the two methods must change together.
 * Deserialize collects every value in locals, rejects contradictory combinations with
 * WinpolyException, and only then passes them to SetzeBypass in a single call.
 * LeseStandardBypassDatei and SchreibeStandardBypassDatei wrap the same pair around a file named
 * after the product abbreviation and ignore any failure.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;
namespace CalvoNor.Net
{
    internal static class BypassBeschreibungSerializer
    {
        public static void Serialize(XmlElement bypassElement, BypassBeschreibung bypassBeschreibung)
        {
            if (bypassElement == null)
                throw new ArgumentNullException("bypassElement");
            if (bypassBeschreibung == null)
                throw new ArgumentNullException("bypassBeschreibung");


            // MitBypass is the default that Deserialize uses, so it is omitted; every other type,
            // including OhneBypass, is written explicitly.
            if (bypassBeschreibung.BypassTyp != BypassTypen.BypassTyp.MitBypass)
                bypassElement.SetAttribute("bypassType", XmlUtilities.GetEnumValueEN(bypassBeschreibung.BypassTyp));

            if (bypassBeschreibung.OhneBlech)
                bypassElement.SetAttribute("withoutCasing", bypassBeschreibung.OhneBlech.ToString(CultureInfo.InvariantCulture));
            // withoutDamper is left out when withoutCasing is written, because Deserialize then
            // defaults ohneKlappe to true anyway; false flags are never written.
            if (bypassBeschreibung.OhneKlappe && !bypassBeschreibung.OhneBlech)
                bypassElement.SetAttribute("withoutDamper", bypassBeschreibung.OhneKlappe.ToString(CultureInfo.InvariantCulture));
            if (bypassBeschreibung.MitUmluftKlappe)
                bypassElement.SetAttribute("withRecirculatingDamper", bypassBeschreibung.MitUmluftKlappe.ToString(CultureInfo.InvariantCulture));

            // Lengths are written only when set; Deserialize reads a written 0 back as unset.
            if (bypassBeschreibung.ManuelleBypassBreite.HasValue)
                bypassElement.SetAttribute("bypassLength", bypassBeschreibung.ManuelleBypassBreite.Value.ToString(CultureInfo.InvariantCulture));
            if (bypassBeschreibung.MinAutoBypassBreite.HasValue)
                bypassElement.SetAttribute("minBypassLength", bypassBeschreibung.MinAutoBypassBreite.Value.ToString(CultureInfo.InvariantCulture));

            // On reading, a damperMaterialType with a defined material switches the damper on, so
            // these attributes are written only for a bypass with damper.
            if (!bypassBeschreibung.OhneKlappe)
            {
                bypassElement.SetAttribute("damperMaterialType",XmlUtilities.GetEnumValueEN(bypassBeschreibung.Klappenmaterial));
                bypassElement.SetAttribute("shaftPosition", XmlUtilities.GetEnumValueEN(bypassBeschreibung.Antriebsposition));
                bypassElement.SetAttribute("shaftDrive", XmlUtilities.GetEnumValueEN(bypassBeschreibung.Antriebswelle));
            }

            // bypassPosition is always written, since its read default depends on bypassType.
            bypassElement.SetAttribute("bypassPosition", XmlUtilities.GetEnumValueEN(bypassBeschreibung.BypassPosition));
            if (bypassBeschreibung.TauscherOrientierung.HasValue)
                bypassElement.SetAttribute("orientation", bypassBeschreibung.TauscherOrientierung.Value.ToString(CultureInfo.InvariantCulture));
        }


        public static void Deserialize(XmlElement bypassElement, BypassBeschreibung bypassBeschreibung)
        {
            if (bypassElement == null)
                throw new ArgumentNullException("bypassElement");
            if (bypassBeschreibung == null)
                throw new ArgumentNullException("bypassBeschreibung");

            // Each attribute is read with the default that Serialize relies on when it omits it;
            // for example, a missing bypassType means MitBypass.
            BypassTypen.BypassTyp bypassTyp = bypassElement.GetAttributeAsEnum("bypassType", BypassTypen.BypassTyp.MitBypass);
            bool ohneBlech = bypassElement.GetAttributeAsBoolean("withoutCasing", false);
            // Without an explicit withoutDamper, the bypass is damperless when it has no casing or
            // when the product cannot take a damper; this reads BypassMöglichkeiten from the
            // target, which must already be set.
            bool ohneKlappe = bypassElement.GetAttributeAsBoolean("withoutDamper", ohneBlech || !bypassBeschreibung.BypassMöglichkeiten.IstMitKlappeMöglich);
            bool mitUmluftKlappe = bypassElement.GetAttributeAsBoolean("withRecirculatingDamper", false);
            BypassTypen.BypassKlappenmaterial klappenmaterial = bypassElement.GetAttributeAsEnum("damperMaterialType", BypassTypen.BypassKlappenmaterial.Alu);
            // A defined damper material implies a damper: it is refused with BypassNichtMöglich
            // when there is no casing or when withoutDamper was given explicitly as true, and
            // otherwise it overrides a derived ohneKlappe. Example: no withoutDamper, product
            // without damper option, damperMaterialType Alu gives ohneKlappe false.
            if (bypassElement.HasAttribute("damperMaterialType") && klappenmaterial != BypassTypen.BypassKlappenmaterial.undef)
            {
                if (ohneBlech)
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                if (ohneKlappe && bypassElement.HasAttribute("withoutDamper"))
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                ohneKlappe = false;
            }

            // Resetting to undef stops the Alu fallback from reaching SetzeBypass for a damperless
            // bypass.
            if (ohneKlappe)
                klappenmaterial = BypassTypen.BypassKlappenmaterial.undef;

            // Drive defaults apply only when the product lets the drive be chosen, otherwise both
            // become undef; an internal shaft defaults to the 12 mm square, 60 mm shaft, and any
            // other position to the 16 mm, 100 mm shaft.
            BypassTypen.BypassAntriebsposition defaultAntriebsposition = bypassBeschreibung.BypassMöglichkeiten.IstAntriebAuswählbar ? BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne : BypassTypen.BypassAntriebsposition.undef;
            BypassTypen.BypassAntriebsposition antriebsposition = bypassElement.GetAttributeAsEnum("shaftPosition", defaultAntriebsposition);

            BypassTypen.BypassAntriebswelle defaultAntriebswelle = antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle ? BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm : BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm;
            if (!bypassBeschreibung.BypassMöglichkeiten.IstAntriebAuswählbar)
                defaultAntriebswelle = BypassTypen.BypassAntriebswelle.undef;
            BypassTypen.BypassAntriebswelle antriebswelle = bypassElement.GetAttributeAsEnum("shaftDrive", defaultAntriebswelle);


            // Example: no bypassType gives MitBypass and default position A; any other type gives
            // Seitlich.
            BypassTypen.BypassPosition defaultPosition = bypassTyp == BypassTypen.BypassTyp.MitBypass ? BypassTypen.BypassPosition.A : BypassTypen.BypassPosition.Seitlich;

            BypassTypen.BypassPosition bypassPosition = bypassElement.GetAttributeAsEnum("bypassPosition", defaultPosition);

            //legacyverarbeitung von alter xml-struktur
            if (bypassElement.HasAttribute("centralBypass"))
            {
                // A centralBypass attribute overrides bypassPosition: true maps to Mittig, false
                // to Seitlich. Without it, a non-MitBypass type keeps only Mittig; for example,
                // BypassInAbluft with position A ends up as Seitlich.
                bool centralBypass = bypassElement.GetAttributeAsBoolean("centralBypass");
                if (centralBypass)
                    bypassPosition = BypassTypen.BypassPosition.Mittig;
                else
                    bypassPosition = BypassTypen.BypassPosition.Seitlich;
            }
            else if (bypassTyp != BypassTypen.BypassTyp.MitBypass && bypassPosition != BypassTypen.BypassPosition.Mittig)//wegen falschen bypassPosition Attributen bei Abluftbypass (muss immer "Seitlich" sein) 
                bypassPosition = BypassTypen.BypassPosition.Seitlich;


            // Stays null when the attribute is absent, so SetzeBypass receives no orientation.
            int? tauscherOrientierung = null;
            if(bypassElement.HasAttribute("orientation"))
                tauscherOrientierung = bypassElement.GetAttributeAsInt32("orientation");

            double? manuelleBypassBreite = null;
            if (bypassElement.HasAttribute("bypassLength"))
            {
                manuelleBypassBreite = bypassElement.GetAttributeAsDouble("bypassLength", 0.0);
                // A stored 0 counts as no manual width, which matches Serialize writing only set
                // values.
                if (manuelleBypassBreite.Value == 0.0)
                    manuelleBypassBreite = null;
            }


            double? minBypassBreite = null;
            if (bypassElement.HasAttribute("minBypassLength"))
            {
                // Manual and minimum widths exclude each other; the check runs after the zero
                // normalisation, so bypassLength 0 together with minBypassLength is accepted.
                if(manuelleBypassBreite.HasValue)
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);

                minBypassBreite = bypassElement.GetAttributeAsDouble("minBypassLength", 0.0);
                if (minBypassBreite.Value == 0.0)
                    minBypassBreite = null;
            }
            // Values are applied only after every check has passed, so a rejected element throws
            // before the description is changed.
            bypassBeschreibung.SetzeBypass(bypassTyp, ohneBlech, ohneKlappe, mitUmluftKlappe, klappenmaterial, antriebsposition, antriebswelle, bypassPosition, manuelleBypassBreite, tauscherOrientierung, minBypassBreite);
        }

        public static void LeseStandardBypassDatei(BypassBeschreibung beschreibung, string produktKürzel)
        {
            if (beschreibung == null)
                throw new ArgumentNullException("beschreibung");
            if (produktKürzel == null)
                throw new ArgumentNullException("produktKürzel");

            // The path is built before the try, so only file and parse errors fall under the catch
            // below.
            string standardBypassDatei = HoleStandardBypassDatei(produktKürzel);
            try
            {
                // A missing file leaves the description as it was; any exception below, including
                // a WinpolyException from Deserialize, is caught and ignored.
                if (File.Exists(standardBypassDatei))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // A null XmlResolver stops Load from resolving external DTDs or entities named
                    // in the file.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(standardBypassDatei);

                    XmlElement bypassElement = xmlDocument.DocumentElement;

                    Deserialize(bypassElement, beschreibung);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SchreibeStandardBypassDatei(BypassBeschreibung beschreibung, string produktKürzel)
        {
            if (beschreibung == null)
                throw new ArgumentNullException("beschreibung");
            if (produktKürzel == null)
                throw new ArgumentNullException("produktKürzel");

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // The root name is not checked when reading, since LeseStandardBypassDatei takes
                // whatever DocumentElement it finds.
                XmlElement bypassElement = xmlDocument.CreateElement("StandardBypass");
                xmlDocument.AppendChild(bypassElement);
                Serialize(bypassElement, beschreibung);

                // Save errors such as a missing folder are swallowed, so the caller gets no sign
                // that the default was not stored.
                xmlDocument.Save(HoleStandardBypassDatei(produktKürzel));
            }
            catch (Exception)
            {
            }
        }

        private static string HoleStandardBypassDatei(string produktKürzel)
        {
            // produktKürzel is inserted unchanged; for "AB" the file is StandardBypass_AB.dat in
            // CurrentUserPath, used by both read and write.
            return Path.Combine(AllgemeineParameter.CurrentUserPath, "StandardBypass_" + produktKürzel + ".dat");
        }
    }
}
