using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
namespace BraveRex.ViewerDV2.Properties {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources {
        private static ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources() { }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BraveRex.ViewerDV2.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        public static string cm {
            get {
                return ResourceManager.GetString("cm", resourceCulture);
            }
        }
        public static string GridlineEvery {
            get {
                return ResourceManager.GetString("GridlineEvery", resourceCulture);
            }
        }
        public static string RodsPointAddTool {
            get {
                return ResourceManager.GetString("RodsPointAddTool", resourceCulture);
            }
        }
        public static string RodsPointAddToolTip {
            get {
                return ResourceManager.GetString("RodsPointAddToolTip", resourceCulture);
            }
        }
        public static string SectionPointAddTool {
            get {
                return ResourceManager.GetString("SectionPointAddTool", resourceCulture);
            }
        }
        public static string SectionPointAddToolTip {
            get {
                return ResourceManager.GetString("SectionPointAddToolTip", resourceCulture);
            }
        }
        public static string SelectionTool {
            get {
                return ResourceManager.GetString("SelectionTool", resourceCulture);
            }
        }
        public static string SelectionToolTip {
            get {
                return ResourceManager.GetString("SelectionToolTip", resourceCulture);
            }
        }
        public static string SnapToGrid {
            get {
                return ResourceManager.GetString("SnapToGrid", resourceCulture);
            }
        }
        public static string ViewportMoveTool {
            get {
                return ResourceManager.GetString("ViewportMoveTool", resourceCulture);
            }
        }
        public static string ViewportMoveToolTip {
            get {
                return ResourceManager.GetString("ViewportMoveToolTip", resourceCulture);
            }
        }
    }
}
