/*
 * Loads one air-handling unit's options and component data from a SQLite database by unit ID, then
 * computes its summer and winter operating points and builds a report object from the results. The
 * constructor looks the unit up and fills the private component fields, and AhuCalculate and
 * GetReport read those same fields later. AhuCalculate runs heat-exchanger, heater, cooler, DX and
 * fan calculations for each season in a fixed order, because later steps take outlet temperatures
 * and pressure drops from earlier ones. The fan and heat-exchanger imports are native entry
 * points. The three copy methods differ in how much state they share with the original.
 */
using System;
using System.Globalization;
using System.Linq;
using AKompakt.Structures;
using AKompakt.Enums;
using AKompakt.Helpers;
using System.Data;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.Windows;
using Newtonsoft.Json.Linq;

namespace AKompakt.Classes
{
	public class ObrobexAhu
	{

		#region Properties

		/// <summary>
		/// Backing store for ErrorCode. It only ever holds the first nonzero code written through
		/// the property.
		/// </summary>
		private int _errorCode;

		/// <summary>
		/// Once a nonzero code is stored, later writes, including 0, are ignored. For example,
		/// writing 156 and then 3 leaves 156, so the first failure is the one reported.
		/// </summary>
		public int ErrorCode
		{
			get { return _errorCode; }
			set
			{
				if (_errorCode == 0) _errorCode = value;
			}
		}

		/// <summary>
		/// Built in the constructor from the unit ID. When it is null, AhuCalculate does nothing
		/// and GetReport returns an empty EuroData.
		/// </summary>
		public SelectUnitData SelectUnitData { get; private set; }
		/// <summary>
		/// Replaced with a fresh instance on every AhuCalculate call, so results from an earlier
		/// call are not kept in it.
		/// </summary>
		public CalculationUnitData CalculationUnitData { get; private set; }
		
		public EuroData ReportData { get; private set; }
		
		public AhuDataFromSearch SearchData { get; set; }

		#endregion

		#region Fields

		private string _fanId;
		private int _fanManufacturer;
		private int _heatExchManufacturer;

		/// <summary>
		/// Three duct-cooler slots with calculation strings, models and kHW values. They are filled
		/// from the DCW or the DCF columns, depending on _coolerType, and passed as whole arrays to
		/// the summer duct-cooler calculation.
		/// </summary>
		private string[] _waterCoolerCalcString = new string[3];
		private string[] _waterCoolerModel = new string[3];
		private int _reserve;
		private int _overflow;
		private bool _oldController;
		internal bool _rotorWithPurgeSection;
		internal bool _isChangeOver;
		internal bool _bypass3p1;
		/// <summary>
		/// Five strings taken from columns A to E of the main data row. They are passed unchanged
		/// to both fan calculations and to the Domekt report.
		/// </summary>
		private string[] _suppressionElements = new string[5];
		private int _maxFlow;
		private int _maxFlow_islipduko;
		private int _wheelDiameter;
		private int _panelThickness;
		internal int _waterheaterId;
		internal int _DHCWid;
		internal int _DXid;
		internal int _compressorTypeRHPfromDllWinter;
		internal int _compressorTypeRHPfromDllSummer;
		private int _kFactor;
		private double _kRotor;
		private double _kWater;
		internal double _elHeatPower;
		internal double _elPreHeatPower;
		private double _filterArea;
		internal double _compressorTypeRHP;
		private string _fanModel;
		private string _fanDataPM;
		private string _heatExchModel;
		internal string _heatExchCalcString;
		internal string _waterheaterCalcString;
		private double[] _waterCoolerkHW = new double[3];
		private string _dhcwCalcString;
		private string _dhcwModel;
		private double _dhcwkHW;
		private string _dxCalcString;
		private string _dxModel;
		private double _dxkHW;
		internal string _unitCategory;
		internal string _dhCode;
		/// <summary>
		/// The initial 11 and 7 element sizes are not kept: loading replaces both arrays with ones
		/// sized by the number of ';'-separated values in the database.
		/// </summary>
		private double[] _fanPolynom = new double[11];
		private double[] _casingPolynom = new double[7];
		private double[] _filterSupplyPolynom;
		private double[] _filterExhaustPolynom;
		internal RotorWave _rotorWave;
		internal FilterClass _filterClassSupply;
		internal FilterClass _filterClassExhaust;
		private FlowPressData _winterFlowPressData;
		private FlowPressData _summerFlowPressData;
		internal AhuType ahuType;
		internal AhuClass ahuClass;
		internal AhuVersion ahuVersion;
		internal AhuHeater ahuHeater;
		internal AhuInspSide ahuInspSide;
		internal AhuController ahuController;
		private int _ahuId;
		internal int _coolerType;
		internal int _marketId;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves SelectUnitData null. AhuCalculate then returns at once and GetReport gives an
		/// empty EuroData. XmlSerializer in DeepCopy2 also builds the copy through this
		/// constructor.
		/// </summary>
		public ObrobexAhu()
		{
		}

