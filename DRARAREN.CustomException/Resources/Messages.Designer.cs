namespace DRARAREN.CustomException.Resources {
    /// <summary>
    ///   リソースのローカライズなどに使用する、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DRARAREN.CustomException.Resources.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをすべてのリソース参照に対してオーバーライドします。
        ///   このプロパティは、このクラスに属しているすべてのリソース参照に対して、厳密に型指定されたリソース クラス
        ///   によって実行されることを通じて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AS_AD_001 {
            get {
                return ResourceManager.GetString("AS_AD_001", resourceCulture);
            }
        }
        
        internal static string AS_AD_002 {
            get {
                return ResourceManager.GetString("AS_AD_002", resourceCulture);
            }
        }
        
        internal static string AS_AD_007 {
            get {
                return ResourceManager.GetString("AS_AD_007", resourceCulture);
            }
        }
        
        internal static string AS_AD_009 {
            get {
                return ResourceManager.GetString("AS_AD_009", resourceCulture);
            }
        }
        
        internal static string AS_AD_010 {
            get {
                return ResourceManager.GetString("AS_AD_010", resourceCulture);
            }
        }
        
        internal static string AS_AD_011 {
            get {
                return ResourceManager.GetString("AS_AD_011", resourceCulture);
            }
        }
        
        internal static string AS_CP_001 {
            get {
                return ResourceManager.GetString("AS_CP_001", resourceCulture);
            }
        }
        
        internal static string AS_CP_002 {
            get {
                return ResourceManager.GetString("AS_CP_002", resourceCulture);
            }
        }
        
        internal static string AS_CP_003 {
            get {
                return ResourceManager.GetString("AS_CP_003", resourceCulture);
            }
        }
        
        internal static string AS_CP_004 {
            get {
                return ResourceManager.GetString("AS_CP_004", resourceCulture);
            }
        }
        
        internal static string AS_CP_005 {
            get {
                return ResourceManager.GetString("AS_CP_005", resourceCulture);
            }
        }
        
        internal static string AS_CP_006 {
            get {
                return ResourceManager.GetString("AS_CP_006", resourceCulture);
            }
        }
        
        internal static string AS_CP_007 {
            get {
                return ResourceManager.GetString("AS_CP_007", resourceCulture);
            }
        }
        
        internal static string AS_CP_008 {
            get {
                return ResourceManager.GetString("AS_CP_008", resourceCulture);
            }
        }
        
        internal static string AS_CP_009 {
            get {
                return ResourceManager.GetString("AS_CP_009", resourceCulture);
            }
        }
        
        internal static string AS_CP_010 {
            get {
                return ResourceManager.GetString("AS_CP_010", resourceCulture);
            }
        }
        
        internal static string AS_CP_011 {
            get {
                return ResourceManager.GetString("AS_CP_011", resourceCulture);
            }
        }
        
        internal static string AS_CP_012 {
            get {
                return ResourceManager.GetString("AS_CP_012", resourceCulture);
            }
        }
        
        internal static string AS_CP_013 {
            get {
                return ResourceManager.GetString("AS_CP_013", resourceCulture);
            }
        }
        
        internal static string AS_CP_014 {
            get {
                return ResourceManager.GetString("AS_CP_014", resourceCulture);
            }
        }
        
        internal static string AS_CP_015 {
            get {
                return ResourceManager.GetString("AS_CP_015", resourceCulture);
            }
        }
        
        internal static string AS_CP_016 {
            get {
                return ResourceManager.GetString("AS_CP_016", resourceCulture);
            }
        }
        
        internal static string AS_CP_017 {
            get {
                return ResourceManager.GetString("AS_CP_017", resourceCulture);
            }
        }
        
        internal static string AS_CP_018 {
            get {
                return ResourceManager.GetString("AS_CP_018", resourceCulture);
            }
        }
        
        internal static string AS_CP_019 {
            get {
                return ResourceManager.GetString("AS_CP_019", resourceCulture);
            }
        }
        
        internal static string AS_CP_020 {
            get {
                return ResourceManager.GetString("AS_CP_020", resourceCulture);
            }
        }
        
        internal static string AS_CP_021 {
            get {
                return ResourceManager.GetString("AS_CP_021", resourceCulture);
            }
        }
        
        internal static string AS_CP_022 {
            get {
                return ResourceManager.GetString("AS_CP_022", resourceCulture);
            }
        }
        
        internal static string AS_CP_023 {
            get {
                return ResourceManager.GetString("AS_CP_023", resourceCulture);
            }
        }
        
        internal static string AS_CP_024 {
            get {
                return ResourceManager.GetString("AS_CP_024", resourceCulture);
            }
        }
        
        internal static string AS_CP_025 {
            get {
                return ResourceManager.GetString("AS_CP_025", resourceCulture);
            }
        }
        
        internal static string AS_IC_014 {
            get {
                return ResourceManager.GetString("AS_IC_014", resourceCulture);
            }
        }
        
        internal static string AS_IU_003 {
            get {
                return ResourceManager.GetString("AS_IU_003", resourceCulture);
            }
        }
        
        internal static string AS_IU_General {
            get {
                return ResourceManager.GetString("AS_IU_General", resourceCulture);
            }
        }
        
        internal static string AS_MW_001 {
            get {
                return ResourceManager.GetString("AS_MW_001", resourceCulture);
            }
        }
        
        internal static string AS_MW_002 {
            get {
                return ResourceManager.GetString("AS_MW_002", resourceCulture);
            }
        }
        
        internal static string AS_MW_003 {
            get {
                return ResourceManager.GetString("AS_MW_003", resourceCulture);
            }
        }
        
        internal static string AS_MW_006 {
            get {
                return ResourceManager.GetString("AS_MW_006", resourceCulture);
            }
        }
        
        internal static string AS_SN_003 {
            get {
                return ResourceManager.GetString("AS_SN_003", resourceCulture);
            }
        }
        
        internal static string AS_SN_004 {
            get {
                return ResourceManager.GetString("AS_SN_004", resourceCulture);
            }
        }
        
        internal static string AS_SN_006 {
            get {
                return ResourceManager.GetString("AS_SN_006", resourceCulture);
            }
        }
        
        internal static string AS_SN_008 {
            get {
                return ResourceManager.GetString("AS_SN_008", resourceCulture);
            }
        }
        
        internal static string AS_SN_009 {
            get {
                return ResourceManager.GetString("AS_SN_009", resourceCulture);
            }
        }
        
        internal static string AS_UP_001 {
            get {
                return ResourceManager.GetString("AS_UP_001", resourceCulture);
            }
        }
        
        internal static string AS_UP_002 {
            get {
                return ResourceManager.GetString("AS_UP_002", resourceCulture);
            }
        }
        
        internal static string AS_UP_005 {
            get {
                return ResourceManager.GetString("AS_UP_005", resourceCulture);
            }
        }
        
        internal static string AS_UP_006 {
            get {
                return ResourceManager.GetString("AS_UP_006", resourceCulture);
            }
        }
        
        internal static string AS_UP_007 {
            get {
                return ResourceManager.GetString("AS_UP_007", resourceCulture);
            }
        }
        
        internal static string AS_UP_009 {
            get {
                return ResourceManager.GetString("AS_UP_009", resourceCulture);
            }
        }
        
        internal static string AS_UW_001 {
            get {
                return ResourceManager.GetString("AS_UW_001", resourceCulture);
            }
        }
        
        internal static string AS_UW_002 {
            get {
                return ResourceManager.GetString("AS_UW_002", resourceCulture);
            }
        }
        
        internal static string AS_UW_003 {
            get {
                return ResourceManager.GetString("AS_UW_003", resourceCulture);
            }
        }
        
        internal static string AS_UW_004 {
            get {
                return ResourceManager.GetString("AS_UW_004", resourceCulture);
            }
        }
        
        internal static string AS_UW_005 {
            get {
                return ResourceManager.GetString("AS_UW_005", resourceCulture);
            }
        }
        
        internal static string AS_UW_006 {
            get {
                return ResourceManager.GetString("AS_UW_006", resourceCulture);
            }
        }
        
        internal static string AS_UW_007 {
            get {
                return ResourceManager.GetString("AS_UW_007", resourceCulture);
            }
        }
        
        internal static string AS_UW_011 {
            get {
                return ResourceManager.GetString("AS_UW_011", resourceCulture);
            }
        }
        
        internal static string AS_UW_012 {
            get {
                return ResourceManager.GetString("AS_UW_012", resourceCulture);
            }
        }
        
        internal static string AS_UW_013 {
            get {
                return ResourceManager.GetString("AS_UW_013", resourceCulture);
            }
        }
        
        internal static string AS_UW_014 {
            get {
                return ResourceManager.GetString("AS_UW_014", resourceCulture);
            }
        }
        
        internal static string AS_UW_015 {
            get {
                return ResourceManager.GetString("AS_UW_015", resourceCulture);
            }
        }
        
        internal static string AS_UW_016 {
            get {
                return ResourceManager.GetString("AS_UW_016", resourceCulture);
            }
        }
        
        internal static string AS_UW_017 {
            get {
                return ResourceManager.GetString("AS_UW_017", resourceCulture);
            }
        }
        
        internal static string AS_UW_018 {
            get {
                return ResourceManager.GetString("AS_UW_018", resourceCulture);
            }
        }
    }
}
