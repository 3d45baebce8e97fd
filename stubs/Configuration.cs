// Stand-in for the Foundation configuration library: opens the program's keys in the real
// registry (under Mono, files below ~/.mono/registry and /etc/mono/registry).
using Microsoft.Win32;
using System.Security.AccessControl;

namespace BrimerelFisher.Foundation.Configuration
{
    /// <summary>Current-user keys of the Foundation programs.</summary>
    public enum AuditingCurrentUserRegistryKey
    {
        BaseK,
        AppSettings,
        FConvertGUI
    }

    /// <summary>Local-machine keys of the Foundation programs.</summary>
    public enum AuditingLocalMachineRegistryKey
    {
        App32Bit
    }

    /// <summary>Opens the Foundation registry keys.</summary>
    public static class PlatformRegistry
    {
        /// <summary>Every key lives below this path; BaseK is the path itself.</summary>
        public const string FoundationKeyPath = @"Software\BrimerelFisher\Foundation";

        /// <summary>Opens a current-user key, creating it when it is missing.</summary>
        public static RegistryKey GetCurrentUserRegistryKey(AuditingCurrentUserRegistryKey key, RegistryKeyPermissionCheck permissionCheck)
        {
            string path = key == AuditingCurrentUserRegistryKey.BaseK ? FoundationKeyPath : FoundationKeyPath + @"\" + key;
            return Registry.CurrentUser.CreateSubKey(path, permissionCheck);
        }

        /// <summary>Opens a current-user key, creating it when it is missing; the rights are not enforced here.</summary>
        public static RegistryKey GetCurrentUserRegistryKey(AuditingCurrentUserRegistryKey key, RegistryKeyPermissionCheck permissionCheck, RegistryRights rights)
        {
            return GetCurrentUserRegistryKey(key, permissionCheck);
        }

        /// <summary>Opens a local-machine key for reading; null when it is missing.</summary>
        public static RegistryKey GetLocalMachineRegistryKey(AuditingLocalMachineRegistryKey key, RegistryKeyPermissionCheck permissionCheck)
        {
            return Registry.LocalMachine.OpenSubKey(FoundationKeyPath, permissionCheck);
        }
    }
}
