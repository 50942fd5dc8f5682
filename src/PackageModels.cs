/*
 * Holds the package type characters that CodeGenerator writes after the line SN. Also holds the
 * FreeSql entity mapped to the PackageImportRecord table, which keeps an import's counts, status,
 * times and message.
 */
using FreeSql.DataAnnotations;
using System;

namespace ICRSystem
{
    internal static class PackageCodeType
    {
        public const char MiddleBox = '1';
        public const char OuterBox = '2';
    }

    [Table(Name = "PackageImportRecord")]
    public class PackageImportRecord
    {
        /// <summary>
        /// Identity primary key, so the database assigns it on insert.
        /// </summary>
        [Column(IsIdentity = true, IsPrimary = true)]
        public long Id { get; set; }

        public string ImportBatchNo { get; set; }

        public string FileName { get; set; }

        public string FilePath { get; set; }

        public string Packages { get; set; }

        public int PackageCount { get; set; }

        public int TotalCount { get; set; }

        public int SuccessCount { get; set; }

        public int FailedCount { get; set; }

        public string ImportStatus { get; set; }

        public string OperatorName { get; set; }

        public DateTime ImportTime { get; set; }

        public DateTime CompletedTime { get; set; }

        public string Message { get; set; }
    }
}
