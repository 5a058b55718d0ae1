/*
 * Searches a SQLite catalogue of ventilation units for models that can meet requested airflow and
 * pressure duty points, and returns their generated order codes as JSON. Search builds a WHERE
 * clause from the nonzero filter arguments and reads one joined row per unit. It copies that row's
 * curves and loss coefficients into the static fields, then asks SuitableUnit for a status, which
 * SuitableUnitCalculation and GetStatus derive. Units ending with status 4 or 5 get a full code
 * from SetNewCode and, on request, a packed string of curve data. The calculation methods read the
 * static fields rather than parameters, so each row's fields must be loaded before SuitableUnit
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Text;
using AKompakt.Enums;
using AKompakt.Helpers;
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace AKompakt.Classes
{
    /// <summary>
    /// Holds no instance state; every working value lives in the static fields below, which one
    /// Search call overwrites row by row.
    /// </summary>
    public static class SearchAhu
    {
        #region Properties

        /// <summary>
        /// _ahuClass decides the non-Kompakt pressure adjustment and the minimum-flow rule; _ahuId
        /// selects the id-based minimum-flow rule and the BAND suffix.
        /// </summary>
        private static AhuClass _ahuClass;
        private static int _ahuId;
        /// <summary>
        /// _maxFlow caps the plotted maximum and zeroes available pressure above it;
        /// _maxFlowIsLipduko sets the 20 % minimum flow for non-Kompakt units.
        /// </summary>
        private static int _maxFlow;
        private static int _maxFlowIsLipduko;
        /// <summary>
        /// Required pressures above this limit, after the filter adjustment, fail a duty point
        /// immediately.
        /// </summary>
        private static int _maxPressure;
        /// <summary>
        /// marketId and bypass3p1 are only passed on to SetNewCode for the market suffix and the
        /// frame segment.
        /// </summary>
        private static int marketId;
        private static bool bypass3p1;

        /// <summary>
        /// Coefficient strings split on ';', with commas already turned into the current decimal
        /// separator; the max curve is read as 11 coefficients of a degree-10 polynomial, the min
        /// curve as 4 of a cubic, and each filter array as a quadratic and a linear term.
        /// </summary>
        private static string[] _fanMaxPerformance;
        private static string[] _fanMinPerformance;
        private static string[] _kFilterSupply;
        private static string[] _kFilterExhaust;
        /// <summary>
        /// _kRot multiplies flow linearly and _kWater multiplies flow squared in the internal
        /// pressure loss.
        /// </summary>
        private static double _kRot;
        private static double _kWater;
        private static FilterClass _filterClassSupply;
        private static FilterClass _filterClassExhaust;
        /// <summary>
        /// _ahuController picks the curve-based minimum-flow rule for C6, C6M and C8.
        /// </summary>
        private static AhuController _ahuController;

        #endregion

        #region Methods

        /// <summary>
        /// Returns a JSON array of "id_code" strings, or with extraInfo a JSON array of three
        /// strings: the code array, the matching extra-data array and an empty string. Zero in the
        /// class, type, version, heater, side, motor or controller argument puts no restriction on
        /// that column. q1/p1 and q2/p2 are the winter supply and exhaust points, q3/p3 and q4/p4
        /// the summer ones; reserve and overflow are percentages applied to every point.
        /// </summary>
        internal static string Search(int ahuClass,
                                      int ahuType, int ahuVersion,
                                      int ahuHeater, int ahuInspSide,
                                      int ahuMotor, int ahuController,
                                      int ductCooler, int rotorWave, double compressorTypeRHP,
                                      int filterClassSupply, int filterClassExhaust,
                                      int q1, int p1, int q2, int p2, bool isWinter,
                                      int q3, int p3, int q4, int p4, bool isSummer,
                                      int reserve, int overflow,
                                      bool extraInfo)
        {
            bool isOtk, isRHP;
            int flowOut;
            double electricSum, elPreHeatPower;
            string calcStringHE, ahuCode, dhCode, description;
            string maxFlowForPlot = "";
            var ahuCodesSql = new List<string>();
            var extSql = new List<string>();
            AhuVersion aVersion;
            AhuHeater aHeater;
            AhuType ahuTypeEnum;
            AhuInspSide aInspSide;
            bool isChangeOver, isNO120;
            RotorWave rotorWaveEnum = (RotorWave)rotorWave;
            _filterClassSupply = (FilterClass)filterClassSupply;
            _filterClassExhaust = (FilterClass)filterClassExhaust;
            // Flows and pressures are indexed supply-winter, exhaust-winter, supply-summer,
            // exhaust-summer, the order in which SuitableUnit reads them.
            double[] flowRates = { q1, q2, q3, q4 };
            double[] pressures = { p1, p2, p3, p4 };
            bool[] modes = { isWinter, isSummer };
            var whereSql = new StringBuilder();

            #region SQL

            // Each nonzero filter adds a condition ending in AND, so the fixed Stopped IS NULL
            // clause appended last closes the chain and keeps the WHERE clause valid even with no
            // filters.
            if (ahuClass != 0)
            {
                whereSql.Append("AhuClass = " + ahuClass + " AND ");
            }
            if (ahuType != 0)
            {
                whereSql.Append("AhuType = " + ahuType + " AND ");
            }
            if (ahuVersion != 0)
            {
                whereSql.Append("AhuVersion = " + ahuVersion + " AND ");
            }
            if (ahuHeater != 0)
            {
                whereSql.Append("AhuHeater = " + ahuHeater + " AND ");
            }
            if (ahuInspSide != 0)
            {
                whereSql.Append("AhuInspSide = " + ahuInspSide + " AND ");
            }
            if (ahuMotor != 0)
            {
                whereSql.Append("AhuMotor = " + ahuMotor + " AND ");
            }
            if (ahuController != 0)
            {
                // Controller values below 4 must match exactly, while 4 and above select that
                // controller or any higher-numbered one.
                if (ahuController < 4)
                {
                    whereSql.Append("AhuController = " + ahuController + " AND ");
                }
                else
                {
                    whereSql.Append("AhuController >= " + ahuController + " AND ");
                }
            }
            // A duct cooler choice of 1, 2 or 3 keeps only units whose main data links to that
            // kind of cooler; any other value adds no condition.
            if (ductCooler == 1)
            {
                whereSql.Append("MainData.Dcw1ID > 0 AND ");
            }
            else if (ductCooler == 2)
            {
                whereSql.Append("MainData.DhcwID > 0 AND ");
            }
            else if (ductCooler == 3)
            {
                whereSql.Append("MainData.Dcf1ID > 0 AND ");
            }
            DataTable dataTable = new DataTable();
            whereSql.Append(@"Stopped IS NULL");
            #endregion

            // The database file name is relative, so it resolves against the process's working
            // directory; WAL journal mode is requested through the connection string.
            using (var sqliteConnection = new SQLiteConnection("data source=Kompakt2.db3;PRAGMA journal_mode=WAL;"))
            {
                sqliteConnection.Open();
                // All joins are inner, so a unit lacking any referenced filter, heat exchanger,
                // water coil, fan or cooler row is left out; rows come back ordered by short code.
                string sqlCommand = @"SELECT SearchAhu.AhuCode, SearchAhu.Bypass3p1,
                                    SearchAhu.Market,  Performance.MaxFlow, Performance.MaxFlow_islipduko,
                                    Performance.CasingPd, Performance.NominalFlow, Performance.MaxPressure, Filters.M5Pd, Filters.F7Pd,
                                    SearchAhu.ahuType, HeatExchangers.CalcString AS HE_CalcString,
                                    SearchAhu.AhuHeater, WaterHeaterCooler.kHW as kHW, WaterHeaterCooler.DHcode, WaterHeaterCooler.ChangeOver,
                                    SearchAhu.ID, SearchAhu.AhuVersion, MainData.ElHeatPower, MainData.WaterHeatID, MainData.ElPreHeatPower,
                                    MainData.DhcwID, MainData.DxID, WaterHeaterCooler.CalcString AS WH_CalcString,
                                    SearchAhu.AhuInspSide, SearchAhu.AhuController, SearchAhu.AhuClass, 
                                    SearchAhu.Description, Fans.FanMaxCurve, Fans.FanMinCurve,
                                    DCF.kHW as Dcf_khw, DCW.kHW as Dcw_khw, DHCW.kHW as Dhcw_khw, DX.kHW as Dx_khw
                                    FROM SearchAhu
                                    INNER JOIN Performance ON Performance.ID = SearchAhu.PerformanceID 
                                    INNER JOIN MainData ON MainData.ID = SearchAhu.ID
                                    INNER JOIN Filters ON Filters.ID = MainData.FilterID 
                                    INNER JOIN HeatExchangers ON HeatExchangers.ID = MainData.HeatExchID 
                                    INNER JOIN WaterHeaterCooler ON WaterHeaterCooler.ID = MainData.WaterHeatID
                                    INNER JOIN Fans ON Fans.ID = MainData.FanID
                                    INNER JOIN DCF ON DCF.ID = MainData.Dcf1ID
                                    INNER JOIN DCW ON DCW.ID = MainData.Dcw1ID
                                    INNER JOIN DHCW ON DHCW.ID = MainData.DhcwID
                                    INNER JOIN DX ON DX.ID = MainData.DxID
                                    WHERE " + whereSql + " ORDER BY SearchAhu.AhuCode";

                using (var sqliteCommand = new SQLiteCommand(sqlCommand, sqliteConnection))
                {
                    using (var da = new SQLiteDataAdapter(sqliteCommand))
                    {
                        // The whole result is buffered into dataTable before any unit is
                        // evaluated.
                        da.Fill(dataTable);
                    }
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        //Main
                        _ahuId = Convert.ToInt32(dr["ID"]);
                        bypass3p1 = Convert.ToBoolean(dr["Bypass3p1"]);
                        marketId = Convert.ToInt32(dr["Market"]);
                        //performance
                        _maxFlow = Convert.ToInt32(dr["MaxFlow"]);
                        _maxFlowIsLipduko = Convert.ToInt32(dr["MaxFlow_islipduko"]);
                        // An empty or null MaxPressure column falls back to 2000.
                        _maxPressure = string.IsNullOrEmpty(dr["MaxPressure"].ToString()) ? 2000 : Convert.ToInt32(dr["MaxPressure"]);//MaxPressure

                        // Curves are stored with comma decimals and ';' between coefficients;
                        // replacing the comma lets the culture-sensitive double.Parse in
                        // SuitableUnitCalculation read them, e.g. "1,5;-2" becomes "1.5" and "-2"
                        // under a dot culture.
                        _fanMaxPerformance = dr["FanMaxCurve"].ToString().Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Split(';');
                        _fanMinPerformance = dr["FanMinCurve"].ToString().Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Split(';');
                        var casingPd = dr["CasingPd"].ToString().Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Split(';');
                        // flowOut first holds the nominal flow, which SuitableUnit uses for the
                        // minimum-flow rule, and is then reused for the status SuitableUnit
                        // returns.
                        flowOut = Convert.ToInt32(dr["NominalFlow"]);
                        // heat exchanger field -----------------------------------------
                        calcStringHE = dr["HE_CalcString"].ToString();
                        aHeater = (AhuHeater)Convert.ToInt32(dr["AhuHeater"]);
                        _ahuClass = (AhuClass)Convert.ToInt32(dr["AhuClass"]);
                        description = dr["Description"].ToString();
                        //rotor
                        ahuTypeEnum = (AhuType)Convert.ToInt32(dr["ahuType"]);
                        isOtk = ahuTypeEnum == AhuType.Otk;
                        isRHP = ahuTypeEnum == AhuType.Rhp;
                        ahuCode = dr["AhuCode"].ToString();
                        dhCode = dr["DHcode"].ToString();
                        isChangeOver = Convert.ToBoolean(dr["ChangeOver"]);
                        // Reset per row so units without a rotor contribute no linear rotor loss.
                        _kRot = 0;
                        // Only Rego and Rhp units get a rotor coefficient from KRotorHelper; the
                        // checks below overwrite it with 1E12 for rotor wave choices not allowed
                        // on that unit, which makes the rotor loss so large that the pressure
                        // check fails and the unit is dropped.
                        if (ahuTypeEnum == AhuType.Rego | isRHP)
                        {
                            _kRot = KRotorHelper.GetkRotor(rotorWave, calcStringHE);
                            // Domekt class with LAZM is rejected, and MAZM and XLAZM are rejected
                            // for every class.
                            if ((_ahuClass == AhuClass.Domekt && rotorWaveEnum == RotorWave.LAZM) || rotorWaveEnum == RotorWave.MAZM || rotorWaveEnum == RotorWave.XLAZM)
                            {
                                _kRot = 1E12; // non permitted values -> to set a big value to _kRot
                            }
                            // These are substring tests on the short code: RHP 400 V allows only
                            // L, ML or None; RHP 600 U and RHP 800 U allow LAZ, ML or None; Verso
                            // RHP rejects L.
                            if (ahuCode.Contains("RHP 400 V"))
                            {
                                if (rotorWaveEnum != RotorWave.L && rotorWaveEnum != RotorWave.ML && rotorWaveEnum != RotorWave.None)
                                {
                                    _kRot = 1E12; // non permitted values -> to set a big value to _kRot
                                }
                            }
                            else if ((ahuCode.Contains("RHP 600 U") || ahuCode.Contains("RHP 800 U")))
                            {
                                if (rotorWaveEnum != RotorWave.LAZ && rotorWaveEnum != RotorWave.ML && rotorWaveEnum != RotorWave.None)
                                {
                                    _kRot = 1E12; // non permitted values -> to set a big value to _kRot
                                }
                            }
                            else if (ahuCode.Contains("Verso RHP"))
                            {
                                if (rotorWaveEnum == RotorWave.L)
                                {
                                    _kRot = 1E12; // non permitted values -> to set a big value to _kRot
                                }
                            }
                            // These tests are separate ifs, so they can still reject a code that
                            // passed the chain above; R 2000 F and R 3000 F allow SL, ML or L, and
                            // R 200 V and R 190 V allow L or ML.
                            if ((ahuCode.Contains("R 2000 F") || ahuCode.Contains("R 3000 F")))
                            {
                                if (rotorWaveEnum != RotorWave.SL && rotorWaveEnum != RotorWave.ML && rotorWaveEnum != RotorWave.L)
                                {
                                    _kRot = 1E12; // non permitted values -> to set a big value to _kRot
                                }
                            }
                            if ((ahuCode.Contains("R 200 V") || ahuCode.Contains("R 190 V")))
                            {
                                if (rotorWaveEnum != RotorWave.L && rotorWaveEnum != RotorWave.ML)
                                {
                                    _kRot = 1E12; // non permitted values -> to set a big value to _kRot
                                }
                            }
                        }
                        //filters
                        _kFilterSupply = dr[_filterClassSupply == FilterClass.M5 ? "M5Pd" : "F7Pd"].ToString().Replace(",",
                                                                                                                       CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).
                            Split(';');
                        // As on the supply side, M5 reads the M5Pd column and any other class
                        // reads F7Pd, so supply and exhaust can carry different filter
                        // coefficients.
                        _kFilterExhaust = dr[_filterClassExhaust == FilterClass.M5 ? "M5Pd" : "F7Pd"].ToString().Replace(",",
                             CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Split(';');
                        
                        //waterheaterscools
                        _kWater = Convert.ToDouble(dr["kHW"]);
                        // The base water-coil coefficient is cleared for water heater units with
                        // duct cooler 2, so only that cooler's coefficient is counted.
                        if (aHeater == AhuHeater.Water && ductCooler == 2)
                        {
                            _kWater = 0; // Esant DHW heater pvz. SVK kHW lygus 0
                        }
                        // At most one extra coefficient is added: the chosen duct cooler's, or the
                        // DX coil's only when no duct cooler 1–3 is chosen and the heater is DX.
                        // Example: kHW 40 with Dcw_khw 15 and ductCooler 1 gives _kWater 55.
                        if (ductCooler == 1)
                        {
                            _kWater += Convert.ToDouble(dr["Dcw_khw"]);
                        }
                        else if (ductCooler == 2)
                        {
                            _kWater += Convert.ToDouble(dr["Dhcw_khw"]);
                        }
                        else if (ductCooler == 3)
                        {
                            _kWater += Convert.ToDouble(dr["Dcf_khw"]);
                        }
                        else if (aHeater == AhuHeater.DX)
                        {
                            _kWater += Convert.ToDouble(dr["Dx_khw"]);
                        }
                        aVersion = (AhuVersion)Convert.ToInt32(dr["AhuVersion"]);
                        electricSum = Convert.ToDouble(dr["ElHeatPower"]) + 0;
                        elPreHeatPower = Convert.ToDouble(dr["ElPreHeatPower"]);
                        aInspSide = (AhuInspSide)Convert.ToInt32(dr["AhuInspSide"]);
                        _ahuController = (AhuController)Convert.ToInt32(dr["AhuController"]);

                        // Codes containing 7000 get the alternate filter-loss rule in
                        // SuitableUnitCalculation.
                        isNO120 = ahuCode.Contains("7000");
                        // Status 1 means the unit fails. maxFlowForPlot is written by each
                        // calculation that passes the pressure limit, so for an accepted unit it
                        // holds the value from the last duty point checked.
                        flowOut = SuitableUnit(reserve, overflow, flowRates, pressures, casingPd, modes, isOtk, isNO120, flowOut, ref maxFlowForPlot);
                        #region temp
                        // For Rhp units with a compressor choice, a size whose substring rule does
                        // not list that compressor is forced to status 1; a code containing 600
                        // accepts only 1.8 or 2.8, so 3.9 rejects it. The first matching substring
                        // in this order decides.
                        if (isRHP && compressorTypeRHP != 0)
                        {
                            if (ahuCode.Contains("400") && (compressorTypeRHP != 1.8) && (compressorTypeRHP != 0.9)) { flowOut = 1; }
                            else if (ahuCode.Contains("600") && (compressorTypeRHP != 1.8) && (compressorTypeRHP != 2.8)) { flowOut = 1; }
                            else if (ahuCode.Contains("800") && (compressorTypeRHP != 2.8) && (compressorTypeRHP != 3.9)) { flowOut = 1; }
                            else if (ahuCode.Contains("1300") && (compressorTypeRHP != 3.9) && (compressorTypeRHP != 5.1)) { flowOut = 1; }
                            else if (ahuCode.Contains("1500") && (compressorTypeRHP != 5.1)) { flowOut = 1; }
                        }
                        #endregion
                        // Only statuses 4 and 5 are kept; statuses 2 and 3 from the reserve and
                        // overflow checks are dropped along with failures.
                        if (flowOut == 4 || flowOut == 5)
                        {
                            string newCode = SetNewCode(_ahuId, ahuCode, rotorWaveEnum, compressorTypeRHP, ahuTypeEnum, _ahuClass, _filterClassSupply, _filterClassExhaust,
                                aVersion, aHeater, aInspSide, _ahuController, electricSum, elPreHeatPower, dhCode, isChangeOver, ductCooler, bypass3p1, marketId);
                            // The database id prefix keeps each string unique, which the
                            // realignment of extra data after sorting relies on.
                            ahuCodesSql.Add(_ahuId + "_" + newCode);
                            if (extraInfo)
                            {
                                // Extra data packs seven coefficient groups joined by '_' and
                                // then, after '^', the status, MaxFlow, description, plotted
                                // maximum flow, 20 % of the larger of MaxFlow_islipduko and
                                // nominal flow, and maximum pressure.
                                extSql.Add(string.Join(";", _fanMaxPerformance) +
                                           "_" + string.Join(";", casingPd) +
                                           "_" + string.Join(";", _kFilterSupply) +// Spausdintuvo
                                           "_" + _kWater +
                                           "_" + _kRot +
                                           "_" + string.Join(";", _kFilterExhaust) +// Ivedimo
                                           "_" + string.Join(";", _fanMinPerformance) +
                                           "^" + flowOut + "^" + _maxFlow + "^" + description + "^" + maxFlowForPlot + "^" + Math.Max(_maxFlowIsLipduko, Convert.ToInt32(dr["NominalFlow"])) * 0.2 + "^" + _maxPressure);
                            }
                        }
                    }
                }
                // Unsorted copies keep the original pairing of codes with extra data, because only
                // the code list is reordered.
                var unsortedCodes = new List<string>(ahuCodesSql);
                var unsortedExtSql = new List<string>(extSql);
                ahuCodesSql.Sort(new AlphanumComparator());
                // With no type filter, codes whose second dash segment is R move to the front, and
                // codes with CF then move right after them, keeping sorted order within each
                // group. Each R found is inserted before the first earlier non-R code;
                // indexreversal tracks where the R block ends so the CF pass starts its scan
                // there. Example: [K-CF-a, K-R-b] becomes [K-R-b, K-CF-a].
                if (ahuType == 0)
                {
                    int indexreversal = -1;
                    for (byte k = 0; k < 2; k++)
                    {
                        indexreversal += 1;
                        for (int i = k == 0 ? 0 : indexreversal; i < ahuCodesSql.Count; i++)
                        {
                            if (ahuCodesSql[i].Split('-')[1] == (k == 0 ? "R" : "CF"))
                            {
                                if (k == 0)
                                {
                                    indexreversal = i;
                                }
                                for (int j = k == 0 ? 0 : indexreversal; j < i; j++)
                                {
                                    if (ahuCodesSql[j].Split('-')[1] != (k == 0 ? "R" : "CF"))
                                    {
                                        // Inserting at j shifts the current item to i + 1, so that
                                        // copy is removed; the break limits each found code to a
                                        // single move.
                                        ahuCodesSql.Insert(j, ahuCodesSql[i]);
                                        ahuCodesSql.RemoveAt(i + 1);
                                        if (k == 0)
                                        {
                                            indexreversal = j;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    
                }
                // Each sorted code is matched to its original position and its extra data copied
                // to the same index; with extraInfo false, extSql is empty and nothing is copied.
                for (short k = 0; k < ahuCodesSql.Count; k++)
                {
                    for (short j = 0; j < extSql.Count; j++)
                    {
                        if (ahuCodesSql[k].Equals(unsortedCodes[j]))
                        {
                            extSql[k] = unsortedExtSql[j];
                        }
                    }
                }
                // The third slot is never filled and serializes as an empty string.
                var twopieces = new[] { "", "", "" };
                twopieces[0] = JsonConvert.SerializeObject(ahuCodesSql.ToArray());
                twopieces[1] = JsonConvert.SerializeObject(extSql.ToArray());

                // Without extraInfo, callers receive only the JSON of the code array.
                if (extraInfo)
                {
                    return JsonConvert.SerializeObject(twopieces);
                }
                return twopieces[0];
            }
        }


        /// <summary>
        /// Expands a short code of at least four space-separated parts (class, type, size, variant
        /// letter) into the full dash-separated order code. Its segments are: class in upper case,
        /// type, size, optional compressor rating, variant with orientation, optional heater,
        /// inspection side, supply/exhaust filters, controller with rotor or frame, then optional
        /// suffixes. Example: "k R 250 F", Rego, non-Kompakt class, left side, M5/F7, rotor ML
        /// gives K-R-250-F-L2-M5/F7-, the controller text, then -ML/A.
        /// </summary>
        internal static string SetNewCode(int ahuId, string shortCode, RotorWave _rotorWave, double _compressorTypeRHP, AhuType _ahuType, AhuClass _ahuClass,
            FilterClass _filterClassSupply, FilterClass _filterClassExhaust, AhuVersion _ahuVersion, AhuHeater _ahuHeater, AhuInspSide _ahuInspSide, AhuController _ahuController,
            double _elHeatPower, double _elPreHeatPower, string _DHcode, bool _isChangeOver, int ductCooler, bool _bypass3p1, int _marketId)
        {
            string[] array = shortCode.Split(' ');
            var sb1 = new StringBuilder();
            sb1.Append(array[0].ToUpper()).Append("-");  //  ahu class
            sb1.Append(array[1]).Append("-");    //  AhuType
            sb1.Append(array[2]).Append("-");    //  Size
            // A compressor rating segment is added only for Rhp with a nonzero compressor; the
            // value 1 picks the first rating for each size, and 1500 has just one. Example: size
            // 600 with 2.8 gives 4.4/3.8.
            if (_ahuType == AhuType.Rhp && _compressorTypeRHP != 0)
            {
                switch (array[2])
                {
                    case "400":
                        sb1.Append(_compressorTypeRHP == 0.9 || _compressorTypeRHP == 1 ? "2.2/1.4" : "2.8/2.4");
                        break;
                    case "600":
                        sb1.Append(_compressorTypeRHP == 1.8 || _compressorTypeRHP == 1 ? "3.7/3.0" : "4.4/3.8");
                        break;
                    case "800":
                        sb1.Append(_compressorTypeRHP == 2.8 || _compressorTypeRHP == 1 ? "5.3/4.7" : "6.1/5.8");
                        break;
                    case "1300":
                        sb1.Append(_compressorTypeRHP == 3.9 || _compressorTypeRHP == 1 ? "8.1/6.6" : "9.2/7.6");
                        break;
                    case "1500":
                        sb1.Append("9.6/7.8");
                       break;
                }
                sb1.Append("-");
            }
            sb1.Append(array[3]);

            // Only the U variant carries an H or V orientation letter.
            if (array[3] == "U")
            {
                if (_ahuVersion == AhuVersion.Horizontal)
                {
                    sb1.Append("H");
                }
                else if (_ahuVersion == AhuVersion.Vertical)
                {
                    sb1.Append("V");
                }
            }

            sb1.Append("-");                   //  unit condition
            // The heater segment appears only for the Kompakt class, Otk type, or vertical Rego
            // units of size 200 or 190. A heater value not matched below appends nothing, not even
            // a dash.
            if (_ahuClass == AhuClass.Kompakt || _ahuType == AhuType.Otk || (_ahuType == AhuType.Rego && (array[2] == "200" || array[2] == "190") && _ahuVersion == AhuVersion.Vertical))
            {
                if (_ahuHeater == AhuHeater.Electric)
                {
                    sb1.Append("E");
                    if (_ahuType == AhuType.Otk)
                    {
                        // Otk electric units show the summed pre-heat and heat power in invariant
                        // format, e.g. 1.5 plus 3 gives E/4.5.
                        sb1.Append("/").Append((_elPreHeatPower+_elHeatPower).ToString(CultureInfo.InvariantCulture).Replace(',', '.'));
                    }
                    sb1.Append("-");
                }
                else if (_ahuHeater == AhuHeater.Water)
                {
                    // Water heater labels follow priority order: a heater code containing SVK,
                    // then duct cooler 2 (W/DHCW), then a heater code containing DH, then
                    // changeover (HCW), otherwise W.
                    if (_DHcode.Contains("SVK"))
                    {
                        sb1.Append("W/SVK");
                    }
                    else
                    {
                        if (ductCooler == 2)
                        {
                            sb1.Append("W/DHCW");
                        }
                        else
                        {
                            sb1.Append(ductCooler != 2 && _DHcode.Contains("DH") ? "W/DH" : _isChangeOver ? "HCW" : "W");
                        }
                    }
                    sb1.Append("-");
                }
                else if (_ahuHeater == AhuHeater.DX)
                {
                    sb1.Append("HCDX");
                    sb1.Append("-");
                }
                else if (_ahuHeater == AhuHeater.None)
                {
                    sb1.Append("X").Append("-");
                }
                else if (_ahuHeater == AhuHeater.WaterElectric)
                {
                    sb1.Append("HCWE").Append("-");
                }
                else if (_ahuHeater == AhuHeater.DXElectric)
                {
                    sb1.Append("HCDXE").Append("-");
                }
            }
            // Left maps to L1, Right to R1, and any other side to X.
            sb1.Append(_ahuInspSide == AhuInspSide.Left ? "L1" : _ahuInspSide == AhuInspSide.Right ? "R1" : "X").Append("-");           //  left inspection side
            // Rego 250 F and Cf/CFER 500 F units replace the last two characters of the side
            // segment with 2-, so L1- becomes L2- and X- becomes 2-.
            if (array[2] == "250" && array[3] == "F" && _ahuType == AhuType.Rego)
            {
                sb1.Remove(sb1.Length - 2, 2);
                sb1.Append("2-");
            }
            if (array[2] == "500" && array[3] == "F" && (_ahuType == AhuType.Cf || _ahuType == AhuType.CFER))
            {
                sb1.Remove(sb1.Length - 2, 2);
                sb1.Append("2-");
            }
            // Any filter class other than M5 is written as F7; Otk units have no exhaust filter
            // and get X.
            sb1.Append(_filterClassSupply == FilterClass.M5 ? "M5" : "F7").Append("/"); //  supply filter class
            if (_ahuType != AhuType.Otk)
            {
                sb1.Append(_filterClassExhaust == FilterClass.M5 ? "M5" : "F7").Append("-"); //  exhaust filter class
            }
            else
            {
                sb1.Append("X").Append("-");
            }
            // The controller text is followed directly by the rotor or frame segment, which brings
            // its own leading dash.
            sb1.Append(ReflectionHelpers.Description(_ahuController)); //  AhuController
            var rot = "X"; //   rotor or frame
            // Rego and Rhp write the rotor wave name with a slash before its first A, or with /A
            // appended when it has none: LAZ becomes L/AZ and ML becomes ML/A. CFER writes ER, or
            // ER/FP with the bypass; Cf stays X unless it has the bypass, which makes it FP. Every
            // other type keeps X.
            switch (_ahuType)
            {
                case AhuType.Rego:
                    rot = _rotorWave.ToString();
                    if (rot.Contains("A"))
                    {
                        rot = rot.Insert(rot.IndexOf("A", StringComparison.Ordinal), "/");
                    }
                    else
                    {
                        rot += "/A";
                    }
                    break;
                case AhuType.Rhp:
                    rot = _rotorWave.ToString();
                    if (rot.Contains("A"))
                    {
                        rot = rot.Insert(rot.IndexOf("A", StringComparison.Ordinal), "/");
                    }
                    else
                    {
                        rot += "/A";
                    }
                    break;
                case AhuType.CFER:
                    rot = "ER";
                    if (_bypass3p1)
                    {
                        rot += "/FP";
                    }
                    break;
                case AhuType.Cf:
                    if (_bypass3p1)
                    {
                        rot = "FP";
                    }
                    break;
            }
            sb1.Append("-" + rot);
            if (_marketId==1) // for France model add -FR
            {
                sb1.Append("-FR");
            }
            // This suffix keys on the database id rather than the code text.
            if (ahuId >= 827 && ahuId <= 830)
            {
                sb1.Append("-BAND");
            }
            return sb1.ToString();
        }

        /// <summary>
        /// Scales a duty value by (1 + percent/100) raised to coefficient; zero percent returns it
        /// unchanged. Flows use 0.75 and pressures 1.5, so a 10 % reserve turns flow 0.5 into about
        /// 0.537 and pressure 200 into about 230.7, while -10 % scales a flow by 0.9^0.75, about
        /// 0.924.
        /// </summary>
        private static double ScaleByPercent(int reserveOverflow, double fakt, double coefficient)
        {
            if (reserveOverflow != 0)
            {
                return fakt * Math.Pow(0.01 * (100 + reserveOverflow), coefficient);
            }
            return fakt;
        }

        /// <summary>
        /// Sums internal losses at one flow: rotor and the filter's second term grow linearly,
        /// water coil and the filter's first term quadratically. Example: kRotor 10, flow 0.5,
        /// kWater 100, filter 200 and 20 gives 5 + 25 + 50 + 10 = 90.
        /// </summary>
        private static double InternalPressureLoss(double kRotor, double flow, double kWater, double kFilter0, double kFilter1)
        {
            return kRotor * flow + kWater * flow * flow + kFilter0 * flow * flow + kFilter1 * flow;
        }

        /// <summary>
        /// Plotting, calculation of maxflow or suitability.
        /// </summary>
        private static int SuitableUnitCalculation(int status, int _reserve, int _overflow, double _kWater, double q_fakt, double p_fakt,
                                                   string[] _casingPd, string[] _kFilter, FilterClass _filterClass, bool _r7000, int _nominalFlow, ref string _maxFlowForPlot)
        {
            // Returns the lower of the incoming status and this point's status, or returns 1 at
            // once when the required pressure exceeds the unit's limit or the flow falls outside
            // the allowed range. It compares fan-curve pressure minus casing and internal losses
            // with the required pressure at the actual flow and, when their percent is nonzero, at
            // the atsarga (reserve) and perteklius (overflow) flows.
            double q = 0, r = 0, s = 0, casePressureLoss = 0, casePressureLoss_atsarga = 0, casePressureLoss_perteklius = 0;
            bool isNotKompakt = _ahuClass != AhuClass.Kompakt;
            // Non-Kompakt units add 10 to the required pressure when the filter on that side is
            // not M5.
            p_fakt = p_fakt + (isNotKompakt ? (_filterClass == FilterClass.M5 ? 0 : 10) : 0);
            if (p_fakt > _maxPressure)
            {
                return 1;
            }
            // Flows scale with exponent 0.75 and pressures with 1.5; with a zero percent each
            // equals the actual value.
            double q_atsarga = ScaleByPercent(_reserve, q_fakt, 0.75);
            double p_atsarga = ScaleByPercent(_reserve, p_fakt, 1.5);
            double q_perteklius = ScaleByPercent(_overflow, q_fakt, 0.75);
            double p_perteklius = ScaleByPercent(_overflow, p_fakt, 1.5);

            // q_max is the root, from NumMethods.RootFinding between 0 and 10 with 0.01 as its
            // last argument, of fan max pressure less casing, filter, rotor and water losses and a
            // fixed 100. It feeds only the plotted maximum. At least 11 fan and 7 casing
            // coefficients must be present for the indexing to succeed.
            double q_max = NumMethods.RootFinding(x => double.Parse(_fanMaxPerformance[0]) * Math.Pow(x, 10) + double.Parse(_fanMaxPerformance[1]) * Math.Pow(x, 9)
            + double.Parse(_fanMaxPerformance[2]) * Math.Pow(x, 8) + double.Parse(_fanMaxPerformance[3]) * Math.Pow(x, 7)
            + double.Parse(_fanMaxPerformance[4]) * Math.Pow(x, 6) + double.Parse(_fanMaxPerformance[5]) * Math.Pow(x, 5)
            + double.Parse(_fanMaxPerformance[6]) * Math.Pow(x, 4) + double.Parse(_fanMaxPerformance[7]) * Math.Pow(x, 3)
            + double.Parse(_fanMaxPerformance[8]) * Math.Pow(x, 2) + double.Parse(_fanMaxPerformance[9]) * x
            + double.Parse(_fanMaxPerformance[10])
            - double.Parse(_casingPd[0]) * Math.Pow(x, 6) - double.Parse(_casingPd[1]) * Math.Pow(x, 5) - double.Parse(_casingPd[2]) * Math.Pow(x, 4)
            - double.Parse(_casingPd[3]) * Math.Pow(x, 3) - double.Parse(_casingPd[4]) * Math.Pow(x, 2) - double.Parse(_casingPd[5]) * x - double.Parse(_casingPd[6])
            - double.Parse(_kFilter[0]) * Math.Pow(x, 2) - double.Parse(_kFilter[1]) * x - _kRot * x - _kWater * Math.Pow(x, 2) - 100,

            0.0, 10.0, 0.01);

            // The plotted maximum is capped by the unit's MaxFlow and by 1000.
            q_max = Math.Min(q_max, _maxFlow);
            q_max = Math.Min(q_max, 1000);
            double q_min;
            // For C6, C6M or C8 controllers, or database ids 1 to 4, the minimum flow is the root
            // in 10 to 70 where the min fan curve meets the required pressure. Otherwise it is 20
            // % of MaxFlow_islipduko for non-Kompakt units, or 20 % of nominal flow for Kompakt,
            // so nominal 300 gives 60.
            if (_ahuController == AhuController.C6 || _ahuController == AhuController.C6M || _ahuController == AhuController.C8 || _ahuId >= 1 && _ahuId <= 4)
            {
                q_min = NumMethods.RootFinding(x => double.Parse(_fanMinPerformance[0]) * Math.Pow(x, 3) + double.Parse(_fanMinPerformance[1]) * Math.Pow(x, 2) + double.Parse(_fanMinPerformance[2]) * x + double.Parse(_fanMinPerformance[3]) - p_fakt,
            10, 70, 0.01);
            }
            else if (isNotKompakt)
            {
                q_min = _maxFlowIsLipduko * 0.2;
            }
            else
            {
                q_min = _nominalFlow * 0.2;
            }
            // Written before the flow checks, so every call that passes the pressure limit leaves
            // its value.
            _maxFlowForPlot = q_max.ToString("F0");
            // A negative reserve whose reduced flow still exceeds MaxFlow, or an actual flow below
            // the minimum, fails the point.
            if ((_reserve < 0 && q_atsarga > _maxFlow) || q_fakt < q_min)
            {
                return 1;
            }
            // Coefficient j multiplies flow to the power 10 - j, running from x^10 down to the
            // constant; q, r and s are fan pressures at the actual, reserve and overflow flows.
            for (byte j = 0; j < _fanMaxPerformance.Length; j++)
            {
                double coefficient = double.Parse(_fanMaxPerformance[j]);
                q += coefficient * Math.Pow(q_fakt, 10 - j);
                if (_reserve != 0)
                {
                    r += coefficient * Math.Pow(q_atsarga, 10 - j);
                }
                if (_overflow != 0)
                {
                    s += coefficient * Math.Pow(q_perteklius, 10 - j);
                }
            }
            // Casing loss uses powers 6 - j, a degree-6 polynomial from seven coefficients.
            for (byte j = 0; j < _casingPd.Length; j++)
            {
                var coefficient = double.Parse(_casingPd[j]);
                casePressureLoss += coefficient * Math.Pow(q_fakt, 6 - j);
                if (_reserve != 0)
                {
                    casePressureLoss_atsarga += coefficient * Math.Pow(q_atsarga, 6 - j);
                }
                if (_overflow != 0)
                {
                    casePressureLoss_perteklius += coefficient * Math.Pow(q_perteklius, 6 - j);
                }
            }
            var kFilter0 = double.Parse(_kFilter[0]);
            var kFilter1 = double.Parse(_kFilter[1]);
            casePressureLoss += InternalPressureLoss(_kRot, q_fakt, _kWater, kFilter0, kFilter1);
            if (_reserve != 0)
            {
                casePressureLoss_atsarga += InternalPressureLoss(_kRot, q_atsarga, _kWater, kFilter0, kFilter1);
            }
            if (_overflow != 0)
            {
                casePressureLoss_perteklius += InternalPressureLoss(_kRot, q_perteklius, _kWater, kFilter0, kFilter1);
            }
            // For 7000-coded units the full filter loss is taken out and half of the filter loss
            // plus 150 is added back. Example: a filter loss of 50 becomes 0.5 × (50 + 150) = 100.
            if (_r7000) // Pasikeiteme 2015-10-27 vietoj 0,00005 parasiau 0,5
            {
                casePressureLoss -= kFilter0 * q_fakt * q_fakt + kFilter1 * q_fakt;
                casePressureLoss += 0.5 * (kFilter0 * q_fakt * q_fakt + kFilter1 * q_fakt + 150);

                if (_reserve != 0)
                {
                    casePressureLoss_atsarga -= kFilter0 * q_atsarga * q_atsarga + kFilter1 * q_atsarga;
                    casePressureLoss_atsarga += 0.5 * (kFilter0 * q_atsarga * q_atsarga + kFilter1 * q_atsarga + 150);
                }
                if (_overflow != 0)
                {
                    casePressureLoss_perteklius -= kFilter0 * q_perteklius * q_perteklius + kFilter1 * q_perteklius;
                    casePressureLoss_perteklius += 0.5 * (kFilter0 * q_perteklius * q_perteklius + kFilter1 * q_perteklius + 150);
                }
            }
            // Available unit pressure is fan pressure minus all losses; reserve and overflow
            // values stay 0 when their percent is zero.
            double unitPressure_fakt = q - casePressureLoss;
            double unitPressure_atsarga = 0;
            if (_reserve != 0)
            {
                unitPressure_atsarga = r - casePressureLoss_atsarga;
            }
            double unitPressure_perteklius = 0;
            if (_overflow != 0)
            {
                unitPressure_perteklius = s - casePressureLoss_perteklius;
            }


            // Above MaxFlow the actual point gets zero available pressure, so it fails unless the
            // required pressure is zero or less or the negative-reserve rule in GetStatus passes
            // it.
            if (q_fakt > _maxFlow)
            {
                unitPressure_fakt = 0;
            }
            // Taking the minimum lets a weaker result from any earlier duty point prevail.
            return Math.Min(status, GetStatus(unitPressure_fakt, p_fakt, p_atsarga, p_perteklius, unitPressure_atsarga, unitPressure_perteklius, _reserve, _overflow));
        }


        /// <summary>
        /// Runs SuitableUnitCalculation for each enabled season, supply first and then exhaust,
        /// starting from 5 and carrying the lowest status forward, and stops at the first 1.
        /// Exhaust points pass 0 as the water coefficient and use the exhaust filter, and Otk units
        /// skip them. With neither season enabled the result is 5. Example: winter supply 5 and
        /// winter exhaust 4 give 4, which Search still accepts.
        /// </summary>
        private static int SuitableUnit(int _reserve, int _overflow, double[] Flowrates, double[] Pressures, string[] _casingPd, bool[] Mode, bool _isOtk, bool _r7000, int _nominalFlow, ref string _maxFlowForPlot)
        {
            int status = 5;
            if (Mode[0])
            {
                status = SuitableUnitCalculation(status, _reserve, _overflow, _kWater, Flowrates[0], Pressures[0], _casingPd, _kFilterSupply, _filterClassSupply, _r7000, _nominalFlow, ref _maxFlowForPlot);
                if (status == 1)
                {
                    return status;
                }
                if (!_isOtk)
                {
                    status = SuitableUnitCalculation(status, _reserve, _overflow, 0, Flowrates[1], Pressures[1], _casingPd, _kFilterExhaust, _filterClassExhaust, _r7000, _nominalFlow, ref _maxFlowForPlot);
                    if (status == 1)
                    {
                        return status;
                    }
                }
            }
            if (Mode[1])
            {
                status = SuitableUnitCalculation(status, _reserve, _overflow, _kWater, Flowrates[2], Pressures[2], _casingPd, _kFilterSupply, _filterClassSupply, _r7000, _nominalFlow, ref _maxFlowForPlot);
                if (status == 1)
                {
                    return status;
                }
                if (!_isOtk)
                {
                    status = SuitableUnitCalculation(status, _reserve, _overflow, 0, Flowrates[3], Pressures[3], _casingPd, _kFilterExhaust, _filterClassExhaust, _r7000, _nominalFlow, ref _maxFlowForPlot);
                    return status;
                }
            }
            return status;
        }

        /// <summary>
        /// Grades one duty point. It returns 2 when the actual pressure is met but a positive
        /// reserve is not, and 3 when the actual is met and a positive overflow is also met. It
        /// returns 4 when the actual fails but a negative reserve point is met, 1 for any other
        /// failure, and 5 otherwise. Because 2 is checked before 3, a point failing its reserve
        /// reports 2 even if its overflow would pass.
        /// </summary>
        private static int GetStatus(double unitPressure_fakt, double p_fakt, double p_atsarga, double p_perteklius, double unitPressure_atsarga, double unitPressure_perteklius, int _reserve, int _overflow)
        {
            if (unitPressure_fakt >= p_fakt)
            {
                if (_reserve > 0 && unitPressure_atsarga < p_atsarga)
                {
                    return 2;
                }
                if (_overflow > 0 && unitPressure_perteklius >= p_perteklius)
                {
                    return 3;
                }

            }
            else
            {
                if (_reserve < 0 && unitPressure_atsarga >= p_atsarga)
                {
                    return 4;
                }
                return 1;
            }
            return 5;
        }

        #endregion
    }
}
