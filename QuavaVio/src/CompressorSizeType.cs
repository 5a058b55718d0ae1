/*
 * Internal choice between two compressor size kinds. Default is zero, so it is what an unset field
 * holds.
 */
namespace QuavaVio {
    internal enum CompressorSizeType {
        Default,
        Additional,
    }
}
