/*
 * Moves a file to a destination, first moving any existing file at the destination aside. Commit
 * discards that backup, while Rollback moves the file back and restores the old destination.
 */
using System.IO;

namespace DraveNix.Utilities.Configuration.Internal.IO.FileCommand {
    internal class MoveFileCommand : AbstractFileCommand {
        private readonly string sourcePath = null;
        private readonly string destPath = null;
        private string backupPath = null;

        public MoveFileCommand(string sourcePath, string destPath) {
            this.sourcePath = Path.GetFullPath(sourcePath);
            this.destPath = Path.GetFullPath(destPath);
        }

        public override bool Execute() {
            if(!File.Exists(sourcePath)) {
                return false;
            }
            backupPath = BackupFile(destPath);
            File.Move(sourcePath, destPath);
            return true;
        }

        public override void Commit() {
            DeleteFile(backupPath);
            backupPath = null;
        }

        public override void Rollback() {
            // This must come before the restore: if the moved file were still at destPath,
            // RestoreFile would keep it and delete the backup, losing the old destination file.
            File.Move(destPath, sourcePath);
            RestoreFile(destPath, backupPath);
            backupPath = null;
        }
    }
}
