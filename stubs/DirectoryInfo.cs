// Stand-in for Windows access control off Windows: Everyone's allow rules become Unix mode bits.
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace System.IO
{
    class DirectoryInfo
    {
        private string m_strPath;
        public DirectoryInfo(string p_strPath)
        {
            m_strPath = p_strPath;
        }
        public DirectorySecurity GetAccessControl()
        {
            // Returns an empty DirectorySecurity in this stub, unlike .NET, which reads the
            // directory's existing access rules.
            return new DirectorySecurity();
        }
        public void SetAccessControl(DirectorySecurity p_directorySecurity)
        {
            int intMode = 0;
            foreach (FileSystemAccessRule rule in p_directorySecurity.GetAccessRules(true, false, typeof(SecurityIdentifier)))
            {
                if (rule.IdentityReference.Value == "S-1-1-0" && rule.AccessControlType == AccessControlType.Allow)
                {
                    intMode |= ((rule.FileSystemRights & FileSystemRights.Read) == FileSystemRights.Read ? 292 : 0)
                        | ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write ? 146 : 0)
                        | ((rule.FileSystemRights & FileSystemRights.ExecuteFile) != 0 ? 73 : 0);
                }
            }
            if (chmod(m_strPath, intMode) != 0)
            {
                throw new IOException("chmod failed on " + m_strPath);
            }
        }
        [DllImport("libc")]
        private static extern int chmod(string p_strPath, int p_intMode);
    }
}
