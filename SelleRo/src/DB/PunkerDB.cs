/*
 * Holds a fixed catalogue of 19 impeller records in two groups, Dlight with ten diameters from 225
 * to 630 mm and Dprime with nine from 315 to 800 mm, each kept in its own static readonly field.
 * The static constructor builds every record once, before any field is first read, and assigns it
 * to its field. After that the fields cannot be reassigned. Callers reach an entry only by its
 * field name, because the class has no collection or lookup over the records.
 */
namespace SelleRo.DB
{
    /// <summary>
    /// A static class cannot be instantiated, so each field exists once and is shared by every
    /// caller. To add a size, declare a readonly field and assign it in the static constructor; a
    /// field that is never assigned there stays null.
    /// </summary>
    static class PunkerDB
    {
        /// <summary>
        /// Dlight fields, listed by rising diameter; the number in each name matches that record's
        /// Diameter.
        /// </summary>
        internal static readonly PunkerData Dlight225;
        internal static readonly PunkerData Dlight250;
        internal static readonly PunkerData Dlight280;
        internal static readonly PunkerData Dlight315;
        internal static readonly PunkerData Dlight355;
        internal static readonly PunkerData Dlight400;
        internal static readonly PunkerData Dlight450;
        internal static readonly PunkerData Dlight500;
        internal static readonly PunkerData Dlight560;
        internal static readonly PunkerData Dlight630;
        /// <summary>
        /// Dprime fields start at 315, so Dprime has no 225, 250 or 280 sizes; it adds 710 and 800,
        /// which Dlight lacks.
        /// </summary>
        internal static readonly PunkerData Dprime315;
        internal static readonly PunkerData Dprime355;
        internal static readonly PunkerData Dprime400;
        internal static readonly PunkerData Dprime450;
        internal static readonly PunkerData Dprime500;
        internal static readonly PunkerData Dprime560;
        internal static readonly PunkerData Dprime630;
        internal static readonly PunkerData Dprime710;
        internal static readonly PunkerData Dprime800;


        /// <summary>
        /// The runtime runs this once before the first access to any field. It is the only place
        /// the readonly fields may be assigned. Within each group, a larger diameter always comes
        /// with a higher K_factor, Price and Mass and a lower MaxRPM.
        /// </summary>
        static PunkerDB()
        {
            // Smallest Dlight entry: it has the highest MaxRPM of its group (4700) and the lowest
            // K_factor (52). Every record in both groups uses ImpellerMaterial.Metal.
            Dlight225 = new PunkerData { PunkerGroup =  PunkerGroup.Dlight,
                                         Diameter = 225, //mm
                                         K_factor = 52,
                                         MaxRPM = 4700,
                                         Price = 39.91,
                                         Mass = 1.6,
                                        Sleeve_diams = new int[] { 19 },
                                        Material = ImpellerMaterial.Metal
            };

            Dlight250 = new PunkerData {
                                        PunkerGroup = PunkerGroup.Dlight,
                                        Diameter = 250, //mm
                                        K_factor = 64,
                                        MaxRPM = 4200,
                                        Price = 44.15,
                                        Mass = 1.7,
                                        Sleeve_diams = new int[] {19 },
                                        Material = ImpellerMaterial.Metal
            };

            Dlight280 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 280, //mm
                K_factor = 84,
                MaxRPM = 3750,
                Price = 50.10,
                Mass = 1.8,
                Sleeve_diams = new int[] { 19 },
                Material = ImpellerMaterial.Metal
            };

            Dlight315 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 315, //mm
                K_factor = 94,
                MaxRPM = 3350,
                Price = 56.21,
                Mass = 2.6,
                Sleeve_diams = new int[] { 19 },
                Material = ImpellerMaterial.Metal
            };

