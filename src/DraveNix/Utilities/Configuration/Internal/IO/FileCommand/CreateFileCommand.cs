/*
 * Moves any existing file at the path aside, then optionally creates an empty file there. Commit
 * drops the backup, while Rollback deletes the new file and restores the old one.
 */
using System.IO;

namespace DraveNix.Utilities.Configuration.Internal.IO.FileCommand {
    internal class CreateFileCommand : AbstractFileCommand {
        private readonly string path = null;
        private readonly bool create = false;
        private string backupPath = null;

        public CreateFileCommand(string path, bool create) {
            this.path = Path.GetFullPath(path);
            this.create = create;
        }

        public override bool Execute() {
            backupPath = BackupFile(path);
            if(create) {
                // Closing the stream releases the handle so the file can later be deleted or moved
                // by Rollback.
                File.Create(path).Close();
            }
            // Always reports success; with create false, the step only moves the existing file
            // aside.
            return true;
        }

        public override void Commit() {
            DeleteFile(backupPath);
            backupPath = null;
        }

        public override void Rollback() {
            DeleteFile(path);
            RestoreFile(path, backupPath);
            backupPath = null;
        }
    }
}
