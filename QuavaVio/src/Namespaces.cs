// HeatPumpUnitDomekt imports these namespaces; nothing it uses is declared in them.
namespace QuavaVio.Compressor { }
namespace QuavaVio.Exchangers { }
namespace QuavaVio.HeatPumps { }
