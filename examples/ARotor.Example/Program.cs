using System;

namespace ARotor.Example
{
    /// <summary>
    /// Plays the host of ARotor: joins its arguments into the ';' input line of
    /// ExportInterface.CalcRotor and prints the returned status and the 62-field record.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: ARotor.Example foil priceCode priceCoefficient diameter wave supplyFlow outdoorT outdoorRH "
                    + "exhaustFlow exhaustT exhaustRH driveSide drive housing pressure wheelDepth [casingW casingH casingD coated]");
                Console.WriteLine("e.g.:  ARotor.Example H A 1 1000 L 3000 -5 80 3000 22 40 PN-A1 ST 1 101325 0");
                return 1;
            }

            var input = string.Join(";", args);
            var output = "";
            var status = ExportInterface.CalcRotor(input, ref output);
            Console.WriteLine("Input:  " + input);
            Console.WriteLine("Status: " + status);
            Console.WriteLine("Record: " + output);
            return 0;
        }
    }
}
