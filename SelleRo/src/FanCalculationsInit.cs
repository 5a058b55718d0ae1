/*
 * Prepares four native fan-selection libraries and a local SQLite fan database for the rest of the
 * program, and wraps the libraries' entry points in small managed helpers. The static constructor
 * finds the database file, extends the process PATH with the assembly and application folders, and
 * starts one background task per library. Each task loads its library and runs its setup call. Two
 * of them also fill shared static fan and price lists from the database. Later calls such as
 * ZARequest, the GetEbm methods and the Punker search and result methods pass fixed-size buffers
 * to the libraries and return each library's status code together with the text or numbers it
 * wrote. Calling them before the matching task has finished can find the lists empty or the
 * library not yet set up.
 */
using SelleRo.Calculate;
using SelleRo.DB;
using SelleRo.Models;
using CalcSilence;
using CalcSilence.Enums;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using static SelleRo.Calculate.ZiehlAbeggFan;

namespace SelleRo
{
    /// <summary>
    /// All state lives in static fields and the four task fields, so it is shared by every caller
    /// in the process.
    /// </summary>
    public sealed class FanCalculationsInit
    {
        #region Смена пути к DLL

        /// <summary>
        /// This is the Win32 flag for SetDefaultDllDirectories and LoadLibraryEx that limits the
        /// search to the application folder, System32 and folders added with AddDllDirectory.
        /// </summary>
        private const uint LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000;

        /// <summary>
        /// This Win32 call puts one folder into the DLL search order ahead of the system folders,
        /// and each call replaces the folder set by the previous one.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern void SetDllDirectory(string lpPathName);

        /// <summary>
        /// Loads a module by name and returns its handle, or IntPtr.Zero on failure.
        /// InitializeUnmanagedLibrary uses it only to test that a library and its dependencies
        /// resolve.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);
        #endregion

        /// <summary>
        /// Decrements the module's reference count. It is paired with LoadLibrary in
        /// InitializeUnmanagedLibrary so that the probe load keeps no extra reference.
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll")]
        private static extern uint GetLastError();


        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetDefaultDllDirectories(uint DirectoryFlags);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int AddDllDirectory(string NewDirectory);


