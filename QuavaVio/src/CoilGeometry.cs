/*
 * Builds the geometry of a paired supply and exhaust coil from two semicolon-separated strings.
 * Most values are read from the same position in both strings into matching Supply and Exhaust
 * fields. Space-separated positions become int arrays. Position 14 is decoded into distributor and
 * feeder codes. Every value goes through int.Parse, so a non-numeric field throws, and a string
 * with fewer than 16 fields throws IndexOutOfRangeException.
 */
using System;
using CalcCoil.States;

namespace QuavaVio
{
    /// <summary>
    /// Geometry of a supply and an exhaust coil
    /// </summary>
    internal class CoilGeometry
    {
        internal int foilTypeSupply;
        internal int foilTypeExhaust;

        internal int rowsNumberSupply;
        /// <summary>
        /// Holds one entry per space-separated value at position 6, so a coil can list several
        /// circuit counts.
        /// </summary>
        internal int[] circuitsNumberSupply;
        internal double finPitchSupply;

        internal int rowsNumberExhaust;
        internal int[] circuitsNumberExhaust;
        internal double finPitchExhaust;

        internal int coilType;
        internal int flangeSupply;
        internal int flangeExhaust;
        internal RefrigerantStepsConfiguration stepConf;
        internal InspectionSide inspSideSupply;
        internal InspectionSide inspSideExhaust;

        internal GeometryType geomType;
        internal int finnedHeightSupply;
        internal int finnedLengthSupply;
        internal int finnedHeightExhaust;
        internal int finnedLengthExhaust;
        internal int depthSupply;
        internal int depthExhaust;

        internal int[] inletHeaderSizeSupply;
        internal int[] inletHeaderSizeExhaust;
        internal int[] outletHeaderSizeSupply;
        internal int[] outletHeaderSizeExhaust;
        internal int[] distributorDiameterSupply;
        internal int[] distributorDiameterExhaust;
        internal int[] feederDiameterSupply;
        internal int[] feederDiameterExhaust;

        /// <summary>
        /// Initilalizes a new coil geometry
        /// </summary>
        /// <param name="supplyCoilString">Supply side coil geometry</param>
        /// <param name="exhaustCoilString">Exhaust side coil geometry</param>
        internal CoilGeometry(string supplyCoilString, string exhaustCoilString)
        {
            string[] geometrySupply = supplyCoilString.Split(';');
            string[] geometryExhaust = exhaustCoilString.Split(';');

            // Geometry type, refrigerant step configuration (71) and coil type (83) come only from
            // the supply string, and the exhaust values at those positions are not used.
            geomType = (GeometryType)int.Parse(geometrySupply[0]);

            rowsNumberSupply = int.Parse(geometrySupply[1]);
            rowsNumberExhaust = int.Parse(geometryExhaust[1]);

            finnedLengthSupply = int.Parse(geometrySupply[2]);
            finnedLengthExhaust = int.Parse(geometryExhaust[2]);

            finnedHeightSupply = int.Parse(geometrySupply[3]);
            finnedHeightExhaust = int.Parse(geometryExhaust[3]);

            depthSupply = int.Parse(geometrySupply[4]);
            depthExhaust = int.Parse(geometryExhaust[4]);

            stepConf = (RefrigerantStepsConfiguration)int.Parse(geometrySupply[5]);

            // For example, "4 4 5" becomes {4, 4, 5}. An empty field or a double space yields an
            // empty token, which makes int.Parse throw.
            circuitsNumberSupply = Array.ConvertAll(
                geometrySupply[6].Split(' '),
                new Converter<string, int>(int.Parse));
            circuitsNumberExhaust = Array.ConvertAll(
                geometryExhaust[6].Split(' '),
                new Converter<string, int>(int.Parse));

            // The field holds tenths, so "25" gives a pitch of about 2.5.
            finPitchSupply = 0.1 * int.Parse(geometrySupply[7]);
            finPitchExhaust = 0.1 * int.Parse(geometryExhaust[7]);

            coilType = int.Parse(geometrySupply[8]);

            flangeSupply = int.Parse(geometrySupply[9]);
            flangeExhaust = int.Parse(geometryExhaust[9]);

            inspSideSupply = (InspectionSide)int.Parse(geometrySupply[10]);
            inspSideExhaust = (InspectionSide)int.Parse(geometryExhaust[10]);

            inletHeaderSizeSupply = Array.ConvertAll(
                geometrySupply[12].Split(' '),
                new Converter<string, int>(int.Parse));
            inletHeaderSizeExhaust = Array.ConvertAll(
                geometryExhaust[12].Split(' '),
                new Converter<string, int>(int.Parse));

            outletHeaderSizeSupply = Array.ConvertAll(
                geometrySupply[13].Split(' '),
                new Converter<string, int>(int.Parse));
            outletHeaderSizeExhaust = Array.ConvertAll(
                geometryExhaust[13].Split(' '),
                new Converter<string, int>(int.Parse));

            // These arrays always have six slots. Slots after the last decoded token stay 0. More
            // than six tokens before a "0" overflow them and throw.
            distributorDiameterSupply = new int[6];
            distributorDiameterExhaust = new int[6];
            feederDiameterSupply = new int[6];
            feederDiameterExhaust = new int[6];

            // In each token, the text between the first and second '-' must be a bare integer, and
            // the text after the first '×' picks the feeder code. For example, "a-12-b×1_4" gives
            // distributor 12 and feeder 1. A token with no '×' throws when arr[1] is read.
            string[] distribSupply = geometrySupply[14].Split(' ');
            string[] distribExhaust = geometryExhaust[14].Split(' ');
            int j = 0;
            foreach (string item in distribSupply)
            {
                // A lone "0" ends the list, and any tokens after it are ignored. j counts the
                // filled slots.
                if (item == "0")
                {
                    break;
                }
                distributorDiameterSupply[j] = int.Parse(item.Split('-')[1]);
                string[] arr = item.Split('×');
                // Feeder codes are "1_4" → 1, "3_16" → 0, and any other text → 2.
                if (arr[1] == "1_4")
                {
                    feederDiameterSupply[j] = 1;
                }
                else if (arr[1] == "3_16")
                {
                    feederDiameterSupply[j] = 0;
                }
                else
                {
                    feederDiameterSupply[j] = 2;
                }
                j++;
            }

            // Resets the slot counter so the exhaust arrays also fill from index 0, independent of
            // how many supply tokens there were.
            j = 0;
            foreach (string item in distribExhaust)
            {
                if (item == "0")
                {
                    break;
                }
                distributorDiameterExhaust[j] = int.Parse(item.Split('-')[1]);
                string[] arr = item.Split('×');
                if (arr[1] == "1_4")
                {
                    feederDiameterExhaust[j] = 1;
                }
                else if (arr[1] == "3_16")
                {
                    feederDiameterExhaust[j] = 0;
                }
                else
                {
                    feederDiameterExhaust[j] = 2;
                }
                j++;
            }

            // Foil type is the last position read, at index 15.
            foilTypeSupply = int.Parse(geometrySupply[15]);
            foilTypeExhaust = int.Parse(geometryExhaust[15]);
        }
    }
}
