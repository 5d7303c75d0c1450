using System;
using System.Threading.Tasks;


namespace SVFCloud.Activation
{
    /// <summary>
    /// SVF Cloud にアクティベーションを要求する処理を提供します。
    /// </summary>
    public interface IActivationClient : IDisposable
    {
        /// <summary>
        /// アクティベーションします。
        /// </summary>
        /// <param name="param">SVF Cloud アクティベーションに必要な情報。
        /// 具体的な型はサブクラスに依ります。
        /// </param>
        /// <returns>
        /// アクティベーション開始を表す <see cref="System.Threading.Tasks.Task" />。
        /// </returns>
        Task ActivateAsync(object param);
    }
}
