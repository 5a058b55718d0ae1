using System;

namespace QuavaVio.Example
{
    /// <summary>
    /// Calls the string entries of QuavaVio as a host does. One argument (10 fields
    /// "size;tInSup;rhInSup;tInExh;rhInExh;tOutSup;qSup;qExh;mode;heatPumpSelected") runs ExtCalculateRHP;
    /// two arguments (winter and summer, each with fields 10-15 "seasonal;tAirInAVG;BreakTerminalTemp;
    /// DischargePipe;PipeAge;fFOMV") run ExtCalculateRHPBothModes. The records are printed after the
    /// calculation's own trace.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 1)
            {
                string record = args[0];
                Calculation.ExtCalculateRHP(ref record);
                Console.WriteLine("RHP record: " + record);
                return 0;
            }
            if (args.Length == 2)
            {
                string winter = args[0], summer = args[1];
                Calculation.ExtCalculateRHPBothModes(ref winter, ref summer);
                Console.WriteLine("Winter record: " + winter);
                Console.WriteLine("Summer record: " + summer);
                return 0;
            }
            Console.Error.WriteLine("usage: QuavaVio.Example \"<10 fields>\" | \"<winter 16 fields>\" \"<summer 16 fields>\"");
            return 1;
        }
    }
}
