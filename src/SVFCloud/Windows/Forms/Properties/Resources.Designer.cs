namespace SVFCloud.Windows.Forms.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SVFCloud.Windows.Forms.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_ADDIN_UPDATE_COMPLATED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ADDIN_UPDATE_COMPLATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0} 操作の認証が必要です。
        ///ブラウザを再起動して再度認証を行いますか?」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_ASK_RELOGIN {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ASK_RELOGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「接続先サーバとの接続に失敗しました。」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_CONNECTION_ERROR {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_CONNECTION_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「アドイン最新版のダウンロードに失敗しました。
        ///プログラムを終了します。」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_ERR_DOWNLOAD_FAIL {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_DOWNLOAD_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「アドイン最新版のインストールに失敗しました。
        ///プログラムを終了します。」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_ERR_INSTALL_FAIL {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_INSTALL_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「トークンの取得に失敗しました。
        ///{0}」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_ERR_OAUTH_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_OAUTH_ACCESS_DENIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「Web API との通信エラーが発生しました。
        ///{0}: [{1}] {2}」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_ERR_WEBAPI_DETAIL {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_ERR_WEBAPI_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「認証に失敗しました。
        ///{0}」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_LOGIN_FAILED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_LOGIN_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「認証に成功しました。
        ///{0}: {1}」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_LOGIN_SUCCEEDED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_LOGIN_SUCCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ネットワークエラーが発生しました。」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_NETWORK_ERROR {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_NETWORK_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「パスワードの有効期限切れです。
        ///パスワードの変更後、再度操作を行ってください。」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_PASSWORD_EXPIRED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_PASSWORD_EXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「プロキシ認証に失敗しました。
        ///プロキシ設定(SVF Cloud 立帳票設計補助 メニュー:プロキシ設定
        ///のメニュー)を確認してください。」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_PROXY_AUTHENTICATION_REQUIRED {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_PROXY_AUTHENTICATION_REQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「エラーが発生しました。」のような、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string DIALOG_TEXT_SYSTEM_ERROR {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_SYSTEM_ERROR", resourceCulture);
            }
        }
    }
}
