/*
 * Parses a compact type string into the dimensions of a storage block, together with the storage
 * material passed in. The first character gives the length in hundreds of millimetres, the second
 * is kept as the base type, and characters three and four give the plate spacing, which is mapped
 * to a two-digit code. Instances come only from Create, which calls the private constructor, and
 * every property is fixed once construction ends.
 */
using System;
using System.Globalization;

namespace CalvoNor.Net
{
    internal sealed class AccublocTypInfo
    {
        //############################################################################################################
        //############################################################################################################
        //############################################################################################################

        #region Properties

            #region Typ

                public string Typ { get; }

            #endregion

            #region Plattenabstand

                /// <summary>
                /// Two-digit number from string positions 2 and 3. Only 20 and 25 are accepted,
                /// because any other value aborts construction.
                /// </summary>
                public int Plattenabstand { get; }

            #endregion

            #region SpeicherlängeInMillimeter

                /// <summary>
                /// Example: for type "5A25" the first character 5 gives 5 * 100 = 500.
                /// </summary>
                public int SpeicherlängeInMillimeter { get; }

            #endregion

            #region PlattenAbstandCode

                /// <summary>
                /// Derived only from Plattenabstand: 20 gives "05" and 25 gives "10".
                /// </summary>
                public string PlattenAbstandCode { get; }

            #endregion

            #region Grundtyp

                public string Grundtyp { get; }

            #endregion

            #region Speicherart

                public AccublocTypen.SpeicherMaterial SpeicherMaterial { get; }

            #endregion
        #endregion

        //############################################################################################################
        //############################################################################################################
        //############################################################################################################

        #region Operations

            #region Constructor

                private AccublocTypInfo(string typ, AccublocTypen.SpeicherMaterial speicherMaterial)
                {
                    Typ = typ;
                    SpeicherMaterial = speicherMaterial;

                    // int.Parse throws FormatException when the first character is not a digit. A
                    // string shorter than four characters fails here or at Substring below.
                    SpeicherlängeInMillimeter = int.Parse(typ[0].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * 100;
                    Grundtyp = typ[1].ToString(CultureInfo.InvariantCulture);

                    Plattenabstand = int.Parse(typ.Substring(2, 2), CultureInfo.InvariantCulture);
                    // Example: "5A25" gives Plattenabstand 25, so PlattenAbstandCode is "10" and
                    // Grundtyp is "A".
                    switch (Plattenabstand)
                    {
                        case 20:
                            PlattenAbstandCode = "05";
                            break;

                        case 25:
                            PlattenAbstandCode = "10";
                            break;

                        default:
                            // Any spacing other than 20 or 25 ends construction, so no instance
                            // exists with an unmapped code.
                            throw new NotSupportedException();
                    }
                }
            #endregion
        #endregion

        //############################################################################################################
        //############################################################################################################
        //############################################################################################################

        #region Create

            internal static AccublocTypInfo Create(string typ, AccublocTypen.SpeicherMaterial speicherMaterial)
            {
                // The only way to build an instance from outside the class, so every instance has
                // passed the parsing and spacing checks in the constructor.
                return new AccublocTypInfo(typ, speicherMaterial);
            }
        #endregion
    }
}