            // Sleeve_diams is the first to offer a second value here: 355 and 400 allow 19 or 24.
            // Each size has the same sleeve list in both groups.
            Dlight355 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 355, //mm
                K_factor = 124,
                MaxRPM = 2950,
                Price = 64.83,
                Mass = 2.8,
                Sleeve_diams = new int[] { 19, 24 },
                Material = ImpellerMaterial.Metal
            };

            Dlight400 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 400, //mm
                K_factor = 157,
                MaxRPM = 2650,
                Price = 78.23,
                Mass = 3.4,
                Sleeve_diams = new int[] { 19, 24 },
                Material = ImpellerMaterial.Metal
            };

            // 450 is the only diameter with three sleeve options (19, 24, 28), in both groups.
            // Mass more than doubles from the 400 entry, 3.4 to 7.0.
            Dlight450 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 450, //mm
                K_factor = 216,
                MaxRPM = 2350,
                Price = 92.73,
                Mass = 7.0,
                Sleeve_diams = new int[] { 19, 24, 28 },
                Material = ImpellerMaterial.Metal
            };


            // From 500 mm up, the 19 sleeve is dropped and only 24 and 28 remain.
            Dlight500 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 500, //mm
                K_factor = 255,
                MaxRPM = 2100,
                Price = 115.28,
                Mass = 8.5,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };


            Dlight560 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 560, //mm
                K_factor = 322,
                MaxRPM = 1850,
                Price = 131.06,
                Mass = 9.7,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };

            // Largest Dlight entry. At 630 mm its MaxRPM (1550) is about a third of the 225
            // entry's 4700.
            Dlight630 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dlight,
                Diameter = 630, //mm
                K_factor = 429,
                MaxRPM = 1550,
                Price = 151.45,
                Mass = 10.8,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };


            // At a shared diameter, the Dprime record has a higher MaxRPM, Price and Mass than its
            // Dlight counterpart. For example, at 315 it has 5750 against 3350 rpm, 103.10 against
            // 56.21 in price, and 3.3 against 2.6 in mass. The K_factor stays close: 94 in both
            // records here.
            Dprime315 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 315, //mm
                K_factor = 94,
                MaxRPM = 5750,
                Price = 103.10,
                Mass = 3.3,
                Sleeve_diams = new int[] { 19 },
                Material = ImpellerMaterial.Metal
            };


            // K_factor differs slightly from the Dlight 355 (122 against 124). Code that treats
            // the two groups as having equal K_factor per size would misread these entries.
            Dprime355 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 355, //mm
                K_factor = 122,
                MaxRPM = 5100,
                Price = 115.04,
                Mass = 4.2,
                Sleeve_diams = new int[] { 19, 24 },
                Material = ImpellerMaterial.Metal
            };


            Dprime400 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 400, //mm
                K_factor = 160,
                MaxRPM = 4550,
                Price = 129.37,
                Mass = 7.0,
                Sleeve_diams = new int[] { 19, 24 },
                Material = ImpellerMaterial.Metal
            };


            Dprime450 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 450, //mm
                K_factor = 203,
                MaxRPM = 4000,
                Price = 168.69,
                Mass = 8.5,
                Sleeve_diams = new int[] { 19, 24, 28 },
                Material = ImpellerMaterial.Metal
            };


            Dprime500 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 500, //mm
                K_factor = 252,
                MaxRPM = 3650,
                Price = 196.13,
                Mass = 11.1,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };


            Dprime560 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 560, //mm
                K_factor = 318,
                MaxRPM = 3250,
                Price = 238.48,
                Mass = 17.6,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };

            Dprime630 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 630, //mm
                K_factor = 416,
                MaxRPM = 2850,
                Price = 300.57,
                Mass = 20.5,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };

            Dprime710 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 710, //mm
                K_factor = 528,
                MaxRPM = 2550,
                Price = 390.25,
                Mass = 27.3,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };

            // Mass is written as the integer literal 43, which converts to the same floating type
            // as the other masses. This largest entry has the lowest Dprime MaxRPM (2250) and the
            // highest price.
            Dprime800 = new PunkerData
            {
                PunkerGroup = PunkerGroup.Dprime,
                Diameter = 800, //mm
                K_factor = 652,
                MaxRPM = 2250,
                Price = 531.89,
                Mass = 43,
                Sleeve_diams = new int[] { 24, 28 },
                Material = ImpellerMaterial.Metal
            };
        } //Static constructor
    }
}
