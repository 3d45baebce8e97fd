using System;
using System.IO;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;

using BrimerelFisher.Foundation.Auditing.CFRUtil;
using BrimerelFisher.Foundation.Auditing.CommonUtil;
using BrimerelFisher.Foundation.Auditing.CFRDBResources;
using BrimerelFisher.Foundation.Configuration;
using BrimerelFisher.Foundation.FConvert;
using static FileConverter.FileConverter;

namespace FileConverter.Classes
{
    /// <summary>
    /// Description of Auditing.
    /// </summary>
    public sealed class Auditing
    {
        #region constructor
        /// <summary>
        /// constructor of the auditing class.
        /// </summary>
        private Auditing()
        {
        }
        #endregion

        #region Properties
        
        /// <summary>
        /// Boolean value of IsCFR.
        /// </summary>
        private static bool isCFR;

        /// <summary>
        /// Get and set method of property ISCFR.
        /// </summary>
        public static bool IsCFR
        {
            // isCFR is static, so every caller shares it, and each IsDatabaseConfigured call
            // overwrites it.
            get { return isCFR; }
            set { isCFR = value; }
        }
        #endregion

        /// <summary>
        /// Set and Get path where CFR XData library is found.
        /// </summary>
        /// <param name="path">Gets Value of path.</param>
        ///  <returns>Returns the Boolean value GetXcaliburDataPath.</returns>
        public static bool GetXcaliburDataPath(ref string path)
        {
            try
            {
                //Use the current user's sub key in the computer's registry
                AuditingCurrentUserRegistryKey regKeyU = AuditingCurrentUserRegistryKey.BaseK;

                //The application wants most immediate access to registry’s hive data and also to write DataFolders information.
                RegistryKeyPermissionCheck regKeyPC = RegistryKeyPermissionCheck.ReadWriteSubTree;

                //Retrives the requested sub key from the registry.
                RegistryKey regKeyData = PlatformRegistry.GetCurrentUserRegistryKey(regKeyU, regKeyPC);

                //Check that the registry key exists and set the data folder in the registry.
                if (regKeyData != null)
                {
                    // When the root path is found, DataFolders is written here and again in
                    // SetXcaliburDataPath with the same root plus "\Data".
                    string xcaliburRootPath = string.Empty;
                    if (GetXcaliburPath(ref xcaliburRootPath))
                    {
                        regKeyData.SetValue(@"DataFolders", xcaliburRootPath + @"\Data");
                    }
                    regKeyData.Close();
                }

                string xcaliburPath = string.Empty;

                //Get the Xcalibur installation path.
                if (!GetXcaliburPath(ref xcaliburPath))
                {
                    // Returns false when the platform core program path is null or empty. The ref
                    // path is left unchanged in that case.
                    return false;
                }

                // For example, a root of "C:\Xcalibur" gives "C:\Xcalibur\Data". No separator
                // check is made, so a root ending in a backslash gives a doubled one.
                path = xcaliburPath + @"\Data";
                //Call SetXcaliburDataPath.
                SetXcaliburDataPath(path);
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "GetXcaliburDataPath", exceptionFileConverter.StackTrace);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Get the Xcalibur root path.
        /// </summary>
        /// <param name="path">Gets Value of path.</param>
        ///  <returns>Returns GetXcaliburPath.</returns>
        private static bool GetXcaliburPath(ref string path)
        {
            // path is overwritten even when the property yields null or empty.
            path = CommonUtils.GetPlatformCoreProgramPath;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Set method of property XcaliburPath.
        /// </summary>
        /// <param name="path">Gets value of path.</param>
        ///  <returns>Returns the Boolean value SetXcaliburDataPath.</returns>
        private static bool SetXcaliburDataPath(string path)
        {
            // A null or empty path leaves the registry untouched.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            try
            {
                //Use the current user's sub key in the computer's registry
                AuditingCurrentUserRegistryKey regKeyU = AuditingCurrentUserRegistryKey.BaseK;

                //The application wants most immediate access to registry’s hive data and also to write DataFolders information.
                RegistryKeyPermissionCheck regKeyPC = RegistryKeyPermissionCheck.ReadWriteSubTree;

                //Retrives the requested sub key from the registry.
                RegistryKey regKeyData = PlatformRegistry.GetCurrentUserRegistryKey(regKeyU, regKeyPC);

                //Check that the registry key exists and set the data folder in the registry.
                if (regKeyData != null)
                {
                    regKeyData.SetValue(@"DataFolders", path);
                    regKeyData.Close();
                }
                else
                {
                    return false;
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "SetXcaliburDataPath", exceptionFileConverter.StackTrace);
                return false;
            }

            // Returns true once the data folder is stored.
            return true;
        }

        /// <summary>
        /// Checks whether the audit database is configured.
        /// </summary>
        /// <returns>Returns the Boolean value IsDatabaseConfigured.</returns>
        public static bool IsDatabaseConfigured()
        {
            //Call the method IsConfigured.
            isCFR = XcaliburConvert.ObjCfrUtility.IsConfigured();
            // Caches the result in isCFR, which later gates LogFileTrackingRecord through IsCFR.
            return isCFR;
        }

        #region Methods/Utilities

        /// <summary>
        /// Log file tracking record.
        /// </summary>
        /// <param name="sFullFilename">Flag full file name.</param>
        /// <param name="status">Status of convertion.</param>
        private static void LogFileTrackingRecord(string sFullFilename, string status)
        {
            // Tracking records are written only when the most recent IsDatabaseConfigured call, or
            // the IsCFR setter, left the flag true.
            if (! IsCFR)
            {
                return;
            }

            try
            {
                //Create the object DBFileTrackingCollection as fileTracking.
                DBFileTrackingCollection dBFileTracking = new DBFileTrackingCollection();

                //Create the object DBFileTrackingRecord as record.
                DBFileTrackingRecord fileTrackingRecord = new DBFileTrackingRecord();

                //Get the logonname of the record.
                fileTrackingRecord.UserName = FileConvert.LogOnName;

                //Get the active user name.
                fileTrackingRecord.UserFullName = FileConvert.FullName;

                //Get the computer name from which file is converted.
                fileTrackingRecord.ComputerName = FileConvert.WorkstationName;

                //Set the name of the application type.
                fileTrackingRecord.ApplicationName = FileConvert.ApplicationName;

                //Set the dataset name.
                fileTrackingRecord.DataSetName = FileConvert.DataSetName;

                //Set the file name of the destination.
                fileTrackingRecord.FileName = Path.GetFileName(sFullFilename);

                //Set the file path of the destination file.
                fileTrackingRecord.FilePath = Path.GetDirectoryName(sFullFilename) + @"\";

                //Set the date and time when the file is converted.
                fileTrackingRecord.DateTime = DateTime.Now;

                //Set the status of the file conversion.
                fileTrackingRecord.FileStatus = status;

                //Add this record to the collection.
                dBFileTracking.Add(fileTrackingRecord);

                // The inner try lets CommitAll below still run after adding or committing the
                // tracking record fails.
                try
                {
                    //Call AddFileTrackingRecord.
                    XcaliburConvert.ObjCfrUtility.AddFileTrackingRecord(dBFileTracking);
                    //Commit the File traking record of the audit trail.
                    XcaliburConvert.ObjCfrUtility.CommitFileTracking();
                }
                catch (XConvertException exceptionFileConverter)
                {
                    XConvertUtilityClass.LogErrors("FileConverter.cs", "LogFileTrackingRecord", exceptionFileConverter.StackTrace);
                }

                //Get the file name and the directory of the file.
                string fileName = Path.GetFileName(sFullFilename);
                // The directory goes to CommitAll without a trailing backslash, unlike FilePath in
                // the record, which has one. For example, "D:\Out\a.raw" gives "D:\Out" here and
                // "D:\Out\" in the record.
                string pathDirectory = Path.GetDirectoryName(sFullFilename);

                //Call CommitAll method to ensure that the audit trail has integrity.
                XcaliburConvert.ObjCfrUtility.CommitAll(fileName, pathDirectory);
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "LogFileTrackingRecord", exceptionFileConverter.StackTrace);
            }
        }

        /// <summary>
        /// Log to System event in the event tracking area in audit database.
        /// </summary>
        /// <param name="sEvent">system event to initiate the convert operation.</param>
        /// <param name="sUserResponse">conversion succeeded or failed.</param>
        /// <param name="sComments">Comments on conversion.</param>
        /// <returns>return true if log event is successful.</returns>
        private static bool DoLogEvent(string sEvent, string sUserResponse, string sComments)
        {
            // flag ends true when the event is logged or there is no CFR utility object. It stays
            // false if building, logging or committing the event record throws.
            bool flag = false;

            try
            {
                DBEventRecord systemEvent = new DBEventRecord();

                //Create the object DBEventCollection as logEventCollection.
                DBEventCollection logEventCollection = new DBEventCollection();

                //Get the date and time when the record was written to the audit .
                systemEvent.DateTime = DateTime.Now;

                //Set the event name.
                systemEvent.Event = sEvent;

                //Set the user response as conversion succedded/failed.
                systemEvent.UserResponse = sUserResponse;

                //Set the comments.
                systemEvent.Comments = sComments;

                //Set the name of the application.
                systemEvent.ApplicationName = FileConvert.ApplicationName;

                //Add convert item event record to the collection.
                logEventCollection.Add(systemEvent);

                // The event is logged and committed under the process identity.
                // Impersonate(IntPtr.Zero) drops any thread impersonation until Undo restores it.
                try
                {
                    //Check that the CFR utility object exists.
                    if (XcaliburConvert.ObjCfrUtility != null)
                    {
                        //Creates a _WindowsImpersonationContext object called impersonateCtx.
                        WindowsImpersonationContext impersonateCtx = WindowsIdentity.Impersonate(IntPtr.Zero);

                        //Call LogSystemEvent.
                        XcaliburConvert.ObjCfrUtility.LogSystemEvent(logEventCollection);

                        //Commit the System event record to audit database.
                        XcaliburConvert.ObjCfrUtility.CommitEvent();

                        //Revert the impersonation.
                        impersonateCtx.Undo();
                    }
                }
                catch (XConvertException exceptionFileConverter)
                {
                    XConvertUtilityClass.LogErrors("FileConverter.cs", "DoLogEvent", exceptionFileConverter.StackTrace);
                    return flag;
                }

                //Make the value true.
                flag = true;
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "DoLogEvent", exceptionFileConverter.StackTrace);
            }

            return flag;
        }

