/*
 * Internal list of compressor makers, numbered from zero in declared order.
 */
namespace QuavaVio {
    internal enum CompressorManufacturer {
        Gmcc,
        Sci,
        Hitachi,
        Highly,
    }
}