		/// <summary>
		/// Stores the flow, filter, rotor and cooler choices before the database load, because
		/// GetAhuOptionsAndData reads _rotorWave, the filter classes and _coolerType while filling
		/// the remaining fields.
		/// </summary>
		public ObrobexAhu(FlowPressData winterFlowPressData, FlowPressData summerFlowPressData, int reserve, int overflow, RotorWave rotorWave, bool rotorWithPurgeSection, double compressorTypeRHP, 
			FilterClass filterClassSupply, FilterClass filterClassExhaust, int ahuID, int ductCoolerType)
		{
			// With the sticky setter this only keeps the initial 0. It cannot clear a code that is
			// already set.
			ErrorCode = 0;
			_rotorWave = rotorWave;
			_rotorWithPurgeSection = rotorWithPurgeSection;
			_compressorTypeRHP = compressorTypeRHP;
			_filterClassSupply = filterClassSupply;
			_filterClassExhaust = filterClassExhaust;
			_winterFlowPressData = winterFlowPressData;
			_summerFlowPressData = summerFlowPressData;
			_reserve = reserve;
			_overflow = overflow;
			_coolerType = ductCoolerType;

			_ahuId = ahuID;
			SelectUnitData = new SelectUnitData(ahuID);
			// Copies the lookup's code. If the lookup succeeded this is 0, and a later 156 from
			// the database load can still be recorded.
			ErrorCode = SelectUnitData.ErrorCode;
			// When the unit lookup fails, the database load is skipped. The option fields keep
			// their defaults.
			if (ErrorCode != 0) return;

			// Needs SelectUnitData to be assigned first, since the query parameter comes from
			// SelectUnitData.AhuID.
			GetAhuOptionsAndData();
		}

		#endregion

		#region Unmanaged Code

		#region DLL Imports

