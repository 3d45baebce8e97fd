using System;
using System.Windows.Forms;

using BrimerelFisher.Foundation.Configuration;
using BrimerelFisher.Foundation.Auditing.FinSSClientLibrary;

using FileConverter.Resources;
using Microsoft.Win32;

namespace FileConverter.Classes
{
    /// <summary>
    /// Description of Authorization.
    /// </summary>
    public class Authorization
    {
        #region Constructor

        /// <summary>
        /// ID for Administrator to  Configure convertor.
        /// </summary>
        private const int ID_RUN_APP_ALLOWED = 1555;

        /// <summary>
        /// ID for Administrator to  dialog.
        /// </summary>
        private const int IDD_DATASETLISTDLG = 10973;

        /// <summary>
        /// Check for the configuration of database.
        /// </summary>
        private bool config;

        /// <summary>
        /// To check the instance method for authorized or not.
        /// </summary>
        private bool isInstanceMethod = true;

        #endregion

        #region Properties

        /// <summary>
        /// To check whether it is configured or not.
        /// </summary>
        public bool Configured
        {
            get { return config; }
            set { config = value; }
        }

        #endregion

        #region Methods/Utilities

        /// <summary>
        /// Perform security check for operation.
        /// </summary>
        /// <param name="id">ID for configureuration or form to be secured</param>
        /// <param name="showWarning">To show warning if not authorized.</param>
        /// <param name="baseKey">Name of the baseKey.</param>
        /// <param name="secCheck">To check registry information.</param>
        /// <param name="eventType">Type of event for authentication.</param>
        /// <param name="comment">Comment for failed database operation.</param>
        ///  <returns>Returns the Boolean value of specific operation is alloweded or not.</returns>
        public bool OperationAllowed(int id, bool showWarning, ref string baseKey, SecurityCheck secCheck, string eventType, string comment)
        {
            // Starts as true, so ids other than the two handled below are allowed without any
            // check.
            bool operationAllowed = true;
            try
            {
                // When showWarning is false, the registry is never read. baseKey goes to
                // UseSecurityWarnings by value, so the caller's string is not changed.
                bool securityWarning = showWarning && UseSecurityWarnings(baseKey);

                switch (id)
                {
                    //Verifies that the user has permisson to use Application.
                    case ID_RUN_APP_ALLOWED:
                        operationAllowed = IdCheckForUser(id, securityWarning, ref secCheck, eventType, comment);
                        // If the registry flag is on, IsAllowed was asked to warn, and false is
                        // returned to the caller. If the flag is off but a warning was requested,
                        // this method shows its own message and ends the process.
                        if (!operationAllowed && showWarning && !securityWarning)
                        {
                            MessageBox.Show(System.Convert.ToString(CommonResourceFile.SecurityCheckError, System.Threading.Thread.CurrentThread.CurrentCulture),
                                System.Convert.ToString(CommonResourceFile.CurrentApplicationName, System.Threading.Thread.CurrentThread.CurrentCulture),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button1,
                                0);
                            // The process ends with exit code 0 even though the user was denied.
                            Environment.Exit(0);
                        }

                        break;

                    // Handled exactly like ID_RUN_APP_ALLOWED, including ending the process when
                    // denied.
                    case IDD_DATASETLISTDLG:
                        operationAllowed = IdCheckForUser(id, securityWarning, ref secCheck, eventType, comment);
                        if (!operationAllowed && showWarning && !securityWarning)
                        {
                            MessageBox.Show(System.Convert.ToString(CommonResourceFile.SecurityCheckError, System.Threading.Thread.CurrentThread.CurrentCulture),
                                System.Convert.ToString(CommonResourceFile.CurrentApplicationName, System.Threading.Thread.CurrentThread.CurrentCulture),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button1,
                                0);
                            Environment.Exit(0);
                        }

                        break;
                    
                    default:
                        break;
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("Authorization.cs", "OperationAllowed", exceptionFileConverter.StackTrace);
                // Any XConvertException during the check terminates the application.
                Environment.Exit(0);
            }

            return operationAllowed;
        }

        /// <summary>
        /// To check that user has permission to use the Application.
        /// </summary>
        /// <param name="id">ID for configureuration or form to be secured</param>
        /// <param name="showWarning">To show warning if not authorized.</param>
        /// <param name="secCheck">To check registry information.</param>
        /// <param name="eventType">Type of event for authentication.</param>
        /// <param name="comment">Comment for failed database operation.</param>
        ///  <returns>Returns the Boolean value of authentication id check completed or not.</returns>
        public bool IdCheckForUser(int id, bool showWarning, ref SecurityCheck secCheck, string eventType, string comment)
        {
            try
            {
                // Without a SecurityCheck object, the operation counts as refused.
                if (isInstanceMethod && (secCheck != null))
                {
                    return secCheck.IsAllowed((uint)id, 0, eventType, comment, showWarning);
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("Authorization.cs", "IdCheckForUser", exceptionFileConverter.StackTrace);
            }

            // Also reached after a logged XConvertException, so a failed check refuses.
            return false;
        }

        /// <summary>
        /// Key to storein registry to check for warnings.
        /// </summary>
        /// <param name="baseKey">Key to storein registry to check for warnings.</param>
        /// <returns>Returns the Boolean value unit status.</returns>
        public bool UseSecurityWarnings(string baseKey)
        {
            int flag = 0;
            try
            {
                // This assignment changes only the local copy of baseKey and has no effect outside
                // the method.
                baseKey = @"XConvert";

                //Retrives the requested sub key from the registry.
                RegistryKey regKeyToUpdate = PlatformRegistry.GetCurrentUserRegistryKey(AuditingCurrentUserRegistryKey.FConvertGUI, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (regKeyToUpdate != null)
                {
                    // On first use the value is created as 0, so security warnings default to off.
                    if (regKeyToUpdate.GetValue(@"Use Security Warnings") == null)
                    {
                        regKeyToUpdate.SetValue(@"Use Security Warnings", flag);
                    }
                    else
                    {
                        object storedValue = regKeyToUpdate.GetValue(@"Use Security Warnings", flag);
                        // A stored value that is not an int, such as a string, is ignored and
                        // treated as 0.
                        if (storedValue is int)
                        {
                            flag = (int)storedValue;
                        }
                    }
                }

                // Set to true even when the registry key could not be opened.
                Configured = true;
            }
            catch (XConvertException exceptionFileConverter)
            {
                Configured = false;
                XConvertUtilityClass.LogErrors("Authorization.cs", "UseSecurityWarnings", exceptionFileConverter.StackTrace);
            }

            // Any non-zero stored int means warnings are on.
            return Convert.ToBoolean(flag);
        }

        /// <summary>
        /// ID of Control which to be hidden.
        /// </summary>
        /// <param name="id">Control ID to check if it is to be hidden.</param> 
        /// <param name="securityObject">Object of the security check class.</param> 
        ///  <returns>Returns the Boolean value to control to be HID or not.</returns>
        public bool IsTheControlHidden(int id, ref SecurityCheck securityObject)
        {
            try
            {
                // Without a security object, the control is reported as hidden. Here true means
                // restricted, whereas true from IdCheckForUser means allowed.
                if (isInstanceMethod && (securityObject != null))
                {
                    return securityObject.IsControlHidden((uint)id, 0);
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                // A failure marks Configured false and falls through, treating the control as
                // hidden.
                Configured = false;
                XConvertUtilityClass.LogErrors("Authorization.cs", "IsTheControlHidden", exceptionFileConverter.StackTrace);
            }

            return true;
        }

        /// <summary>
        /// ID of Control which to be Forbidden.
        /// </summary>
        /// <param name="id">Control ID to check if it is to be forbidden.</param> 
        /// <param name="securityObject">Object of the security check class.</param>
        ///  <returns>Returns the Boolean value of Forbidden or not.</returns>
        public bool IsTheControlForbidden(int id, ref SecurityCheck securityObject)
        {
            try
            {
                // Without a security object, the control is reported as forbidden.
                if (isInstanceMethod && (securityObject != null))
                {
                    return securityObject.IsForbidden((uint)id, 0);
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                Configured = false;
                XConvertUtilityClass.LogErrors("Authorization.cs", "IsTheControlForbidden", exceptionFileConverter.StackTrace);
            }

            return true;
        }
        #endregion
    }
}
