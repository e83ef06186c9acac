// Stand-in for the Odin Inspector editor extension (not available here): the game only names its
// namespace in a using directive, and a namespace exists for the compiler only when it holds a type.
namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Holds the namespace; nothing uses it.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}
