/*
 * Builds package codes made of the line SN, the package type character, a four-character
 * year-week-day code and a four-digit sequence that counts per line, type and day. NextCode checks
 * and formats the parts. NextDailySequence then takes a named mutex and an exclusive lock file
 * before it reads, increments and saves the counter. Each counter file stores its value with a
 * SHA-256 of the key and value. Each save keeps the previous file as a .bak, and reading falls
 * back to it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ICRSystem
{
    internal static class CodeGenerator
    {
        private const int LineSnLength = 11;
        private const int SequenceLength = 4;
        private const int MaxSequence = 9999;
        private const int LockTimeoutMilliseconds = 10000;
        private const string SequenceFolderName = "Sequences";
        private const string MutexNamePrefix = "ICRSystem_PackageCodeSequence_";
        private static readonly Encoding Utf8NoBom = new UTF8Encoding(false);

        /// <summary>
        /// Example: line SN "AB12", type '1' and a Wednesday in week 5 of a week-year ending in 4
        /// give "AB120000000" + "1" + "4053" + "0007" for that day's seventh code, 20 characters in
        /// all. The type and SN are checked before any lock or file is touched, so bad input throws
        /// without moving the counter.
        /// </summary>
        public static string NextCode(string lineSn, DateTime createdAt, char packageType)
        {
            GetPackageInfo(packageType, out string packageName, out string packageDisplayName);
            string normalizedLineSn = NormalizeLineSn(lineSn);
            string dateCode = FormatYearWeekDay(createdAt);
            int sequence = NextDailySequence(normalizedLineSn, dateCode, packageType, packageName, packageDisplayName);
            return normalizedLineSn + packageType + dateCode + sequence.ToString("D" + SequenceLength, CultureInfo.InvariantCulture);
        }

        private static void GetPackageInfo(char packageType, out string packageName, out string packageDisplayName)
        {
            switch (packageType)
            {
                case PackageCodeType.MiddleBox:
                    packageName = "MiddleBox";
                    packageDisplayName = "中盒";
                    break;
                case PackageCodeType.OuterBox:
                    packageName = "OuterBox";
                    packageDisplayName = "外箱";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("packageType", "不支持的包装码类型。");
            }
        }

        /// <summary>
        /// Returns the next number for one line, type and day, and saves it before returning. The
        /// key's hash names the mutex, so every caller asking for the same key waits on the same
        /// mutex. The file name uses the readable parts plus the hex-encoded SN.
        /// </summary>
        private static int NextDailySequence(string lineSn, string dateCode, char packageType, string packageName, string packageDisplayName)
        {
            string folder = Path.Combine(Program.DataFolder, SequenceFolderName);
            Directory.CreateDirectory(folder);

            string storageKey = lineSn + "|" + packageType + "|" + dateCode;
            string hash = ComputeSha256(storageKey);
            string filePath = Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}.seq",
                packageName, packageType, dateCode, EncodeFileName(lineSn)));
            string lockPath = filePath + ".lock";

            using (Mutex named = new Mutex(false, MutexNamePrefix + hash))
            {
                bool namedLockAcquired = false;
                try
                {
                    try
                    {
                        namedLockAcquired = named.WaitOne(LockTimeoutMilliseconds);
                    }
                    catch (AbandonedMutexException)
                    {
                        // An abandoned mutex still passes ownership to this thread, so it counts
                        // as acquired and is released in finally.
                        namedLockAcquired = true;
                    }

                    if (!namedLockAcquired)
                    {
                        throw new TimeoutException("等待" + packageDisplayName + "码流水文件锁超时。");
                    }

                    // The lock file stays open with no sharing for the whole read-increment-save,
                    // so any other opener waits. Disposing the stream releases it.
                    using (AcquireExclusiveLock(lockPath))
                    {
                        bool recoveredFromBackup;
                        int lastSequence = ReadCurrentSequence(filePath, storageKey, packageDisplayName, out recoveredFromBackup);
                        // After a fallback read, the backup holds the value from before the last
                        // save, and the unreadable primary may hold one more that was already
                        // issued. Adding 2 skips that number. Example: a backup of 41 gives 43,
                        // while a valid primary of 41 gives 42.
                        int sequence = lastSequence + (recoveredFromBackup ? 2 : 1);
                        // This check runs before saving, so on exhaustion the stored counter stays
                        // put and every later call for that day throws as well.
                        if (sequence > MaxSequence)
                        {
                            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                                "{0}码当日流水号已经达到{1}。", packageDisplayName, MaxSequence));
                        }
                        SaveSequence(filePath, storageKey, sequence);
                        return sequence;
                    }
                }
                finally
                {
                    if (namedLockAcquired)
                    {
                        named.ReleaseMutex();
                    }
                }
            }
        }

        /// <summary>
        /// Retries every 25 ms while another holder keeps the file open, and rethrows the last
        /// IOException once 10 seconds have passed. The caller must dispose the returned stream.
        /// The lock file is never deleted.
        /// </summary>
        private static FileStream AcquireExclusiveLock(string lockFilePath)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(LockTimeoutMilliseconds);

            while (true)
            {
                try
                {
                    return new FileStream(lockFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    if (DateTime.UtcNow >= deadline)
                    {
                        throw;
                    }
                    Thread.Sleep(25);
                }
            }
        }

        /// <summary>
        /// Tries the primary file, then the .bak left by the previous save. It returns 0, so the
        /// day's first code gets 1, only when neither file exists. If either file exists but
        /// neither validates, it throws rather than restarting at 1.
        /// </summary>
        private static int ReadCurrentSequence(string filePath, string storageKey, string packageDisplayName, out bool recoveredFromBackup)
        {
            recoveredFromBackup = false;
            int sequence;
            if (TryReadSequence(filePath, storageKey, out sequence))
            {
                return sequence;
            }

            string backupPath = filePath + ".bak";
            if (TryReadSequence(backupPath, storageKey, out sequence))
            {
                recoveredFromBackup = true;
                return sequence;
            }

            if (File.Exists(filePath) || File.Exists(backupPath))
            {
                throw new InvalidDataException(packageDisplayName + "码流水文件损坏：" + filePath);
            }
            return 0;
        }

        private static bool TryReadSequence(string filePath, string storageKey, out int sequence)
        {
            sequence = 0;
            if (!File.Exists(filePath)) return false;

            // The content must be "sequence|hash". NumberStyles.None rejects signs and inner
            // spaces, and out-of-range values fail before the hash check.
            string[] parts = File.ReadAllText(filePath, Utf8NoBom).Trim().Split('|');
            if (parts.Length != 2 ||
                !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out sequence) ||
                sequence < 0 || sequence > MaxSequence)
            {
                return false;
            }

            // The hash covers the storage key, so a changed number, or a file copied from another
            // line, type or day, fails validation. Hex case is ignored.
            string expectedHash = ComputeSha256(storageKey + "|" + sequence.ToString(CultureInfo.InvariantCulture));
            return string.Equals(parts[1], expectedHash, StringComparison.OrdinalIgnoreCase);
        }

        private static void SaveSequence(string filePath, string storageKey, int sequence)
        {
            string hash = ComputeSha256(storageKey + "|" + sequence.ToString(CultureInfo.InvariantCulture));
            byte[] data = Utf8NoBom.GetBytes(sequence.ToString(CultureInfo.InvariantCulture) + "|" + hash);
            string tempPath = filePath + "." + Guid.NewGuid().ToString("N") + ".tmp";

            try
            {
                using (FileStream stream = new FileStream(tempPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 4096, FileOptions.WriteThrough))
                {
                    stream.Write(data, 0, data.Length);
                    stream.Flush(true);
                }

                if (File.Exists(filePath))
                {
                    // Replace swaps in the new file and keeps the old one as .bak, which
                    // ReadCurrentSequence falls back to. The first save for a key has nothing to
                    // back up, so it moves instead.
                    File.Replace(tempPath, filePath, filePath + ".bak", true);
                }
                else
                {
                    File.Move(tempPath, filePath);
                }
            }
            finally
            {
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
            }
        }

        /// <summary>
        /// Hex of the UTF-8 bytes, so any SN character gives a valid file name: "A1" becomes
        /// "4131".
        /// </summary>
        private static string EncodeFileName(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        private static string ComputeSha256(string value)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(value));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the last digit of the week-year, a two-digit week and the day from 1 (Monday) to
        /// 7 (Sunday). The week and its year come from the Thursday of the same Monday-based week.
        /// Example: a Friday early in January whose Thursday falls in the previous December takes
        /// the previous year's digit and that year's last week.
        /// </summary>
        private static string FormatYearWeekDay(DateTime value)
        {
            int dayOfWeek = value.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)value.DayOfWeek;
            DateTime thursday = value.Date.AddDays(4 - dayOfWeek);
            int weekYear = thursday.Year;
            int week = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(thursday, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            return (weekYear % 10).ToString(CultureInfo.InvariantCulture) + week.ToString("D2", CultureInfo.InvariantCulture) + dayOfWeek.ToString(CultureInfo.InvariantCulture);
        }

        private static string NormalizeLineSn(string lineSn)
        {
            // Null and surrounding whitespace count as empty. The result is always exactly
            // LineSnLength characters, padded on the right with '0'.
            string value = (lineSn ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(value))
            {
                throw new InvalidOperationException("产线SN不能为空。");
            }
            if (value.Length > LineSnLength)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                    "产线SN长度不能超过{0}位。", LineSnLength));
            }
            return value.PadRight(LineSnLength, '0');
        }
    }
}
