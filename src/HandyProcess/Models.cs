/*
 * FreeSql entity classes. Each record table inherits the shared order, date and state columns from
 * SC_RecordBase and adds the code of one package level or the codes of two adjacent levels.
 * WorkOrder stands alone, with its own string key and its planning, location and team fields.
 * Table attributes fix the table names the classes map to.
 */
using FreeSql.DataAnnotations;
using System;

namespace HandyProcess.Models
{
    /// <summary>
    /// The fields every production record shares: the work order it belongs to, when the code was
    /// linked, and whether it has been handled and uploaded.
    /// </summary>
    public abstract class SC_RecordBase
    {
        /// <summary>
        /// Identity primary key, so the database assigns the value on insert, and each derived
        /// table numbers its own rows.
        /// </summary>
        [Column(IsIdentity = true, IsPrimary = true)]
        public long Id { get; set; }

        public string OrderSN { get; set; }

        public string OrderNo { get; set; }

        public string BatchNo { get; set; }

        public string ProductCode { get; set; }

        /// <summary>
        /// These dates are non-nullable DateTime, so an unset one holds DateTime.MinValue.
        /// </summary>
        public DateTime CodeDate { get; set; }

        public DateTime ProduceDate { get; set; }

        public DateTime ExpiredDate { get; set; }

        public bool HandleState { get; set; }

        public bool UpLoadState { get; set; }

        public string OtherAttribute { get; set; }
    }

    /// <summary>一级码（瓶）记录。</summary>
    [Table(Name = "SC_BottleTable")]
    public class SC_BottleTable : SC_RecordBase
    {
        /// <summary>
        /// Holds only the single level-1 code; this table has no parent-code column.
        /// </summary>
        public string Lv1Code { get; set; }
    }

    /// <summary>一级码（瓶/袋）与二级码（盒/箱）的关联。</summary>
    [Table(Name = "SC_Lv1Lv2Table")]
    public class SC_Lv1Lv2Table : SC_RecordBase
    {
        public string Lv1Code { get; set; }

        public string Lv2Code { get; set; }
    }

    /// <summary>二级码（箱）与三级码（垛）的关联；OtherAttribute 为箱在垛中的序号。</summary>
    [Table(Name = "SC_Lv2Lv3Table")]
    public class SC_Lv2Lv3Table : SC_RecordBase
    {
        public string Lv2Code { get; set; }

        public string Lv3Code { get; set; }
    }

    /// <summary>
    /// Pairs a level-3 code with a level-4 code; the level-4/5 table below follows the same
    /// pattern.
    /// </summary>
    [Table(Name = "SC_Lv3Lv4Table")]
    public class SC_Lv3Lv4Table : SC_RecordBase
    {
        public string Lv3Code { get; set; }

        public string Lv4Code { get; set; }
    }

    [Table(Name = "SC_Lv4Lv5Table")]
    public class SC_Lv4Lv5Table : SC_RecordBase
    {
        public string Lv4Code { get; set; }

        public string Lv5Code { get; set; }
    }

    /// <summary>工单汇总记录。</summary>
    [Table(Name = "SC_SummaryTable")]
    public class SC_SummaryTable : SC_RecordBase
    {
    }

    /// <summary>本地工单；OrderSN 为内部工单编号。</summary>
    [Table(Name = "WorkOrder")]
    public class WorkOrder
    {
        /// <summary>
        /// Primary key without identity: the caller supplies OrderSN, and it must be unique across
        /// work orders.
        /// </summary>
        [Column(IsPrimary = true)]
        public string OrderSN { get; set; }

        public string OrderNo { get; set; }

        public string BatchNo { get; set; }

        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        /// <summary>包装比例，如 "100:10:1"。</summary>
        public string PackingRatio { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime ProduceDate { get; set; }

        public DateTime ExpiredDate { get; set; }

        /// <summary>0 允许超出计划数量。</summary>
        public int ProduceType { get; set; }

        public int PlanNumber { get; set; }

        public int OrderState { get; set; }

        public int HandleCount { get; set; }

        public string CompanyCode { get; set; }

        public string FactoryCode { get; set; }

        public string ShopCode { get; set; }

        public string LineCode { get; set; }

        public string TeamCode { get; set; }

        public string OtherAttribute { get; set; }
    }
}
