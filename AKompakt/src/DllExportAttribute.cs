// Stand-in for the DllExport attribute of the IL-rewriting export tool (not to be had): it only marks
// the two native entry points; no native export is produced from it.
namespace System.Runtime.InteropServices
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    internal sealed class DllExportAttribute : Attribute
    {
        public DllExportAttribute(string exportName, CallingConvention callingConvention)
        {
            ExportName = exportName;
            CallingConvention = callingConvention;
        }

        public string ExportName { get; }

        public CallingConvention CallingConvention { get; }
    }
}
