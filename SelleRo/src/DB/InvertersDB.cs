/*
 * Holds a fixed catalogue of nine inverter records, each with a type code, nominal power, price
 * and mass, listed in rising nominal power.
 */
using System;

namespace SelleRo.DB
{
    public static class InvertersDB
    {
        #region Inverters
        /// <summary>
        /// Each record is a shared static instance. readonly fixes only the reference, so its
        /// public fields can still be changed, and any change is seen by every user.
        /// </summary>
        internal static readonly InverterData DF2_142M0 = new InverterData
        {
            Type = "DF2-142M0",
            NominalPower = 1400,
            Price = 136,
            Mass = 2.2
        };
        internal static readonly InverterData DF2_202M0 = new InverterData
        {
            Type = "DF2-202M0",
            NominalPower = 2000,
            Price = 144,
            Mass = 2.2
        };
        internal static readonly InverterData DF2_282M0 = new InverterData
        {
            Type = "DF2-282M0",
            NominalPower = 2800,
            Price = 160,
            Mass = 3.7
        };
        internal static readonly InverterData DF2_292M0 = new InverterData
        {
            Type = "DF2-292M0",
            NominalPower = 2900,
            Price = 160,
            Mass = 3.7
        };
        internal static readonly InverterData DF2_442M0 = new InverterData
        {
            Type = "DF2-442M0",
            NominalPower = 4400,
            Price = 168,
            Mass = 3.7
        };
        internal static readonly InverterData DF2_662M0 = new InverterData
        {
            Type = "DF2-662M0",
            NominalPower = 6600,
            Price = 285,
            Mass = 8.2
        };
        internal static readonly InverterData DF2_722M0 = new InverterData
        {
            Type = "DF2-722M0",
            NominalPower = 7200,
            Price = 285,
            Mass = 8.2
        };
        /// <summary>
        /// Several records share price and mass and differ only in type and nominal power, so price
        /// or mass alone does not identify a record.
        /// </summary>
        internal static readonly InverterData DF2_123M0 = new InverterData
        {
            Type = "DF2-123M0",
            NominalPower = 12500,
            Price = 340,
            Mass = 8.2
        };
        internal static readonly InverterData DF2_143M0 = new InverterData
        {
            Type = "DF2-143M0",
            NominalPower = 14500,
            Price = 340,
            Mass = 8.2
        };

        /// <summary>
        /// Plain mutable record with public fields and no validation.
        /// </summary>
        public class InverterData
        {
            public string Type;
            public int NominalPower;
            public double Price;
            public double Mass;
        }
        #endregion
    }
}
