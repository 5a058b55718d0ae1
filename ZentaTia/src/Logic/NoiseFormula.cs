namespace ZentaTia.Logic
{
    using System;
    using ZentaTia.DataModel;
    using ZentaTia.Enums;
    using ZentaTia.Interface;
    using ZentaTia.Models;

    /// <summary>
    /// Sound of a fan from the measured spectra of its impeller material. Each measurement (an
    /// outlet and an inlet record of the same size, speed and airflow) is scaled to the fan's
    /// impeller diameter and working speed by the fan laws (70 lg of the size ratio, 50 lg of the
    /// speed ratio); the fan gets the average of its measurements.
    /// </summary>
    public class NoiseFormula
    {
        private readonly FanNoiseData[] noiseData;

        public NoiseFormula(CalculatedFanData fan)
        {
            this.noiseData = FanDataFactory.getInstance.GetNoiseData(fan.isAluminum);
        }

        public void CalculateNoise(CalculatedFanData fan)
        {
            FanNoiseAveragesData averages = new FanNoiseAveragesData();
            int count = 0;
            foreach (FanNoiseData outlet in this.noiseData)
            {
                if (outlet.side != StreamSide.outlet || outlet.size != fan.diameter)
                {
                    continue;
                }

                FanNoiseData inlet = Array.Find(this.noiseData, n => n.side == StreamSide.inlet && n.size == outlet.size && n.baseSize == outlet.baseSize && n.baseRpm == outlet.baseRpm && n.Qv == outlet.Qv);
                double add = 70 * Math.Log10(outlet.size / outlet.baseSize) + 50 * Math.Log10(fan.rpmWorking / outlet.baseRpm);
                CalculatedFanData sample = new CalculatedFanData
                {
                    outAHz63 = outlet.Hz63 + add, outAHz125 = outlet.Hz125 + add, outAHz250 = outlet.Hz250 + add, outAHz500 = outlet.Hz500 + add,
                    outAHz1000 = outlet.Hz1000 + add, outAHz2000 = outlet.Hz2000 + add, outAHz4000 = outlet.Hz4000 + add, outAHz8000 = outlet.Hz8000 + add,
                    acousticPowerOutletA = outlet.LwA + add,
                    inAHz63 = inlet.Hz63 + add, inAHz125 = inlet.Hz125 + add, inAHz250 = inlet.Hz250 + add, inAHz500 = inlet.Hz500 + add,
                    inAHz1000 = inlet.Hz1000 + add, inAHz2000 = inlet.Hz2000 + add, inAHz4000 = inlet.Hz4000 + add, inAHz8000 = inlet.Hz8000 + add,
                    acousticPowerInletA = inlet.LwA + add,
                };
                averages.AddSample(sample);
                count++;
            }

            if (count > 0)
            {
                averages.CalculateAverage(fan);
            }
        }
    }
}