        /// <summary>
        /// Takes a JSON request as a wide string and returns a pointer to a wide-string reply,
        /// which ZARequest copies into a managed string.
        /// </summary>
        [DllImport("FANselect.dll", EntryPoint = "ZAJsonRequestW", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern IntPtr ZAJsonRequest([MarshalAs(UnmanagedType.LPWStr)]string szReq);

        /// <summary>
        /// The separator is sent as an ANSI string. InitializeEBM passes the current culture's
        /// decimal separator each time it runs.
        /// </summary>
        [DllImport("EBMPapstFan.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int SET_DECIMALSEPARATOR([MarshalAs(UnmanagedType.LPStr)]string decimalseparator);

        /// <summary>
        /// Receives the folder found by InitializeUnmanagedLibrary, passed through SetEbmXmlPath. A
        /// zero result lets InitializeEBM go on to load the product list and prices.
        /// </summary>
        [DllImport("EBMPapstFan.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int SET_XML_PATH_PC([MarshalAs(UnmanagedType.LPStr)]string fanDescription);

        /// <summary>
        /// The reply is written into a string passed by reference, which the callers preset to 4000
        /// null characters.
        /// </summary>
        [DllImport("EbmPapstFan.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GET_TECHNICAL_DATA_PC([MarshalAs(UnmanagedType.LPStr)]string fanDescription, ref string buffer);

        /// <summary>
        /// Five text fields and two integers go in, and the numeric results come back in the
        /// caller's double array. GetEbmStandardsFanmotor reads two entries from that array.
        /// </summary>
        [DllImport("EbmPapstFan.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GET_STANDARDS_FANMOTOR(
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder KEY,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder SIZE,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder TYP,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder ISOCLASS,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder PROTECTION,
            int z1, int z2, [MarshalAs(UnmanagedType.LPArray)]double[] OUTPUT
        );

        [DllImport("EbmPapstFan.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GET_CALCULATION_FAN_ALONE_PC([MarshalAs(UnmanagedType.LPStr)]string fanDescription, ref string buffer);

        [DllImport("EbmPapstFan.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GET_FAN_CURVE([MarshalAs(UnmanagedType.LPStr)]string InputString, ref string OutputString);

        /// <summary>
        /// Fills the referenced string with a semicolon-separated list that InitializeEBM reads as
        /// alternating id and name.
        /// </summary>
        [DllImport("EbmPapstFan.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GET_PRODUCTS_PC([MarshalAs(UnmanagedType.LPStr)]ref string fanDescription);

        [DllImport("EbmPapstFan.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GET_GRAPH_PFA_PC([MarshalAs(UnmanagedType.LPStr)]string InputString, ref string OutputString);

        #region Comefri's methods

        [DllImport("aeobb32.dll", EntryPoint = "_SETDLLPATH@4")]
        public static extern int _SetDllPath(string path);

        [DllImport("aeobb32.dll", EntryPoint = "_CloseODBC@0")]
        public static extern int _CloseODBC();

        /// <summary>
        /// Structures are passed by reference, so the library reads and writes a marshalled copy of
        /// the caller's structure in place.
        /// </summary>
        [DllImport("aeobb32.dll", EntryPoint = "_calc_fan@4")]
        public static extern int _Calc_fan(
            ref ComefriDllResponse.struInputMain inpstr);

        [DllImport("aeobb32.dll", EntryPoint = "_calc_fan_w_b@4")]
        public static extern int _Calc_fan_w_b(
            ref ComefriDllResponse.struInputMain inpstr);

        [DllImport("aeobb32.dll", EntryPoint = "_calc_fan_w@8")]
        public static extern int _Calc_fan_w(
            ref ComefriDllResponse.struInputMainW inpstr,
            ref ComefriDllResponse.struOutputMainW outstr);

        [DllImport("aeobb32.dll", EntryPoint = "_get_working_data@8")]
        public static extern int _Get_working_data(
            ref ComefriDllResponse.struOutputMain outstr, int index);

        [DllImport("aeobb32.dll", EntryPoint = "_get_working_data_est@8")]
        public static extern int _Get_working_data_Est(
            ref ComefriDllResponse.struOutputMainEst outstr, int index);

        [DllImport("aeobb32.dll", EntryPoint = "_get_working_data_w_b@16")]
        public static extern int _Get_working_data_w_b(
            ref ComefriDllResponse.struOutputMain outstr,
            ref ComefriDllResponse.struDrawn drawArray,
            ref ComefriDllResponse.struConf confArray,
            int index);

        [DllImport("aeobb32.dll", EntryPoint = "_get_proposed_motor@8")]
        public static extern int _Get_proposed_motor(
            ref ComefriDllResponse.struPropMotorInput inppar,
            ref ComefriDllResponse.struMotorPar outmotorpar);

        [DllImport("aeobb32.dll", EntryPoint = "_calc_trans@8")]
        public static extern int _CALC_TRANS(
            ref ComefriDllResponse.struTransParIn transpar,
            ref ComefriDllResponse.struMotorPar outmotorpar);

        [DllImport("aeobb32.dll", EntryPoint = "_get_trans_data@8")]
        public static extern int _GET_TRANS_DATA(
            ref ComefriDllResponse.struTransParOut outRow,
            long index);

        [DllImport("aeobb32.dll", EntryPoint = "_get_series@4")]
        public static extern int _Get_Series(
            ref ComefriDllResponse.listSeries inp);

        [DllImport("aeobb32.dll", EntryPoint = "_get_drawing@8")]
        public static extern int _Get_Drawing(
            ref ComefriDllResponse.struDimensionInput inp,
            ref ComefriDllResponse.struDrawn oup);

        [DllImport("aeobb32.dll", EntryPoint = "_get_f_m_drawing@8")]
        public static extern int _Get_f_m_Drawing(
            ref ComefriDllResponse.struDim_f_m_Input inp,
            ref ComefriDllResponse.struDim_f_m_Output oup);
        #endregion

        #region Punker DLL
        /// <summary>
        /// Folder of the executing assembly, set once in the static constructor. The database, the
        /// Database subfolder and the x86 and x64 library folders are looked up under it.
        /// </summary>
        private static readonly string CurrentPath;

        /// <summary>
        /// Base folder of the application domain, which can differ from CurrentPath when this
        /// assembly is loaded from elsewhere. It is the root of the recursive file searches.
        /// </summary>
        private static readonly string ApplicationPath;

        /// <summary>
        /// Takes the folder path as a wide string. InitializePunker treats a result of 0 as
        /// success.
        /// </summary>
        [DllImport("PunkerDllCat.dll", CharSet = CharSet.Unicode)]
        private static extern int CAT_LOADW([MarshalAs(UnmanagedType.LPWStr)] string in_DllPath);

        /// <summary>
        /// Runs a catalogue search from the given operating point and filters, and writes the
        /// number of matches to out_Nresult. SearchAndCalcPunker and GetChartPunker pass different
        /// fixed filter values.
        /// </summary>
        [DllImport("PunkerDllCat.dll", CharSet = CharSet.Unicode)]
        private static extern int CAT_SEARCH(
            Double in_AuswV, Double in_AuswP, Double in_AuswDproz, Double in_AuswN, Double in_AuswNmax,
            Double in_AuswRho, Double in_AuswD2min, Double in_AuswD2max, Double in_AuswEinbhMin, Double in_AuswEinbhMax,
            Double in_LpAbstand, Int32 in_AuswDart, Int32 in_AuswGehWinkel, Int32 in_AuswTypNr, Int32 in_AuswFlut,
            Int32 in_AuswArt, Int32 in_AuswSort, ref Int32 out_Nresult);

        /// <summary>
        /// Text results come back in StringBuilders sized by the caller, and numbers come back in
        /// ref doubles, all for one result index. GetResultPunker sizes each builder to 255
        /// characters.
        /// </summary>
        [DllImport("PunkerDllCat.dll", CharSet = CharSet.Unicode)]
        private static extern int CAT_RESULTW(Int32 in_Iresult ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_LaufradBez ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_LaufradPdf ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_GehaeuseBez ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_GehaeusePdf ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_GehaeuseOefWkl ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_EinstrBez ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_EinstrPdf ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_BildS ,
			   [MarshalAs(UnmanagedType.LPWStr)] StringBuilder out_BildB ,
			   ref Double out_V , 
			   ref Double out_dP_fa ,
			   ref Double out_dP_tot ,
			   ref Double out_LpA ,
			   ref Double out_LwA ,
			   ref Double out_n ,
			   ref Double out_Pwe ,
			   ref Double out_PweMax ,
			   ref Double out_Eta_fa ,
			   ref Double out_Eta_tot ,
			   ref Double out_EinbauBreite ,
			   ref Double out_Ueberlappung ,
               ref Int32 out_Anmerkung);

        [DllImport("PunkerDllCat.dll", CharSet = CharSet.Unicode)]
        private static extern int CAT_ERPVAL(Int32 in_Iresult ,
			   ref System.Int32 out_ErpMesskategorie, ref System.Int32 out_ErpKennung, ref Double out_ErpOptiV, 
			   ref Double out_ErpOptiP, ref Double out_ErpOptiPowEl, ref Double out_ErpOptiEta, ref Double out_ErpMotorEta,
			   ref Double out_ErpZiel2013Eta, ref Double out_ErpZiel2015Eta, ref Double out_ErpEffgrad);

        /// <summary>
        /// out_Xwerte and out_Ywerte receive the first elements of caller arrays, so the library
        /// writes the whole curve starting from those addresses. out_Nwerte receives the point
        /// count.
        /// </summary>
        [DllImport("PunkerDllCat.dll", CharSet = CharSet.Unicode)]
        private static extern int CAT_KENNL(
            Int32 in_Iresult ,
			Int32 in_Ikennl , 
            ref Int32 out_Nwerte ,
			ref Double out_Xwerte ,
			ref Double out_Ywerte );

        #endregion

        /// <summary>
        /// Путь к файлу базы данных вентиляторов
        /// </summary>
        internal static string PathToFenrarixFanDb;

        /// <summary>
        /// Runs once, before the first use of any static member. It locates the database, widens
        /// PATH, then starts the library tasks. An exception thrown here would make every later use
        /// of the class fail with TypeInitializationException.
        /// </summary>
        static FanCalculationsInit()
        {
            // CodeBase is a file URI: its path is taken and unescaped, then the directory part
            // kept; without the unescape a folder name with spaces would keep its %20 and every
            // path built from CurrentPath would miss.
            CurrentPath = System.Uri.UnescapeDataString(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath));
            ApplicationPath = AppDomain.CurrentDomain.BaseDirectory;

            // Lookup order is next to the assembly, then its bin subfolder, then the first match
            // anywhere under ApplicationPath. A file that exists but has zero length counts as
            // missing.
            PathToFenrarixFanDb = CurrentPath + "/FenrarixFan.db3";
            if (!File.Exists(PathToFenrarixFanDb) || (new FileInfo(PathToFenrarixFanDb).Length == 0))
            {
                PathToFenrarixFanDb = CurrentPath + "/bin/FenrarixFan.db3";
                if (!File.Exists(PathToFenrarixFanDb) || (new FileInfo(PathToFenrarixFanDb).Length == 0))
                {
                    try
                    {
                        // When the search finds nothing, FirstOrDefault gives null and
                        // Path.GetFullPath throws, so the catch below sets the empty string. The
                        // same catch covers folders that the search cannot read.
                        PathToFenrarixFanDb = Path.GetFullPath(Directory.GetFiles(ApplicationPath, "FenrarixFan.db3", SearchOption.AllDirectories).FirstOrDefault());
                        if (!File.Exists(PathToFenrarixFanDb) || (new FileInfo(PathToFenrarixFanDb).Length == 0))
                        {
                            PathToFenrarixFanDb = string.Empty;
                        }
                    }
                    catch (Exception)
                    {
                        PathToFenrarixFanDb = string.Empty;
                    }
                }
            }

            // The four folders go on the end of this process's PATH, so entries already in PATH
            // are searched first. PATH is one of the places Windows searches when a DllImport
            // loads a library by bare name.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + CurrentPath);
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + CurrentPath + "\\x86\\");
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + CurrentPath + "\\x64\\");
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + ApplicationPath);
            // The four vendor libraries are started in parallel from the static constructor, so
            // the first touch of any static member starts them. Callers that need fan lists or
            // prices must wait on the matching task.
            ZiehlAbeggInitializeTask = Task.Run(() => InitializeZA());
            EbmInitializeTask = Task.Run(() => InitializeEBM());
            ComefriInitializeTask = Task.Run(() => InitializeComefri());
            PunkerInitializeTask = Task.Run(() => InitializePunker());
        }

        /// <summary>
        /// A task faults if its initializer throws. The exception only surfaces when a caller waits
        /// on or inspects the task, and until then the related lists stay as the failed initializer
        /// left them.
        /// </summary>
        public static Task ZiehlAbeggInitializeTask;
        public static Task EbmInitializeTask;
        public static Task ComefriInitializeTask;
        public static Task PunkerInitializeTask;

        /// <summary>
        /// Вкл логирования
        /// </summary>
        private static void InitLogger()
        {
            // Configures log4net in code with one file appender on the root logger at level All,
            // so every message from any logger is written.
            var hierarchy = (Hierarchy) LogManager.GetRepository();

            var patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%date [%thread] %appdomain %-5level - %message%newline%exception";
            patternLayout.ActivateOptions();

            var fileAppender = new FileAppender();
            // The log file is truncated when the appender is activated, not appended to.
            fileAppender.AppendToFile = false;
            // This is a relative file name, so the log is written to the process's current
            // directory, which need not be CurrentPath.
            fileAppender.File = "vp2.log";
            fileAppender.Layout = patternLayout;
            // MinimalLock opens and closes the file around each write. Other processes can read it
            // between writes, at the cost of slower logging.
            fileAppender.LockingModel = new FileAppender.MinimalLock();
            fileAppender.ActivateOptions();


            hierarchy.Root.AddAppender(fileAppender);
            log4net.Util.LogLog.InternalDebugging = false;
            hierarchy.Root.Level = Level.All;
            // Marks the repository as configured. Without this flag log4net treats the repository
            // as unconfigured.
            hierarchy.Configured = true;
        }

        /// <summary>
        /// This method has no body of its own. Its only effect is that the static constructor has
        /// run by the time it returns, which starts the tasks but does not wait for them.
        /// </summary>
        public static void Initialize()
        {

        }

        /// <summary>
        /// Инициализация неуправляемой библиотеки, ищет файл в текущей папке,
        /// если не находит, то ищет файл во всех папках рекурсивно
        /// </summary>
        /// <param name="path">путь к текущей папке до файла</param>
        /// <param name="filename">имя файла</param>
        /// <returns>Путь к неуправляемой библиотеке</returns>
        private static string InitializeUnmanagedLibrary(string path, string filename)
        {
            // The check joins path and filename by plain concatenation, with no separator added.
            if (!File.Exists(path + filename))
            {
                try {
                    // Falls back to the folder of the first match anywhere under ApplicationPath.
                    // With no match, GetDirectoryName receives null and returns null. A search
                    // that cannot read a folder throws and gives the empty result.
                    path = Path.GetDirectoryName(Directory.GetFiles(ApplicationPath, filename, SearchOption.AllDirectories).FirstOrDefault());
                }
                catch
                {
                    return string.Empty;
                }
            }
            // The chosen folder is appended to PATH before the load, so the bare-name LoadLibrary
            // below and later DllImport calls can resolve the library and its dependencies from
            // there.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + path);
            // This is a probe load. A zero handle means the library or one of its dependencies
            // could not be loaded, and the empty string is returned. Otherwise the handle is
            // released at once and the folder is returned.
            var h = LoadLibrary(filename);
            if (h == IntPtr.Zero)
            {
                return string.Empty;
            }
            FreeLibrary(h);
            return path;
        }

        /// <summary>
        /// Инициализация Ziel Abegg's методов
        /// </summary>
        private static void InitializeZA()
        {            
            // Only the PATH change and the probe load matter here, before the first ZARequest.
            InitializeUnmanagedLibrary(CurrentPath, "FANselect.dll");
            try
            {
                // GetTotalMemory(true) waits for a full garbage collection before returning, so
                // the native call starts right after a collection. The returned values are
                // discarded. The same pair comes before each EBM buffer call.
                GC.GetTotalMemory(false);
                GC.GetTotalMemory(true);
                const string data = "{cmd:'create_session'}";
                // A failed session request is swallowed below, and the finally block still loads
                // the fan list. ZaFans can therefore be filled even when the library is unusable.
                ZARequest(data);
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                // Runs whether or not the session request succeeded. An exception from opening or
                // reading the database is not caught here, so it faults ZiehlAbeggInitializeTask.
                using (var connection = new SQLiteConnection("Data Source=" + PathToFenrarixFanDb + " ;", true))
                {
                    var cmd = new SQLiteCommand("SELECT DISTINCT FanId, Model, Price FROM ZiehlAbegg", connection);
                    // ReSharper disable once PossibleNullReferenceException
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        // The list is cleared just before refilling, so a repeated run replaces
                        // its contents instead of adding to them.
                        ZaFans.Clear();
                        while (reader.Read())
                        {
                            var fanId = reader["FanId"].ToString();
                            // The display name combines model and id: model X with FanId 42 gives
                            // "X (42)". Price goes through ToString and double.Parse, both with
                            // the current culture, so a null price gives an empty string and a
                            // FormatException.
                            ZaFans.Add(new ZaFanData(fanId, reader["Model"] + " (" + fanId + ")", double.Parse(reader["Price"].ToString())));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Инициализация EBM's методов
        /// </summary>
        private static void InitializeEBM()
        {
            
            // path is the folder where the library was found, or empty if the probe load failed.
            // It becomes the XML path passed to SetEbmXmlPath.
            string path = InitializeUnmanagedLibrary(CurrentPath, "EBMPapstFan.dll");

            // intRes starts at 0, so if SetEbmXmlPath throws, the exception is swallowed and the
            // product and price loading below still runs.
            var intRes = 0;
            try {                
                intRes = SetEbmXmlPath(path);
            } catch(Exception)
            {                
            } finally
            {
                // This runs in finally, so the separator is sent even when setting the XML path
                // fails.
                SET_DECIMALSEPARATOR(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                if (intRes == 0)
                {
                    try
                    {
                        Tuple<int, string> ebmFanProducts = GetEbmProducts();
                        if (ebmFanProducts.Item1 > 0)
                        {
                            // Entries are read in pairs, id then name. For example, "a;b;c;d;"
                            // splits into a, b, c, d and a trailing empty entry, which the Length
                            // - 1 bound leaves out. The loop adds ids a and c and names b and d,
                            // with the extra i++ stepping to each name.
                            var splitted = ebmFanProducts.Item2.Split(';');
                            for (var i = 0; i < (splitted.Length - 1); i++)
                            {
                                Calculate.EBMfan.ebmFanIds.Add(splitted[i++]);
                                Calculate.EBMfan.ebmFanNames.Add(splitted[i]);
                            }
                        }
                        // Prices are loaded even when the product list call returned no products.
                        // Any exception in this block, such as a bad price, is swallowed and can
                        // leave the lists partly filled.
                        using (var connection = new SQLiteConnection("Data Source=" + PathToFenrarixFanDb + " ;", true))
                        {
                            var cmd = new SQLiteCommand("SELECT DISTINCT Model, Price FROM EBM", connection);
                            // ReSharper disable once PossibleNullReferenceException
                            cmd.Connection.Open();
                            using (var reader = cmd.ExecuteReader())
                            {
                                EbmDB.EbmFanPrices.Clear();
                                while (reader.Read())
                                {
                                    EbmDB.EbmFanPrices.Add(reader["Model"].ToString(), double.Parse(reader["Price"].ToString()));
                                }
                            }
                        }

                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            }
        }

        /// <summary>
        /// Инициализация Comefri's методов
        /// </summary>
        private static void InitializeComefri()
        {
            string path = InitializeUnmanagedLibrary(CurrentPath, "aeobb32.dll");

            // The library is given the Database subfolder of CurrentPath. Any nonzero code throws,
            // which faults ComefriInitializeTask instead of reaching a caller directly.
            var intRes = _SetDllPath(CurrentPath + "\\Database");

            if (intRes != 0)
            {
                
                // Не задана папка с файлами
                throw new Exception("Can't load DLL aeobb32.dll");
            }
        }

        /// <summary>
        /// Инициализация Punker's методов
        /// </summary>
        private static void InitializePunker()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the library in the
            // matching x64 or x86 folder is probed.
            if (IntPtr.Size == 8)
            {
                InitializeUnmanagedLibrary(CurrentPath + "\\x64\\", "PunkerDllCat.dll");
            }
            else
            {
                InitializeUnmanagedLibrary(CurrentPath + "\\x86\\", "PunkerDllCat.dll");
            }

            // If LoadPunker throws, the catch rethrows before the check below, so that check only
            // ever sees the code returned by the library.
            var ires = 7;
            try
            {
                // CurrentPath itself, with a trailing backslash, is passed to the library, not the
                // x64 or x86 subfolder probed above.
                ires = LoadPunker(CurrentPath + "\\");
            }
            catch (Exception e)
            {
                throw new Exception("Can't load DLL PunkerDllCat.dll", e.InnerException);
            }
            if (ires == 0)
            {
                // The impeller list is set only on a zero code: ten Dlight sizes from 225 to 630
                // and nine Dprime sizes from 315 to 800. On any other code, Punker.Impellers stays
                // as it was.
                Punker.Impellers = new List<PunkerData>
                {
                    PunkerDB.Dlight225,
                    PunkerDB.Dlight250,
                    PunkerDB.Dlight280,
                    PunkerDB.Dlight315,
                    PunkerDB.Dlight355,
                    PunkerDB.Dlight400,
                    PunkerDB.Dlight450,
                    PunkerDB.Dlight500,
                    PunkerDB.Dlight560,
                    PunkerDB.Dlight630,
                    PunkerDB.Dprime315,
                    PunkerDB.Dprime355,
                    PunkerDB.Dprime400,
                    PunkerDB.Dprime450,
                    PunkerDB.Dprime500,
                    PunkerDB.Dprime560,
                    PunkerDB.Dprime630,
                    PunkerDB.Dprime710,
                    PunkerDB.Dprime800
                };
            }
        }

        internal static string ZARequest(string req)
        {
            // The fixed login and product fields are inserted right after the first character, so
            // {cmd:'create_session'} is sent as {<those fields>,cmd:'create_session'}. req must
            // begin with an opener such as {, and an empty req makes Insert throw.
            req = req.Insert(1, "username:'ZA_USERNAME',password:'ZA_PASSWORD',spec_products:'PF_50',");
            // The returned pointer is read as a null-terminated wide string, and a zero pointer
            // gives null.
            return Marshal.PtrToStringUni(ZAJsonRequest(req));
        }

        internal static int SetEbmXmlPath(string req)
        {
            // Returns the library's code unchanged. InitializeEBM treats 0 as success.
            return SET_XML_PATH_PC(req);
        }

        internal static Tuple<int, string> GetEbmTechnicalData(string req)
        {
            var intRes = 0;
            // The reply is written into this preset 4000-character string. The tuple pairs the
            // library's code with whatever text the string holds after the call.
            var buffer = new string('\0', 4000);

            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);

            intRes = GET_TECHNICAL_DATA_PC(req, ref buffer);

            return new Tuple<int, string>(intRes, buffer);
        }

        /// <summary>
        /// EBM statics
        /// </summary>
        /// <param name="fanId"></param>
        /// <returns></returns>
        internal static Tuple<int, double, double> GetEbmStandardsFanmotor(string fanId)
        {
            var intRes = 0;
            
            var input = new StringBuilder();
            var outKey = new StringBuilder();
            var outSize = new StringBuilder(4000);
            var outTyp = new StringBuilder(4000);
            var outIsoclass = new StringBuilder(4000);
            var outProtection = new StringBuilder(4000);

            const int z1 = 0;
            const int z2 = 0;

            // This array gives the library 51 slots for numeric output. Only entries 15 and 6 are
            // returned, in that order, as Item2 and Item3.
            double[] output = new double[51];

            input.Append(fanId);
            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);
            // Only five of the six StringBuilders are passed and fanId goes in as KEY; the output
            // builders are preset to the same 4000 characters as the other EBM buffers.
            intRes = GET_STANDARDS_FANMOTOR(input,
            outSize, outTyp, outIsoclass, outProtection,
            z1, z2, output);

            return new Tuple<int, double, double>(intRes, output[15], output[6]);
        }

        /// <summary>
        /// EBM Graph
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        internal static Tuple<int, string> GetEbmCalculationFanAlone(string req)
        {
            var intRes = 0;
            var buffer = new string('\0', 4000);

            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);

            // Uses the same buffer pattern as GetEbmTechnicalData, with the calculation entry
            // point.
            intRes = GET_CALCULATION_FAN_ALONE_PC(req, ref buffer);

            return new Tuple<int, string>(intRes, buffer);
        }

        internal static Tuple<int, string> GetEbmFanCurve(string req)
        {
            var intRes = 0;
            var buffer = new string('\0', 4000);
            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);
            intRes = GET_FAN_CURVE(req, ref buffer);
            return new Tuple<int, string>(intRes, buffer);
        }

        /// <summary>
        /// EBM fns ids + names
        /// </summary>
        /// <returns></returns>
        internal static Tuple<int, string> GetEbmProducts()
        {
            var intRes = 0;
            var buffer = new string('\0', 4000);

            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);

            // This call takes no input and writes the product list into the buffer. InitializeEBM
            // reads the list only when the code is above 0.
            intRes = GET_PRODUCTS_PC(ref buffer);

            return new Tuple<int, string>(intRes, buffer);
        }

        internal static Tuple<int, string> GetEbmMaxGraph(string req)
        {
            var intRes = 0;
            var buffer = new string('\0', 4000);

            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);

            intRes = GET_GRAPH_PFA_PC(req, ref buffer);

            return new Tuple<int, string>(intRes, buffer);
        }

        internal static int LoadPunker(string path)
        {
            // The path is passed as a wide string. InitializePunker treats a result of 0 as
            // loaded.
            return CAT_LOADW(path);
        }

        internal static int SearchAndCalcPunker(double q, double p, int diam, PunkerGroup group, int fansCount, ref int count, double air_density = 1.2)
        {
            // The total flow is split evenly across parallel fans before the search: q = 6000 with
            // fansCount = 3 searches for 2000. Since q is a double, fansCount = 0 gives infinity,
            // or NaN when q is also 0.
            q = q / fansCount;
            // count is reset so that it holds only what this search reports. Callers use it to
            // know how many results to read with GetResultPunker.
            count = 0;
            // diam is passed as both the lower and upper bound, so only that size is searched. The
            // group is shifted by 3 before it is passed as the type number, and air_density goes
            // in as the density.
            return CAT_SEARCH(q, p, 0, 0, 3000, air_density, diam, diam, 0, 1500, -1, 1, 0, (Int32)group + 3, 0, 0, 1, ref count);

        }

        internal static int GetResultPunker(int impellerNo, out PunkerDllResponse result)
        {

            int ires;

            System.Int32 outAnm = 0; 
            System.Text.StringBuilder outLaufradBez = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outLaufradPdf = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outGehaeuseBez = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outGehaeusePdf = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outGehaeuseOef = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outEinstrBez = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outEinstrPdf = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outBildS = new System.Text.StringBuilder(255);
            System.Text.StringBuilder outBildB = new System.Text.StringBuilder(255);
            double outV = 0.0;
            double outDpFa = 0.0;
            double outDpTot = 0.0;
            double outLpA = 0.0;
            double outLwA = 0.0;
            double outN = 0.0;
            double outPwe = 0.0;
            double outPweMax = 0.0;
            double outEtaFa = 0.0;
            double outEtaTot = 0.0;
            double outEinbauBreite = 0.0;
            double outUeberlappung = 0.0;
            System.Int32 outErpMesskategorie = 0;
            System.Int32 outErpKennung = 0;
            double outErpOptiV = 0.0;
            double outErpOptiP = 0.0;
            double outErpOptiPowEl = 0.0;
            double outErpOptiEta = 0.0;
            double outErpMotorEta = 0.0;
            double outErpZiel2013Eta = 0.0;
            double outErpZiel2015Eta = 0.0;
            double outErpEffgrad = 0.0;
            System.Int32 Nwerte = 0;
            double[] Xwerte = new double[10];
            double[] Ywerte = new double[10];

            // Three calls read the same result index: first the text and operating values, then
            // the efficiency values, then the curve selected by -1. Only the first call's code is
            // returned.
            ires = CAT_RESULTW(impellerNo, outLaufradBez, outLaufradPdf, outGehaeuseBez, outGehaeusePdf, outGehaeuseOef, outEinstrBez, outEinstrPdf, outBildS, outBildB, 
                ref outV, ref outDpFa, ref outDpTot, ref outLpA, ref outLwA, ref outN, ref outPwe, ref outPweMax, ref outEtaFa, ref outEtaTot, ref outEinbauBreite, ref outUeberlappung, ref outAnm);

            CAT_ERPVAL(impellerNo, ref outErpMesskategorie, ref outErpKennung, ref outErpOptiV, ref outErpOptiP, ref outErpOptiPowEl, ref outErpOptiEta, ref outErpMotorEta, ref outErpZiel2013Eta, ref outErpZiel2015Eta, ref outErpEffgrad);

            // Only the first element of each array is passed by reference, so the library writes
            // into the ten slots from that address. The code below reads slots 2 to 9 directly.
            CAT_KENNL(impellerNo, -1, ref Nwerte, ref Xwerte[0], ref Ywerte[0]);

            #region LW5
            // Each value in slots 2 to 9 is lowered by its own fixed amount: a slot 2 value of 80
            // gives 78, and a slot 5 value of 70 gives 63. The eight results feed Lw5 and LwA5.
            double[] lw5 = new double[]
            {
                Ywerte[ 2] - 2,
                Ywerte[ 3] - 3,
                Ywerte[ 4] - 3,
                Ywerte[ 5] - 7,
                Ywerte[ 6] - 9,
                Ywerte[ 7] - 8,
                Ywerte[ 8] - 6,
                Ywerte[ 9] - 5
            };
            #endregion

            // DynamicPressure is derived as total minus static, so 800 and 650 give 150. Lw6 holds
            // the same slots 2 to 9 without the offsets. LwA6 is the library's own value, while
            // LwA5 is computed here with dBA weighting.
            result = new PunkerDllResponse
            {
                ImpellerModel = outLaufradBez.ToString(),
                AirVolumeFlow = outV,
                StaticPressure = outDpFa,
                TotalPressure = outDpTot,
                DynamicPressure = outDpTot - outDpFa,
                Lw6 = Ywerte.Skip(2).ToArray(),
                Lw5 = lw5,
                LwA5 = AcousticCalculations.TotalLwx(lw5, WeightingType.dBA),
                LwA6 = outLwA,
                RPM = outN,
                ShaftPower = outPwe,
                MaxShaftPower = outPweMax,
                StaticMechEff = outEtaFa,
                TotalMechEff = outEtaTot
            };

            // Returns the CAT_RESULTW code. result is filled whatever that code is.
            return ires;
        }

        internal static void GetChartPunker(double q, double p, double speedRPM, int diam, PunkerGroup group, ref double[] xPoints, ref double[] yPoints)
        {
            int count = 0;
            // This is a separate search with its own fixed values and speedRPM. Unlike
            // SearchAndCalcPunker, q is not divided by a fan count and the density is fixed at
            // 1.2.
            CAT_SEARCH(q, p, 5000, speedRPM, 5000,
                           1.2, diam, diam, 0, 1500,
                           -1, 0, 0, (Int32)group + 3, 0, 1, 1, ref count);
            int pointCount = 0;
            // Up to 100 curve points are taken from result 0 of the last search; the point count
            // written to pointCount is not returned, so unused trailing entries stay 0.
            double[] x = new double[100];
            double[] y = new double[100];
            // Curve 1 of result 0 is requested. The arrays are then handed back by replacing the
            // caller's references, not by filling the caller's arrays.
            CAT_KENNL(0, 1, ref pointCount, ref x[0], ref y[0]);
            xPoints = x;
            yPoints = y;
        }
    }
}
