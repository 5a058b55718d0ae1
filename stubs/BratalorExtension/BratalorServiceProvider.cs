// Stand-in for the Bratalor customer's extension of Winpoly.Net (CalvoNor.Net), which cannot be had here.
// It implements the program's ICustomServiceProvider as the program's Bratalor classes ask it: the project
// panel BratalorProjektControl (with its details dialog frmBratalorProjektDaten) for every product, the
// Accubloc printout BratalorAccublocDrucker instead of AccublocDrucker, their texts (English and German, the
// other languages get English; sample wording, the customer's own texts are not to be had) and a blank
// placeholder picture for the logo and the sketches of the printout.
// Installed as README.md says: BratalorExtension.dll and Logo.png beside Winpoly.Net.exe, and in
// GlobalSettings.xml there <GlobalSetting name="CustomServiceProvider" value="BratalorExtension.BratalorServiceProvider, BratalorExtension"/>.
using System.IO;
using CalvoNor.Net;

namespace BratalorExtension
{
    public class BratalorServiceProvider : ICustomServiceProvider
    {
        // Text id without "Bratalor.", English, German.
        static readonly string[,] Texte =
        {
            { "InputMask.ProjectSection.lblProject", "Project", "Projekt" },
            { "InputMask.ProjectSection.lblOurReference", "Our Reference", "Unsere Referenz" },
            { "InputMask.ProjectSection.lblUnitTag", "Unit Tag", "Gerätebezeichnung" },
            { "InputMask.ProjectSection.lblAppEngineer", "App. Engineer", "Sachbearbeiter" },
            { "InputMask.ProjectSection.lblNumberOfSuperblocks", "No. of Superblocks", "Anzahl Superblocks" },
            { "InputMask.ProjectSection.buttonDetails", "Details...", "Details..." },
            { "InputMask.ProjectDetails.lblCustomerName", "Customer Name", "Kunde" },
            { "InputMask.ProjectDetails.lblCustomerContact", "Customer Contact", "Sachbearbeiter (Kunde)" },
            { "InputMask.ProjectDetails.lblSpecialNotes", "Special Notes", "Spezielle Anmerkungen" },
            { "InputMask.ProjectDetails.buttonClose", "Close", "Schliessen" },
            { "PrintingSection.ProjectInformation.Title", "Project Information", "Projektinformationen" },
            { "PrintingSection.ProjectInformation.ProjectName", "Project Name:", "Projekt:" },
            { "PrintingSection.ProjectInformation.OurReference", "Our Reference:", "Unsere Referenz:" },
            { "PrintingSection.ProjectInformation.UnitTag", "Unit Tag:", "Gerätebezeichnung:" },
            { "PrintingSection.ProjectInformation.ApplicationEngineer", "Application Engineer:", "Sachbearbeiter:" },
            { "PrintingSection.ProjectInformation.Date", "Date:", "Datum:" },
            { "PrintingSection.ProjectInformation.NumberOfSuperblocks", "No. of Superblocks:", "Anzahl Superblocks:" },
            { "PrintingSection.DimensionalData.Title", "Dimensional Data", "Abmessungen" },
            { "PrintingSection.DimensionalData.Height", "Height:", "Höhe:" },
            { "PrintingSection.DimensionalData.Width", "Width:", "Breite:" },
            { "PrintingSection.DimensionalData.TotalLength", "Total Length:", "Gesamtlänge:" },
            { "PrintingSection.DimensionalData.AssemblyWeight", "Assembly Weight:", "Gewicht:" },
            { "PrintingSection.DimensionalData.Layout.AirStreamsSideBySide", "Air Streams Side by Side", "Luftströme nebeneinander" },
            { "PrintingSection.DimensionalData.Layout.AirStreamsOverUnder", "Air Streams Over/Under", "Luftströme übereinander" },
            { "PrintingSection.CommentsNotes.Title", "Comments / Notes", "Bemerkungen" },
            { "PrintingSection.CommentsNotes.StorageMaterial", "Storage Material:", "Speichermaterial:" },
            { "PrintingSection.CommentsNotes.StorageMaterial.Aluminium", "Aluminium", "Aluminium" },
            { "PrintingSection.CommentsNotes.StorageMaterial.AluminiumDesiccant", "Aluminium, desiccant coated", "Aluminium, sorptionsbeschichtet" },
            { "PrintingSection.CommentsNotes.Environment", "Environment:", "Umgebung:" },
            { "PrintingSection.CommentsNotes.Environment.ElevationAboveSeaLevel", "{0} above sea level ({1})", "{0} über Meer ({1})" },
            { "PrintingSection.CommentsNotes.Environment.PressureDifference", "Pressure difference {0}", "Differenzdruck {0}" },
            { "PrintingSection.CommentsNotes.CalculationBase", "Calculation Base:", "Berechnungsgrundlage:" },
            { "PrintingSection.CommentsNotes.CalculationBase.NominalVolume", "Nominal volume", "Nennvolumen" },
            { "PrintingSection.CommentsNotes.CalculationBase.Specification", "Standard air at {0}", "Normluft bei {0}" },
            { "PrintingSection.CommentsNotes.FrostPrevention", "Frost Prevention:", "Frostschutz:" },
            { "PrintingSection.CommentsNotes.FrostPrevention.NotRequired", "Not required", "Nicht erforderlich" },
            { "PrintingSection.PerformanceData.Title", "Performance Data", "Leistungsdaten" },
            { "PrintingSection.PerformanceData.Winter", "Winter", "Winter" },
            { "PrintingSection.PerformanceData.Summer", "Summer", "Sommer" },
            { "PrintingSection.PerformanceData.SensibleEffectiveness", "Sensible Effectiveness", "Sensibler Wirkungsgrad" },
            { "PrintingSection.PerformanceData.LatentEffectiveness", "Latent Effectiveness", "Latenter Wirkungsgrad" },
            { "PrintingSection.PerformanceData.TotalEffectiveness", "Total Effectiveness", "Totaler Wirkungsgrad" },
            { "PrintingSection.PerformanceData.RecuperationPower", "Recovered Power", "Rückgewinnungsleistung" },
            { "PrintingSection.PerformanceData.EATROACF", "EATR / OACF", "EATR / OACF" },
            { "PrintingSection.PerformanceData.Supply", "Supply", "Zuluft" },
            { "PrintingSection.PerformanceData.Exhaust", "Exhaust", "Abluft" },
            { "PrintingSection.PerformanceData.StdPressureDrop", "Std. Pressure Drop", "Standard-Druckverlust" },
            { "PrintingSection.PerformanceData.FaceVelocity", "Face Velocity", "Anströmgeschwindigkeit" },
            { "PrintingSection.PerformanceData.Condensate", "Condensate", "Kondensat" },
            { "PrintingSection.PerformanceData.EnteringSuperblock", "Entering Superblock", "Eintritt Superblock" },
            { "PrintingSection.PerformanceData.LeavingSuperblock", "Leaving Superblock", "Austritt Superblock" },
            { "PrintingSection.PerformanceData.NominalAirflow", "Nominal Airflow", "Nennvolumenstrom" },
            { "PrintingSection.PerformanceData.Density", "Density", "Dichte" },
            { "PrintingSection.PerformanceData.DryBulbTemperature", "Dry Bulb Temperature", "Trockentemperatur" },
            { "PrintingSection.PerformanceData.WetBulbTemperature", "Wet Bulb Temperature", "Feuchtkugeltemperatur" },
            { "PrintingSection.PerformanceData.RelativeHumidity", "Relative Humidity [%]", "Relative Feuchte [%]" },
            { "PrintingSection.PerformanceData.AbsoluteHumidity", "Absolute Humidity", "Absolute Feuchte" },
            { "PrintingSection.PerformanceData.Enthalpy", "Enthalpy", "Enthalpie" },
            { "PrintingSection.Specifications.Title", "Specifications", "Spezifikationen" },
            { "PrintingSection.Specifications.DetailsOptions", "Details and Options", "Details und Optionen" },
            { "PrintingSection.Specifications.Item1", "Regenerative heat exchanger with two storage packs and a switching damper", "Regenerativer Wärmetauscher mit zwei Speicherpaketen und Umschaltklappe" },
            { "PrintingSection.Specifications.Item2", "Storage packs of aluminium plates, removable for cleaning", "Speicherpakete aus Aluminiumplatten, zur Reinigung ausbaubar" },
            { "PrintingSection.Specifications.Item3", "Casing of galvanised sheet steel", "Gehäuse aus verzinktem Stahlblech" },
            { "PrintingSection.Specifications.Item4", "Switching damper with electric actuator", "Umschaltklappe mit elektrischem Stellantrieb" },
            { "PrintingSection.Specifications.Item5", "Control unit with adjustable cycle time, wired and tested", "Steuerung mit einstellbarer Zykluszeit, verdrahtet und geprüft" },
            { "PrintingSection.Specifications.Item6", "Condensate tray with drain connection", "Kondensatwanne mit Ablaufanschluss" },
            { "PrintingSection.Specifications.Item7", "Flanged duct connections on all four openings", "Kanalanschlüsse mit Flanschen an allen vier Öffnungen" },
            { "PrintingSection.Specifications.Item8", "Inspection doors on both air sides", "Revisionstüren auf beiden Luftseiten" },
            { "PrintingSection.Specifications.Item9", "Bypass through the switching damper", "Bypass über die Umschaltklappe" },
            { "PrintingSection.Specifications.Item10", "Leakage as stated in the performance data (EATR / OACF)", "Leckage gemäss Leistungsdaten (EATR / OACF)" },
            { "PrintingSection.Specifications.Item11", "Lifting lugs for installation", "Hebeösen für die Montage" },
            { "PrintingSection.Specifications.Item12", "Delivered in sections where its size requires", "Lieferung in Teilen, wo die Grösse es verlangt" },
            { "PrintingSection.Specifications.Item13", "Performance data calculated with Winpoly.Net", "Leistungsdaten berechnet mit Winpoly.Net" },
            { "PrintingSection.SpecialNotes.Title", "Special Notes", "Spezielle Anmerkungen" },
        };

        public string ExtensionName
        {
            get { return "Bratalor"; }
        }

        public string GetCustomPanelType(CustomPanelType panelType, string produktId)
        {
            return "CalvoNor.Net.BratalorProjektControl";
        }

        /// <summary>The Accubloc printout is Bratalor's; every other service stays the program's (null).</summary>
        public string GetCustomServiceType(string defaultServiceType)
        {
            return defaultServiceType == "CalvoNor.Net.AccublocDrucker" ? "CalvoNor.Net.BratalorAccublocDrucker" : null;
        }

        public string GetText(string languageId, string textId)
        {
            for (int i = 0; i < Texte.GetLength(0); i++)
            {
                if ("Bratalor." + Texte[i, 0] == textId)
                {
                    return languageId == "de" ? Texte[i, 2] : Texte[i, 1];
                }
            }
            return null;
        }

        /// <summary>The sketches of the printout (SuperBlock-SideSide.png, SuperBlock-Upon.png, Superblock-Common.png): the blank picture.</summary>
        public Stream GetResource(string resourceId)
        {
            return typeof(BratalorServiceProvider).Assembly.GetManifestResourceStream("Logo.png");
        }
    }
}
