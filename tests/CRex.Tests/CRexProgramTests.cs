/*
 * Starts the built CRex.exe under mono with two quoted ';'-separated arguments. It reads
 * everything written to standard output and trims the trailing line break, so each test can split
 * or compare the single record line.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Xunit;

namespace CRex.Tests
{
    /// <summary>CRex run as its users run it: the built CRex.exe under Mono with two argument strings.</summary>
    public class CRexProgramTests
    {
        static string Run(string input1, string input2)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CRex.exe");
            var start = new ProcessStartInfo("mono")
            {
                Arguments = "\"" + exe + "\" \"" + input1 + "\" \"" + input2 + "\"",
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // The C locale gives the child process '.' decimals, matching the invariant parsing in
            // the tests.
            start.EnvironmentVariables["LANG"] = "C";
            start.EnvironmentVariables["LC_ALL"] = "C";
            using (var process = Process.Start(start))
            {
                // Reading the output before WaitForExit keeps a full pipe from blocking the child
                // while the test waits.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.TrimEnd('\r', '\n');
            }
        }

        [Fact]
        public void RatesTheRecuperatorFromItsInputs()
        {
            string[] fields = Run("0;1;500;600;4;0;0;0;0", "1000;1000;-5;22;80;40").Split(';');

            // The record ends in ';', so 12 fields split into 13 parts, the last one empty.
            Assert.Equal(13, fields.Length);
            Assert.Equal("", fields[12]);
            Assert.Equal("0", fields[11]);
            double freshOut = double.Parse(fields[2], CultureInfo.InvariantCulture);
            double exhaustOut = double.Parse(fields[7], CultureInfo.InvariantCulture);
            Assert.InRange(freshOut, -5, 22);
            Assert.InRange(exhaustOut, -5, 22);
            Assert.True(double.Parse(fields[4], CultureInfo.InvariantCulture) > 0);
        }

        [Fact]
        public void PrintsTheParseErrorForAFieldThatIsNoNumber()
        {
            // On a non-numeric field the program prints the exception message followed by "; "
            // instead of a record.
            Assert.Equal("Input string was not in a correct format.; ", Run("0;1;500;600;4;0;0;0;0", "1000;1000;x;22;80;40"));
        }
    }
}
