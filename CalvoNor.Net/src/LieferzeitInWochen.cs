/*
 * Holds the optional bounds Von and Bis, fixed at construction; either may be null and their order
 * is not checked.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CalvoNor.Net
{
    internal class LieferzeitInWochen
    {
        #region Properties

        public Int32? Von { get; private set; }
        public Int32? Bis { get; private set; }

        #endregion


        #region Konstruktoren

        public LieferzeitInWochen(Int32? von, Int32? bis)
        {
            Von = von;
            Bis = bis;
        }

        #endregion
    }
}
