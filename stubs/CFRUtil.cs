// Stand-in for the Foundation audit database: a small audit store kept in files. It is configured
// when the current-user BaseK value "AuditFolder" names an existing folder; events, file-tracking
// and history records are held when added and appended, one line each, to events.log,
// filetracking.log and history.log there when committed; study names are kept in studies.txt.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using BrimerelFisher.Foundation.Auditing.CFRDBResources;
using BrimerelFisher.Foundation.Configuration;

namespace BrimerelFisher.Foundation.Auditing.CFRUtil
{
    /// <summary>The list of objects that study names are returned in.</summary>
    public class BrimerelXcaliburList : List<object>
    {
    }

    /// <summary>Reads and writes the audit trail.</summary>
    public class CFRUtility
    {
        /// <summary>Current-user BaseK value naming the audit folder.</summary>
        public const string AuditFolderValue = "AuditFolder";

        private const string StudiesFile = "studies.txt";

        private readonly List<DBEventRecord> events = new List<DBEventRecord>();
        private readonly List<DBFileTrackingRecord> fileTracking = new List<DBFileTrackingRecord>();
        private readonly List<DBHistoryRecord> history = new List<DBHistoryRecord>();

        /// <summary>True when the audit folder setting names an existing folder.</summary>
        public bool IsConfigured()
        {
            return ConfiguredFolder != null;
        }

        public void LogSystemEvent(DBEventCollection eventCollection)
        {
            events.AddRange(eventCollection);
        }

        public void CommitEvent()
        {
            Write("events.log", events);
        }

        public void AddFileTrackingRecord(DBFileTrackingCollection fileTrackingCollection)
        {
            fileTracking.AddRange(fileTrackingCollection);
        }

        public void CommitFileTracking()
        {
            Write("filetracking.log", fileTracking);
        }

        /// <summary>Adds the first count records of the collection to the pending history.</summary>
        public void AddHistoryRecords(DBHistoryCollection historyCollection, int count)
        {
            history.AddRange(historyCollection.Take(count));
        }

        /// <summary>Writes the pending history records as changes made for the named file.</summary>
        public void CommitHistory(string fileName, string filePath)
        {
            foreach (DBHistoryRecord record in history)
            {
                record.FileName = fileName;
                record.FilePath = filePath;
            }
            Write("history.log", history);
        }

        /// <summary>Writes everything still pending.</summary>
        public void CommitAll(string fileName, string filePath)
        {
            CommitEvent();
            CommitFileTracking();
            CommitHistory(fileName, filePath);
        }

        public void AddDataSetName(string dataSetName)
        {
            string folder = ConfiguredFolder;
            if (folder != null)
            {
                File.AppendAllLines(Path.Combine(folder, StudiesFile), new[] { dataSetName });
            }
        }

        /// <summary>Puts the stored study names in list[0] as object[] and their number in count.</summary>
        public void GetDBDataSetNames(ref long count, ref BrimerelXcaliburList list)
        {
            string folder = ConfiguredFolder;
            string studies = folder != null ? Path.Combine(folder, StudiesFile) : null;
            object[] names = studies != null && File.Exists(studies) ? File.ReadAllLines(studies) : new object[0];
            list[0] = names;
            count = names.Length;
        }

        /// <summary>The audit folder when the setting names an existing one, else null.</summary>
        private static string ConfiguredFolder
        {
            get
            {
                using (RegistryKey key = PlatformRegistry.GetCurrentUserRegistryKey(AuditingCurrentUserRegistryKey.BaseK, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    string folder = key.GetValue(AuditFolderValue) as string;
                    return Directory.Exists(folder) ? folder : null;
                }
            }
        }

        private void Write<T>(string fileName, List<T> pending) where T : DBRecord
        {
            string folder = pending.Count > 0 ? ConfiguredFolder : null;
            if (folder != null)
            {
                File.AppendAllLines(Path.Combine(folder, fileName), pending.Select(record => record.Line));
            }
            pending.Clear();
        }
    }
}
