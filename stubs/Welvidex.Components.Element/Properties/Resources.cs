// Plain stand-in for the element-component library's resources: the keys of the section pictures.
namespace Welvidex.Components.Element.Properties
{
    public static class Resources
    {
        public static string PNG_Element_C_P_Picture { get { return "PNG_Element_C_P_Picture"; } }
        public static string PNG_Element_C_En_L_Picture { get { return "PNG_Element_C_En_L_Picture"; } }
        public static string PNG_Element_C_T_Picture { get { return "PNG_Element_C_T_Picture"; } }
        public static string PNG_Element_C_H_Picture { get { return "PNG_Element_C_H_Picture"; } }
        public static string PNG_Element_C_C_Picture { get { return "PNG_Element_C_C_Picture"; } }
        public static string PNG_Element_C_U_Picture { get { return "PNG_Element_C_U_Picture"; } }
        public static string PNG_Element_C_S_Picture { get { return "PNG_Element_C_S_Picture"; } }
        public static string tileStyleKey { get { return "tileStyleKey"; } }
    }
}
