using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace HandyProcess
{
    /// <summary>A zip entry taken from a stream or from a file; a file entry without a name takes the file's name.</summary>
    public class ZipEntryInfo
    {
        public ZipEntryInfo(Stream data, string entryName)
        {
            Data = data;
            EntryName = entryName;
        }

        public ZipEntryInfo(string sourcePath, string entryName = null)
        {
            SourcePath = sourcePath;
            EntryName = entryName ?? Path.GetFileName(sourcePath);
        }

        public Stream Data { get; }

        public string SourcePath { get; }

        public string EntryName { get; }
    }

    public static class ZipManager
    {
        /// <summary>Writes a new archive holding the entries; an existing file is replaced.</summary>
        public static void Compress(string archivePath, List<ZipEntryInfo> entries, CompressionLevel compression = CompressionLevel.Optimal)
        {
            if (File.Exists(archivePath))
            {
                File.Delete(archivePath);
            }
            using (ZipArchive archive = ZipFile.Open(archivePath, ZipArchiveMode.Create))
            {
                foreach (ZipEntryInfo entry in entries)
                {
                    if (entry.Data == null)
                    {
                        archive.CreateEntryFromFile(entry.SourcePath, entry.EntryName, compression);
                        continue;
                    }
                    using (Stream target = archive.CreateEntry(entry.EntryName, compression).Open())
                    {
                        entry.Data.Position = 0;
                        entry.Data.CopyTo(target);
                    }
                }
            }
        }

        /// <summary>Extracts the entries the filter accepts (all when it is null) into the folder, overwriting; returns the files written.</summary>
        public static List<string> Extract(string archivePath, string destination, bool retainDirectoryStructure = true, Func<ZipArchiveEntry, bool> filter = null)
        {
            var extracted = new List<string>();
            string root = Path.GetFullPath(destination);
            using (ZipArchive archive = ZipFile.OpenRead(archivePath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string path = Path.GetFullPath(Path.Combine(root, retainDirectoryStructure ? entry.FullName : entry.Name));
                    // Folder entries have no name; entries naming a place outside the folder are skipped.
                    if (entry.Name.Length == 0 || (filter != null && !filter(entry)) || !path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                    extracted.Add(path);
                }
            }
            return extracted;
        }
    }
}
