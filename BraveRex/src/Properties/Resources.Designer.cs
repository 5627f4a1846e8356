namespace BraveRex.Properties {
    using System;


    /// <summary>
    /// The texts of BraveRex (Resources.resx), by key.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BraveRex.Properties.Resources", typeof(Resources).Assembly);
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

        public static string AllFilesTypeName {
            get {
                return ResourceManager.GetString("AllFilesTypeName", resourceCulture);
            }
        }

        public static string AllSupportedImages {
            get {
                return ResourceManager.GetString("AllSupportedImages", resourceCulture);
            }
        }

        public static string AnotherIssueAlreadyExists {
            get {
                return ResourceManager.GetString("AnotherIssueAlreadyExists", resourceCulture);
            }
        }

        public static string Belgium {
            get {
                return ResourceManager.GetString("Belgium", resourceCulture);
            }
        }

        public static string Bulgarian {
            get {
                return ResourceManager.GetString("Bulgarian", resourceCulture);
            }
        }

        public static string CEN {
            get {
                return ResourceManager.GetString("CEN", resourceCulture);
            }
        }

        public static string CantLoadAnotherApp {
            get {
                return ResourceManager.GetString("CantLoadAnotherApp", resourceCulture);
            }
        }

        public static string CantLoadFutureVersion {
            get {
                return ResourceManager.GetString("CantLoadFutureVersion", resourceCulture);
            }
        }

        public static string CantReadFrom {
            get {
                return ResourceManager.GetString("CantReadFrom", resourceCulture);
            }
        }

        public static string CantWriteTo {
            get {
                return ResourceManager.GetString("CantWriteTo", resourceCulture);
            }
        }

        public static string Danish {
            get {
                return ResourceManager.GetString("Danish", resourceCulture);
            }
        }

        public static string DescriptionColumn {
            get {
                return ResourceManager.GetString("DescriptionColumn", resourceCulture);
            }
        }

        public static string Duplication {
            get {
                return ResourceManager.GetString("Duplication", resourceCulture);
            }
        }

        public static string EnterDifferentName {
            get {
                return ResourceManager.GetString("EnterDifferentName", resourceCulture);
            }
        }

        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string FileAlreadyInUse {
            get {
                return ResourceManager.GetString("FileAlreadyInUse", resourceCulture);
            }
        }

        public static string Finnish {
            get {
                return ResourceManager.GetString("Finnish", resourceCulture);
            }
        }

        public static string Footer {
            get {
                return ResourceManager.GetString("Footer", resourceCulture);
            }
        }

        public static string French {
            get {
                return ResourceManager.GetString("French", resourceCulture);
            }
        }

        public static string German {
            get {
                return ResourceManager.GetString("German", resourceCulture);
            }
        }

        public static string Header {
            get {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }

        public static string ImageStoreError {
            get {
                return ResourceManager.GetString("ImageStoreError", resourceCulture);
            }
        }

        public static string IssueAlreadyExists {
            get {
                return ResourceManager.GetString("IssueAlreadyExists", resourceCulture);
            }
        }

        public static string Italy {
            get {
                return ResourceManager.GetString("Italy", resourceCulture);
            }
        }

        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }

        public static string MaterialCantBeRemoved {
            get {
                return ResourceManager.GetString("MaterialCantBeRemoved", resourceCulture);
            }
        }

        public static string MaterialExist {
            get {
                return ResourceManager.GetString("MaterialExist", resourceCulture);
            }
        }

        public static string MaterialIsInUse {
            get {
                return ResourceManager.GetString("MaterialIsInUse", resourceCulture);
            }
        }

        public static string MaterialIsLast {
            get {
                return ResourceManager.GetString("MaterialIsLast", resourceCulture);
            }
        }

        public static string MaterialOverwrite {
            get {
                return ResourceManager.GetString("MaterialOverwrite", resourceCulture);
            }
        }

        public static string MaterialSummaryFormat {
            get {
                return ResourceManager.GetString("MaterialSummaryFormat", resourceCulture);
            }
        }

        public static string MaterialSummaryMultiFormat {
            get {
                return ResourceManager.GetString("MaterialSummaryMultiFormat", resourceCulture);
            }
        }

        public static string MaterialTableSqlite {
            get {
                return ResourceManager.GetString("MaterialTableSqlite", resourceCulture);
            }
        }

        public static string MaterialsAreInUse {
            get {
                return ResourceManager.GetString("MaterialsAreInUse", resourceCulture);
            }
        }

        public static string Middle {
            get {
                return ResourceManager.GetString("Middle", resourceCulture);
            }
        }

        public static string NoLocDef {
            get {
                return ResourceManager.GetString("NoLocDef", resourceCulture);
            }
        }

        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }

        public static string NotSupported {
            get {
                return ResourceManager.GetString("NotSupported", resourceCulture);
            }
        }

        public static string Polish {
            get {
                return ResourceManager.GetString("Polish", resourceCulture);
            }
        }

        public static string Portuguese {
            get {
                return ResourceManager.GetString("Portuguese", resourceCulture);
            }
        }

        public static string ProfileCantBeRemoved {
            get {
                return ResourceManager.GetString("ProfileCantBeRemoved", resourceCulture);
            }
        }

        public static string ProfileExist {
            get {
                return ResourceManager.GetString("ProfileExist", resourceCulture);
            }
        }

        public static string ProfileIsInUse {
            get {
                return ResourceManager.GetString("ProfileIsInUse", resourceCulture);
            }
        }

        public static string ProfileIsLast {
            get {
                return ResourceManager.GetString("ProfileIsLast", resourceCulture);
            }
        }

        public static string ProfileOverwrite {
            get {
                return ResourceManager.GetString("ProfileOverwrite", resourceCulture);
            }
        }

        public static string ProfilesAreInUse {
            get {
                return ResourceManager.GetString("ProfilesAreInUse", resourceCulture);
            }
        }

        public static string ProjectOpening {
            get {
                return ResourceManager.GetString("ProjectOpening", resourceCulture);
            }
        }

        public static string ProjectSaving {
            get {
                return ResourceManager.GetString("ProjectSaving", resourceCulture);
            }
        }

        public static string ProjectWasModified {
            get {
                return ResourceManager.GetString("ProjectWasModified", resourceCulture);
            }
        }

        public static string RemoveIssue {
            get {
                return ResourceManager.GetString("RemoveIssue", resourceCulture);
            }
        }

        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }

        public static string Romanian {
            get {
                return ResourceManager.GetString("Romanian", resourceCulture);
            }
        }

        public static string SaveAsDOC {
            get {
                return ResourceManager.GetString("SaveAsDOC", resourceCulture);
            }
        }

        public static string SaveAsPDF {
            get {
                return ResourceManager.GetString("SaveAsPDF", resourceCulture);
            }
        }

        public static string SavePDFError {
            get {
                return ResourceManager.GetString("SavePDFError", resourceCulture);
            }
        }

        public static string Spanish {
            get {
                return ResourceManager.GetString("Spanish", resourceCulture);
            }
        }

        public static string SureToRemoveIssue {
            get {
                return ResourceManager.GetString("SureToRemoveIssue", resourceCulture);
            }
        }

        public static string Swedish {
            get {
                return ResourceManager.GetString("Swedish", resourceCulture);
            }
        }

        public static string TrialVersion {
            get {
                return ResourceManager.GetString("TrialVersion", resourceCulture);
            }
        }

        public static string UnitedKingdom {
            get {
                return ResourceManager.GetString("UnitedKingdom", resourceCulture);
            }
        }

        public static string UserDefined {
            get {
                return ResourceManager.GetString("UserDefined", resourceCulture);
            }
        }

        public static string UserDefinedMaterial {
            get {
                return ResourceManager.GetString("UserDefinedMaterial", resourceCulture);
            }
        }

        public static string UserMaterialRemove {
            get {
                return ResourceManager.GetString("UserMaterialRemove", resourceCulture);
            }
        }

        public static string WantToSaveChanges {
            get {
                return ResourceManager.GetString("WantToSaveChanges", resourceCulture);
            }
        }
    }
}
