// HeaterCoolerData imports the namespaces LibInterface and LibInterface.Translate and logs through Log:
// the namespaces are declared here (empty, so other assemblies see nothing of them) and Log forwards to
// the library's logger, AKompakt.LibInterface.Log.
namespace LibInterface
{
}

namespace LibInterface.Translate
{
}

namespace AKompakt.Classes
{
    internal static class Log
    {
        internal static void Info(object message)
        {
            AKompakt.LibInterface.Log.Info(message);
        }

        internal static void Error(object message)
        {
            AKompakt.LibInterface.Log.Error(message);
        }
    }
}
