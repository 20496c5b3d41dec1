// Stand-in for the ArabicSupport (ArabicFixer) package: the game only imports the namespace and uses
// nothing from it, so it holds just this placeholder, which lets the namespace exist.
namespace ArabicSupport
{
    internal static class Placeholder
    {
    }
}
