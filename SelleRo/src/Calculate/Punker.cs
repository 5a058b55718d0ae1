using System.Collections.Generic;
using SelleRo.DB;

namespace SelleRo.Calculate
{
    /// <summary>
    /// Punker impellers offered once the Punker library has loaded (set by FanCalculationsInit).
    /// </summary>
    public static class Punker
    {
        public static List<PunkerData> Impellers = new List<PunkerData>();
    }
}
