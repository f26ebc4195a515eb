// Stand-in for the Windows security API, which .NET refuses off Windows; compiled only there.
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace System.Security.Principal
{
    public abstract class IdentityReference
    {
        public abstract IdentityReference Translate(Type targetType);
    }

    public class NTAccount : IdentityReference
    {
        private readonly string name;
        public NTAccount(string name) { this.name = name; }
        public override IdentityReference Translate(Type targetType) { return this; }
        public override string ToString() { return name; }
    }

    public class SecurityIdentifier { }

    public class WindowsIdentity
    {
        public string Name { get { return Environment.UserName; } }
        public static WindowsIdentity GetCurrent() { return new WindowsIdentity(); }
    }
}

namespace System.Security.AccessControl
{
    public class FileSystemAccessRule
    {
        internal readonly string Identity;
        public FileSystemAccessRule(string identity, FileSystemRights rights, AccessControlType type) { Identity = identity; }
    }

    public abstract class FileSystemSecurity
    {
        private IdentityReference owner = new NTAccount(Environment.UserName);
        private readonly List<FileSystemAccessRule> rules = new List<FileSystemAccessRule>();
        public IdentityReference GetOwner(Type targetType) { return owner; }
        public void SetOwner(IdentityReference identity) { owner = identity; }
        public List<FileSystemAccessRule> GetAccessRules(bool includeExplicit, bool includeInherited, Type targetType) { return rules; }
        public void AddAccessRule(FileSystemAccessRule rule) { rules.Add(rule); }
        public void RemoveAccessRuleAll(FileSystemAccessRule rule) { rules.RemoveAll(r => r.Identity == rule.Identity); }
    }

    public class FileSecurity : FileSystemSecurity { }

    public class DirectorySecurity : FileSystemSecurity { }
}

namespace VistaDeleteFolder
{
    // Not in System.IO, where .NET's FileSystemAclExtensions has the same calls and ACL.cs's would be ambiguous.
    public static class AccessControlExtensions
    {
        /// <summary>
        /// This stub returns a fresh object owned by the current user with no rules, whereas .NET
        /// reads the file's actual security descriptor.
        /// </summary>
        public static FileSecurity GetAccessControl(this FileInfo fi) { return new FileSecurity(); }
        public static DirectorySecurity GetAccessControl(this DirectoryInfo di) { return new DirectorySecurity(); }
        /// <summary>
        /// This stub does nothing, whereas .NET writes the security settings back to the file or
        /// folder, so no change made here reaches the disk.
        /// </summary>
        public static void SetAccessControl(this FileSystemInfo info, FileSystemSecurity sec) { }
    }
}
