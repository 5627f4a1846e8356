namespace CommonControls.Properties {
    
    /// <summary>
    ///   検索された教示，属性名等のリソースの文字列を検索するための厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して .resx ファイルから自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static object resourceManLock;

        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        public static object InternalSyncObject {
            get {
                if (object.ReferenceEquals(resourceManLock,null)) {
                    object tmp = new object();
                    System.Threading.Interlocked.CompareExchange(ref resourceManLock, tmp, null);
                }
                return resourceManLock;
            }
        }

        /// <summary>
        ///   このクラスによって使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    lock(InternalSyncObject){
                        if (object.ReferenceEquals(resourceMan, null)) {
                            System.Threading.Interlocked.Exchange(ref resourceMan, new global::System.Resources.ResourceManager("CommonControls.Properties.Resource", typeof(Resource).Assembly));
                        }
                    }
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }

        /// <summary>
        ///   4 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Apr {
            get {
                return ((string)(ResourceManager.GetString("Apr", _resourceCulture)));
            }
        }

        /// <summary>
        ///   8 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Aug {
            get {
                return ((string)(ResourceManager.GetString("Aug", _resourceCulture)));
            }
        }

        /// <summary>
        ///   2015057580 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string CondensationsEx1 {
            get {
                return ((string)(ResourceManager.GetString("CondensationsEx1", _resourceCulture)));
            }
        }

        /// <summary>
        ///   2015057580,I の 
        ///凝結「リンク速度」属性をリンク局単位に修正します。
        ///単位が分→秒になり、値が 60 倍になります。類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string CondensationsEx2 {
            get {
                return ((string)(ResourceManager.GetString("CondensationsEx2", _resourceCulture)));
            }
        }

        /// <summary>
        ///   2015057580,II の 
        ///凝結「通信距離」属性にデータベース値を変換する式を設定します。
        ///
        ///1-as_any(as_number(value,ゼロ記号),ハイフン)類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string CondensationsEx3 {
            get {
                return ((string)(ResourceManager.GetString("CondensationsEx3", _resourceCulture)));
            }
        }

        /// <summary>
        ///   12 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Dec {
            get {
                return ((string)(ResourceManager.GetString("Dec", _resourceCulture)));
            }
        }

        /// <summary>
        ///   例) に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Exception {
            get {
                return ((string)(ResourceManager.GetString("Exception", _resourceCulture)));
            }
        }

        /// <summary>
        ///   指定の値はデータベースに存在しません。OIDは{0}です。類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Exception1 {
            get {
                return ((string)(ResourceManager.GetString("Exception1", _resourceCulture)));
            }
        }

        /// <summary>
        ///   指定の値はデータベースに存在しません。OIDはUnknownです。類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Exception2 {
            get {
                return ((string)(ResourceManager.GetString("Exception2", _resourceCulture)));
            }
        }

        /// <summary>
        ///   2 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Feb {
            get {
                return ((string)(ResourceManager.GetString("Feb", _resourceCulture)));
            }
        }

        /// <summary>
        ///   1 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Jan {
            get {
                return ((string)(ResourceManager.GetString("Jan", _resourceCulture)));
            }
        }

        /// <summary>
        ///   "結合レベル" に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string JointLayer {
            get {
                return ((string)(ResourceManager.GetString("JointLayer", _resourceCulture)));
            }
        }

        /// <summary>
        ///   7 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Jul {
            get {
                return ((string)(ResourceManager.GetString("Jul", _resourceCulture)));
            }
        }

        /// <summary>
        ///   6 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Jun {
            get {
                return ((string)(ResourceManager.GetString("Jun", _resourceCulture)));
            }
        }

        /// <summary>
        ///   3 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Mar {
            get {
                return ((string)(ResourceManager.GetString("Mar", _resourceCulture)));
            }
        }

        /// <summary>
        ///   5 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string May {
            get {
                return ((string)(ResourceManager.GetString("May", _resourceCulture)));
            }
        }

        /// <summary>
        ///   11 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Nov {
            get {
                return ((string)(ResourceManager.GetString("Nov", _resourceCulture)));
            }
        }

        /// <summary>
        ///   10 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Oct {
            get {
                return ((string)(ResourceManager.GetString("Oct", _resourceCulture)));
            }
        }

        /// <summary>
        ///   9 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Sep {
            get {
                return ((string)(ResourceManager.GetString("Sep", _resourceCulture)));
            }
        }

        public static string UIAddEditDBClose {
            get {
                return ResourceManager.GetString("UIAddEditDBClose", _resourceCulture);
            }
        }

        public static string UIAddEditDBOk {
            get {
                return ((string)(ResourceManager.GetString("UIAddEditDBOk", _resourceCulture)));
            }
        }

        /// <summary>
        ///   外部レイヤ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string UIResultGridLayerExternal {
            get {
                return ResourceManager.GetString("UIResultGridLayerExternal", _resourceCulture);
            }
        }

        /// <summary>
        ///   内部レイヤ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string UIResultGridLayerInternal {
            get {
                return ((string)(ResourceManager.GetString("UIResultGridLayerInternal", _resourceCulture)));
            }
        }
        
        /// <summary>
        ///   4 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string AprFormat() {
            return ((string)(Apr));
        }

        /// <summary>
        ///   8 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string AugFormat() {
            return ((string)(Aug));
        }

        /// <summary>
        ///   2015057580 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string CondensationsEx1Format() {
            return ((string)(CondensationsEx1));
        }

        /// <summary>
        ///   2015057580,I の 
        ///凝結「リンク速度」属性をリンク局単位に修正します。
        ///単位が分→秒になり、値が 60 倍になります。類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string CondensationsEx2Format() {
            return ((string)(CondensationsEx2));
        }

        /// <summary>
        ///   2015057580,II の 
        ///凝結「通信距離」属性にデータベース値を変換する式を設定します。
        ///
        ///1-as_any(as_number(value,ゼロ記号),ハイフン)類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string CondensationsEx3Format() {
            return ((string)(CondensationsEx3));
        }

        /// <summary>
        ///   12 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string DecFormat() {
            return ((string)(Dec));
        }

        /// <summary>
        ///   例) に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string ExceptionFormat() {
            return ((string)(Exception));
        }

        /// <summary>
        ///   指定の値はデータベースに存在しません。OIDは{0}です。類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Exception1Format(object arg0) {
            return string.Format(_resourceCulture, Exception1, arg0);
        }

        /// <summary>
        ///   指定の値はデータベースに存在しません。OIDはUnknownです。類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Exception2Format() {
            return ((string)(Exception2));
        }

        /// <summary>
        ///   2 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string FebFormat() {
            return ((string)(Feb));
        }

        /// <summary>
        ///   1 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string JanFormat() {
            return ((string)(Jan));
        }

        /// <summary>
        ///   "結合レベル" に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string JointLayerFormat() {
            return ((string)(JointLayer));
        }

        /// <summary>
        ///   7 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string JulFormat() {
            return ((string)(Jul));
        }

        /// <summary>
        ///   6 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string JunFormat() {
            return ((string)(Jun));
        }

        /// <summary>
        ///   3 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MarFormat() {
            return ((string)(Mar));
        }

        /// <summary>
        ///   5 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MayFormat() {
            return ((string)(May));
        }

        /// <summary>
        ///   11 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string NovFormat() {
            return ((string)(Nov));
        }

        /// <summary>
        ///   10 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string OctFormat() {
            return ((string)(Oct));
        }

        /// <summary>
        ///   9 月 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string SepFormat() {
            return ((string)(Sep));
        }

        public static string UIAddEditDBCloseFormat() {
            return ((string)(UIAddEditDBClose));
        }

        public static string UIAddEditDBOkFormat() {
            return ((string)(UIAddEditDBOk));
        }

        /// <summary>
        ///   外部レイヤ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string UIResultGridLayerExternalFormat() {
            return ((string)(UIResultGridLayerExternal));
        }

        /// <summary>
        ///   内部レイヤ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string UIResultGridLayerInternalFormat() {
            return ((string)(UIResultGridLayerInternal));
        }
    }
}
