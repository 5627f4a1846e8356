/*
 * Lists the two script languages, CSharp and VBNet, implicitly valued 0 and 1.
 */
namespace CommonControls.ScriptEngine
{
    public enum CodeLanguage
    {
        CSharp,
        VBNet
    }
}
