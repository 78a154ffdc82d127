// Stand-in for the Arabic Support plug-in: the game's scripts import its namespaces Arabic and
// ArabicSupport and use nothing of them. A namespace needs a type to be importable, so each holds
// one empty internal marker.
namespace Arabic
{
    internal static class NamespaceMarker
    {
    }
}

namespace ArabicSupport
{
    internal static class NamespaceMarker
    {
    }
}
