using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

using BrimerelFisher.Foundation.Configuration;
using BrimerelFisher.Foundation.FConvert;
using FileConverter.Resources;

namespace FileConverter.Classes
{
    /// <summary>
    /// Helpers shared by the forms: the error log, the settings kept between runs, the destination
    /// check and the format lookup.
    /// </summary>
    public static class XConvertUtilityClass
    {
        private const string XCONVERT_REG_KEY_LAST_SRC_TYPE = "LastSrcType";
        private const string XCONVERT_REG_KEY_LAST_DEST_TYPE = "LastDestType";
        private const string XCONVERT_REG_KEY_DATASET_NAME = "DataSetName";

        /// <summary>
        /// The study chosen last in the study dialog; empty when none was.
        /// </summary>
        public static string NewGetNewDataSetName
        {
            get { return ReadSetting(XCONVERT_REG_KEY_DATASET_NAME); }
        }

        /// <summary>
        /// Appends a line naming the file, the method and the stack trace to FileConverter.log in
        /// the temporary folder.
        /// </summary>
        public static void LogErrors(string fileName, string methodName, string stackTrace)
        {
            string line = string.Join("\t", DateTime.Now.ToString(CultureInfo.InvariantCulture), fileName, methodName, stackTrace);
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "FileConverter.log"), line + Environment.NewLine);
        }

        /// <summary>
        /// The source folder saved as last used by SetSourcePathHistoryList.
        /// </summary>
        public static string LastSourcePath()
        {
            return ReadSetting(CommonResourceFile.XCONVERT_REG_KEY_SPATH_LAST);
        }

        /// <summary>
        /// The destination folder saved as last used by SetDestinationPathHistoryList.
        /// </summary>
        public static string LastDestinationPath()
        {
            return ReadSetting(CommonResourceFile.XCONVERT_REG_KEY_DPATH_LAST);
        }

        /// <summary>
        /// Saves the source and destination type indices for the next start.
        /// </summary>
        public static void SetLastSourceDestinationType(int sourceIndex, int destinationIndex)
        {
            using (RegistryKey key = OpenAppSettings())
            {
                key.SetValue(XCONVERT_REG_KEY_LAST_SRC_TYPE, sourceIndex);
                key.SetValue(XCONVERT_REG_KEY_LAST_DEST_TYPE, destinationIndex);
            }
        }

        /// <summary>
        /// The saved destination type index when it is valid for count items, else 0; -1 when
        /// there are no items.
        /// </summary>
        public static int ShowDestinationTypeFromRegistry(int count)
        {
            if (count <= 0)
            {
                return -1;
            }
            int index;
            return int.TryParse(ReadSetting(XCONVERT_REG_KEY_LAST_DEST_TYPE), out index) && index >= 0 && index < count ? index : 0;
        }

        /// <summary>
        /// True when the path is an existing folder that a file can be written in.
        /// </summary>
        public static bool IsValidWritableDir(string path)
        {
            if (!Directory.Exists(path))
            {
                return false;
            }
            try
            {
                File.Create(Path.Combine(path, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose).Dispose();
                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// The format of that name.
        /// </summary>
        public static ConvertFileFormat GetSelectedFormat(string formatName)
        {
            return (ConvertFileFormat)Enum.Parse(typeof(ConvertFileFormat), formatName);
        }

        /// <summary>
        /// Keeps the chosen study for the next start and files the audit records under it.
        /// </summary>
        public static void WriteDataSetName(string dataSetName)
        {
            using (RegistryKey key = OpenAppSettings())
            {
                key.SetValue(XCONVERT_REG_KEY_DATASET_NAME, dataSetName);
            }
            FileConverter.FileConvert.DataSetName = dataSetName;
        }

        private static RegistryKey OpenAppSettings()
        {
            return PlatformRegistry.GetCurrentUserRegistryKey(AuditingCurrentUserRegistryKey.AppSettings, RegistryKeyPermissionCheck.ReadWriteSubTree);
        }

        private static string ReadSetting(string name)
        {
            using (RegistryKey key = OpenAppSettings())
            {
                return Convert.ToString(key.GetValue(name, string.Empty), CultureInfo.InvariantCulture);
            }
        }
    }
}
