/*
 * Writes trace files that pair an input XML with its output XML, one text file per call. Trace
 * takes a sequence number and time stamp under a lock, then hands the writing to a background task
 * that calls TraceDirect. IsEnabled reports whether a marker file sits next to the assembly, and
 * while it is true the first write deletes the trace directory from earlier runs. File and version
 * errors go to System.Diagnostics.Trace and are otherwise swallowed.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Threading.Tasks;

namespace CalvoNor.Net
{
    internal static class PlateHeatExchangerTraceSupport
    {
        /// <summary>
        /// Null until IsEnabled is first read. The result is then cached for the process, so adding
        /// or removing the marker file later has no effect.
        /// </summary>
        static bool? m_IsEnabled;
        static readonly Object m_ObjectLock = new Object();
        /// <summary>
        /// Set after the first clearing attempt, whether or not it succeeded, so later writes skip
        /// the deletion.
        /// </summary>
        static bool m_IsCleared = false;
        static string m_DllVersion = null;
        /// <summary>
        /// Next sequence number handed out by Trace. It starts at 0 and is only incremented under
        /// m_ObjectLock.
        /// </summary>
        static int m_RunningNumber = 0;

        public static bool IsEnabled
        {
            get
            {
                if (m_IsEnabled == null)
                {
                    try
                    {
                        string assemblyPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        // Only the file's existence counts; its contents are never read.
                        m_IsEnabled = File.Exists(System.IO.Path.Combine(assemblyPath, "Winpoly.Net.EnableTracing.txt"));
                    }
                    catch (Exception exc)
                    {
                        // tracing cant't work, so just give no feedback
                        System.Diagnostics.Trace.WriteLine(exc);
                        m_IsEnabled = false;
                    }
                }

                return m_IsEnabled.Value;
            }
        }

        public static void Trace(string inXml, string outXml)
        {
            DateTime dateTime;
            int runningCount;

            // Number and time are taken together under the lock, so overlapping calls still get
            // distinct numbers. The files themselves are written later on pool threads and may
            // appear out of order.
            lock (m_ObjectLock)
            {
                runningCount = m_RunningNumber;
                m_RunningNumber++;
                dateTime = DateTime.Now;
            }

            // execute task
            Task.Factory.StartNew(() =>
            {
                // Trace returns before this runs, and exceptions thrown inside the task are not
                // seen by the caller.
                TraceDirect(inXml, outXml, dateTime, runningCount);
            });
        }

        public static void TraceDirect(string inXml, string outXml, DateTime timeStamp, int runningNumber)
        {
            // Clearing runs before this call's file is written, so the deletion does not remove
            // the file being traced now.
            if (IsEnabled) EnsurePreviousSessionCleared();

            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendLine(">>>>>>>> ENVIRONMENT");
            stringBuilder.AppendLine("Time stamp: " + timeStamp.ToString(CultureInfo.InvariantCulture));
            stringBuilder.AppendLine("Winpoly.Net Version: " + GetDllVersion());
            stringBuilder.AppendLine("");
            stringBuilder.AppendLine(">>>>>>>> IN XML");
            stringBuilder.AppendLine(PrintXML(inXml?.Trim()));
            stringBuilder.AppendLine("");
            stringBuilder.AppendLine(">>>>>>>> OUT XML");
            stringBuilder.AppendLine(PrintXML(outXml?.Trim()));
            stringBuilder.AppendLine("");

            // Example: running number 42 gives 00042_HX.txt. PadLeft only pads, so 123456 stays
            // six digits.
            string logFileName = runningNumber.ToString(CultureInfo.InvariantCulture).PadLeft(5, '0') + "_HX.txt";

            WriteLogFile(logFileName, stringBuilder.ToString());

        }

        static void EnsurePreviousSessionCleared()
        {
            if (m_IsCleared)
                return;

            try
            {
                if (Directory.Exists(GetLogsDirectory()))
                {
                    Directory.Delete(GetLogsDirectory(), true);
                }
            }
            catch (Exception exc)
            {
                // tracing cant't work, so just give no feedback
                System.Diagnostics.Trace.WriteLine(exc);
            }

            m_IsCleared = true;
        }

        static string GetLogsDirectory()
        {
            // CommonApplicationData is shared by all users of the machine, so every user writes
            // into the same trace folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evbeto AG", "Winpoly", "Traces");
        }

        static string GetDllVersion()
        {
            // Only a successful lookup is cached. After a failure the method returns --- and tries
            // again on the next call.
            if (!string.IsNullOrEmpty(m_DllVersion))
                return m_DllVersion;

            try
            {
                var myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                m_DllVersion = myFileVersionInfo.ProductVersion;
                return m_DllVersion;
            }
            catch (Exception)
            {
                return "---";
            }

        }

        static void WriteLogFile(string fileName, string content)
        {
            string directoryPath = GetLogsDirectory();
            string filePath = Path.Combine(directoryPath, fileName);

            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // WriteAllText replaces any existing file of the same name. This can happen when
                // numbering restarts in a new process and old files were not deleted.
                File.WriteAllText(filePath, content);
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.Write(exc.ToString());
            }
        }

        /// <summary>
        /// Re-indents XML by loading it into an XmlDocument and writing it back through an
        /// indenting writer. Text that fails to parse, including an empty string, is returned as
        /// given.
        /// </summary>
        static string PrintXML(string xml)
        {
            string result = "";
            MemoryStream mStream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(mStream, Encoding.Unicode);
            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            document.XmlResolver = null;

            try
            {
                // Load the XmlDocument with the XML
                document.LoadXml(xml);

                writer.Formatting = Formatting.Indented;

                // Write the XML into a formatting XmlTextWriter
                document.WriteContentTo(writer);
                // Flushing pushes the buffered output into the stream before it is rewound and
                // read.
                writer.Flush();
                mStream.Flush();

                // Have to rewind the MemoryStream in order to read
                // its contents.
                mStream.Position = 0;

                // Read MemoryStream contents into a StreamReader.
                StreamReader sReader = new StreamReader(mStream);

                // Extract the text from the StreamReader.
                string formattedXml = sReader.ReadToEnd();

                result = formattedXml;
            }
            catch (XmlException)
            {
                // Handle the exception
                return xml;
            }

            mStream.Close();
            writer.Close();

            return result;
        }

    }
}
