/*
 * Serves as the base for file commands, whose Commit and Rollback do nothing unless overridden.
 * Its helpers delete a file, move it aside to a random backup name in the same folder, and move a
 * backup back into place.
 */
using System.IO;

namespace DraveNix.Utilities.Configuration.Internal.IO.FileCommand {
    internal abstract class AbstractFileCommand : ITransactionalCommand {
        public abstract bool Execute();
        public virtual void Commit() { }
        public virtual void Rollback() { }

        protected static bool DeleteFile(string path) {
            if(!File.Exists(path)) {
                return false;
            }
            File.Delete(path);
            return true;
        }

        protected static string BackupFile(string path) {
            if(!File.Exists(path)) {
                // Null means there was nothing to back up; File.Exists returns false for null, so
                // the other helpers treat a null backup path as nothing to do.
                return null;
            }
            var backupPath = FileTransaction.GetBackupPath(path);
            File.Move(path, backupPath);
            return backupPath;
        }

        protected static bool RestoreFile(string originalPath, string backupPath, bool storeFile = true) {
            if(!File.Exists(backupPath)) {
                return false;
            }
            if(File.Exists(originalPath)) {
                // With storeFile true, a file already at the original path is kept and the backup
                // is discarded; with false, that file is replaced by the backup.
                if(storeFile) {
                    File.Delete(backupPath);
                    return true;
                }
                File.Delete(originalPath);
            }
            File.Move(backupPath, originalPath);
            return true;
        }
    }
}
