/*
 * FreeSql entity for a row of the ProcessingReceipt table, recording per RequestId the message
 * type, order, box, payload hash and processing time.
 */
using System;
using FreeSql.DataAnnotations;

namespace ICRSystem
{
    [Table(Name = "ProcessingReceipt")]
    public class ProcessingReceipt
    {
        /// <summary>
        /// Primary key, so each RequestId can hold only one receipt row.
        /// </summary>
        [Column(IsPrimary = true, StringLength = 64)]
        public string RequestId { get; set; }

        public int MessageType { get; set; }

        public string OrderSN { get; set; }

        public string BoxCode { get; set; }

        [Column(StringLength = 64)]
        public string PayloadHash { get; set; }

        public DateTime ProcessedAt { get; set; }
    }
}
