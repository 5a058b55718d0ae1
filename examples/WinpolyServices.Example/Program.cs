using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using CalvoNor.Net;

namespace WinpolyServices.Example
{
    /// <summary>
    /// Plays the COM client of Winpoly.Net's services (COM activation does not run under Mono, so the
    /// classes are created in process): reads a request XML file, calls the named service and prints the
    /// result XML, then the texts of the warning and note codes it names.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2 || (args[0] != "PlateHeatExchangerService" && args[0] != "AccublocService"))
            {
                Console.WriteLine("usage: WinpolyServices.Example PlateHeatExchangerService|AccublocService <input.xml>");
                Console.WriteLine("e.g.:  WinpolyServices.Example PlateHeatExchangerService plate-rating.xml");
                return 1;
            }

            string input = File.ReadAllText(args[1]);
            string result;
            Func<int, string> warningText;
            Func<int, string> noteText;
            if (args[0] == "AccublocService")
            {
                var service = new AccublocService();
                result = service.CalculateXml(input);
                warningText = service.GetWarningText;
                noteText = service.GetNoteText;
            }
            else
            {
                // Plate, Vapobloc, Softcool and (by constructionType CR/CV/CK) counterflow exchangers.
                var service = new PlateHeatExchangerService();
                result = service.Calculate(input);
                warningText = service.GetWarningText;
                noteText = service.GetNoteText;
            }

            var document = new XmlDocument();
            document.LoadXml(result);
            using (var writer = XmlWriter.Create(Console.Out, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                document.Save(writer);
            }
            Console.WriteLine();

            // The texts of the codes the result names (once per code).
            var warnings = new SortedSet<int>();
            var notes = new SortedSet<int>();
            foreach (XmlElement element in document.SelectNodes("//*[@warningCodes or @noteCodes]"))
            {
                AddCodes(warnings, element.GetAttribute("warningCodes"));
                AddCodes(notes, element.GetAttribute("noteCodes"));
            }
            foreach (int code in warnings)
            {
                Console.WriteLine("warning " + code + ": " + warningText(code));
            }
            foreach (int code in notes)
            {
                Console.WriteLine("note " + code + ": " + noteText(code));
            }
            // A search result (PlateHeatExchangerResults) has no errorCode; an error result has one other than 0.
            string errorCode = document.DocumentElement.GetAttribute("errorCode");
            return errorCode.Length == 0 || errorCode == "0" ? 0 : 2;
        }

        private static void AddCodes(SortedSet<int> codes, string list)
        {
            foreach (string code in list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                codes.Add(int.Parse(code, CultureInfo.InvariantCulture));
            }
        }
    }
}
