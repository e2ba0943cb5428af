/*
 * Names the three annotation scopes: clear, global and local.
 */
namespace Miratia.WISCE.ClangParseInfo
{
    public enum AnnotationType
    {
        Clear = 0,
        Global = 1,
        Local = 2
    };
}
