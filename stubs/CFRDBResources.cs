// Stand-in for the Foundation audit record types: the records that the audit store keeps, and
// their collections. Add keeps a copy, since callers reuse one record object for every Add.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace BrimerelFisher.Foundation.Auditing.CFRDBResources
{
    /// <summary>Fields every audit record has.</summary>
    public abstract class DBRecord
    {
        public DateTime DateTime { get; set; }
        public string ApplicationName { get; set; }

        /// <summary>One line of the audit file: every field as name=value, tab-separated.</summary>
        internal string Line
        {
            get { return string.Join("\t", GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(this, null))); }
        }

        internal DBRecord Copy()
        {
            return (DBRecord)MemberwiseClone();
        }
    }

    /// <summary>A collection that stores a copy of each record added.</summary>
    public class DBRecordCollection<T> : Collection<T> where T : DBRecord
    {
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, (T)item.Copy());
        }
    }

    public class DBEventRecord : DBRecord
    {
        public string Event { get; set; }
        public string UserResponse { get; set; }
        public string Comments { get; set; }
    }

    public class DBFileTrackingRecord : DBRecord
    {
        public string UserName { get; set; }
        public string UserFullName { get; set; }
        public string ComputerName { get; set; }
        public string DataSetName { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FileStatus { get; set; }
    }

    public class DBHistoryRecord : DBRecord
    {
        public string ComputerName { get; set; }
        public string UserName { get; set; }
        public string UserFullName { get; set; }
        public string DataSetName { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string InstanceName { get; set; }
        public string OldRow { get; set; }
        public string NewRow { get; set; }
        public string ChangeType { get; set; }
        public string ItemChanged { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string UserData1 { get; set; }
        public string UserData2 { get; set; }
        public string UserData3 { get; set; }
        public string UserData4 { get; set; }
        public string UserData5 { get; set; }
    }

    public class DBEventCollection : DBRecordCollection<DBEventRecord>
    {
    }

    public class DBFileTrackingCollection : DBRecordCollection<DBFileTrackingRecord>
    {
    }

    public class DBHistoryCollection : DBRecordCollection<DBHistoryRecord>
    {
    }
}
