/*
 * Writes the embedded constant resources out as XML files and clears the cached constant classes.
 * ErzeugeKonstantenDateien exports each resource under a fixed file name.
 * KonstantenDateienNeuEinlesen calls each class's Reset and rebuilds the thermal conductivity
 * constants. For AccublocDatenpunkte, Reset makes its next lookup run Laden again through
 * Utilities.HoleEingebetteDatei under the same file name the export uses.
 */
namespace CalvoNor.Net
{
    /// <summary>
    /// Klasse, die Methoden zum Lesen von Konstantendateien bereitstellt.
    /// </summary>
    public static class KonstantenUtilities
    {
        /// <summary>
        /// Erzeugt die Konstanten-Dateien.
        /// </summary>
        /// <param name="explorerÖffnen">Wenn <c>true</c>, wird nach dem Erzeugen der Dateien der Windows-Explorer zum Konstanten-Ordner geöffnet. Ansonsten weden die einzelnen Dateien gegebenenfalls geöffnet.</param>
        public static void ErzeugeKonstantenDateien(bool explorerÖffnen)
        {
            //
            // Wärmeleitfähigkeit Wasser
            //
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.WärmeleitfähigkeitKonstanten, "WärmeleitfähigkeitKonstanten.xml", false);

            //
            // Gegenstrom
            //
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.GegenstromPreise, "GegenstromPreise.xml", false);
            // Each call takes the resource content and a target file name; for Accubloc the name
            // matches AccublocDatenpunkte.DatenbankDateiName.
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.GegenstromDatenpunkte, "GegenstromDatenpunkte.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.GegenstromKonstanten, "GegenstromKonstanten.xml", false);
            // The Ahri and Standard corrections are written as two files, but
            // KonstantenDateienNeuEinlesen clears both through the single
            // GegenstromKonstantenKorrekturen.Reset.
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.CVKonstantenKorrekturAhri, "CVKonstantenKorrekturAhri.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.CVKonstantenKorrekturStandard, "CVKonstantenKorrekturStandard.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.GegenstromFeuchteKonstanten, "GegenstromFeuchteKonstanten.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.GegenstromGewichte, "GegenstromGewichte.xml", false);

            //
            // AC
            //
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.ACPreise, "ACPreise.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.ACGewichte, "ACGewichte.xml", false);

            //
            // Accubloc
            //
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.AccublocDatenpunkte, "AccublocDatenpunkte.xml", false);

            //
            // PWT
            //
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.PWTGewichte, "PWTGewichte.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.PWTPreise, "PWTPreise.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.PWTTechnischeKonstanten, "PWTTechnischeKonstanten.xml", false);

            //
            // VB
            //
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.VBKonstantenKorrekturAhri, "VBKonstantenKorrekturAhri.xml", false);
            // As with the counterflow corrections, these two files share one reset,
            // VapoblocKonstantenKorrekturen.Reset.
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.VBKonstantenKorrekturStandard, "VBKonstantenKorrekturStandard.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.VapoblocFeuchteKonstanten, "VapoblocFeuchteKonstanten.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.VapoblocEinfriergrenzen, "VapoblocEinfriergrenzen.xml", false);
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.Druckverlusterhöhungen, "Druckverlusterhöhungen.xml", false);

            // Only this last export receives explorerÖffnen, so any Explorer window opens only
            // after all the other calls have returned.
            Utilities.ErzeugeEingebetteteXmlDatei(CalvoNor.Net.Properties.Resources.Dichtigkeitsdaten, "Dichtigkeitsdaten.xml", explorerÖffnen);
        }

        /// <summary>
        /// Clears every cached constant class so its data is read again; nothing is reloaded here,
        /// only on later access.
        /// </summary>
        public static void KonstantenDateienNeuEinlesen()
        {
            GegenstromPreise.Reset();
            GegenstromDatenpunkte.Reset();
            GegenstromKonstanten.Reset();
            GegenstromKonstantenKorrekturen.Reset();
            GegenstromFeuchteKonstanten.Reset();
            GegenstromGewichte.Reset();

            ACPreise.Reset();
            ACGewichte.Reset();
            // Nulls the Accubloc caches; its next lookup or Version read runs Laden and parses
            // AccublocDatenpunkte.xml again.
            AccublocDatenpunkte.Reset();

            PWTGewichte.Reset();
            PWTPreise.Reset();
            PWTTechnischeKonstanten.Reset();

            VapoblocFeuchteKonstanten.Reset();
            VapoblocKonstantenKorrekturen.Reset();
            VapoblocEinfriergrenzen.Reset();
            Druckverlusterhöhungen.Reset();

            Dichtigkeitsdaten.Reset();

            // The thermal conductivity constants have no Reset; a new
            // MaterialWärmeLeitfähigkeitKonstanten instance, built with the current IstServiceMode
            // flag, replaces the old one.
            AllgemeineParameter.WärmeleitfähigkeitKonstanten = new MaterialWärmeLeitfähigkeitKonstanten(AllgemeineParameter.IstServiceMode);
        }
    }
}
