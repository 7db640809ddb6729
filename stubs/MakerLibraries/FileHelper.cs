// Stand-in for the maker's SimplesNet library: file permissions.
using Mono.Unix.Native;

namespace SimplesNet
{
    public static class FileHelper
    {
        /// <summary>Lets every user read and write the file or folder.</summary>
        public static void GrantAccess(string path)
        {
            Stat stat;
            if (Syscall.stat(path, out stat) != 0)
                return;
            var mode = stat.st_mode | FilePermissions.S_IRUSR | FilePermissions.S_IWUSR | FilePermissions.S_IRGRP | FilePermissions.S_IWGRP | FilePermissions.S_IROTH | FilePermissions.S_IWOTH;
            if ((stat.st_mode & FilePermissions.S_IFDIR) == FilePermissions.S_IFDIR)
                mode |= FilePermissions.S_IXUSR | FilePermissions.S_IXGRP | FilePermissions.S_IXOTH;
            Syscall.chmod(path, mode);
        }
    }
}
