// Stand-in for the Foundation file-conversion library. The format table says which formats are
// sources and which destinations each converts to. The real format conversion is not rebuilt:
// FConvertDoConversion writes the destination file from the source's bytes (a folder source: its
// files in turn), so that the program around it runs end to end.
using System;
using System.IO;
using System.Linq;
using BrimerelFisher.Foundation.Auditing.CFRDBResources;
using BrimerelFisher.Foundation.Auditing.CFRUtil;
using BrimerelFisher.Foundation.Auditing.FinSSClientLibrary;

namespace BrimerelFisher.Foundation.FConvert
{
    public enum ConvertFileFormat
    {
        XCALIBUR_RAW,
        ANDI_MS,
        FT_ICR_NEXT_GEN,
        BACs
    }

    public enum ConversionStatus
    {
        NOT_YET_PROCESSED,
        CONVERSION_SUCCESS,
        CONVERSION_FAILED
    }

    /// <summary>One conversion job.</summary>
    public class FConvertRecord
    {
        public string RecordSourceName { get; set; }
        public string RecordSourcePath { get; set; }
        public string RecordDestinationName { get; set; }
        public string RecordDestinationPath { get; set; }
        public ConvertFileFormat RecordSourceFormat { get; set; }
        public ConvertFileFormat RecordDestinationFormat { get; set; }
        public ConversionStatus RecordStatus { get; set; }
        public string RecordError { get; set; }
        public bool CheckSourceRemote { get; set; }
        public bool CheckDestinationRemote { get; set; }
        public bool CheckCommandLineParsing { get; set; }
        public int Reserved { get; set; }
    }

    /// <summary>A format and its display text, which ends with ".ext".</summary>
    public class FConvertFileFormatInfo
    {
        public ConvertFileFormat ConvertFormat { get; set; }
        public string DisplayValue { get; set; }
    }

    /// <summary>The session of the conversion program: who runs it, the audit store and the permission check.</summary>
    public class XcaliburConvert
    {
        private static readonly CFRUtility cfrUtility = new CFRUtility();

        public static CFRUtility ObjCfrUtility
        {
            get { return cfrUtility; }
        }

        public SecurityCheck GetSecurityObject
        {
            get { return new SecurityCheck(); }
        }

        public string LogOnName
        {
            get { return Environment.UserName; }
        }

        public string FullName
        {
            get { return Environment.UserName; }
        }

        public string WorkstationName
        {
            get { return Environment.MachineName; }
        }

        public string ApplicationName
        {
            get { return "File Converter"; }
        }

        /// <summary>The study that audit records are filed under.</summary>
        public string DataSetName { get; set; }

        public string AppName()
        {
            return ApplicationName;
        }

        /// <summary>Records a system event in the audit store when one is configured.</summary>
        public void LogSystemEvent(string text)
        {
            if (ObjCfrUtility.IsConfigured())
            {
                var events = new DBEventCollection();
                events.Add(new DBEventRecord { DateTime = DateTime.Now, Event = text, UserResponse = "NA", Comments = "NA", ApplicationName = ApplicationName });
                ObjCfrUtility.LogSystemEvent(events);
                ObjCfrUtility.CommitEvent();
            }
        }
    }

    /// <summary>The format table and the conversion.</summary>
    public static class FConvertClass
    {
        private sealed class FormatEntry
        {
            public ConvertFileFormat Format;
            public string Name;
            public string Extension;
            public bool IsSource;
            public ConvertFileFormat[] Destinations;
        }

        private static readonly FormatEntry[] formats =
        {
            new FormatEntry { Format = ConvertFileFormat.XCALIBUR_RAW, Name = "Xcalibur Raw File", Extension = "raw", IsSource = true,
                              Destinations = new[] { ConvertFileFormat.ANDI_MS, ConvertFileFormat.BACs } },
            new FormatEntry { Format = ConvertFileFormat.ANDI_MS, Name = "ANDI MS File", Extension = "cdf", IsSource = true,
                              Destinations = new[] { ConvertFileFormat.XCALIBUR_RAW } },
            new FormatEntry { Format = ConvertFileFormat.FT_ICR_NEXT_GEN, Name = "FT ICR Next Gen Folder", Extension = "d", IsSource = true,
                              Destinations = new[] { ConvertFileFormat.XCALIBUR_RAW, ConvertFileFormat.ANDI_MS } },
            new FormatEntry { Format = ConvertFileFormat.BACs, Name = "BACs File", Extension = "bac", IsSource = false,
                              Destinations = new ConvertFileFormat[0] }
        };

        public static int FConvertGetNumberOfFormats()
        {
            return formats.Length;
        }

        public static FConvertFileFormatInfo[] FConvertGetConvertFormats(int count)
        {
            return formats.Take(count)
                .Select(entry => new FConvertFileFormatInfo { ConvertFormat = entry.Format, DisplayValue = entry.Name + " *." + entry.Extension })
                .ToArray();
        }

        public static bool FConvertIsSourceFormat(ConvertFileFormat format)
        {
            return Entry(format).IsSource;
        }

        public static string FConvertGetFileFormatName(ConvertFileFormat format)
        {
            return Entry(format).Name;
        }

        /// <summary>Slot i holds table format i where the source converts to it, else the source format; returns 1.</summary>
        public static int FConvertGetDestinationFormat(ConvertFileFormat source, ConvertFileFormat[] destinations, int count)
        {
            ConvertFileFormat[] targets = Entry(source).Destinations;
            for (int i = 0; i < count && i < formats.Length; i++)
            {
                destinations[i] = targets.Contains(formats[i].Format) ? formats[i].Format : source;
            }
            return 1;
        }

        /// <summary>Writes the destination from the source's bytes and sets the record's status.</summary>
        public static void FConvertDoConversion(FConvertRecord record)
        {
            string source = Path.Combine(record.RecordSourcePath, record.RecordSourceName);
            string[] parts = Directory.Exists(source) ? Directory.GetFiles(source)
                           : File.Exists(source) ? new[] { source }
                           : null;
            if (parts == null)
            {
                Fail(record, "Source not found");
                return;
            }

            try
            {
                using (FileStream output = File.Create(Path.Combine(record.RecordDestinationPath, record.RecordDestinationName)))
                {
                    foreach (string part in parts)
                    {
                        using (FileStream input = File.OpenRead(part))
                        {
                            input.CopyTo(output);
                        }
                    }
                }
                record.RecordStatus = ConversionStatus.CONVERSION_SUCCESS;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                Fail(record, "Destination could not be written");
            }
        }

        private static void Fail(FConvertRecord record, string error)
        {
            record.RecordStatus = ConversionStatus.CONVERSION_FAILED;
            record.RecordError = "Conversion failed - " + error;
        }

        private static FormatEntry Entry(ConvertFileFormat format)
        {
            return formats.First(entry => entry.Format == format);
        }
    }
}
