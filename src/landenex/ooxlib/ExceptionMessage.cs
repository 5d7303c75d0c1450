namespace landenex.ooxlib
{
    /**
     * 例外IDの一覧です。
     */
    public enum ExceptionMessage
    {
        /**
         * なんらかの例外が発生しました。
         */
        [ExceptionMessages.Id("10000")]
        [ExceptionMessages.Message("例外が発生しました。")]
        EXC10000,

        /**
         * パッケージの保存に失敗しました。
         */
        [ExceptionMessages.Id("10010")]
        [ExceptionMessages.Message("パッケージの保存に失敗しました。")]
        EXC10010,

        /**
         * パート『[Content_Types].xml』の操作に失敗しました。
         */
        [ExceptionMessages.Id("10020")]
        [ExceptionMessages.Message("パート『[Content_Types].xml』の操作に失敗しました。")]
        EXC10020,

        /**
         * パート『_rels/.rels』の操作に失敗しました。
         */
        [ExceptionMessages.Id("10030")]
        [ExceptionMessages.Message("パート『_rels/.rels 』の操作に失敗しました。")]
        EXC10030,

        /**
         * 関連付け情報の読み込みに失敗しました。
         */
        [ExceptionMessages.Id("10040")]
        [ExceptionMessages.Message("関連付けパートの読み込みに失敗しました。パート: {}")]
        EXC10040,

        /**
         * 指定の条件でパートが取得できません。
         */
        [ExceptionMessages.Id("10050")]
        [ExceptionMessages.Message("パート {} が関連付け {} = {} から取得できませんでした。")]
        EXC10050,

        /**
         * 主パートが存在しません。
         */
        [ExceptionMessages.Id("10060")]
        [ExceptionMessages.Message("主パートが存在しません。")]
        EXC10060,

        /**
         * IO例外が発生しました。
         */
        [ExceptionMessages.Id("10070")]
        [ExceptionMessages.Message("IO例外が発生しました。")]
        EXC10070,

        /**
         * ZipFileに対する操作で例外が発生しました。
         */
        [ExceptionMessages.Id("10080")]
        [ExceptionMessages.Message("ZIPファイルにアクセスできません。")]
        EXC10080,

        /**
         * ZipFileに対する操作で例外が発生しました。
         */
        [ExceptionMessages.Id("10090")]
        [ExceptionMessages.Message("ZIPファイルの操作に失敗しました。")]
        EXC10090,

        /**
         * ソースパートストレージが存在しません。
         */
        [ExceptionMessages.Id("10100")]
        [ExceptionMessages.Message("ソースパートストレージが存在しません。")]
        EXC10100,

        /**
         * 引数がPart のインスタンスではありません。
         */
        [ExceptionMessages.Id("10110")]
        [ExceptionMessages.Message("Partのインスタンスではありません。")]
        EXC10110,

        /**
         * IDからパートを取得できませんでした。
         */
        [ExceptionMessages.Id("10120")]
        [ExceptionMessages.Message("パート '{}' が存在しません。")]
        EXC10120,

        /**
         * パッケージ判定に失敗しました。
         */
        [ExceptionMessages.Id("10180")]
        [ExceptionMessages.Message("コンテントタイプ{}からパッケージが確定できませんでした。")]
        EXC10180,

        /**
         * [Content_Types].xmlの解析に失敗しました。
         */
        [ExceptionMessages.Id("10190")]
        [ExceptionMessages.Message("[Content_Types].xmlの解析に失敗しました。")]
        EXC10190,

        /**
         * パートの保存に失敗しました。
         */
        [ExceptionMessages.Id("10200")]
        [ExceptionMessages.Message("パートの保存に失敗しました。")]
        EXC10200,

        /**
        * パッケージの作成に失敗しました。
         */
        [ExceptionMessages.Id("10220")]
        [ExceptionMessages.Message("パッケージの作成に失敗しました。")]
        EXC10220,

        /**
         * ファイルのロードに失敗しました。
         */
        [ExceptionMessages.Id("10230")]
        [ExceptionMessages.Message("ファイルのロードに失敗しました: {}")]
        EXC10230,

        /**
         * ファイルのロードに失敗しました。
         */
        [ExceptionMessages.Id("10240")]
        [ExceptionMessages.Message("ファイルのロードに失敗しました: {}")]
        EXC10240,

        /**
         * データがありません
         */
        [ExceptionMessages.Id("10250")]
        [ExceptionMessages.Message("ストリームにデータがありません")]
        EXC10250,

        /**
         * サポートしていないフォーマットです
         */
        [ExceptionMessages.Id("10260")]
        [ExceptionMessages.Message("サポートしていないフォーマットです")]
        EXC10260,

        /**
         * OLE複合文書の取得に失敗しました。
         */
        [ExceptionMessages.Id("10270")]
        [ExceptionMessages.Message("OLE複合文書の読み込みに失敗しました。パスワードが一致していない可能性があります。")]
        EXC10270,

        /**
         * OLE複合文書の取得に失敗しました。
         */
        [ExceptionMessages.Id("10280")]
        [ExceptionMessages.Message("OLE複合文書の読み込みに失敗しました。")]
        EXC10280,

        /**
         * ファイル出力に失敗しました。
         */
        [ExceptionMessages.Id("10290")]
        [ExceptionMessages.Message("ファイル出力に失敗しました: {}")]
        EXC10290,

        /**
         * Package#clone()に失敗しました。
         */
        [ExceptionMessages.Id("10300")]
        [ExceptionMessages.Message("パッケージのクローンに失敗しました: {}")]
        EXC10300,

        /**
         * JAXBクラスの生成に失敗しました
         */
        [ExceptionMessages.Id("10310")]
        [ExceptionMessages.Message("JAXBクラスの生成に失敗しました。: {}")]
        EXC10310,

        /** パート名が不正です */
        [ExceptionMessages.Id("10320")]
        [ExceptionMessages.Message("パート名が不正です。: {}")]
        EXC10320,

        /** パート名に/が含まれています */
        [ExceptionMessages.Id("10330")]
        [ExceptionMessages.Message("OPCへの適合のため、['/'] はパート名として使用できません。")]
        EXC10330,

        /**
         * パート保存に失敗した
         */
        [ExceptionMessages.Id("10340")]
        [ExceptionMessages.Message("パートの保存に失敗しました。")]
        EXC10340,

        /** パートがロードされていない */
        [ExceptionMessages.Id("10350")]
        [ExceptionMessages.Message("パートがロードされていないため保存できません。")]
        EXC10350,

        /** パースに失敗した */
        [ExceptionMessages.Id("10360")]
        [ExceptionMessages.Message("XMLドキュメントの解析に失敗しました。: {}")]
        EXC10360,

        /** XmlPart: {}のマーシャルに失敗した */
        [ExceptionMessages.Id("10370")]
        [ExceptionMessages.Message("XmlPart: {} のマーシャリングに失敗しました。")]
        EXC10370,

        /** JaxbPart: {}のマーシャルに失敗した */
        [ExceptionMessages.Id("10380")]
        [ExceptionMessages.Message("JaxbPart: {} のマーシャリングに失敗しました。")]
        EXC10380,

        /** JaxbPart: {}のロードに失敗した */
        [ExceptionMessages.Id("10390")]
        [ExceptionMessages.Message("{} のロードに失敗しました。")]
        EXC10390,

        /**
         * 関連付けパートに対するパートの追加は無効です。
         */
        [ExceptionMessages.Id("10410")]
        [ExceptionMessages.Message("関連付けパートに対するパートの追加は無効です。")]
        EXC10410,

        /**
         * リレーションシップテーブルに既にエントリーが存在します。
         */
        [ExceptionMessages.Id("10420")]
        [ExceptionMessages.Message("一意であるべき関連付けパートが既に存在しています。")]
        EXC10420,

        /**
         * 拒否
         */
        [ExceptionMessages.Id("10430")]
        [ExceptionMessages.Message("ID={} Target={}に対する別個の関連付けの設定が拒否されました。")]
        EXC10430,

        /** パート名が不正です。 */
        [ExceptionMessages.Id("10440")]
        [ExceptionMessages.Message("パート名が不正です。")]
        EXC10440,

        /** シート番号が不正です。 */
        [ExceptionMessages.Id("10450")]
        [ExceptionMessages.Message("シート{}の指定は不正です。({}シートが存在します。)")]
        EXC10450,

        /**
         * デジタル署名付きファイルは操作できません。
         */
        [ExceptionMessages.Id("10460")]
        [ExceptionMessages.Message("デジタル署名付きファイルは操作できません。")]
        EXC10460,

        /** 行数が上限値を超過した */
        [ExceptionMessages.Id("10470")]
        [ExceptionMessages.Message("行数がExcel2013の上限値である1,048,576を超過しました。")]
        EXC10470,

        /** 列数が上限値を超過した */
        [ExceptionMessages.Id("10480")]
        [ExceptionMessages.Message("列数がExcel2013の上限値である16,384を超過しました。")]
        EXC10480,

        /** 垂直方向の改ページ数が上限値を超過した */
        [ExceptionMessages.Id("10490")]
        [ExceptionMessages.Message("垂直方向の改ページ数がExcel2013の上限値である1,204を超過しました。")]
        EXC10490,

        /** 水平方向の改ページ数が上限値を超過した */
        [ExceptionMessages.Id("10500")]
        [ExceptionMessages.Message("水平方向の改ページ数がExcel2013の上限値である1,204を超過しました。")]
        EXC10500,

        /**
         * OOXLib(5000)の例外ID
         */
        [ExceptionMessages.Id("11000")]
        [ExceptionMessages.Message("例外が発生しました。")]
        EXC11000,

        /**
         * PropertyException発生
         */
        [ExceptionMessages.Id("11010")]
        [ExceptionMessages.Message("javax.xml.bind.PropertyExceptionが発生しました。")]
        EXC11010,

        /**
         * OOXLib(7000)の例外ID
         */
        [ExceptionMessages.Id("12000")]
        [ExceptionMessages.Message("例外が発生しました。")]
        EXC12000,

        /**
         * パート名にnull
         */
        [ExceptionMessages.Id("12010")]
        [ExceptionMessages.Message("パート名にnullが指定されました。")]
        EXC12010,

        /**
         * パートにnull
         */
        [ExceptionMessages.Id("12020")]
        [ExceptionMessages.Message("パートにnullが指定されました。")]
        EXC12020,

        /**
         * コピーコンストラクターの引数にnull
         */
        [ExceptionMessages.Id("12030")]
        [ExceptionMessages.Message("コピーコンストラクターの引数にnullが指定されました。")]
        EXC12030,

        /**
         * パッケージにnull
         */
        [ExceptionMessages.Id("12040")]
        [ExceptionMessages.Message("パッケージにnullが指定されました。")]
        EXC12040,

        /**
         * URIにnull
         */
        [ExceptionMessages.Id("12050")]
        [ExceptionMessages.Message("URIにnullが指定されました。")]
        EXC12050,

        /**
         * バイナリパートではない
         */
        [ExceptionMessages.Id("12070")]
        [ExceptionMessages.Message("バイナリパート以外のオブジェクトが指定されました。")]
        EXC12070,

        /**
         * パートではない
         */
        [ExceptionMessages.Id("12080")]
        [ExceptionMessages.Message("パート以外のオブジェクトが指定されました。")]
        EXC12080,

        /**
         * JAXBパートではない
         */
        [ExceptionMessages.Id("12090")]
        [ExceptionMessages.Message("JAXBパート以外のオブジェクトが指定されました。")]
        EXC12090,

        /**
         * ソースパートがnull
         */
        [ExceptionMessages.Id("12100")]
        [ExceptionMessages.Message("ソースパートURIにnullが指定されました。")]
        EXC12100,

        /**
         * ソースパートが絶対パス
         */
        [ExceptionMessages.Id("12110")]
        [ExceptionMessages.Message("ソースパートURIに絶対パスが指定されました。")]
        EXC12110,

        /**
         * ターゲットパートがnull
         */
        [ExceptionMessages.Id("12120")]
        [ExceptionMessages.Message("ターゲットパートURIにnullが指定されました。")]
        EXC12120,

        /**
         * ターゲットパートが絶対パス
         */
        [ExceptionMessages.Id("12130")]
        [ExceptionMessages.Message("ターゲットパートURIに絶対パスが指定されました。")]
        EXC12130,

        /**
         * 9000系
         */
        [ExceptionMessages.Id("13000")]
        [ExceptionMessages.Message("例外が発生しました。")]
        EXC13000,

        /**
         * 9000系
         */
        [ExceptionMessages.Id("14000")]
        [ExceptionMessages.Message("例外が発生しました。")]
        EXC14000,

        /** MCE要素が不正 */
        [ExceptionMessages.Id("14010")]
        [ExceptionMessages.Message("MCE要素が不正です。{}")]
        EXC14010,

        /** ルート要素が不正 */
        [ExceptionMessages.Id("14020")]
        [ExceptionMessages.Message("ルート要素が不正です。{}:{}")]
        EXC14020,

        /** 親要素が不正 */
        [ExceptionMessages.Id("14030")]
        [ExceptionMessages.Message("{}:{}の親要素は{}:AlternateContentでなければなりません。")]
        EXC14030,

        /** Choice要素の{}属性に名前空間が指定されていない */
        [ExceptionMessages.Id("14040")]
        [ExceptionMessages.Message("{}:Choice要素の{}属性に名前空間が定義されていません。")]
        EXC14040,

        /** 名前空間なしの属性が定義されている */
        [ExceptionMessages.Id("14050")]
        [ExceptionMessages.Message("{}:{}要素には名前空間なしの属性を定義することができません。")]
        EXC14050,

        /** 名前空間なしの属性が定義されている */
        [ExceptionMessages.Id("14060")]
        [ExceptionMessages.Message("xml:{}は{}:{}要素では許可されていません。")]
        EXC14060,

        /** Requires属性がBBになっている */
        [ExceptionMessages.Id("14070")]
        [ExceptionMessages.Message("{}:Choice要素は{}を接頭辞とするRequires属性を持つことができません。")]
        EXC14070,

        /** Requires属性の重複 */
        [ExceptionMessages.Id("14080")]
        [ExceptionMessages.Message("{}:Choice要素は{}を接頭辞のないRequires属性を持つことができません。")]
        EXC14080,

        /**
         * OOXLib(16000)の例外ID
         */
        [ExceptionMessages.Id("15000")]
        [ExceptionMessages.Message("例外が発生しました。")]
        EXC15000,

        /**
         * JAXBContextで例外が発生
         */
        [ExceptionMessages.Id("15010")]
        [ExceptionMessages.Message("JAXBContextの初期化で例外が発生しました。")]
        EXC15010,

        /**
         * ObjectFactoryで例外が発生
         */
        [ExceptionMessages.Id("15020")]
        [ExceptionMessages.Message("ObjectFactoryの生成で例外が発生しました。")]
        EXC15020,

        /**
         * リビジョントラッキングされた文書はサポートしていません。
         */
        [ExceptionMessages.Id("20010")]
        [ExceptionMessages.Message("リビジョントラッキングされた文書はサポートしていません。")]
        EXC20010,

        /**
         * 97-2003互換モードの文書はサポートしていません。
         */
        [ExceptionMessages.Id("20020")]
        [ExceptionMessages.Message("97-2003互換モードの文書はサポートしていません。")]
        EXC20020,

        /**
         * その他
         */
        [ExceptionMessages.Id("20030")]
        [ExceptionMessages.Message("画像の操作で例外が発生しました。")]
        EXC20030,

        /**
         * 未知のID
         */
        [ExceptionMessages.Id("")]
        [ExceptionMessages.Message("")]
        UNKNOWN
    }
}
