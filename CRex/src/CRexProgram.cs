/*
 * Runs one heat-recovery calculation through a ReCamB component and prints its results as a single
 * semicolon-separated line. The first argument is split on semicolons and indexed by position for
 * the configuration values, and the second gives the six air-side values: two flows, two inlet
 * temperatures and two relative humidities. Several other inputs are fixed constants. After all
 * inputs are set, CalcRecuInc is called, and then the OUT properties and return code are read.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Text;
using ReCamB;

namespace CRex
{
    class CRexProgram
    {
        /// <summary>
        /// Folder of the running assembly, taken from its CodeBase URI converted to a local file
        /// path.
        /// </summary>
        internal static string CurrentPath = System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);

        [STAThread]
        static void Main(string[] args)
        {
            string[] TestInput1 = args[0].Split(';');
            string[] TestInput2 = args[1].Split(';');
            string sep = ";";
            StringBuilder sb = new StringBuilder();

            // This outer try carries only the finally, so the working directory is reset whether
            // the calculation succeeds or throws.
            try
            {
                try
                {
                    CRecuInc CRex = new CRecuIncClass();

                    CRex.Password = "YOUR_PASSWORD";
                    //input1
                    CRex.ModoCalcolo = short.Parse(TestInput1[0]);
                    CRex.Patm = 1013.0F;
                    CRex.Serie = short.Parse(TestInput1[1]);
                    //input1
                    //input2:
                    CRex.CodeTempRange = 0;
                    CRex.materiale = 1;
                    CRex.DPmax = 100F;
                    CRex.TipoRendimentoMinimo = 2;
                    CRex.RendimentoMin = 30F;
                    CRex.TipoPortata = 0;
                    //input2

                    CRex.PortataAriaRinnovoStd = float.Parse(TestInput2[0]);
                    CRex.PortataAriaEspulsaStd = float.Parse(TestInput2[1]);
                    CRex.TempAriaRinnovoIN = float.Parse(TestInput2[2]);
                    CRex.TempAriaEspulsaIN = float.Parse(TestInput2[3]);
                    CRex.UmidRelRinnovoIN = float.Parse(TestInput2[4]);
                    CRex.UmidRelEspulsaIN = float.Parse(TestInput2[5]);
                    CRex.AltezzaEsterna = float.Parse(TestInput1[2]);
                    CRex.LunghezzaEsterna = float.Parse(TestInput1[3]);
                    CRex.Passo = short.Parse(TestInput1[4]);

                    //sigillatura;
                    CRex.SigillaturaSuppl = short.Parse(TestInput1[8]);

                    //bypass
                    CRex.TipoByPass = short.Parse(TestInput1[5]);
                    // The bypass length at index 6 is parsed only when the bypass type at index 5
                    // is 1. For example, "1;350" gives 350, while "0;350" gives 0 and never reads
                    // the 350.
                    CRex.LunghezzaByPass = short.Parse(TestInput1[5]) == 1 ? float.Parse(TestInput1[6]) : 0;
                    CRex.OpzCD = 1;
                    CRex.OpzAZ = short.Parse(TestInput1[7]);
                    // OpzAR is the inverse of OpzAZ only for the value 1: an OpzAZ of 1 gives 0,
                    // and any other value, such as 0 or 2, gives 1.
                    CRex.OpzAR = int.Parse(TestInput1[7]) == 1 ? (short)0 : (short)1;

                    // Every input above must be set before this call, because the OUT properties
                    // read below are only meaningful after it.
                    CRex.CalcRecuInc();

                    // Numbers are formatted in the current culture, as the float.Parse calls above
                    // also use it. Each of the eleven values and the return code is followed by a
                    // semicolon.
                    sb.Append(CRex.OUTDPrinnovo.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTVelocitaRinnovo.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTTempAriaRinnovo.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTUmidRelRinnovo.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTPotenza.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTDPespulsa.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTVelocitaEspulsa.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTTempAriaEspulsa.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTUmidRelEspulsa.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTDryRappTemp.ToString(CultureInfo.CurrentCulture)).Append(sep);
                    sb.Append(CRex.OUTDryEta.ToString(CultureInfo.CurrentCulture)).Append(sep);

                    sb.Append(CRex.Cod_Return).Append(sep);
                }
                catch (Exception e)
                {
                    // Any text already appended stays in front of the error message and the inner
                    // exception text.
                    string errore = e.Message + "; " + e.InnerException;
                    sb.Append(errore);
                }
            }
            finally
            {
                //to restore default catalog directory
                Directory.SetCurrentDirectory(CurrentPath);
            }

            // Success and failure both produce exactly one line on standard output.
            Console.WriteLine(sb.ToString());

        }
    }
}
