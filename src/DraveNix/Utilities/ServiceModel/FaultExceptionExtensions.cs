/*
 * Reads the Detail value from a FaultException by reflection, so callers holding only the
 * non-generic base type can still get the typed fault detail. Both GetDetail overloads go through
 * TryGetDetail. TryGetDetail accepts an exception only if its runtime type is itself constructed
 * from FaultException<>. TryGetDetailProperty then finds the public instance Detail property and
 * returns its value if it is a T. Every failed lookup yields default(TDetail) instead of throwing.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace DraveNix.Utilities.ServiceModel
{
    /// <summary>
    /// <see cref="FaultException"/>の拡張メソッド集。
    /// </summary>
    public static class FaultExceptionExtensions
    {
        /// <summary>
        /// <see cref="FaultException.Detail"/>プロパティの値を取得する。
        /// </summary>
        /// <param name="e">取得対象の<see cref="FaultException"/>。</param>
        /// <returns><see cref="FaultException.Detail"/>プロパティの値。</returns>
        public static Object GetDetail(this FaultException e)
        {
            // With Object as the type, any non-null detail passes the type test, so only a null
            // detail or a non-generic fault gives null here.
            return GetDetail<Object>(e);
        }

        /// <summary>
        /// <see cref="FaultException.Detail"/>プロパティの値を取得する。
        /// </summary>
        /// <typeparam name="TDetail">詳細情報の型。</typeparam>
        /// <param name="e">取得対象の<see cref="FaultException"/>。</param>
        /// <returns><see cref="FaultException.Detail"/>プロパティの値。</returns>
        public static TDetail GetDetail<TDetail>(this FaultException e)
        {
            TDetail detail;
            // The bool result is dropped, so a failed lookup cannot be told apart from a detail
            // that equals default(TDetail), such as 0 for int.
            TryGetDetail(e, out detail);
            return detail;
        }

        /// <summary>
        /// <see cref="FaultException.Detail"/>プロパティの値を取得する。
        /// </summary>
        /// <typeparam name="TDetail">詳細情報の型。</typeparam>
        /// <param name="e">取得対象の<see cref="FaultException"/>。</param>
        /// <param name="detail">詳細情報が格納される変数。</param>
        /// <returns><paramref name="detail"/>に値が格納されたなら<see langword="true"/>。それ以外なら<see langword="false"/>。</returns>
        public static bool TryGetDetail<TDetail>(this FaultException e, out TDetail detail)
        {
            if (e != null)
            {
                var type = e.GetType();

                // A plain FaultException, or any type not itself constructed from
                // FaultException<>, stops here and reports false.
                if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(FaultException<>)))
                {
                    TDetail value;

                    if (TryGetDetailProperty(e, out value))
                    {
                        detail = value;
                        return true;
                    }
                }
            }

            detail = default(TDetail);
            return false;
        }

        private static bool TryGetDetailProperty<T>(FaultException e, out T value)
        {
            // The out parameter must be set on every path, and each failure path returns this
            // default.
            value = default(T);

            // WCFには中間的に仲介している可能性があるため、DetailOfTProxyといった型になることがある。
            // Type.GetProperty()では非対応（??）と思われるので手動で。
            var detailPropInfo = e.GetType().GetMember("Detail", BindingFlags.Instance | BindingFlags.Public).
                OfType<PropertyInfo>().FirstOrDefault();

            if (detailPropInfo != null)
            {
                if (detailPropInfo.CanRead)
                {
                    var getter = detailPropInfo.GetGetMethod();

                    if (getter != null)
                    {
                        var obj = getter.Invoke(e, new Object[0]);

                        // A null Detail fails this test even for reference types. A detail of
                        // another type returns false rather than throwing a cast error.
                        if (obj is T)
                        {
                            value = (T)obj;
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
