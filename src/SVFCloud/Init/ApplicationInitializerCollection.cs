/*
 * Runs a list of initializers in order and disposes them in reverse. initializedIndex records how
 * far initialization got, so only initializers that completed are torn down. When one throws, the
 * initializers already done are disposed and the original exception is rethrown; any cleanup error
 * is only logged. Disposal keeps going past items that fail and reports all their errors together
 * in one AggregateException.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace SVFCloud.Init
{
    public class ApplicationInitializerCollection : ApplicationInitializerBase
    {
        private readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Index of the last initializer that completed, or -1 when none has; it drops again as
        /// items are disposed.
        /// </summary>
        private int initializedIndex = -1;

        private readonly List<IApplicationInitializer> initializers = new List<IApplicationInitializer>();

        public static ApplicationInitializerCollection Create(params IApplicationInitializer[] initializers)
        {
            var collection = new ApplicationInitializerCollection();
            foreach (var item in initializers)
            {
                collection.Add(item);
            }

            return collection;
        }

        public override void Initialize()
        {
            // Starts after the last completed item, so calling Initialize again resumes instead of
            // rerunning earlier ones.
            for (int i = initializedIndex + 1; i < initializers.Count; i++)
            {
                var item = initializers[i];

                try
                {
                    item.Initialize();
                    // Advanced only after success, so the failing item is never counted as
                    // initialized and is left out of the cleanup.
                    initializedIndex = i;
                }
                catch
                {
                    try
                    {
                        // 失敗したら初期化済み分のみ破棄
                        // 失敗した分は破棄を試みない
                        // 途中まで初期化して失敗した場合、完全に初期化された状態ではないと見做す
                        base.Dispose();
                    }
                    catch (Exception e)
                    {
                        logger.Warn(e, "Fail to initialize: {0}", e.Message);
                    }
                    throw;
                }
            }
        }

        protected override void ProcessDispose(bool disposing)
        {
            base.ProcessDispose(disposing);

            // 途中まで初期化済みの分を破棄
            Dispose(initializedIndex);
        }

        public void Add(IApplicationInitializer initializer)
        {
            if (initializer == null)
            {
                // Null is dropped rather than stored, which lets Create take null array entries.
                return;
            }
            initializers.Add(initializer);
        }

        private void Dispose(int start)
        {
            var exceptions = new List<Exception>();

            // 逆順で破棄
            for (int i = start; i >= 0; i--)
            {
                var item = initializers[i];

                try
                {
                    item.Dispose();
                    // Each successful dispose lowers the index. Example: with items 0 to 2
                    // completed and only item 0 failing, the index ends at 0; a failure at item 1
                    // would instead be overwritten once item 0 succeeds.
                    initializedIndex = i - 1;
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                    logger.Warn(e, "Fail to dispose: [{0}] {1}", item.GetType(), e.Message);
                }
            }

            if (exceptions.Count > 0)
            {
                throw new AggregateException(exceptions);
            }
        }
    }
}
