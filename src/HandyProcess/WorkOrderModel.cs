/*
 * Plain data holder for the work order in production. It has no logic, so nothing checks its
 * values, and the counts and relation flags are whatever the caller sets.
 */
using System;

namespace HandyProcess
{
    /// <summary>The work order in production, with its packing counts per level and which links are made.</summary>
    public class WorkOrderModel
    {
        public string OrderSN { get; set; }

        public string OrderNo { get; set; }

        public string BatchNo { get; set; }

        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        public string Parameter { get; set; }

        public DateTime ProduceDate { get; set; }

        public DateTime ExpiredDate { get; set; }

        public int PlannedQuantity { get; set; }

        public bool ExceededPlanned { get; set; }

        /// <summary>
        /// Package counts run for levels 1 to 4, while the relation flags below cover the level
        /// pairs 1-2 up to 4-5.
        /// </summary>
        public int Lv1GradePackageNumbers { get; set; }

        public int Lv2GradePackageNumbers { get; set; }

        public int Lv3GradePackageNumbers { get; set; }

        public int Lv4GradePackageNumbers { get; set; }

        public bool Lv1Lv2Relation { get; set; }

        public bool Lv2Lv3Relation { get; set; }

        public bool Lv3Lv4Relation { get; set; }

        public bool Lv4Lv5Relation { get; set; }
    }
}
