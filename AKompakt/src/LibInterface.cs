/*
 * Serves as the entry point that native hosts and web code use to search for air handling units
 * and calculate them. The static constructor sets up log4net, loads native modules from the Mods
 * folders and adds probing paths, and all of this happens before any member runs. Search records
 * its inputs and the accepted unit IDs in static fields. FullCalculate then reads those fields to
 * select, calculate and report on one ID, so Search must run first, and a later Search replaces
 * what FullCalculate will see. CalculateWeb chains one Search with a FullCalculate for each found
 * unit, cloning the shared unit after each pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Text;
using AKompakt.Classes;
using AKompakt.Enums;
using AKompakt.Helpers;
using AKompakt.Structures;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json;

namespace AKompakt
{
    /// <summary>
    /// Holds only static members, and every call shares the cached search state and the current
    /// unit kept in _abstractAhu.
    /// </summary>
    public sealed class LibInterface
    {
        /// <summary>
        /// Set in the static constructor, so it is ready before any other member can log.
        /// </summary>
        public static ILog Log = null;

        /// <summary>
        /// The folder of this assembly. Every native module and Mods subfolder is located relative
        /// to it.
        /// </summary>
        internal static string CurrentPath;
        /// <summary>
        /// Becomes true when the EBM module file is present. It decides which folder is handed to
        /// SET_XML_PATH_PC.
        /// </summary>
        internal static bool isVerso = false;

        /// <summary>
        /// These fields cache the last Search input after the type-3 flow copy, and SelectUnit
        /// rebuilds each ObrobexAhu from them.
        /// </summary>
        private static int _rotorWave;
        private static double _compressorTypeRHP;
        private static bool _rotorWithPurgeSection;
        private static int _filterClassSupply;
        private static int _filterClassExhaust;
        private static int _q1;
        private static int _p1;
        private static int _q2;
        private static int _p2;
        private static bool _isWinter;
        private static int _q3;
        private static int _p3;
        private static int _q4;
        private static int _p4;
        private static bool _isSummer;
        private static int _reserve;
        private static int _overflow;

        /// <summary>
        /// Win32 loader imports. LoadLibrary's returned handle is not kept, so the modules stay
        /// loaded for the life of the process.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern void SetDllDirectory(string lpPathName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool FreeLibrary(IntPtr module);
        
        /// <summary>
        /// Builds the log4net configuration in code: a file appender for every level, plus an HTTP
        /// appender limited to Fatal whose fields come from layouts.
        /// </summary>
        private static void LogerSetup()
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            PatternLayout patternLayout = new PatternLayout();
            // The machine token reads the GlobalContext property that the static constructor sets
            // just before this method runs.
            patternLayout.ConversionPattern = "%date | %-5level | %property{machine} | %message%newline%exception";
            patternLayout.ActivateOptions();

            FileAppender fileAppender = new FileAppender();
            // The file is overwritten at each process start, so libinfo.log holds only the current
            // session.
            fileAppender.AppendToFile = false;
            fileAppender.File = "libinfo.log";
            fileAppender.Layout = patternLayout;
            // MinimalLock holds the file only while a write is in progress. That lets
            // File.ReadAllText read the log in the error handlers while the appender stays open.
            fileAppender.LockingModel = new FileAppender.MinimalLock();
            fileAppender.ActivateOptions();
            hierarchy.Root.AddAppender(fileAppender);

            HttpAppender httpAppender = new HttpAppender();
            httpAppender.Name = "HttpAppender";
            // A Fatal threshold means only Fatal events pass this appender. The Error entries
            // logged just before each Fatal go to the file only.
            httpAppender.Threshold = Level.Fatal;
            httpAppender.Uri = "https://www.vendor.example/Update/kompakt/Domekt/NewLog.php";

            HttpAppenderAttribute httpAppenderAttribute1 = new HttpAppenderAttribute();
            httpAppenderAttribute1.Name = "date";
            // The date field uses the raw event time stamp in UTC rather than a pattern layout.
            RawUtcTimeStampLayout layout = new RawUtcTimeStampLayout();
            httpAppenderAttribute1.Layout = layout;
            httpAppender.AddParameter(httpAppenderAttribute1);

            HttpAppenderAttribute httpAppenderAttribute2 = new HttpAppenderAttribute();
            httpAppenderAttribute2.Name = "level";
            PatternLayout patternLayout2 = new PatternLayout("%-5level");
            patternLayout2.ActivateOptions();
            // The adapter turns a pattern layout into the raw layout type that a parameter
            // expects. Each pattern is activated before it is wrapped.
            httpAppenderAttribute2.Layout = new Layout2RawLayoutAdapter(patternLayout2);
            httpAppender.AddParameter(httpAppenderAttribute2);

            HttpAppenderAttribute httpAppenderAttribute3 = new HttpAppenderAttribute();
            httpAppenderAttribute3.Name = "machine";
            PatternLayout patternLayout3 = new PatternLayout("%property{machine}");
            patternLayout3.ActivateOptions();
            httpAppenderAttribute3.Layout = new Layout2RawLayoutAdapter(patternLayout3);
            httpAppender.AddParameter(httpAppenderAttribute3);

            HttpAppenderAttribute httpAppenderAttribute4 = new HttpAppenderAttribute();
            httpAppenderAttribute4.Name = "message";
            // The message field is not the log message. It is the logfile property, which the
            // error handlers fill with the whole log text just before they log at Fatal.
            PatternLayout patternLayout4 = new PatternLayout("%property{logfile}%newline");
            patternLayout4.ActivateOptions();
            httpAppenderAttribute4.Layout = new Layout2RawLayoutAdapter(patternLayout4);
            httpAppender.AddParameter(httpAppenderAttribute4);

            httpAppender.ActivateOptions();

            // Turns off log4net's own diagnostic output.
            log4net.Util.LogLog.InternalDebugging = false;
            // All levels reach the root. Each appender then applies its own threshold.
            hierarchy.Root.Level = Level.All;
            // Marks the repository as configured, which is the flag the static constructor tests.
            hierarchy.Configured = true;
        }

        /// <summary>
        /// Runs once, before the first use of the type. The steps run in this order: logger, path,
        /// CoolProp, the exception hook, logging setup, native modules, then probing paths.
        /// </summary>
        static LibInterface()
        {
            Log = LogManager.GetLogger(typeof(LibInterface));
            // CodeBase is a file URI. AbsolutePath keeps percent escapes such as %20 for a space,
            // so the directory part is unescaped after it has been taken.
            CurrentPath = System.Uri.UnescapeDataString(System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).AbsolutePath));
            // Matches the process bitness. A 64-bit process cannot load a 32-bit module, so the
            // file comes from the x64 or x86 subfolder.
            var architecture = Environment.Is64BitProcess == true ? "/x64/" : "/x86/";
            // Loading by full path puts the module in the process early. Later loads that ask for
            // it by name then resolve to this copy.
            LoadLibrary(CurrentPath + architecture + "CoolProp.dll");
            // The handler is attached before logging is configured. An unhandled exception during
            // setup would still reach it, even though the appenders may not exist yet.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // When the host has already configured log4net, the setup, the machine property and
            // the version line are all skipped, and its configuration is kept.
            if (!LogManager.GetRepository().Configured)
            {
                GlobalContext.Properties["machine"] = Environment.MachineName + " " + Environment.UserName + " " + Environment.OSVersion.VersionString;
                LogerSetup();
                // Writes this assembly's name and version to the log once per setup.
                GetAssembliesVersions();
            }
            // Runs whether or not logging was configured here.
            LoadUnmanagedLibraries();
            // Adds each Mods subfolder to the AppDomain's private probing paths, so managed
            // assemblies stored there can be resolved by name.
            AppDomain.CurrentDomain.AppendPrivatePath(CurrentPath + "/Mods/aCoil");
            AppDomain.CurrentDomain.AppendPrivatePath(CurrentPath + "/Mods/aRotor");
            AppDomain.CurrentDomain.AppendPrivatePath(CurrentPath + "/Mods/aRHP");
            AppDomain.CurrentDomain.AppendPrivatePath(CurrentPath + "/Mods/Recuperator");
            AppDomain.CurrentDomain.AppendPrivatePath(CurrentPath + "/Mods/PlateI");
            AppDomain.CurrentDomain.AppendPrivatePath(CurrentPath + "/Mods/Recair");
            AppDomain.CurrentDomain.AppendPrivatePath(CurrentPath + "/Mods/Recutech");
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private static void GetAssembliesVersions()
        {
            Log.Info($"Calculation library: {Assembly.GetExecutingAssembly().GetName().Name} {Assembly.GetExecutingAssembly().GetName().Version}.");
        }

        /// <summary>
        /// Loads three native modules, each from its own Mods folder. It then points the XML path
        /// call at a folder and opens a session through ZAJsonRequest. Failures in the last two
        /// steps are only logged as warnings.
        /// </summary>
        private static void LoadUnmanagedLibraries()
        {
            // Passing null restores the default DLL search order before the first directory is
            // set.
            SetDllDirectory(null);
            // With the directory set, LoadLibrary finds the module and any dependencies beside it
            // in that folder.
            SetDllDirectory(CurrentPath + "/Mods/EBM");
            LoadLibrary("EbmPapstFan.dll");
            // Reset after each load so that the next LoadLibrary, and later loads by other code,
            // do not search the previous Mods folder.
            SetDllDirectory(null);

            SetDllDirectory(CurrentPath + "/Mods/Heatex");
            LoadLibrary("Heatex32.dll");
            SetDllDirectory(null);

            SetDllDirectory(CurrentPath + "/Mods/ZRV");
            LoadLibrary("FANselect.dll");
            SetDllDirectory(null);

            // Presence of the file alone decides the flag. The handle returned by the earlier
            // LoadLibrary is not checked.
            isVerso = false;
            if (System.IO.File.Exists(CurrentPath + "/Mods/EBM/EbmPapstFan.dll"))
            {
                isVerso = true;
            }

            // Starts at 0, so an exception inside SET_XML_PATH_PC produces only the catch warning
            // and no second warning in finally.
            int ret = 0;
            try
            {
                if (isVerso)
                {
                    // When the module is present, the XML folder is Mods/EBM. Otherwise it is the
                    // library folder itself.
                    ret = ObrobexAhu.SET_XML_PATH_PC(CurrentPath + "/Mods/EBM");
                }
                else
                {
                    ret = ObrobexAhu.SET_XML_PATH_PC(CurrentPath);
                }
            }
            catch (Exception e)
            {
                Log.Warn("EBM SET_XML_PATH_PC: " + e.Message, e);
            }
            finally
            {
                // Any non-zero return from SET_XML_PATH_PC logs a warning. Loading continues
                // either way.
                if (ret != 0)
                {
                    Log.Warn("{0} error loading ebm path.\n");
                }
            }
            try
            {
                // Sends a create_session command as a JSON text. An exception here is logged and
                // then ignored, so construction still succeeds.
                ObrobexAhu.ZAJsonRequest("{username:'<USERNAME>',password:'<PASSWORD>',cmd:'create_session',spec_products:'PF_50'}");
            }
            catch (Exception e)
            {
                Log.Warn("Ziehl Abegg login exception: " + e.Message);
            }
        }

        /// <summary>
        /// Writes the exception to the file at Error, copies the whole log file into the logfile
        /// property, then logs at Fatal so the Fatal event carries the log text.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Error("Fatal error", (Exception)e.ExceptionObject);
            // Reads the file directly, with no existence check.
            GlobalContext.Properties["logfile"] = System.IO.File.ReadAllText("libinfo.log");
            Log.Fatal("Current domain unhandled exception.", (Exception)e.ExceptionObject);
        }

        /// <summary>
        /// The log file's text for the logfile property, or an empty text when there is no log file.
        /// </summary>
        private static string ReadLogFile()
        {
            return System.IO.File.Exists("libinfo.log") ? System.IO.File.ReadAllText("libinfo.log") : "";
        }

        public static void NewProject()
        {

        }

        /// <summary>
        /// Runs a unit search and returns the raw JSON text. Before doing so it caches every
        /// calculation input in the static fields. HandleProcessCorruptedStateExceptions lets catch
        /// blocks in this method see corrupted-state exceptions such as access violations.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public static string Search(int ahuClass, int ahuType, int ahuVersion, int ahuHeater, int ahuInspSide, int ahuMotor, int ahuController, int ductCooler,
            int rotorWave, bool rotorWithPurgeSection, double compressorTypeRHP, int filterClassSupply, int filterClassExhaust,
            int q1, int p1, int q2, int p2, bool isWinter,
            int q3, int p3, int q4, int p4, bool isSummer,
            int reserve = 0, int overflow = 0, bool extraInfo = true)
        {
            // Stays empty if SearchAhu.Search throws, so the caller then gets an empty text.
            string ret = "";
            // For ahuType value 3, exhaust flow and pressure copy the supply values in both
            // seasons. For example, q1=500 and p1=200 give q2=500 and p2=200. The copies are what
            // gets logged and cached.
            if (ahuType == 3)
            {
                q2 = q1;
                p2 = p1;
                q4 = q3;
                p4 = p3;
            }
            // The first log line lists the raw values separated by semicolons. The block after it
            // repeats them with labels and enum names.
            StringBuilder debugStr = new StringBuilder();
            debugStr.Append("Search input: ");
            debugStr.Append(ahuClass).Append(";")
                .Append(ahuType).Append(";")
                .Append(ahuVersion).Append(";")
                .Append(ahuHeater).Append(";")
                .Append(ahuInspSide).Append(";")
                .Append(ahuMotor).Append(";");
            debugStr.Append(ahuController).Append(";")
                .Append(ductCooler).Append(";")
                .Append(rotorWave).Append(";")
                .Append(rotorWithPurgeSection).Append(";")
                .Append(compressorTypeRHP).Append(";")
                .Append(filterClassSupply).Append(";")
                .Append(filterClassExhaust).Append(";");
            debugStr.Append(q1).Append(";")
                .Append(p1).Append(";")
                .Append(q2).Append(";")
                .Append(p2).Append(";")
                .Append(isWinter).Append(";");
            debugStr.Append(q3).Append(";")
                .Append(p3).Append(";")
                .Append(q4).Append(";")
                .Append(p4).Append(";")
                .Append(isSummer).Append(";");
            debugStr.Append(reserve).Append(";")
                .Append(overflow).Append(";")
                .Append(extraInfo).Append(";");
            debugStr.Append(Environment.NewLine);

            // Casting to the enums only changes how each value prints. A number with no matching
            // member prints as the number.
            debugStr.Append("AHU class\t" + (AhuClass)ahuClass).Append(Environment.NewLine);
            debugStr.Append("AHU type\t" + (AhuType)ahuType).Append(Environment.NewLine);
            debugStr.Append("AHU version\t" + (AhuVersion)ahuVersion).Append(Environment.NewLine);
            debugStr.Append("AHU heater\t" + (AhuHeater)ahuHeater).Append(Environment.NewLine);
            debugStr.Append("AHU insp. side\t" + (AhuInspSide)ahuInspSide).Append(Environment.NewLine);
            debugStr.Append("AHU Motor\t" + (AhuMotor)ahuMotor).Append(Environment.NewLine);
            debugStr.Append("AHU controller\t" + (AhuController)ahuController).Append(Environment.NewLine);
            debugStr.Append("Duct cooler\t" + ductCooler).Append(Environment.NewLine);
            debugStr.Append("Rotor wave\t" + (RotorWave)rotorWave).Append(Environment.NewLine);
            debugStr.Append("Has a purge\t" + rotorWithPurgeSection).Append(Environment.NewLine);
            debugStr.Append("Compressor\t" + compressorTypeRHP).Append(Environment.NewLine);
            debugStr.Append("Filter supply\t" + (FilterClass)filterClassSupply).Append(Environment.NewLine);
            debugStr.Append("Filter exhaust\t" + (FilterClass)filterClassExhaust).Append(Environment.NewLine);

            debugStr.Append("Wint sup flow\t" + q1).Append(Environment.NewLine);
            debugStr.Append("Wint sup press\t" + p1).Append(Environment.NewLine);
            debugStr.Append("Wint exh flow\t" + q2).Append(Environment.NewLine);
            debugStr.Append("Wint exh press\t" + p2).Append(Environment.NewLine);
            debugStr.Append("Winter mode\t" + isWinter).Append(Environment.NewLine);

            debugStr.Append("Summ sup flow\t" + q3).Append(Environment.NewLine);
            debugStr.Append("Summ sup pres\t" + p3).Append(Environment.NewLine);
            debugStr.Append("Summ exh flow\t" + q4).Append(Environment.NewLine);
            debugStr.Append("Summ exh press\t" + p4).Append(Environment.NewLine);
            debugStr.Append("Summer mode\t" + isSummer).Append(Environment.NewLine);

            debugStr.Append("Search reserve\t" + reserve).Append(Environment.NewLine);
            debugStr.Append("Max overflow\t" + overflow).Append(Environment.NewLine);
            debugStr.Append("Extra info\t" + extraInfo).Append(Environment.NewLine);
            Log.Info(debugStr);
            try
            {
                // Cached before the search call, so the fields hold these inputs even if the
                // search then throws.
                _rotorWave = rotorWave;
                _rotorWithPurgeSection = rotorWithPurgeSection;
                _compressorTypeRHP = compressorTypeRHP;
                _filterClassSupply = filterClassSupply;
                _filterClassExhaust = filterClassExhaust;
                _q1 = q1;
                _p1 = p1;
                _q2 = q2;
                _p2 = p2;
                _isWinter = isWinter;
                _q3 = q3;
                _p3 = p3;
                _q4 = q4;
                _p4 = p4;
                _isSummer = isSummer;
                _reserve = reserve;
                _overflow = overflow;

                // rotorWithPurgeSection is cached for SelectUnit but is not passed to the search
                // itself.
                ret = SearchAhu.Search(ahuClass, ahuType, ahuVersion, ahuHeater, ahuInspSide, ahuMotor, ahuController, ductCooler,
                    rotorWave, compressorTypeRHP, filterClassSupply, filterClassExhaust,
                    q1, p1, q2, p2, isWinter,
                    q3, p3, q4, p4, isSummer, reserve, overflow, extraInfo);

                // With extraInfo true, ret is a JSON array whose first element is itself a
                // JSON-encoded array of unit codes. Without it, ret is the code array directly.
                if (extraInfo)
                {
                    // Each ID is the integer before the first underscore of a code. For example, a
                    // code "1234_A" gives 1234. A code with no leading integer throws and ends up
                    // in the catch.
                    lastGoodIds = JsonConvert.DeserializeObject<string[]>(JsonConvert.DeserializeObject<string[]>(ret)[0])
                    .Select(x => int.Parse(x.Split('_')[0])).ToList();
                }
                else
                {
                    lastGoodIds = JsonConvert.DeserializeObject<string[]>(ret).Select(x => int.Parse(x.Split('_')[0])).ToList();
                }
                // Rebuilt on every Search. Entries are added only in the extraInfo form, so in the
                // other form the list stays empty.
                lastAhuDataFromSearch = new List<AhuDataFromSearch>();
                var resultParts = JsonConvert.DeserializeObject<string[]>(ret);
                // Codes and data are paired by index, so lastAhuDataFromSearch follows the same
                // order as lastGoodIds. FullCalculate relies on that order when it looks up an ID.
                if (extraInfo && resultParts != null)
                {
                    var arrAhuCodes = JsonConvert.DeserializeObject<string[]>(resultParts[0]);
                    var arrAhuData = JsonConvert.DeserializeObject<string[]>(resultParts[1]);
                    // The loop runs over the code count. It expects at least as many data entries
                    // as codes.
                    for (int i = 0; i < arrAhuCodes.Length; i++)
                    {
                        lastAhuDataFromSearch.Add(new AhuDataFromSearch(arrAhuCodes[i], arrAhuData[i]));
                    }
                }
            }
            catch (Exception e)
            {
                // Follows the same Error, then logfile, then Fatal sequence as the
                // unhandled-exception handler, using ReadLogFile in case the file does not exist.
                Log.Error("Fatal error", e);
                GlobalContext.Properties["logfile"] = ReadLogFile();
                Log.Fatal("Search exception.", e);
                // Clears the list if it is still set. If parsing failed, it may still hold an
                // earlier search's IDs, and clearing it makes SelectUnit reject every ID with code
                // 200.
                if (lastGoodIds != null && lastGoodIds.Any()) lastGoodIds.Clear();
            }
            return ret;
        }

        /// <summary>
        /// Replaces _abstractAhu with a new unit built from the cached search inputs, the chosen ID
        /// and the cooler type. It returns the selection data as JSON. lastGoodIds must have been
        /// set by an earlier Search.
        /// </summary>
        static string SelectUnit(int ahuID, int coolerType)
        {
            // Winter uses flows q1, q2 and summer uses q3, q4, each with its season flag. The int
            // fields are cast back to their enums here.
            _abstractAhu = new ObrobexAhu(new FlowPressData(_q1, _p1, _q2, _p2, _isWinter), new FlowPressData(_q3, _p3, _q4, _p4, _isSummer),
                _reserve, _overflow, (RotorWave)_rotorWave, _rotorWithPurgeSection, _compressorTypeRHP, (FilterClass)_filterClassSupply, (FilterClass)_filterClassExhaust, ahuID, coolerType);
            // An ID not found among the last search's results gets error code 200, even though the
            // unit was built.
            if (!lastGoodIds.Contains(ahuID))
            {
                _abstractAhu.ErrorCode = 200;
            }
            // Copies the unit's code into the data before serializing, so the JSON carries 0 or
            // 200 unless the constructor set some other code.
            _abstractAhu.SelectUnitData.ErrorCode = _abstractAhu.ErrorCode;
            return JsonConvert.SerializeObject(_abstractAhu.SelectUnitData);
        }

        /// <summary>
        /// Runs the calculation on the current _abstractAhu, so SelectUnit must have run first. It
        /// returns the calculation data as JSON, with an error code merged in.
        /// </summary>
        static string CalculateUnit(double t1, double rh1, double t2, double rh2,
            double winterTemperatureBeforeCoil, double winterHumidityBeforeCoil, bool calculateUsingTemperatureBeforeCoil,
            double t3, double t4, double t5,
            double summerWaterInTemperatureChangeOver, double summerWaterOutTemperatureChangeOver, double summerSetPointTemperatureChangeOver,
            double t6, double rh6, double t7, double rh7,
            double summerTemperatureBeforeCoil, double summerHumidityBeforeCoil,
            double t8, double t9, double winterCondensingTemperature, double winterSupercooling, double summerSupercooling,
            double summerSuperheating, double coolerAirOutParameterValue, int coolerAirOutParameterType,
            double coolerAirOutParameterValueWinter, int coolerAirOutParameterTypeWinter, int ductAirCoolerIsUsed,
            double ductAirCoolerInletTemp, double ductAirCoolerInletRH, int gt, int fluidTypeCooler,
            double glycolRatioWinter, double glycolRatioSummerChangeOver, double glycolRatioSummer,
            bool soundAbsorberSupplyInlet, bool soundAbsorberSupplyOutlet, bool soundAbsorberExhaustInlet, bool soundAbsorberExhaustOutlet, int PPUvalveType,
            bool ductChangeoverDHCW,
            double summerElectricHeaterSetPoint)
        {
            // Winter data passes t5 where summer data passes coolerAirOutParameterValue. Its
            // duct-cooler slots are 0 and it uses glycolRatioWinter, plus the winter condensing,
            // setpoint-type and subcooling values.
            TempHumidData winterData = new TempHumidData(t1, rh1, t2, rh2, winterTemperatureBeforeCoil, winterHumidityBeforeCoil, calculateUsingTemperatureBeforeCoil,
                t3, t4, t5, summerWaterInTemperatureChangeOver, summerWaterOutTemperatureChangeOver, summerSetPointTemperatureChangeOver, 0, 0d, 0d,
                gt, fluidTypeCooler, glycolRatioWinter, glycolRatioSummerChangeOver, coolerAirOutParameterType,
                soundAbsorberSupplyInlet, soundAbsorberSupplyOutlet, soundAbsorberExhaustInlet, soundAbsorberExhaustOutlet, PPUvalveType,
                ductChangeoverDHCW,
                winterCondensingTemperature, coolerAirOutParameterValueWinter, coolerAirOutParameterTypeWinter,
                winterSupercooling, 0d, 0d);
            // Summer data carries the duct air cooler inputs, superheating and the electric heater
            // setpoint. Its three winter condensing slots are 0.
            TempHumidData summerData = new TempHumidData(t6, rh6, t7, rh7, summerTemperatureBeforeCoil, summerHumidityBeforeCoil, calculateUsingTemperatureBeforeCoil,
                t8, t9, coolerAirOutParameterValue, summerWaterInTemperatureChangeOver, summerWaterOutTemperatureChangeOver, summerSetPointTemperatureChangeOver,
                ductAirCoolerIsUsed, ductAirCoolerInletTemp, ductAirCoolerInletRH, gt, fluidTypeCooler, glycolRatioSummer, glycolRatioSummerChangeOver, coolerAirOutParameterType,
                soundAbsorberSupplyInlet, soundAbsorberSupplyOutlet, soundAbsorberExhaustInlet, soundAbsorberExhaustOutlet, PPUvalveType,
                ductChangeoverDHCW,
                0d, 0d, 0,
                summerSupercooling, summerSuperheating, summerElectricHeaterSetPoint);
            try
            {
                Log.Info(@"Skaičiuojam AHU...");
                _abstractAhu.AhuCalculate(winterData, summerData);
            }
            catch (Exception exception)
            {
                Log.Error("Klaida 442." + exception.Message + " Inner: " + exception.InnerException?.Message, exception.InnerException);
                // A failure during calculation sets 448 on the calculation data rather than on the
                // unit.
                _abstractAhu.CalculationUnitData.ErrorCode = 448;
            }
            // Keeps the larger of the two codes. For example, a calculation code of 0 with a unit
            // code of 200 gives 200, and 448 with 0 gives 448.
            _abstractAhu.CalculationUnitData.ErrorCode = Math.Max(_abstractAhu.CalculationUnitData.ErrorCode, _abstractAhu.ErrorCode);
            // With both seasons off, 333 replaces any earlier code.
            if (!_isSummer & !_isWinter)
            {
                _abstractAhu.CalculationUnitData.ErrorCode = 333;
            }
            return JsonConvert.SerializeObject(_abstractAhu.CalculationUnitData);
        }

        /// <summary>
        /// Fills the unit's report data, stamps it with the unit's error code and returns it as
        /// JSON. It must follow a calculation of the same unit.
        /// </summary>
        static string ReportUnit(bool oldController)
        {
            _abstractAhu.GetReport(oldController);
            _abstractAhu.ReportData.ErrorCode = _abstractAhu.ErrorCode;
            return JsonConvert.SerializeObject(_abstractAhu.ReportData);
        }

        /// <summary>
        /// Set by Search and read by SelectUnit and FullCalculate. It is null until the first
        /// Search completes its parsing.
        /// </summary>
        static List<int> lastGoodIds = null;
        /// <summary>
        /// Same order as lastGoodIds when Search ran with extraInfo, which is why an index into one
        /// is valid for the other.
        /// </summary>
        static List<AhuDataFromSearch> lastAhuDataFromSearch = null;
        /// <summary>
        /// The unit from the latest SelectUnit. It is shared by CalculateUnit, ReportUnit,
        /// FullCalculate and CalculateWeb.
        /// </summary>
        static ObrobexAhu _abstractAhu = null;

        /// <summary>
        /// Selects, calculates and reports on one ID from the last Search. It always returns a
        /// four-element JSON array: selection, calculation, report and search data. The
        /// corrupted-state attribute is what allows the AccessViolationException catch below to
        /// run.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public static string FullCalculate(double t1, double rh1, double t2, double rh2,
            double winterTemperatureBeforeCoil, double winterHumidityBeforeCoil, bool calculateUsingTemperatureBeforeCoil,
            double t3, double t4, double t5,
            double summerWaterInTemperatureChangeOver, double summerWaterOutTemperatureChangeOver, double summerSetPointTemperatureChangeOver,
            double t6, double rh6, double t7, double rh7,
            double summerTemperatureBeforeCoil, double summerHumidityBeforeCoil,
            double t8, double t9, double winterCondensingTemperature, double winterSupercooling, double summerSupercooling,
            double summerSuperheating,
            double coolerAirOutParameterValue, int coolerAirOutParameterType, double coolerAirOutParameterValueWinter, int coolerAirOutParameterTypeWinter,
            int ductAirCoolerType, double ductAirCoolerInletTemp, double ductAirCoolerInletRH, int gt, int fluidTypeCooler,
            double glycolRatioWinter, double glycolRatioSummerChangeOver, double glycolRatioSummer,
            bool soundAbsorberSupplyInlet, bool soundAbsorberSupplyOutlet, bool soundAbsorberExhaustInlet, bool soundAbsorberExhaustOutlet, int PPUvalveType,
            bool ductChangeoverDHCW,
            int ahuID, bool oldController,
            double summerElectricHeaterSetPoint)
        {
            // A slot whose stage is skipped stays an empty text, so a failed selection returns
            // only ret[0].
            string[] ret = new[] { "", "", "", "" };
            StringBuilder debugStr = new StringBuilder();
            debugStr.Append("FullCalculate. Input: ")
                .Append(t1).Append(";")
                .Append(rh1).Append(";")
                .Append(t2).Append(";")
                .Append(rh2).Append(";")
                .Append(winterTemperatureBeforeCoil).Append(";")
                .Append(winterHumidityBeforeCoil).Append(";")
                .Append(calculateUsingTemperatureBeforeCoil).Append(";")
                .Append(t3).Append(";")
                .Append(t4).Append(";")
                .Append(t5).Append(";")
                .Append(summerWaterInTemperatureChangeOver).Append(";")
                .Append(summerWaterOutTemperatureChangeOver).Append(";")
                .Append(summerSetPointTemperatureChangeOver).Append(";")
                .Append(t6).Append(";")
                .Append(rh6).Append(";")
                .Append(t7).Append(";")
                .Append(rh7).Append(";")
                .Append(summerTemperatureBeforeCoil).Append(";")
                .Append(summerHumidityBeforeCoil).Append(";")
                .Append(t8).Append(";")
                .Append(t9).Append(";")
                .Append(winterCondensingTemperature).Append(";")
                .Append(winterSupercooling).Append(";")
                .Append(summerSupercooling).Append(";")
                .Append(summerSuperheating).Append(";")
                .Append(coolerAirOutParameterValue).Append(";")
                .Append(coolerAirOutParameterType).Append(";")
                .Append(coolerAirOutParameterValueWinter).Append(";")
                .Append(coolerAirOutParameterTypeWinter).Append(";")
                .Append(ductAirCoolerType).Append(";")
                .Append(ductAirCoolerInletTemp).Append(";")
                .Append(ductAirCoolerInletRH).Append(";")
                .Append(gt).Append(";")
                .Append(fluidTypeCooler).Append(";")
                .Append(glycolRatioWinter).Append(";")
                .Append(glycolRatioSummerChangeOver).Append(";")
                .Append(glycolRatioSummer).Append(";")
                .Append(soundAbsorberSupplyInlet).Append(";")
                .Append(soundAbsorberSupplyOutlet).Append(";")
                .Append(soundAbsorberExhaustInlet).Append(";")
                .Append(soundAbsorberExhaustOutlet).Append(";")
                .Append(PPUvalveType).Append(";")
                .Append(ductChangeoverDHCW).Append(";")
                .Append(ahuID).Append(";")
                .Append(oldController).Append(";")
                .Append(summerElectricHeaterSetPoint).Append(".");
            // The labelled block below names the entries up to the DCW/DCF setpoints. Later values
            // are logged one per line without labels.
            debugStr.Append(Environment.NewLine);
            debugStr.Append("Winter supply temperature\t" + t1).Append(Environment.NewLine);
            debugStr.Append("Winter supply relative hum\t" + rh1).Append(Environment.NewLine);
            debugStr.Append("Winter exhaust temperature\t" + t2).Append(Environment.NewLine);
            debugStr.Append("Winter exhaust relative hum\t" + rh2).Append(Environment.NewLine);
            debugStr.Append("Winter temperature before coil\t" + winterTemperatureBeforeCoil).Append(Environment.NewLine);
            debugStr.Append("Winter rel hum before coil\t" + winterHumidityBeforeCoil).Append(Environment.NewLine);
            debugStr.Append("Use temperature before coil\t" + calculateUsingTemperatureBeforeCoil).Append(Environment.NewLine);
            debugStr.Append("Winter water inlet temperature\t" + t3).Append(Environment.NewLine);
            debugStr.Append("Winter water outlet temperature\t" + t4).Append(Environment.NewLine);
            debugStr.Append("Winter setpoint temperature\t" + t5).Append(Environment.NewLine);
            debugStr.Append("Summer water inlet temp (DHCW)\t" + summerWaterInTemperatureChangeOver).Append(Environment.NewLine);
            debugStr.Append("Summer water outlet temp (DHCW)\t" + summerWaterOutTemperatureChangeOver).Append(Environment.NewLine);
            debugStr.Append("Summer setpoint temp (DHCW)\t" + summerSetPointTemperatureChangeOver).Append(Environment.NewLine);
            debugStr.Append("Summer supply temperature\t" + t6).Append(Environment.NewLine);
            debugStr.Append("Summer supply relative hum\t" + rh6).Append(Environment.NewLine);
            debugStr.Append("Summer exhaust temperature\t" + t7).Append(Environment.NewLine);
            debugStr.Append("Summer exhaust relative hum\t" + rh7).Append(Environment.NewLine);
            debugStr.Append("Summer temp before coil\t" + summerTemperatureBeforeCoil).Append(Environment.NewLine);
            debugStr.Append("Summer rel hum before coil\t" + summerHumidityBeforeCoil).Append(Environment.NewLine);
            debugStr.Append("Summer water in (DCW), cond t (DCF)\t" + t8).Append(Environment.NewLine);
            debugStr.Append("Summer water out (DCW), evapt t (DCF)\t" + t9).Append(Environment.NewLine);
            debugStr.Append("Winter condens temp\t" + winterCondensingTemperature).Append(Environment.NewLine);
            debugStr.Append("Winter subcooling\t" + winterSupercooling).Append(Environment.NewLine);
            debugStr.Append("Summer subcooling\t" + summerSupercooling).Append(Environment.NewLine);
            debugStr.Append("Summer superheating\t" + summerSuperheating).Append(Environment.NewLine);
            debugStr.Append("DCW/DCF summer setpoint value (temp/capacity)\t" + coolerAirOutParameterValue).Append(Environment.NewLine);
            debugStr.Append("DCW/DCF summer setpoint type (temp/capacity)\t" + coolerAirOutParameterType).Append(Environment.NewLine);
            debugStr.Append("DCW/DCF winter setpoint value (temp/capacity)\t" + coolerAirOutParameterValueWinter).Append(Environment.NewLine);
            debugStr.Append("DCW/DCF winter setpoint type (temp/capacity)\t" + coolerAirOutParameterTypeWinter).Append(Environment.NewLine);
            debugStr.Append(ductAirCoolerType).Append(Environment.NewLine);
            debugStr.Append(ductAirCoolerInletTemp).Append(Environment.NewLine);
            debugStr.Append(ductAirCoolerInletRH).Append(Environment.NewLine);
            debugStr.Append(gt).Append(Environment.NewLine);
            debugStr.Append(fluidTypeCooler).Append(Environment.NewLine);
            debugStr.Append(glycolRatioWinter).Append(Environment.NewLine);
            debugStr.Append(glycolRatioSummerChangeOver).Append(Environment.NewLine);
            debugStr.Append(glycolRatioSummer).Append(Environment.NewLine);
            debugStr.Append(soundAbsorberSupplyInlet).Append(Environment.NewLine);
            debugStr.Append(soundAbsorberSupplyOutlet).Append(Environment.NewLine);
            debugStr.Append(soundAbsorberExhaustInlet).Append(Environment.NewLine);
            debugStr.Append(soundAbsorberExhaustOutlet).Append(Environment.NewLine);
            debugStr.Append(PPUvalveType).Append(Environment.NewLine);
            debugStr.Append(ductChangeoverDHCW).Append(Environment.NewLine);
            debugStr.Append(ahuID).Append(Environment.NewLine);
            debugStr.Append(oldController).Append(Environment.NewLine);
            debugStr.Append(summerElectricHeaterSetPoint).Append(Environment.NewLine);

            Log.Info(debugStr);
            try
            {
                // The duct air cooler type is passed to SelectUnit as the cooler type when the
                // unit is built.
                ret[0] = SelectUnit(ahuID, ductAirCoolerType);
                // Calculation runs only when selection succeeded, meaning the ID was in the last
                // search and no other error was set.
                if (_abstractAhu.ErrorCode == 0)
                {
                    ret[1] = CalculateUnit(t1, rh1, t2, rh2, winterTemperatureBeforeCoil, winterHumidityBeforeCoil, calculateUsingTemperatureBeforeCoil,
                        t3, t4, t5, summerWaterInTemperatureChangeOver, summerWaterOutTemperatureChangeOver, summerSetPointTemperatureChangeOver,
                        t6, rh6, t7, rh7, summerTemperatureBeforeCoil, summerHumidityBeforeCoil,
                        t8, t9, winterCondensingTemperature, winterSupercooling, summerSupercooling, summerSuperheating,
                        coolerAirOutParameterValue, coolerAirOutParameterType, coolerAirOutParameterValueWinter, coolerAirOutParameterTypeWinter,
                        ductAirCoolerType, ductAirCoolerInletTemp, ductAirCoolerInletRH, gt, fluidTypeCooler,
                        glycolRatioWinter, glycolRatioSummerChangeOver, glycolRatioSummer,
                        soundAbsorberSupplyInlet, soundAbsorberSupplyOutlet, soundAbsorberExhaustInlet, soundAbsorberExhaustOutlet, PPUvalveType,
                        ductChangeoverDHCW,
                        summerElectricHeaterSetPoint);
                    // For RHP units, ret[0] was serialized before the calculation. So its
                    // MaxCurrent value is replaced in place with the value as it stands now. This
                    // requires both keys to be present, with MaxCurrent before Dimensions.
                    if (_abstractAhu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rhp)
                    {
                        // startIndex points just past the MaxCurrent key. The text between it and
                        // the Dimensions key is the old number.
                        int startIndex = ret[0].IndexOf(",\"MaxCurrent\":") + ",\"MaxCurrent\":".Length;
                        int endIndex = ret[0].IndexOf(",\"Dimensions\":");
                        ret[0] = ret[0].Remove(startIndex, endIndex - startIndex);
                        // Invariant culture keeps a dot as the decimal separator, so the JSON
                        // stays valid. For example, 7.5 is written as 7.50.
                        ret[0] = ret[0].Insert(startIndex, _abstractAhu.SelectUnitData.AhuGeneralData.MaxCurrent.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Checked again after the calculation. The report and the search data are
                    // added only while the unit's own error code is still 0.
                    if (_abstractAhu.ErrorCode == 0)
                    {
                        ret[2] = ReportUnit(oldController);
                        // Serialized again after the report, so ret[1] shows the calculation data
                        // as it stands after GetReport.
                        ret[1] = JsonConvert.SerializeObject(_abstractAhu.CalculationUnitData);
                        // Looks up the search row at the position of the ID in lastGoodIds. With
                        // duplicate IDs, the first match is used.
                        _abstractAhu.SearchData = lastAhuDataFromSearch[lastGoodIds.IndexOf(ahuID)];
                        ret[3] = JsonConvert.SerializeObject(_abstractAhu.SearchData);
                    }
                }
            }
            catch (AccessViolationException e)
            {
                Log.Error("Fatal error", e);
                GlobalContext.Properties["logfile"] = ReadLogFile();
                Log.Fatal("FullCalculate AccessViolationException", e);
                // Codes 201 and 202 are set only on _abstractAhu and are not in the returned JSON.
                // Callers that keep the unit, as CalculateWeb does, can read them.
                _abstractAhu.ErrorCode = 201;
            }
            catch (Exception e)
            {
                Log.Error("Fatal error", e);
                GlobalContext.Properties["logfile"] = ReadLogFile();
                Log.Fatal("FullCalculate Exception", e);
                _abstractAhu.ErrorCode = 202;
            }
            // Serialization wraps the four texts, so each slot is a JSON text nested inside a JSON
            // array of strings.
            return JsonConvert.SerializeObject(ret);
        }

        /// <summary>
        /// Exported to native callers under the name Search with the cdecl convention, and the
        /// result is marshalled as a wide string. Reserve and overflow are fixed at 0 and extraInfo
        /// keeps its default of true.
        /// </summary>
        [System.Runtime.InteropServices.DllExport("Search", System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static string SearchExp(int ahuClass, int ahuType, int ahuVersion, int ahuHeater, int ahuInspSide, int ahuMotor, int ahuController, int ductCooler,
            int rotorWave, bool rotorWithPurgeSection, double compressorTypeRHP, int filterClassSupply, int filterClassExhaust,
            int q1, int p1, int q2, int p2, bool isWinter,
            int q3, int p3, int q4, int p4, bool isSummer)
        {
            // extraInfo is true here, so Search fills the data that FullCalculate later needs for
            // ret[3].
            return Search(ahuClass, ahuType, ahuVersion, ahuHeater, ahuInspSide, ahuMotor, ahuController, ductCooler,
                rotorWave, rotorWithPurgeSection, compressorTypeRHP, filterClassSupply, filterClassExhaust,
                q1, p1, q2, p2, isWinter,
                q3, p3, q4, p4, isSummer, 0, 0);
        }

        /// <summary>
        /// Exported as FullCalculate with cdecl and a wide-string result. It forwards every
        /// argument unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DllExport("FullCalculate", System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static string FullCalculateExp(double t1, double rh1, double t2, double rh2, double winterTemperatureBeforeCoil, double winterHumidityBeforeCoil, bool calculateUsingTemperatureBeforeCoil,
            double t3, double t4, double t5,
            double summerWaterInTemperatureChangeOver, double summerWaterOutTemperatureChangeOver, double summerSetPointTemperatureChangeOver,
            double t6, double rh6, double t7, double rh7,
            double summerTemperatureBeforeCoil, double summerHumidityBeforeCoil,
            double t8, double t9, double winterCondensingTemperature, double winterSupercooling, double summerSupercooling, double summerSuperheating,
            double coolerAirOutParameterValue, int coolerAirOutParameterType, double coolerAirOutParameterValueWinter, int coolerAirOutParameterTypeWinter,
            int ductAirCoolerType, double ductAirCoolerInletTemp, double ductAirCoolerInletRH, int gt, int fluidTypeCooler,
            double glycolRatioWinter, double glycolRatioSummerChangeOver, double glycolRatioSummer,
            bool soundAbsorberSupplyInlet, bool soundAbsorberSupplyOutlet, bool soundAbsorberExhaustInlet, bool soundAbsorberExhaustOutlet, int PPUvalveType, bool ductChangeoverDHCW,
            int ahuID, bool oldController, double summerElectricHeaterSetPoint)
        {
            return FullCalculate(t1, rh1, t2, rh2, winterTemperatureBeforeCoil, winterHumidityBeforeCoil, calculateUsingTemperatureBeforeCoil,
                t3, t4, t5, summerWaterInTemperatureChangeOver, summerWaterOutTemperatureChangeOver, summerSetPointTemperatureChangeOver,
                t6, rh6, t7, rh7, summerTemperatureBeforeCoil, summerHumidityBeforeCoil,
                t8, t9, winterCondensingTemperature, winterSupercooling, summerSupercooling, summerSuperheating, coolerAirOutParameterValue, coolerAirOutParameterType, 
                coolerAirOutParameterValueWinter, coolerAirOutParameterTypeWinter, ductAirCoolerType, ductAirCoolerInletTemp, ductAirCoolerInletRH, gt, fluidTypeCooler,
                glycolRatioWinter, glycolRatioSummerChangeOver, glycolRatioSummer, soundAbsorberSupplyInlet, soundAbsorberSupplyOutlet, soundAbsorberExhaustInlet, soundAbsorberExhaustOutlet, 
                PPUvalveType, ductChangeoverDHCW,
                ahuID, oldController, summerElectricHeaterSetPoint);
        }

        /// <summary>
        /// Maps web form choices onto search codes and runs one Search. It filters the found codes,
        /// runs FullCalculate on each, and returns clones of the units that pass the Spi and
        /// efficiency limits.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public static List<ObrobexAhu> CalculateWeb(bool isOtk, int heatExchangerType, bool humidityFunction, int ahuVersion, int ahuInspSide, int ductCoolerType, int filterClassSupply, 
            int filterClassExhaust, int q1, int p1, int q2, int p2, bool isSummer, double winterOutdoorTemperature, double winterOutdoorRH, double winterIndoorTemperature, double winterIndoorRH, double winterWaterInTemperature, 
            double winterWaterOutTemperature, double winterSetPointTemperature, double summerOutdoorTemperature, double summerOutdoorRH, double summerIndoorTemperature, double summerIndoorRH, double summerWaterInTemperature, double summerWaterOutTemperature, 
            double summerSetPointTemperature, double dcfCondensingTemperature, double dcfEvaporationTemperature, int fluidTypeWater, double glycolRatio, int freonType)
        {
            // The unit class is fixed. Only the type, heater, cooler and rotor choices vary with
            // the inputs.
            var ahuClass = (int)AhuClass.Domekt;
            int ahuType;
            // An OTK request overrides heatExchangerType. Otherwise, value 0 and any unknown value
            // map to Rhp, and value 2 maps to CFER or Recu depending on humidityFunction.
            if (isOtk)
            {
                ahuType = (int)AhuType.Otk;
            }
            else
            {
                switch (heatExchangerType)
                {
                    case 0:
                        ahuType = (int)AhuType.Rhp;
                        break;
                    case 1:
                        ahuType = (int)AhuType.Rego;
                        break;
                    case 2:
                        ahuType = humidityFunction ? (int)AhuType.CFER : (int)AhuType.Recu;
                        break;
                    case 3:
                        ahuType = (int)AhuType.Cf;
                        break;
                    default:
                        ahuType = (int)AhuType.Rhp;
                        break;
                }
            }

            // DX is the heater for every cooler choice except 1, which switches to a water heater
            // while keeping the water cooler.
            int ahuHeater = (int)AhuHeater.DX; //Default

            int ductCooler;
            // Values 0, 1 and unknown values all give the water cooler. Values 2, 3 and 4 each
            // give their own code.
            switch (ductCoolerType)
            {
                case 0:
                    ductCooler = (int) WebDuctCooler.DcwWatercooler;
                    break;
                case 1:
                    ahuHeater = (int)AhuHeater.Water;
                    ductCooler = (int)WebDuctCooler.DcwWatercooler;
                    break;
                case 2:
                    ductCooler = (int)WebDuctCooler.DcfFreoncooler;
                    break;
                case 3:
                    ductCooler = (int)WebDuctCooler.DcfFreonheater;
                    break;
                case 4:
                    ductCooler = (int)WebDuctCooler.DcwAirBeforeCoil;
                    break;
                default:
                    ductCooler = (int)WebDuctCooler.DcwWatercooler;
                    break;
            }

            // Motor, controller, purge section and compressor are fixed for web searches. Winter
            // mode is always on.
            int ahuMotor = (int) AhuMotor.Ec;
            int ahuController = (int) AhuController.C6;
            // Summer flows and pressures copy the winter ones, so both seasons are searched with
            // the same duty.
            int q3 = q1;
            bool rotorWithPurgeSection = false;
            double compressorTypeRHP = 0;
            bool isWinter = true;

            // Any rotor type other than humidity uses the Reserved value.
            int rotorWave = (int) RecuperatorType.Reserved;
            if (humidityFunction)
            {
                rotorWave = (int)RecuperatorType.Humidity;
            }

            int p3 = p1;
            int q4 = q2;
            int p4 = p2;
            // The web side numbers the inspection side from 0 while Search expects it one higher,
            // so 0 becomes 1. extraInfo is left true, which gives the nested result parsed below.
            var ret = Search(ahuClass, ahuType, ahuVersion, ahuHeater, ahuInspSide + 1, ahuMotor, ahuController, ductCooler, 
                rotorWave, rotorWithPurgeSection, compressorTypeRHP, filterClassSupply, filterClassExhaust, q1, p1, q2, p2, isWinter, 
                q3, p3, q4, p4, isSummer);
            // The same parsing as inside Search, repeated here because the web path needs the
            // codes to filter.
            var resultParts = JsonConvert.DeserializeObject<string[]>(ret);

            // This local shadows the static list of the same name. FullCalculate still reads the
            // static, unfiltered list that Search filled, which keeps its indices aligned with
            // lastGoodIds.
            List<AhuDataFromSearch> lastAhuDataFromSearch = new List<AhuDataFromSearch>();
            if (resultParts != null)
            {
                var arrAhuCodes = JsonConvert.DeserializeObject<string[]>(resultParts[0]);
                var arrAhuData = JsonConvert.DeserializeObject<string[]>(resultParts[1]);
                for (int i = 0; i < arrAhuCodes.Length; i++)
                {
                    lastAhuDataFromSearch.Add(new AhuDataFromSearch(arrAhuCodes[i], arrAhuData[i]));
                }
            }

            // Drops every code containing "-P-" before any calculation.
            lastAhuDataFromSearch = lastAhuDataFromSearch.Where(ahu => !ahu.AhuCode.Contains("-P-")).ToList();

            // For RHP with the humidity function, a code is dropped only if it contains "-CF-"
            // without "-ER". Without the humidity function, every code containing "-ER" is
            // dropped.
            if (ahuType == (int)AhuType.Rhp)
            {
                if (humidityFunction)
                {
                    lastAhuDataFromSearch = lastAhuDataFromSearch.Where(ahu => !ahu.AhuCode.Contains("-CF-") || ahu.AhuCode.Contains("-ER")).ToList();
                }
                else
                {
                    lastAhuDataFromSearch = lastAhuDataFromSearch.Where(ahu => !ahu.AhuCode.Contains("-ER")).ToList();
                }
            }

            // This is a second, separate mapping, used by the calculation. Choices 0, 1 and
            // unknown values leave the duct cooler disabled, and choice 4 only turns on
            // dcwWithoutPump.
            var ductAirCoolerType = (int) DuctCoolerType.Disabled;
            bool dcwWithoutPump = false;
            switch (ductCoolerType)
            {
                case 2:
                    ductAirCoolerType = (int) DuctCoolerType.Dcf;
                    break;
                case 3:
                    ductAirCoolerType = (int) DuctCoolerType.DcfHeater;
                    break;
                case 4:
                    dcwWithoutPump = true;
                    break;
            }
            double ductAirCoolerInletTemp = 0;
            double ductAirCoolerInletRH = 0;
            // Despite their names, these locals are passed into the t8 and t9 slots of
            // FullCalculate. They hold the water in/out temperatures for choice 2 and the
            // condensing/evaporation temperatures for choice 3, and both are 0 otherwise.
            if (ductCoolerType == 2)
            {
                ductAirCoolerInletTemp = summerWaterInTemperature;
                ductAirCoolerInletRH = summerWaterOutTemperature;
            }
            else if (ductCoolerType == 3)
            {
                ductAirCoolerInletTemp = dcfCondensingTemperature;
                ductAirCoolerInletRH = dcfEvaporationTemperature;
            }

            var ahus = new List<ObrobexAhu>();
            // Each FullCalculate call replaces _abstractAhu, which is why the unit is cloned right
            // after the call.
            foreach (var ahu in lastAhuDataFromSearch)
            {
                // Fixed inputs include no coil-inlet override, zero refrigerant subcooling and
                // superheating, no sound absorbers, a three-way valve and the new controller. The
                // summer setpoint also serves as the cooler air-out value, and the freon type
                // replaces the water fluid only for choice 3.
                FullCalculate(winterOutdoorTemperature, winterOutdoorRH, winterIndoorTemperature, winterIndoorRH, 0, 0, false,
                    winterWaterInTemperature, winterWaterOutTemperature, winterSetPointTemperature, 
                    summerWaterInTemperature, summerWaterOutTemperature, summerSetPointTemperature,
                    summerOutdoorTemperature, summerOutdoorRH, summerIndoorTemperature, summerIndoorRH, 0, 0,
                    ductAirCoolerInletTemp, ductAirCoolerInletRH, 0, 0, 0, 0,
                    summerSetPointTemperature, 0, 0, 0,
                    ductAirCoolerType, 0, 0, fluidTypeWater, (ductCoolerType == 3) ? freonType : fluidTypeWater,
                    glycolRatio, glycolRatio, glycolRatio,
                    false, false, false, false, (int) AhuValveType.ThreeWay,
                    dcwWithoutPump,
                    ahu.AhuID, false, 0);
                // Units whose selection or calculation failed are cloned too. Only the filters
                // below remove units.
                ahus.Add(_abstractAhu.Clone());
            }

            // Only units with Spi below 0.3 are kept. Of those, OTK units (no heat recovery) and
            // units whose winter balanced efficiency exceeds 70 survive.
            ahus = ahus.Where(ahu => (ahu.ReportData as DomektSpecificData).Spi < 0.3).ToList();
            ahus = ahus.Where(ahu => ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Otk
            || ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 70).ToList();
            return ahus;
        }

        /// <summary>
        /// Generates AHU report
        /// </summary>
        /// <param name="obrobexAhu">Calculated AHU</param>
        /// <param name="printoutData">Printout data</param>
        /// <param name="remoteVersion">Optinal: Remote version</param>
        /// <param name="language">Optional: Lanugage</param>
        public static void GetReport(ObrobexAhu obrobexAhu, PrintoutData printoutData, RemoteVersion remoteVersion, PrintoutLanguage language = PrintoutLanguage.English, bool showSpecifications = true)
        {
            // Reads Date before any file is written, so a null printoutData fails here.
            var _ = printoutData.Date;
            // Renders the unit's plot to XAML at 608 by 300 and writes it to tmpchart.xaml in the
            // current working directory, overwriting any earlier file.
            System.IO.File.WriteAllText("tmpchart.xaml", OxyPlot.Wpf.XamlExporter.ExportToString(new AhuPlotGenerator(obrobexAhu).AhuPlotModel, 608, 300));
            // Runs after the chart file is written, with the same unit and options passed through.
            Report.GenerateReport(obrobexAhu, printoutData, remoteVersion, language, showSpecifications);
        }
    }
}
