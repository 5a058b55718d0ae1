/*
 * Builds a product-data record for a selected unit from a loaded unit object. It copies the short
 * code, derives typology, drive type and leakage limits from the unit's options, and assembles the
 * full order code through SearchAhu.SetNewCode. All the work happens in the constructor. Every
 * value is fixed afterwards except AhuCode and ErrorCode, which have public setters.
 */
namespace AKompakt.Structures
{
    using AKompakt.Classes;
    using AKompakt.Enums;
    using Newtonsoft.Json;

    public class EuroData
    {
        /// <summary>
        /// Set only by the unit-taking constructor; the empty constructor leaves it null.
        /// </summary>
        private ObrobexAhu _ahu;
        
        [JsonProperty("Trademark")]
        public string Trademark { get; private set; }

        [JsonProperty("AhuShortCode")]
        public string AhuShortCode { get; private set; }

        /// <summary>
        /// Unlike the other properties, AhuCode and ErrorCode can be set by callers after
        /// construction, for example to replace the built code or record an error.
        /// </summary>
        [JsonProperty("AhuCode")]
        public string AhuCode { get; set; }

        [JsonProperty("Typology")]
        public Typology Typology { get; private set; }

        [JsonProperty("DriveType")]
        public DriveType DriveType { get; private set; }

        [JsonProperty("MaxInternalLeakage")]
        public double MaxInternalLeakage { get; private set; }

        [JsonProperty("MaxExternalLeakage")]
        public double MaxExternalLeakage { get; private set; }

        [JsonProperty("FilterWarning")]
        public string FilterWarning { get; private set; }

        [JsonProperty("InternetAddress")]
        public string InternetAddress { get; private set; }

        [JsonProperty("ErrorCode")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Leaves every string null, every number 0, every enum at its zero value and _ahu null.
        /// </summary>
        public EuroData()
        {
        }

        /// <summary>
        /// ahu.SelectUnitData and its AhuOptionsData must already be set, since the derived fields
        /// dereference them without null checks. AhuShortCode is assigned before the code is built
        /// because SetNewCode takes it as an argument, while the other code parts come from the
        /// unit's own fields rather than from AhuOptionsData.
        /// </summary>
        public EuroData(ObrobexAhu ahu)
        {
            _ahu = ahu;
            Trademark = "Obrobex";
            AhuShortCode = _ahu.SelectUnitData.AhuShortCode;
            // Example: AhuType Otk gives Typology.Ahu, and any other type, such as Rego, gives
            // Typology.Total.
            Typology = _ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Otk ? Typology.Ahu : Typology.Total;
            // Only the Ec motor maps to VariableSpeed; every other motor value gives Constant.
            DriveType = _ahu.SelectUnitData.AhuOptionsData.AhuMotor == AhuMotor.Ec ? DriveType.VariableSpeed : DriveType.Constant;
            // The Rego and Rhp types get a 2.5 internal leakage limit and all other types 1.5,
            // while the external limit is 1.5 for every type.
            MaxInternalLeakage = (_ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rego || _ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rhp) ? 2.5 : 1.5;
            MaxExternalLeakage = 1.5;
            // The same fixed English text is used for every unit, whatever its filter classes.
            FilterWarning = "When filter gets dirty, the unit control panel notifies the user about the need to change it. Dirty filters cause increased energy consumption, which decreases performance and energy efficiency of the unit, so it is very important to change the filters regularly.";
            InternetAddress = "www.obrobex.com";
            // The cooler code is checked in order: the unit's cooler type 1 gives 1, type 2 gives 3,
            // otherwise the summer DuctChangeoverDHCW flag gives 2, and if none match it stays 0.
            int coolerType = 0;
            if (_ahu._coolerType == 1)
            {
                coolerType = 1;
            }
            else if (_ahu._coolerType == 2)
            {
                coolerType = 3;
            }
            else if (_ahu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctChangeoverDHCW)
            {
                coolerType = 2;
            }

            // The order code mixes this unit's short code and ID with its loaded options. The compressor type
            // comes from the winter data when winter flow is in use, otherwise from summer.
            AhuCode = SearchAhu.SetNewCode(
                ahu.SelectUnitData.AhuID,
                AhuShortCode,
                _ahu._rotorWave,
                _ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed ? _ahu._compressorTypeRHPfromDllWinter : _ahu._compressorTypeRHPfromDllSummer,
                _ahu.ahuType,
                _ahu.ahuClass,
                _ahu._filterClassSupply,
                _ahu._filterClassExhaust,
                _ahu.ahuVersion,
                _ahu.ahuHeater,
                _ahu.ahuInspSide,
                _ahu.ahuController,
                _ahu._elHeatPower,
                _ahu._elPreHeatPower,
                _ahu._dhCode,
                _ahu._isChangeOver,
                coolerType,
                _ahu._bypass3p1,
                _ahu._marketId);
        }
    }
}
