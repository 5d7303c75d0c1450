/*
 * Specializes CommandTransaction for files. Create, Move and Delete each wrap a file command and
 * return whether it ran and was recorded. The static helpers choose backup paths in the same
 * folder as the file.
 */
using System;
using System.IO;
using DraveNix.Utilities.Configuration.Internal.IO.FileCommand;

namespace DraveNix.Utilities.Configuration.Internal.IO {
    internal class FileTransaction : CommandTransaction {
        public static string GetBackupPath(string path) {
            return GetRandomFilePath(GetParentPath(path));
        }

        public static string GetParentPath(string path) {
            var parentPath = Path.GetDirectoryName(path);
            // For a bare root such as C:\ the directory name is null, so the root itself is used
            // as the folder.
            if(!String.IsNullOrEmpty(parentPath)) {
                return parentPath;
            }
            return Path.GetPathRoot(path);
        }

        public static string GetRandomFilePath(string dir) {
            string filePath;
            do {
                filePath = Path.Combine(dir, Path.GetRandomFileName());
            } while(File.Exists(filePath));
            return filePath;
        }

        public bool Create(string path, bool create = true) { return Execute(new CreateFileCommand(path, create)); }
        public bool Move(string sourcePath, string destPath) { return Execute(new MoveFileCommand(sourcePath, destPath)); }
        public bool Delete(string path) { return Execute(new DeleteFileCommand(path)); }
    }
}
