/*
 * Makes sure a "Temporary" folder exists next to the running assembly and grants full control on
 * it. Main builds the path, creates the folder if it is missing, then calls
 * AddFullPermissionsOnFolderForUser. That method reports success as the string "OK" or returns an
 * error message. Main turns either failure into an ApplicationException.
 */
using System;
using System.Security.Principal;
using System.IO;
using System.Security.AccessControl;
namespace ScanClientInstaller
{
    class csClientInstaller
    {
        static void Main(string[] args)
        {
            string strDirectoryPath = "";
            string strError;
            bool blnEx;
            try
            {
                strDirectoryPath = System.Reflection.Assembly.GetExecutingAssembly().EscapedCodeBase;
                // EscapedCodeBase is a URI, so it is parsed with Uri and LocalPath yields a
                // file-system path before the directory part is taken.
                strDirectoryPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(strDirectoryPath).LocalPath), "Temporary");

                blnEx = System.IO.Directory.Exists(strDirectoryPath);
                if (blnEx == false)
                {
                    System.IO.Directory.CreateDirectory(strDirectoryPath);
                }
            }
            catch
            {
                // Any failure in the try is reported as insufficient rights. If it happens before
                // the path is built, the message holds an empty string or the raw URI.
                strError = "Directory " + strDirectoryPath + " can not be created. Current user has insufficient rights. Please, show this message to your system administrator";
                throw new System.ApplicationException(strError);
            }
            strError = AddFullPermissionsOnFolderForUser(strDirectoryPath);
            // Any result other than exactly "OK" counts as failure.
            blnEx = (strError != "OK");
            if (blnEx == true)
            {
                throw new System.ApplicationException(strError);
            }
        }
        public static string AddFullPermissionsOnFolderForUser(string p_strPath)
        {
            // S-1-1-0 is the well-known Everyone SID.
            SecurityIdentifier sid = new SecurityIdentifier("S-1-1-0");
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(p_strPath);
                DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
                // ContainerInherit lets subfolders inherit this rule, and the ObjectInherit rule
                // below does the same for files.
                directorySecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                directorySecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));

                // The rules added above take effect only once they are written back here.
                directoryInfo.SetAccessControl(directorySecurity);
                return "OK";

            }
            catch (Exception x)
            {
                // Exceptions are returned as text rather than thrown, so the caller decides what
                // to do with them.
                return String.Format("An unhandled exception was thrown while attempting to set full permissions on '{0}', The message returned was: {1}", p_strPath, x.Message);
            }
        }
    }
}
