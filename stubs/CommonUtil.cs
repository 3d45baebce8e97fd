// Stand-in for the Foundation common utilities: the installation and help paths come from values
// of the local-machine App32Bit key, and unhandled UI-thread exceptions are shown to the user.
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using BrimerelFisher.Foundation.Configuration;

namespace BrimerelFisher.Foundation.Auditing.CommonUtil
{
    /// <summary>Paths of the installed platform.</summary>
    public static class CommonUtils
    {
        /// <summary>The "ProgramPath" value of the App32Bit key; empty when absent.</summary>
        public static string GetPlatformCoreProgramPath
        {
            get { return ReadApp32BitValue("ProgramPath"); }
        }

        /// <summary>The "HelpFilePath" value of the App32Bit key; empty when absent.</summary>
        public static string GetPlatformHelpFilePath
        {
            get { return ReadApp32BitValue("HelpFilePath"); }
        }

        private static string ReadApp32BitValue(string name)
        {
            using (RegistryKey key = PlatformRegistry.GetLocalMachineRegistryKey(AuditingLocalMachineRegistryKey.App32Bit, RegistryKeyPermissionCheck.ReadSubTree))
            {
                return key == null ? string.Empty : System.Convert.ToString(key.GetValue(name, string.Empty));
            }
        }
    }

    /// <summary>Shows exceptions left unhandled on the UI thread.</summary>
    public class CustomExceptionHandler
    {
        /// <summary>Application.ThreadException handler.</summary>
        public void OnThreadException(object sender, ThreadExceptionEventArgs t)
        {
            MessageBox.Show(t.Exception.Message, "Unhandled exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