		/// <summary>
		/// SetLastError lets a caller read the native error with Marshal.GetLastWin32Error right
		/// after this call. The string is marshalled as a null-terminated ANSI string.
		/// </summary>
		[DllImport("EbmPapstFan.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int SET_XML_PATH_PC([MarshalAs(UnmanagedType.LPStr)] string fanDescription);

		/// <summary>
		/// The buffer pointer is passed by reference in both directions, so the native side can
		/// replace it with a pointer to its output.
		/// </summary>
		[DllImport("EbmPapstFan.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int GET_TECHNICAL_DATA_PC([MarshalAs(UnmanagedType.LPStr)] string fanDescription, [In, Out] ref IntPtr buffer);

		[DllImport("EbmPapstFan.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int GET_CALCULATION_FAN_ALONE_PC([MarshalAs(UnmanagedType.LPStr)] string fanDescription, [In, Out] ref IntPtr buffer);

		[DllImport("EbmPapstFan.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int GET_FAN_CURVE([MarshalAs(UnmanagedType.LPStr)] string InputString, ref string OutputString);

		/// <summary>
		/// Binds the native GET_CALCULATION export under a managed name. The bytes and the two
		/// doubles are passed by reference so the native code can write results back into them.
		/// </summary>
		[DllImport("Heatex32.dll", EntryPoint = "GET_CALCULATION", CallingConvention = CallingConvention.StdCall)]
		public static extern void GET_CALC_HEATEX(ref byte b1, ref byte b2, ref double heatexin, string x, ref byte b3, ref byte b4, ref double heatexout);

		[DllImport("FANselect.dll", EntryPoint = "ZAJsonRequestW", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern IntPtr _ZAJsonRequest([MarshalAs(UnmanagedType.LPWStr)] string req);
		/// <summary>
		/// Calls the wide-character export and turns the returned pointer into a managed UTF-16
		/// string. Marshal.PtrToStringUni returns null if the pointer is zero.
		/// </summary>
		public static string ZAJsonRequest(string req)
		{
			return Marshal.PtrToStringUni(_ZAJsonRequest(req));
		}

		#endregion

		#endregion

		#region Public Methods

		/// <summary>
		/// Only replaces the stored flow and pressure data. The new values take effect on the next
		/// AhuCalculate call, which builds its UnitOperationData from these fields. The unit is not
		/// reloaded.
		/// </summary>
		public void SetFlowPressData(FlowPressData winterFlowPressData, FlowPressData summerFlowPressData)
		{
			_winterFlowPressData = winterFlowPressData;
			_summerFlowPressData = summerFlowPressData;
		}

		/// <summary>
		/// The summer data defaults to null. Each season's block runs only when that season's
		/// FlowPressData reports IsUsed, so a winter-only call never reads the summer temperatures.
		/// </summary>
		public void AhuCalculate(TempHumidData winterTempHumidData, TempHumidData summerTempHumidData = null)
		{
			if (SelectUnitData == null) return;
			// Collects the heat-exchanger result code. It is merged into
			// CalculationUnitData.ErrorCode only inside the winter block.
			int errorCode = 0;
			// These pressure-drop locals are shared by both seasonal blocks. A winter step that
			// does not overwrite one passes the summer value on to the winter fan calculation.
			double ductCoolerAirPressDrop = 0;
			double changeoverDuctAirPressDrop = 0;
			double dxAirPressDrop = 0;
			bool isRhp = ahuType == AhuType.Rhp;
			CalculationUnitData = new CalculationUnitData();
			CalculationUnitData.SetUnitOperationData(new UnitOperationData(_winterFlowPressData, winterTempHumidData, _summerFlowPressData, summerTempHumidData));

			// Reset so the compressor types found by the native heat-exchanger calculation come
			// only from this call. Each season's GetData writes its value back through ref.
			_compressorTypeRHPfromDllWinter = 0;
			_compressorTypeRHPfromDllSummer = 0;
			bool isPreHeaterUsedInWinter = false;

			bool isSummerModeUsed = CalculationUnitData.UnitOperationData.SummerFlowPressData.IsUsed;
			bool isWinterModeUsed = CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed;

			if (isSummerModeUsed)
			{
				CalculationUnitData.SetSummerMode();
				errorCode = CalculationUnitData.SummerHed.GetData(CalculationUnitData.UnitOperationData.SummerFlowPressData,
					CalculationUnitData.UnitOperationData.SummerTempHumidData, _heatExchManufacturer,
					_heatExchCalcString, _heatExchModel, _rotorWave, false, true, false, 0, 0, isRhp,
					SelectUnitData.AhuShortCode, ref _compressorTypeRHPfromDllSummer, _rotorWithPurgeSection,
					_compressorTypeRHP, true);
			}

			if (isWinterModeUsed)
			{
				// The pre-heater counts only when it has power and the outdoor temperature is
				// below PreHeaterData.SetPoint. For example, with power 1.0 and an outdoor
				// temperature 5 degrees under the set point it is used. With power 0 it never is.
				isPreHeaterUsedInWinter = _elPreHeatPower != 0 && CalculationUnitData.UnitOperationData.WinterTempHumidData.OutdoorTemp < PreHeaterData.SetPoint;
				CalculationUnitData.SetWinterMode();

				if (isPreHeaterUsedInWinter)
				{
					CalculationUnitData.WinterPreHeater.GetData(CalculationUnitData.UnitOperationData.WinterFlowPressData,
						CalculationUnitData.UnitOperationData.WinterTempHumidData, _elPreHeatPower);
				}

				// When the pre-heater is used, the heat exchanger gets the pre-heater's outlet
				// temperature and humidity as its input. Otherwise it gets zeros and a false flag.
				errorCode = CalculationUnitData.WinterHed.GetData(CalculationUnitData.UnitOperationData.WinterFlowPressData,
					CalculationUnitData.UnitOperationData.WinterTempHumidData, _heatExchManufacturer, _heatExchCalcString, _heatExchModel,
					_rotorWave, true, true, isPreHeaterUsedInWinter, isPreHeaterUsedInWinter ? CalculationUnitData.WinterPreHeater.OutletTemperature : 0,
					isPreHeaterUsedInWinter ? CalculationUnitData.WinterPreHeater.OutletRelHumidity : 0, isRhp, SelectUnitData.AhuShortCode,
					ref _compressorTypeRHPfromDllWinter, _rotorWithPurgeSection, _compressorTypeRHP, true);
			}


			// Aligns the compressor type for both seasons to the larger one and recalculates the
			// season that had the smaller value. For example, winter 2 and summer 1 sets summer to
			// 2 and reruns the summer heat exchanger. Equal values cause no rerun.
			if (isSummerModeUsed && isWinterModeUsed)
			{
				if (_compressorTypeRHPfromDllWinter > _compressorTypeRHPfromDllSummer)
				{
					_compressorTypeRHPfromDllSummer = _compressorTypeRHPfromDllWinter;
					errorCode = CalculationUnitData.SummerHed.GetData(CalculationUnitData.UnitOperationData.SummerFlowPressData,
						CalculationUnitData.UnitOperationData.SummerTempHumidData, _heatExchManufacturer,
						_heatExchCalcString, _heatExchModel, _rotorWave, false, true, false, 0, 0, isRhp,
						SelectUnitData.AhuShortCode, ref _compressorTypeRHPfromDllSummer, _rotorWithPurgeSection,
						_compressorTypeRHP, true);
				}
				else if (_compressorTypeRHPfromDllSummer > _compressorTypeRHPfromDllWinter)
				{
					_compressorTypeRHPfromDllWinter = _compressorTypeRHPfromDllSummer;
					errorCode = CalculationUnitData.WinterHed.GetData(CalculationUnitData.UnitOperationData.WinterFlowPressData,
						CalculationUnitData.UnitOperationData.WinterTempHumidData, _heatExchManufacturer, _heatExchCalcString, _heatExchModel,
						_rotorWave, true, true, isPreHeaterUsedInWinter, isPreHeaterUsedInWinter ? CalculationUnitData.WinterPreHeater.OutletTemperature : 0,
						isPreHeaterUsedInWinter ? CalculationUnitData.WinterPreHeater.OutletRelHumidity : 0, isRhp, SelectUnitData.AhuShortCode,
						ref _compressorTypeRHPfromDllWinter, _rotorWithPurgeSection, _compressorTypeRHP, true);
				}
			}

			// Set on every call and passed to the Domekt report in GetReport.
			_unitCategory = "UVU";
			if (isRhp)
			{
				// Takes the winter compressor type when winter is used, otherwise the summer one.
				// When both seasons ran, the step above has already made them equal.
				int _compressorTypeRHPfromDllCurrent = isWinterModeUsed ? _compressorTypeRHPfromDllWinter : _compressorTypeRHPfromDllSummer;
				if (_compressorTypeRHPfromDllCurrent == 1)
				{
					// Only for compressor type 1, the first matching size text sets the unit's
					// maximum current, checked in the order 400, 600, 800, 1300. A short code with
					// none of these keeps its database value. The change is made on the shared
					// SelectUnitData object.
					if (SelectUnitData.AhuShortCode.Contains("400"))
					{
						SelectUnitData.AhuGeneralData.MaxCurrent = 6.6;
					}
					else if (SelectUnitData.AhuShortCode.Contains("600"))
					{
						SelectUnitData.AhuGeneralData.MaxCurrent = 9.6;
					}
					else if (SelectUnitData.AhuShortCode.Contains("800"))
					{
						SelectUnitData.AhuGeneralData.MaxCurrent = 14.8;
					}
					else if (SelectUnitData.AhuShortCode.Contains("1300"))
					{
						SelectUnitData.AhuGeneralData.MaxCurrent = 18.2;
					}
				}
			}

			int fanErrorCode;
			if (isSummerModeUsed)
			{
				// The changeover coil runs first, so its air pressure drop is known when it is
				// added to the fan's extra pressure loss below.
				if (CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctChangeoverDHCW)
				{
					CalculationUnitData.SummerDuctChangeoverDHCW.GetData(CalculationUnitData.UnitOperationData.SummerFlowPressData,
						CalculationUnitData.UnitOperationData.SummerTempHumidData, CalculationUnitData.SummerHed,
						_dhcwCalcString, _dhcwModel, false, _dhcwkHW);

					changeoverDuctAirPressDrop = CalculationUnitData.SummerDuctChangeoverDHCW.AirPressDrop;
				}

				// Takes its inlet conditions from the heat exchanger's supply outlet, so the heat
				// exchanger must have run before this.
				CalculationUnitData.SummerHcd.GetData(CalculationUnitData.UnitOperationData.SummerFlowPressData,
					CalculationUnitData.UnitOperationData.SummerTempHumidData, CalculationUnitData.SummerHed.SupplyOutletTemperature,
					CalculationUnitData.SummerHed.SupplyOutletRelHumidity, _elHeatPower, _waterheaterId, _DXid, false, _isChangeOver, _waterheaterCalcString, _dhCode,
					CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctChangeoverDHCW, (int)SelectUnitData.AhuOptionsData.AhuInspSide);

				if (CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed != 0)
				{
					CalculationUnitData.SummerDCWDCF.GetData(CalculationUnitData.UnitOperationData.SummerFlowPressData,
						CalculationUnitData.UnitOperationData.SummerTempHumidData, CalculationUnitData.SummerHed.SupplyOutletTemperature,
						CalculationUnitData.SummerHed.SupplyOutletRelHumidity, _waterCoolerCalcString, _waterCoolerkHW, _waterCoolerModel,
							   CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed, (int)SelectUnitData.AhuOptionsData.AhuInspSide);
				}

				// A positive DX ID enables the DX coil. The electric heater is then recalculated
				// from the DX outlet conditions, so the heating follows the DX coil in the air
				// path.
				if (_DXid > 0)
				{
					CalculationUnitData.SummerDX.GetData(CalculationUnitData.UnitOperationData.SummerFlowPressData,
						CalculationUnitData.UnitOperationData.SummerTempHumidData, CalculationUnitData.SummerHed,
						_dxCalcString, _dxkHW, _dxModel, (int)SelectUnitData.AhuOptionsData.AhuInspSide, false);

					if (_elHeatPower > 0)
					{
						CalculationUnitData.SummerHcd.CalcHCDXEelectric(_elHeatPower, CalculationUnitData.UnitOperationData.SummerFlowPressData,
							CalculationUnitData.UnitOperationData.SummerTempHumidData, CalculationUnitData.SummerDX.OutletTemperature,
							CalculationUnitData.SummerDX.OutletRelHumidity);
					}
				}

				// Read even when the DX step was skipped. It is summed with the changeover drop
				// into one extra pressure argument for the fan.
				dxAirPressDrop = CalculationUnitData.SummerDX.AirPressDrop;

				// Only a nonzero duct-cooler drop is taken. The value stays in the local and is
				// passed to the winter fan calculation as well.
				if (CalculationUnitData.SummerDCWDCF.AirPressDrop != 0)
				{
					ductCoolerAirPressDrop = CalculationUnitData.SummerDCWDCF.AirPressDrop;
				}

				// The fan calculation is the last step that takes air-side inputs, gathering
				// filter, casing, rotor, water, heater and duct-cooler pressure data from the
				// fields loaded by GetAhuOptionsAndData and the steps above.
				fanErrorCode = CalculationUnitData.SummerVd.GetData(CalculationUnitData.UnitOperationData.SummerFlowPressData,
					CalculationUnitData.UnitOperationData.SummerTempHumidData, _fanManufacturer, _fanId, _fanModel, _kFactor, _fanDataPM, _wheelDiameter,
					_fanPolynom, _casingPolynom, _filterClassSupply, _filterClassExhaust, _filterSupplyPolynom, _filterExhaustPolynom, _filterArea, _kWater, ductCoolerAirPressDrop, _kRotor,
					_suppressionElements, SelectUnitData.AhuShortCode, _panelThickness, CalculationUnitData.SummerHed, CalculationUnitData.SummerHcd.AirPressDrop, false, isRhp,
					changeoverDuctAirPressDrop + dxAirPressDrop, 0, 0, SelectUnitData.AhuGeneralData.DuctConnection);

				// The PPU step needs a water heater and a valve type other than 2. It reads from
				// the heater and changeover objects computed above.
				if (_waterheaterId > 0 && CalculationUnitData.UnitOperationData.SummerTempHumidData.PPUvalveType != 2)
				{
					CalculationUnitData.SummerPPU.GetData(CalculationUnitData.SummerHcd, CalculationUnitData.SummerDuctChangeoverDHCW,
						CalculationUnitData.UnitOperationData.SummerTempHumidData, (int)SelectUnitData.AhuOptionsData.AhuInspSide);
				}

				// Math.Max keeps the highest code seen so far, so a nonzero fan code is never
				// lowered by a later zero.
				CalculationUnitData.ErrorCode = Math.Max(CalculationUnitData.ErrorCode, fanErrorCode);
			}

			if (isWinterModeUsed)
			{
				if (CalculationUnitData.UnitOperationData.WinterTempHumidData.DuctChangeoverDHCW)
				{
					CalculationUnitData.WinterDuctChangeoverDHCW.GetData(CalculationUnitData.UnitOperationData.WinterFlowPressData,
						CalculationUnitData.UnitOperationData.WinterTempHumidData, CalculationUnitData.WinterHed,
						_dhcwCalcString, _dhcwModel, true, _dhcwkHW);

					changeoverDuctAirPressDrop = CalculationUnitData.WinterDuctChangeoverDHCW.AirPressDrop;
				}


				CalculationUnitData.WinterHcd.GetData(CalculationUnitData.UnitOperationData.WinterFlowPressData,
					CalculationUnitData.UnitOperationData.WinterTempHumidData, CalculationUnitData.WinterHed.SupplyOutletTemperature,
					CalculationUnitData.WinterHed.SupplyOutletRelHumidity, _elHeatPower, _waterheaterId, _DXid, true, _isChangeOver, _waterheaterCalcString, _dhCode,
					CalculationUnitData.UnitOperationData.WinterTempHumidData.DuctChangeoverDHCW, (int)SelectUnitData.AhuOptionsData.AhuInspSide);

				// Unlike the summer block, winter has no duct-cooler or electric-after-DX step, so
				// ductCoolerAirPressDrop still holds the summer value here, or 0.
				if (_DXid > 0)
				{
					CalculationUnitData.WinterDX.GetData(CalculationUnitData.UnitOperationData.WinterFlowPressData,
						CalculationUnitData.UnitOperationData.WinterTempHumidData, CalculationUnitData.WinterHed,
						_dxCalcString, _dxkHW, _dxModel, (int)SelectUnitData.AhuOptionsData.AhuInspSide, true);
				}

				dxAirPressDrop = CalculationUnitData.WinterDX.AirPressDrop;

				// When summer was used, the summer heat exchanger's RHP supply and exhaust
				// pressure drops are passed to the winter fan. Otherwise zeros are passed.
				fanErrorCode = CalculationUnitData.WinterVd.GetData(CalculationUnitData.UnitOperationData.WinterFlowPressData,
					CalculationUnitData.UnitOperationData.WinterTempHumidData, _fanManufacturer, _fanId, _fanModel, _kFactor, _fanDataPM, _wheelDiameter,
					_fanPolynom, _casingPolynom, _filterClassSupply, _filterClassExhaust, _filterSupplyPolynom, _filterExhaustPolynom, _filterArea, _kWater, ductCoolerAirPressDrop, _kRotor,
					_suppressionElements, SelectUnitData.AhuShortCode, _panelThickness, CalculationUnitData.WinterHed, CalculationUnitData.WinterHcd.AirPressDrop, true, isRhp,
					changeoverDuctAirPressDrop + dxAirPressDrop, isSummerModeUsed ? CalculationUnitData.SummerHed.SupplyAirPressureDropRHP : 0,
					isSummerModeUsed ? CalculationUnitData.SummerHed.ExhaustAirPressureDropRHP : 0, SelectUnitData.AhuGeneralData.DuctConnection);

				if (_waterheaterId > 0 && CalculationUnitData.UnitOperationData.WinterTempHumidData.PPUvalveType != 2)
				{
					CalculationUnitData.WinterPPU.GetData(CalculationUnitData.WinterHcd,
						CalculationUnitData.WinterDuctChangeoverDHCW, CalculationUnitData.UnitOperationData.WinterTempHumidData, (int)SelectUnitData.AhuOptionsData.AhuInspSide);
				}

				// The heat-exchanger code merged here is the last one written. It comes from
				// whichever GetData ran last, including a recalculation after the compressor types
				// were aligned.
				CalculationUnitData.ErrorCode = Math.Max(CalculationUnitData.ErrorCode, errorCode);
				CalculationUnitData.ErrorCode = Math.Max(CalculationUnitData.ErrorCode, fanErrorCode);
			}
		}

		/// <summary>
		/// Builds ReportData from this instance. The report constructors receive this object, so
		/// any state they read has to be in place before GetReport is called.
		/// </summary>
		internal void GetReport(bool oldController)
		{
			if (SelectUnitData == null)
			{
				ReportData = new EuroData();
				return;
			}

			// Stored before the report object is built, so the field already holds the new flag
			// when the report receives this instance.
			_oldController = oldController;

			// The Kompakt class gets only the heat-exchanger data. Every other class gets the
			// Domekt report with the fan, filter, casing and rotor data and the unit category.
			if (SelectUnitData.AhuOptionsData.AhuClass == AhuClass.Kompakt)
			{
				this.ReportData = new KompaktSpecificData(this, _heatExchCalcString, _heatExchManufacturer);
			}
			else
			{
				this.ReportData = new DomektSpecificData(this, _kRotor, _kWater, _filterSupplyPolynom, _filterExhaustPolynom, _casingPolynom, _fanPolynom, _maxFlow, 
					_suppressionElements, _fanManufacturer, _fanId, _fanDataPM, _heatExchManufacturer, _heatExchCalcString, _unitCategory);


			}
		}

		#endregion

		#region Private Methods

		private void GetAhuOptionsAndData()
		{
			// Uses a relative database file name, so the file is looked up relative to the process
			// working directory. The connection string also turns on write-ahead logging.
			using (var con = new SQLiteConnection("data source=Kompakt2.db3;PRAGMA journal_mode=WAL;"))
			{
				con.Open();
				// Builds one row from many tables joined with inner joins on IDs from MainData. If
				// any referenced ID has no row in its table, the query returns nothing and
				// ErrorCode becomes 156.
				string stm = "SELECT SearchAhu.AhuClass, SearchAhu.AhuType, SearchAhu.AhuVersion, SearchAhu.AhuHeater, SearchAhu.AhuInspSide, SearchAhu.AhuMotor, SearchAhu.AhuController, SearchAhu.Bypass3p1, SearchAhu.Market, " +
				             "Performance.MaxFlow, Performance.MaxFlow_islipduko, Performance.CasingPd, MainData.ElHeatPower, MainData.A, MainData.B, MainData.C, MainData.D, MainData.E, MainData.Mass, MainData.Power, " +
				             "MainData.Current, MainData.Dimensions, MainData.Connections, MainData.ElPreHeatPower, MainData.DhcwID, MainData.DxID, Filters.Ftype, Filters.Fsize, Filters.M5Pd, Filters.F7Pd, " +
				             "Fans.Manufacturer AS Fans_Manufacturer, Fans.FanNo, Fans.FanModel, Fans.WheelDiameter, Fans.kFactor, Fans.FanMaxCurve, Fans.PmData, HeatExchangers.Manufacturer AS HE_Manufacturer, " +
				             "HeatExchangers.CalcString AS HE_CalcString, WaterHeaterCooler.CalcString AS WH_CalcString, WaterHeaterCooler.DHcode, " +
				             "WaterHeaterCooler.kHW AS WH_kHW, WaterHeaterCooler.ChangeOver, Filters.FilterArea, MainData.WaterHeatID, HeatExchangers.Model AS HE_Model, SearchAhu.AhuCode, MainData.PanelThickness, MainData.Sketch, " +
				             "dcw1.CalcString AS dcw1_CalcString, dcw1.kHW AS dcw1_kHW, dcw1.Model AS dcw1_Model, dcw2.CalcString AS dcw2_CalcString, dcw2.kHW AS dcw2_kHW, dcw2.Model AS dcw2_Model, " +
				             "dcw3.CalcString AS dcw3_CalcString, dcw3.kHW AS dcw3_kHW, dcw3.Model AS dcw3_Model, dcf1.CalcString AS dcf1_CalcString, dcf1.kHW AS dcf1_kHW, dcf1.Model AS dcf1_Model, " +
				             "dcf2.CalcString AS dcf2_CalcString, dcf2.kHW AS dcf2_kHW, dcf2.Model AS dcf2_Model, dcf3.CalcString AS dcf3_CalcString, dcf3.kHW AS dcf3_kHW, dcf3.Model AS dcf3_Model, " +
				             "DHCW.CalcString AS dhcw_CalcString, DHCW.kHW AS dhcw_kHW, DHCW.Model AS dhcw_Model, DX.CalcString AS dx_CalcString, DX.kHW AS dx_kHW, DX.Model AS dx_Model FROM SearchAhu " +
				             "INNER JOIN Performance ON Performance.ID = SearchAhu.PerformanceID " +
				             "INNER JOIN MainData ON MainData.ID = SearchAhu.ID " +
				             "INNER JOIN Filters ON Filters.ID = MainData.FilterID " +
				             "INNER JOIN Fans ON Fans.ID = MainData.FanID " +
				             "INNER JOIN HeatExchangers ON HeatExchangers.ID = MainData.HeatExchID " +
				             "INNER JOIN WaterHeaterCooler ON WaterHeaterCooler.ID = MainData.WaterHeatID " +
				             "INNER JOIN DCW AS dcw1 ON dcw1.ID = MainData.Dcw1ID " +
				             "INNER JOIN DCW AS dcw2 ON dcw2.ID = MainData.Dcw2ID " +
				             "INNER JOIN DCW AS dcw3 ON dcw3.ID = MainData.Dcw3ID " +
				             "INNER JOIN DCF AS dcf1 ON dcf1.ID = MainData.Dcf1ID " +
				             "INNER JOIN DCF AS dcf2 ON dcf2.ID = MainData.Dcf2ID " +
				             "INNER JOIN DCF AS dcf3 ON dcf3.ID = MainData.Dcf3ID " +
				             "INNER JOIN DHCW ON DHCW.ID = MainData.DhcwID " +
				             "INNER JOIN DX ON DX.ID = MainData.DxID " +
				             "WHERE SearchAhu.ID = @ahuId";

				using (var cmd = new SQLiteCommand(stm, con))
				{
					// Parameter binding passes the unit ID as a value rather than inserting it
					// into the SQL text.
					cmd.Parameters.AddWithValue("@ahuId", this.SelectUnitData.AhuID);
					using (SQLiteDataReader reader = cmd.ExecuteReader())
					{
						// Only the first row is read. Every later step depends on this row.
						if (reader.Read())
						{
							ahuClass = (AhuClass)Convert.ToInt32(reader["AhuClass"]);
							ahuType = (AhuType)Convert.ToInt32(reader["AhuType"]);
							ahuVersion = (AhuVersion)Convert.ToInt32(reader["AhuVersion"]);
							ahuHeater = (AhuHeater)Convert.ToInt32(reader["AhuHeater"]);
							ahuInspSide = (AhuInspSide)Convert.ToInt32(reader["AhuInspSide"]);
							AhuMotor ahuMotor = (AhuMotor)Convert.ToInt32(reader["AhuMotor"]);
							ahuController = (AhuController)Convert.ToInt32(reader["AhuController"]);
							_bypass3p1 = Convert.ToBoolean(reader["Bypass3p1"]);
							_marketId = Convert.ToInt32(reader["Market"]);

							_maxFlow = Convert.ToInt32(reader["MaxFlow"]);
							_maxFlow_islipduko = Convert.ToInt32(reader["MaxFlow_islipduko"]);
							// Commas are turned into the current culture's decimal separator
							// before parsing with that culture. For example, "1,5;2,25" under a
							// culture using '.' becomes "1.5;2.25" and parses to [1.5, 2.25].
							// Under a comma culture the replacement changes nothing.
							string fanPolynom = reader["FanMaxCurve"].ToString().Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
							this._fanPolynom = Array.ConvertAll(fanPolynom.Split(';'), double.Parse);
							string casingPolynom = reader["CasingPd"].ToString().Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
							this._casingPolynom = Array.ConvertAll(casingPolynom.Split(';'), double.Parse);

							// Combines the enum options read here with the rotor and filter
							// choices from the constructor into the unit's option data.
							this.SelectUnitData.SetAhuOptionsData(new AhuOptionsData(ahuClass, ahuType, ahuVersion, ahuHeater, ahuInspSide, ahuMotor, ahuController, _rotorWave, _filterClassSupply, _filterClassExhaust));
							_elHeatPower = Convert.ToDouble(reader["ElHeatPower"]);
							_suppressionElements[0] = reader["A"].ToString();
							_suppressionElements[1] = reader["B"].ToString();
							_suppressionElements[2] = reader["C"].ToString();
							_suppressionElements[3] = reader["D"].ToString();
							_suppressionElements[4] = reader["E"].ToString();
							double unitMass = Convert.ToDouble(reader["Mass"]);
							string elPower = reader["Power"].ToString();
							double elCurrent = Convert.ToDouble(reader["Current"]);
							string dimensions = reader["Dimensions"].ToString();
							string connections = reader["Connections"].ToString();
							_elPreHeatPower = Convert.ToDouble(reader["ElPreHeatPower"]);
							FilterType filterType = (FilterType)Convert.ToInt32(reader["Ftype"]);
							string filterSize = reader["Fsize"].ToString();

							// Each air side picks its pressure-drop polynomial by filter class: M5
							// reads the M5Pd column and any other class reads F7Pd.
							string filterSupplyPolynom = reader[_filterClassSupply == FilterClass.M5 ? "M5Pd" : "F7Pd"].ToString().Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
							this._filterSupplyPolynom = Array.ConvertAll(filterSupplyPolynom.Split(';'), double.Parse);
							string filterExhaustPolynom = reader[_filterClassExhaust == FilterClass.M5 ? "M5Pd" : "F7Pd"].ToString().Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
							this._filterExhaustPolynom = Array.ConvertAll(filterExhaustPolynom.Split(';'), double.Parse);
							// The panel color text depends only on the unit class: Kompakt gets
							// one value and every other class gets the other.
							string panelColor = this.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.Kompakt ? "RAL 7035" : "RAL 9003";

							this._panelThickness = Convert.ToInt32(reader["PanelThickness"]);
							string sketch = reader["Sketch"].ToString();

							// For unit IDs in these fixed inclusive ranges, the sketch code
							// letters are rewritten before the sketch is stored in the general
							// data.
							if (this.SelectUnitData.AhuID >= 429 && this.SelectUnitData.AhuID <= 436 || this.SelectUnitData.AhuID >= 441 && this.SelectUnitData.AhuID <= 468 ||
							    this.SelectUnitData.AhuID >= 473 && this.SelectUnitData.AhuID <= 476 || this.SelectUnitData.AhuID >= 481 && this.SelectUnitData.AhuID <= 486
							    || this.SelectUnitData.AhuID >= 489 && this.SelectUnitData.AhuID <= 512 || this.SelectUnitData.AhuID >= 601 && this.SelectUnitData.AhuID <= 604 ||
							    this.SelectUnitData.AhuID >= 675 && this.SelectUnitData.AhuID <= 682)
							{
								sketch = sketch.Replace("VW", "VE");
								sketch = sketch.Replace("HW", "HE");
								sketch = sketch.Replace("FW", "FE");
							}

							_fanManufacturer = Convert.ToInt32(reader["Fans_Manufacturer"]);
							_fanId = reader["FanNo"].ToString();

							_heatExchManufacturer = Convert.ToInt32(reader["HE_Manufacturer"]);
							_heatExchCalcString = reader["HE_CalcString"].ToString();

							// The rotor factor is computed only for Rego and Rhp types from the
							// rotor wave and heat-exchanger string. All other types get 0.
							if (ahuType == AhuType.Rego || ahuType == AhuType.Rhp)
							{
								_kRotor = KRotorHelper.GetkRotor((int)_rotorWave, _heatExchCalcString);
							}
							else
							{
								_kRotor = 0;
							}

							_waterheaterCalcString = reader["WH_CalcString"].ToString();
							_dhCode = reader["DHcode"].ToString();
							_kWater = Convert.ToDouble(reader["WH_kHW"]);
							_isChangeOver = Convert.ToBoolean(reader["ChangeOver"]);
							_filterArea = Convert.ToDouble(reader["FilterArea"]);
							_waterheaterId = Convert.ToInt32(reader["WaterHeatID"]);

							// The general data takes the panel thickness read from the database at
							// this point. The override further down does not reach this object.
							this.SelectUnitData.SetAhuGeneralData(new AhuGeneralData(panelColor, unitMass, elPower, elCurrent, dimensions, connections, _panelThickness, _filterClassSupply, _filterClassExhaust,
								filterType, filterSize, _filterArea, sketch, _maxFlow_islipduko, _fanId, _fanManufacturer));

							_heatExchModel = reader["HE_Model"].ToString();

							_fanModel = reader["FanModel"].ToString();
							_wheelDiameter = Convert.ToInt32(reader["WheelDiameter"]);
							_kFactor = Convert.ToInt32(reader["kFactor"]);
							_fanDataPM = reader["PmData"].ToString();

							this.SelectUnitData.SetCodes(reader["AhuCode"].ToString());

							// Cooler type 1 fills the three slots from the DCW joins, type 2 from
							// the DCF joins, and any other value clears them to empty strings and
							// zero kHW.
							if (_coolerType == 1)
							{
								_waterCoolerCalcString[0] = reader["dcw1_CalcString"].ToString();
								_waterCoolerkHW[0] = Convert.ToDouble(reader["dcw1_kHW"]);
								_waterCoolerModel[0] = reader["dcw1_Model"].ToString();

								_waterCoolerCalcString[1] = reader["dcw2_CalcString"].ToString();
								_waterCoolerkHW[1] = Convert.ToDouble(reader["dcw2_kHW"]);
								_waterCoolerModel[1] = reader["dcw2_Model"].ToString();

								_waterCoolerCalcString[2] = reader["dcw3_CalcString"].ToString();
								_waterCoolerkHW[2] = Convert.ToDouble(reader["dcw3_kHW"]);
								_waterCoolerModel[2] = reader["dcw3_Model"].ToString();
							}
							else if (_coolerType == 2)
							{
								_waterCoolerCalcString[0] = reader["dcf1_CalcString"].ToString();
								_waterCoolerkHW[0] = Convert.ToDouble(reader["dcf1_kHW"]);
								_waterCoolerModel[0] = reader["dcf1_Model"].ToString();

								_waterCoolerCalcString[1] = reader["dcf2_CalcString"].ToString();
								_waterCoolerkHW[1] = Convert.ToDouble(reader["dcf2_kHW"]);
								_waterCoolerModel[1] = reader["dcf2_Model"].ToString();

								_waterCoolerCalcString[2] = reader["dcf3_CalcString"].ToString();
								_waterCoolerkHW[2] = Convert.ToDouble(reader["dcf3_kHW"]);
								_waterCoolerModel[2] = reader["dcf3_Model"].ToString();
							}
							else
							{
								_waterCoolerCalcString[0] = String.Empty;
								_waterCoolerkHW[0] = 0;
								_waterCoolerModel[0] = String.Empty;

								_waterCoolerCalcString[1] = String.Empty;
								_waterCoolerkHW[1] = 0;
								_waterCoolerModel[1] = String.Empty;

								_waterCoolerCalcString[2] = String.Empty;
								_waterCoolerkHW[2] = 0;
								_waterCoolerModel[2] = String.Empty;
							}

							_dhcwCalcString = reader["dhcw_CalcString"].ToString();
							_dhcwkHW = Convert.ToDouble(reader["dhcw_kHW"]);
							_dhcwModel = reader["dhcw_Model"].ToString();
							// The DHCW and DX IDs are stored. A positive DX ID is what turns on
							// the DX steps in AhuCalculate.
							_DHCWid = Convert.ToInt32(reader["DhcwID"]);

							_dxCalcString = reader["dx_CalcString"].ToString();
							_dxkHW = Convert.ToDouble(reader["dx_kHW"]);
							_dxModel = reader["dx_Model"].ToString();
							_DXid = Convert.ToInt32(reader["DxID"]);

							// Overrides the thickness used later by the fan calculations when the
							// short code contains this text. The value already passed into
							// AhuGeneralData stays as it was.
							if (this.SelectUnitData.AhuShortCode.Contains("Domekt R 240 F"))
							{
								this._panelThickness = 45;
							}
						}
						else
						{
							// Marks a unit whose ID has no complete joined row. The remaining
							// fields keep their defaults.
							ErrorCode = 156;
							return;
						}
					}
				}
			}
		}

		#endregion

		#region Copy Methods

		/// <summary>
		/// Because SelectUnitData is shared, changes made through it by AhuCalculate, such as
		/// MaxCurrent, appear in both copies. AhuCalculate on one copy replaces only that copy's
		/// CalculationUnitData reference.
		/// </summary>
		public ObrobexAhu Clone()
		{
			// This is a shallow copy. Arrays and data objects are shared with the original.
			return (ObrobexAhu)this.MemberwiseClone();
		}

		/// <summary>
		/// Runs the full constructor, including a new database lookup. The initializer then points
		/// the copy's CalculationUnitData, ReportData and SelectUnitData at the original's objects.
		/// ErrorCode only takes the original's value if the copy's lookup left it at 0. SearchData
		/// is not set and stays null.
		/// </summary>
		public ObrobexAhu DeepCopy1()
		{
			// The constructor call passes this unit's rotor wave, purge section, compressor type
			// and ID, so the copy's option values stay the same and the lookup reloads this unit
			// before the initializer replaces SelectUnitData.
			return new ObrobexAhu(_winterFlowPressData, _summerFlowPressData, _reserve, _overflow, _rotorWave, _rotorWithPurgeSection, _compressorTypeRHP, _filterClassSupply, _filterClassExhaust, _ahuId, _coolerType)
			{
				CalculationUnitData = CalculationUnitData,
				ErrorCode = ErrorCode,
				ReportData = ReportData,
				SelectUnitData = SelectUnitData
			};
		}

		/// <summary>
		/// Serializes to an in-memory stream and reads the result back. The copy is built with the
		/// parameterless constructor, so no database lookup runs.
		/// </summary>
		public ObrobexAhu DeepCopy2()
		{
			using (var memoryStream = new System.IO.MemoryStream())
			{
				// XmlSerializer copies only public read/write state. Private fields and
				// properties with private setters are not carried into the copy.
				var xmlSerializer = new System.Xml.Serialization.XmlSerializer(this.GetType());
				xmlSerializer.Serialize(memoryStream, this);
				// Writing leaves the stream position at the end. The stream is rewound so
				// Deserialize reads from the first byte.
				memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

				return (ObrobexAhu)xmlSerializer.Deserialize(memoryStream);
			}
		}

		#endregion

	}
}
