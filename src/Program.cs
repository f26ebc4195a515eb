/*
 * Deletes each folder named on the command line, depth first: files, then subfolders, so every
 * directory is empty when it is deleted.
 */
using System.IO;

namespace VistaDeleteFolder
{
    public class Program
    {
        public static void Main(string[] args)
        {
            foreach (string path in args)
                DeleteFolder(new DirectoryInfo(path));
        }

        internal static void DeleteFolder(DirectoryInfo di)
        {
            // The folder is made accessible first, so that it can be listed.
            ACL.SetAccessibleToCurrentUser(di);
            foreach (FileInfo fi in di.GetFiles())
            {
                ACL.SetAccessibleToCurrentUser(fi);
                fi.Delete();
            }
            // Folder links are deleted as links rather than followed, so their targets stay
            // intact.
            foreach (DirectoryInfo subDirectory in di.GetDirectories())
                if (subDirectory.LinkTarget == null)
                    DeleteFolder(subDirectory);
                else
                    subDirectory.Delete();
            // This delete is not recursive, so it works only because the loops above emptied the
            // folder.
            di.Delete();
        }
    }
}
