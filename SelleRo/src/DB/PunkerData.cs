/*
 * Plain data record of public fields: group, diameter, price, mass, maximum speed, K-factor,
 * sleeve diameters and impeller material.
 */
using System.Data.SQLite;

namespace SelleRo.DB
{
    public class PunkerData
    {
        public PunkerGroup PunkerGroup;
        public int Diameter;
        public double Price;
        public double Mass;
        public double MaxRPM;
        public double K_factor;
        public int[] Sleeve_diams;
        public ImpellerMaterial Material;
    }
}
