namespace DraveNix.Utilities.Configuration.Internal.IO {
    /// <summary>
    /// A step of a <see cref="CommandTransaction"/>: Execute does it, Commit finishes it and
    /// Rollback undoes it.
    /// </summary>
    internal interface ITransactionalCommand {
        bool Execute();
        void Commit();
        void Rollback();
    }
}
