using FreeSql.DataAnnotations;

namespace ICRSystem.Models
{
    /// <summary>One code of an imported code package, printed once.</summary>
    [Table(Name = "DataPackage")]
    public class DataPackage
    {
        /// <summary>
        /// Identity key: the database assigns it on insert, so a value set on a new object is not
        /// written.
        /// </summary>
        [Column(IsIdentity = true, IsPrimary = true)]
        public long Id { get; set; }

        /// <summary>码包编号，即导入时的工单编号（OrderSN）。</summary>
        public string Package { get; set; }

        public string Barcode { get; set; }

        public string Data { get; set; }

        public string Code { get; set; }

        public bool Printed { get; set; }
    }
}
