using Codeplex.Data;
using System;
using System.Collections.Generic;
using System.Web;

namespace SVFCloud.Web.Salesforce.Filters.Json
{
    /// <summary>
    /// 等値判定フィルター
    /// </summary>
    public class EqualFilter : PropertyMatchFilter
    {
        /// <summary>
        /// フィルタータイプ
        /// </summary>
        public const string TYPE = "Equal";

        /// <summary>
        /// 値を定義するプロパティー
        /// </summary>
        protected readonly DynamicProperty<object> VALUE_PROPERTY = DynamicProperty.Create<object>("value");


        /// <summary>
        /// 検証対象の値
        /// </summary>
        public object Value { get; set; }



        /// <summary>
        /// 値チェック
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override bool MatchValueFilter(object value)
        {
            // Matching uses the value's own Equals, so a number and a string with the same text do
            // not match, and a missing property equals a null value.
            return EqualityComparer<object>.Default.Equals(value, this.Value);
        }


        /// <summary>
        /// 設定を適用
        /// </summary>
        /// <param name="json"></param>
        /// <param name="factory"></param>
        protected override void Apply(DynamicJson json, JsonFilterFactory factory)
        {
            base.Apply(json, factory);
            // Base settings (match, unmatch, name) are applied before the compared value is read.
            this.Value = VALUE_PROPERTY.Get(json);
        }
    }
}