        /// <summary>
        /// LogToCFRDatabase
        /// </summary>
        /// <param name="fileConvertRecordArray">FileConvert Object.</param>
        public static void LogToCFRDatabase(FConvertRecord[] fileConvertRecordArray)
        {
            // A null array is ignored. Null elements are skipped one by one below.
            if (fileConvertRecordArray != null)
            {
                // An XConvertException anywhere in the loop ends processing of all remaining
                // records.
                try
                {
                    for (int iIndexCFR = 0; iIndexCFR < fileConvertRecordArray.Length; iIndexCFR++)
                    {
                        //Create the object recordToLog.
                        FConvertRecord recordToLog = fileConvertRecordArray[iIndexCFR];

                        // IsDatabaseConfigured is called for every record, so isCFR is refreshed
                        // each time before the tracking record is written.
                        if ((fileConvertRecordArray[iIndexCFR] != null) && (recordToLog != null) && IsDatabaseConfigured())
                        {
                            StringBuilder strFileConvert = new StringBuilder();
                            bool isSuccessfulFileConvert = true;
                            // When the record carries an error text, the file name is taken from
                            // that text instead of RecordDestinationName.
                            if (!string.IsNullOrEmpty(recordToLog.RecordError))
                            {
                                //Get the filename and filepath from the error message.
                                string destError = recordToLog.RecordError;
                                int index = destError.IndexOf(":", StringComparison.CurrentCulture);
                                // An error text without a colon marks the record as failed, and
                                // nothing is logged for it.
                                if (index == -1)
                                {
                                    isSuccessfulFileConvert = false;
                                }

                                //Append "\" with destination path and append the file name from the error message. 
                                strFileConvert.Append(recordToLog.RecordDestinationPath);
                                // The destination path is joined with a single backslash, so a
                                // path already ending in one produces a doubled separator.
                                strFileConvert.Append(@"\");
                                // Path.GetFileName keeps the text after the last backslash, slash
                                // or colon. For example, RecordDestinationPath "D:\Out" and error
                                // "Done: D:\Tmp\a.raw" give "D:\Out\a.raw".
                                strFileConvert.Append(Path.GetFileName(destError));
                            }
                            else
                            {
                                //Append "\" with destination path along with it's destinationname.
                                strFileConvert.Append(recordToLog.RecordDestinationPath);
                                strFileConvert.Append(@"\");
                                strFileConvert.Append(recordToLog.RecordDestinationName);
                            }

                            //Verify that whether file is successfully converted.
                            if (isSuccessfulFileConvert)
                            {
                                // The order is system event, then file tracking record, then
                                // history commit, all with the same full file path.
                                DoLogEvent(@"File Converter created File", "NA", strFileConvert.ToString());

                                LogFileTrackingRecord(strFileConvert.ToString(), recordToLog.RecordStatus.ToString());

                                // CommitHistory is not wrapped in its own try. If it throws, the
                                // outer catch ends the loop for the remaining records.
                                XcaliburConvert.ObjCfrUtility.CommitHistory(strFileConvert.ToString(), recordToLog.RecordDestinationPath);
                            }
                        }
                    }
                }
                catch (XConvertException exceptionFileConverter)
                {
                    XConvertUtilityClass.LogErrors("FileConverter.cs", "LogToCFRDatabase", exceptionFileConverter.StackTrace);
                }
            }
        }

        /// <summary>
        /// To get the common information of the audit
        /// </summary>
        /// <param name="historyRecord">Defined object of DbHistory Record.</param>
        public static void GetAuditingCommonInfo(ref DBHistoryRecord historyRecord)
        {
            // A null record is left as is. Fields with no value for this dialog are filled with
            // the placeholder "NA".
            if (historyRecord != null)
            {
                historyRecord.DateTime = DateTime.Now;
                historyRecord.ComputerName = FileConvert.WorkstationName;
                historyRecord.UserName = FileConvert.LogOnName;  
                historyRecord.UserFullName = FileConvert.FullName; 
                historyRecord.ApplicationName = FileConvert.ApplicationName;
                historyRecord.DataSetName = "NA";
                historyRecord.FileName = "NA";
                historyRecord.FilePath = "NA";
                historyRecord.InstanceName = "NA";
                historyRecord.OldRow = "NA";
                historyRecord.NewRow = "NA";
                historyRecord.ChangeType = "NA";
                historyRecord.ItemChanged = "NA";
                historyRecord.OldValue = "NA";
                historyRecord.NewValue = "NA";
                // UserData1 always carries the fixed tag "CXConvertDlg" for records filled here.
                historyRecord.UserData1 = "CXConvertDlg";
                historyRecord.UserData2 = "NA";
                historyRecord.UserData3 = "NA";
                historyRecord.UserData4 = "NA";
                historyRecord.UserData5 = "NA";

            }
        }

        /// <summary>
        /// Grow the size of the FConvertRecord object.
        /// </summary>
        /// <param name="oldArray">old value.</param>
        /// <param name="newSize">new value.</param>
        /// <returns>FConvertRecord Array</returns>
        public static FConvertRecord[] GrowArrayObject(FConvertRecord[] oldArray, int newSize)
        {
            // Returns null when oldArray is null, or when an XConvertException is caught.
            FConvertRecord[] newArray = null;
            try
            {
                int iCounter = 0;
                if (oldArray != null)
                {
                    //Return the existing array object if the new size is smaller than old object.
                    if (newSize <= oldArray.Length)
                    {
                        // The array never shrinks. For example, a length of 5 and a newSize of 3
                        // return the same 5-element instance.
                        newArray = oldArray;
                    }
                    else
                    {
                        //Copythe old object  to new object.
                        newArray = new FConvertRecord[newSize];
                        // Items keep their indices and the new slots stay null. For example, [a,
                        // b] grown to 4 gives [a, b, null, null].
                        foreach (FConvertRecord records in oldArray)
                        {
                            newArray[iCounter] = records;
                            iCounter++;
                        }
                    }
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "GrowArrayObject", exceptionFileConverter.StackTrace);
            }

            return newArray;
        }
        
        /// <summary>
        /// Get the source file extension.
        /// </summary>
        /// <param name="sourceName">Source File Name.</param>
        ///  <returns>Returns file extension.</returns>
        public static string GetFileExtension(string sourceName)
        {
            //Get the extension using GetExtension method.
            string extension = Path.GetExtension(sourceName);

            //Trim out spaces if any.
            extension = extension.Replace(".", string.Empty).Trim(new char[] { ' '});

            // Every dot is removed and surrounding spaces trimmed, so "x.raw" gives "raw" and a
            // name without an extension gives an empty string. sourceName must not be null,
            // because Path.GetExtension then returns null and Replace throws
            // NullReferenceException.
            return extension;
        }

        /// <summary>
        /// Get the destination directory.
        /// </summary>
        /// <param name="destinationPath">Path</param>
        ///  <returns>Returns the Boolean value GetDestinationDirectory.</returns>
        public static bool GetDestinationDirectory(string destinationPath)
        {
            // Directory.Exists returns false for null, empty, malformed or inaccessible paths
            // rather than throwing. Despite the name, this method only reports existence.
            bool dirExists = false;
            try
            {
                //Check whether the drectory exists or not.
                if (Directory.Exists(destinationPath))
                {
                    dirExists = true;
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "GetDestDir", exceptionFileConverter.StackTrace);
            }

            return dirExists;
        }

        /// <summary>
        /// Gets the source dir.
        /// </summary>
        /// <param name="sourcePath">source path.</param>
        ///  <returns>Returns the Boolean value GetSourceDir.</returns>
        public static bool GetSourceDir(string sourcePath)
        {
            // Same existence test as GetDestinationDirectory, with the same false result for null,
            // empty or inaccessible paths.
            bool dirExists = false;
            try
            {
                //Check whether the drectory exists or not.
                if (Directory.Exists(sourcePath))
                {
                    dirExists = true;
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "GetSourceDir", exceptionFileConverter.StackTrace);
            }

            return dirExists;
        }

        /// <summary>
        /// Check whether destination is remote or not.
        /// </summary>
        /// <param name="destinationPath">Path</param>
        /// <param name="destinationTypeValue">Files to be converted.</param>
        ///  <returns>Returns the Boolean value GetDestinationrem.</returns>
        public static bool IsDestinationRemote(string destinationPath, string destinationTypeValue)
        {
            bool driveRemote = false;
            try
            {
                //Get the destination drive type.
                int driveState = SafeNativeMethods.GetDriveTypeMethod(destinationPath);
                // Enum.Parse runs only when the drive type is 4. An unknown or null format name
                // then throws ArgumentException, which is not caught here.
                if ((driveState == 4) && (ConvertFileFormat)(Enum.Parse(typeof(ConvertFileFormat), destinationTypeValue)) != ConvertFileFormat.BACs)
                {
                    driveRemote = true;
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "IsDestRemote", exceptionFileConverter.StackTrace);
            }

            return driveRemote;
        }

        /// <summary>
        /// Check whether source is remote or not.
        /// </summary>
        /// <param name="sourcePath">source path.</param>
        /// <param name="sourceTypeValue">Type of file to be converted from.</param>
        ///  <returns>Returns the Boolean value GetSourceDrive.</returns>
        public static bool IsSourceRemote(string sourcePath, string sourceTypeValue)
        {
            bool driveRemote = false;
            try
            {
                //Get the source drive type.
                int driveState = SafeNativeMethods.GetDriveTypeMethod(sourcePath);
                // Only drive type 4 together with a format other than BACs counts as remote. Any
                // other drive type returns false without parsing the format name.
                if ((driveState == 4) && ((ConvertFileFormat)(Enum.Parse(typeof(ConvertFileFormat), sourceTypeValue))) != ConvertFileFormat.BACs)
                {
                    driveRemote = true;
                }
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "IsSourceRemote", exceptionFileConverter.StackTrace);
            }

            return driveRemote;
        }

        /// <summary>
        /// Get registry key object.
        /// </summary>
        /// <returns>Returns the Registry key object.</returns>
        public static RegistryKey GetRegistryKeyObject()
        {
            //Use the current user's sub key in the computer's registry
            AuditingCurrentUserRegistryKey regKeyU = AuditingCurrentUserRegistryKey.FConvertGUI;

            //The application wants most immediate access to registry’s hive data.
            RegistryKeyPermissionCheck regKeyPC = RegistryKeyPermissionCheck.ReadWriteSubTree;

            //Retrives the requested sub key from the registry.
            RegistryKey regKeyData = PlatformRegistry.GetCurrentUserRegistryKey(regKeyU, regKeyPC);

            // Opens the FConvertGUI subkey, not the BaseK subkey that the data-path methods write.
            return regKeyData;
        }
        #endregion
    }
}
