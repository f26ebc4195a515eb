/*
 * Takes over a file or directory for the running Windows account. It first makes that account the
 * owner and writes the security back. It then removes the access rules it reads and grants the
 * account full control, writing again.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace VistaDeleteFolder
{
    public class ACL
    {
        internal static void SetAccessibleToCurrentUser(FileInfo fi)
        {
            FileSecurity fileSecurity = fi.GetAccessControl();
            FixOwner(fileSecurity);
            // The owner is written before FixAccess, so the account already owns the object when
            // its access rules are rewritten.
            fi.SetAccessControl(fileSecurity);
            FixAccess(fileSecurity);
            fi.SetAccessControl(fileSecurity);
        }

        private static void FixAccess(FileSystemSecurity sec)
        {
            FileSystemAccessRule[] rules = 
                sec.GetAccessRules(true, true, typeof(NTAccount))
                .OfType<FileSystemAccessRule>().ToArray();
            // RemoveAccessRuleAll drops every rule with the same identity and allow-or-deny type,
            // so later entries for that identity find nothing left.
            foreach (FileSystemAccessRule rule in rules)
                sec.RemoveAccessRuleAll(rule);
            string id = WindowsIdentity.GetCurrent().Name;
            sec.AddAccessRule(new FileSystemAccessRule(id,
                FileSystemRights.FullControl, AccessControlType.Allow));
        }

        private static void FixOwner(FileSystemSecurity sec)
        {
            IdentityReference identity =
                sec.GetOwner(typeof(SecurityIdentifier));
            IdentityReference nameIdentity = identity;
            try
            {
                nameIdentity = identity.
                    Translate(typeof(NTAccount));
            }
            // An owner whose account is gone keeps its SID, and is replaced.
            catch (IdentityNotMappedException) { }
            String nameCurrent = WindowsIdentity.GetCurrent().Name;
            // An untranslated owner prints as its SID string, which never equals the account name,
            // so it is always replaced.
            if (nameIdentity.ToString() != nameCurrent)
            {
                nameIdentity = new NTAccount(nameCurrent);
                sec.SetOwner(nameIdentity);
            }
        }

        internal static void SetAccessibleToCurrentUser(DirectoryInfo di)
        {
            DirectorySecurity directorySecurity = di.GetAccessControl();
            FixOwner(directorySecurity);
            // Same two-write order as the file overload.
            di.SetAccessControl(directorySecurity);
            FixAccess(directorySecurity);
            di.SetAccessControl(directorySecurity);
        }
    }
}
