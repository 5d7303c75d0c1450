namespace SVFCloud.Web.Salesforce.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SVFCloud.Web.Salesforce.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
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
        ///   &lt;head&gt;
        ///
        ///  &lt;title&gt;SVF Cloud Login Fail&lt;/title&gt;
        ///
        ///  &lt;style&gt;
        ///   .title {
        ///    font-weight: bold;
        ///   }
        ///
        ///   .error {
        ///    color: red;
        ///   }
        ///  &lt;/style&gt;
        /// &lt;/head&gt;
        ///
        ///&lt;body&gt;
        ///
        ///    &lt;h2 style=&quot;text-align: center;&quot;&gt;&lt;span style=&quot;text-decoration: underline; color: red;&quot;&gt;{0}&lt;/span&gt;&lt;/h2&gt;
        ///
        ///    &lt;div&gt;検索条件：&lt;/div&gt;
        ///    &lt;pre class=&quot;title&quot; style=&quot;margin: auto; width: 500px; border: solid 1px blue; background-color: #add8e6;  padding:1em;&quot;&gt;{1}
        ///    &lt;/pre&gt;
        ///
        ///  &lt;h2 style=&quot;text-align: center;&quot;&gt;上記検索条件に一致するレコードは見つかりません&lt;/h2&gt;
        ///
        ///&lt;/body&gt;
        ///&lt;/html [残りの文字列は切り詰められました]&quot;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string HTML_LOGIN_FAIL_DESCRIPTION {
            get {
                return ResourceManager.GetString("HTML_LOGIN_FAIL_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &lt;&lt;error-description&gt;&gt; に類似した文字列を検索します。
        /// </summary>
        internal static string HTML_LOGIN_FAIL_ERROR_DESCRIPTION {
            get {
                return ResourceManager.GetString("HTML_LOGIN_FAIL_ERROR_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた SVF Cloud Login Fail に類似した文字列を検索します。
        /// </summary>
        internal static string HTML_LOGIN_FAIL_TITLE {
            get {
                return ResourceManager.GetString("HTML_LOGIN_FAIL_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &lt;head&gt;
        ///
        ///  &lt;title&gt;Login Success== {0} ==&lt;/title&gt;
        ///
        ///  &lt;style&gt;
        ///   .title {
        ///    font-weight: bold;
        ///   }
        ///
        ///   .user-id {
        ///    padding-left:3.5em;
        ///   }
        ///  &lt;/style&gt;
        /// &lt;/head&gt;
        ///
        ///&lt;body&gt;
        ///
        ///    &lt;div&gt;&lt;span class=&quot;title&quot;&gt;・Return URL:&lt;/span&gt;{1}&lt;/div&gt;
        ///    &lt;div&gt;&lt;span class=&quot;title&quot;&gt;・リフレッシュトークン:&lt;/span&gt;{2}&lt;/div&gt;
        ///    &lt;div&gt;&lt;span class=&quot;title&quot;&gt;・アクセストークン:&lt;/span [残りの文字列は切り詰められました]&quot;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string HTML_LOGIN_SUCCESS_DESCRIPTION {
            get {
                return ResourceManager.GetString("HTML_LOGIN_SUCCESS_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた SVF Cloud Login Success に類似した文字列を検索します。
        /// </summary>
        internal static string HTML_LOGIN_SUCCESS_TITLE {
            get {
                return ResourceManager.GetString("HTML_LOGIN_SUCCESS_TITLE", resourceCulture);
            }
        }
    }
}
