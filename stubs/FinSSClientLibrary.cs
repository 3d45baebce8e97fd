// Stand-in for the Foundation permission service: control ids are forbidden or hidden by the
// comma-separated lists in the current-user FConvertGUI values "Forbidden Ids" and "Hidden Ids"
// (none by default); every other id is allowed.
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using BrimerelFisher.Foundation.Configuration;

namespace BrimerelFisher.Foundation.Auditing.FinSSClientLibrary
{
    /// <summary>Answers whether the user may use a control.</summary>
    public class SecurityCheck
    {
        public const string ForbiddenIdsValue = "Forbidden Ids";
        public const string HiddenIdsValue = "Hidden Ids";

        public bool IsForbidden(uint id, uint instance)
        {
            return IsListed(ForbiddenIdsValue, id);
        }

        public bool IsControlHidden(uint id, uint instance)
        {
            return IsListed(HiddenIdsValue, id);
        }

        /// <summary>Refuses a forbidden id, with a warning box when asked to warn.</summary>
        public bool IsAllowed(uint id, uint instance, string eventType, string comment, bool showWarning)
        {
            if (!IsForbidden(id, instance))
            {
                return true;
            }

            if (showWarning)
            {
                MessageBox.Show("You are not allowed to do this: " + eventType, "Security", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return false;
        }

        private static bool IsListed(string valueName, uint id)
        {
            using (RegistryKey key = PlatformRegistry.GetCurrentUserRegistryKey(AuditingCurrentUserRegistryKey.FConvertGUI, RegistryKeyPermissionCheck.ReadSubTree))
            {
                string list = System.Convert.ToString(key.GetValue(valueName, string.Empty));
                return list.Split(',').Any(entry => entry.Trim() == id.ToString());
            }
        }
    }
}
