/*
 * Deletes a file by moving it to a backup path. Commit deletes the backup, and Rollback moves it
 * back.
 */
using System.IO;

namespace DraveNix.Utilities.Configuration.Internal.IO.FileCommand {
    internal class DeleteFileCommand : AbstractFileCommand {
        private readonly string path = null;
        private string backupPath = null;

        public DeleteFileCommand(string path) {
            this.path = Path.GetFullPath(path);
        }

        public override bool Execute() {
            backupPath = BackupFile(path);
            if(backupPath == null) {
                // A missing file makes the command fail, so the transaction does not record it.
                return false;
            }
            return true;
        }

        public override void Commit() {
            DeleteFile(backupPath);
        }

        public override void Rollback() {
            RestoreFile(path, backupPath);
        }
    }
}
