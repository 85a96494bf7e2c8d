// Stand-in for the Full Inspector plug-in: the game only imports its namespace and uses nothing in
// it; this empty type of our own makes the namespace exist.
namespace FullInspector
{
    static class NamespacePlaceholder { }
}
