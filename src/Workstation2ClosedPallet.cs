/*
 * Maps one row of the Workstation2ClosedPallet table through FreeSql, holding a pallet's box count
 * and close time.
 */
using System;
using FreeSql.DataAnnotations;

namespace ICRSystem
{
    [Table(Name = "Workstation2ClosedPallet")]
    public class Workstation2ClosedPallet
    {
        /// <summary>
        /// OrderSN and StackCode together form a composite primary key, so a stack code can recur
        /// across different orders.
        /// </summary>
        [Column(IsPrimary = true)]
        public string OrderSN { get; set; }

        [Column(IsPrimary = true)]
        public string StackCode { get; set; }

        public int BoxCount { get; set; }

        public DateTime ClosedAt { get; set; }
    }
}
