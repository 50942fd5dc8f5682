/*
 * Declares FreeSql entity classes, each mapped by its Table attribute to a table of dual-pallet
 * production data. The classes hold no logic and are linked only by shared string values such as
 * OrderSN, Lane and StackCode, with no declared foreign keys.
 */
using System; using FreeSql.DataAnnotations; namespace ICRSystem {
/// <summary>
/// OrderSN is the primary key, and StringLength=-1 maps Snapshot to an unbounded text column
/// instead of the default length.
/// </summary>
[Table(Name="prod_dual_pallet_orders")] public class DualPalletOrder { [Column(IsPrimary=true)] public string OrderSN {get;set;} [Column(StringLength=-1)] public string Snapshot {get;set;} public string IdentityHash {get;set;} }
/// <summary>
/// The RequestId key is capped at 64 characters, so longer identifiers cannot be stored.
/// </summary>
[Table(Name="prod_dual_pallet_receipts")] public class DualPalletReceipt { [Column(IsPrimary=true,StringLength=64)] public string RequestId {get;set;} public string PayloadHash {get;set;} public DateTime ReceivedAt {get;set;} }
[Table(Name="prod_dual_pallet_boxes")] public class DualPalletBox { [Column(IsPrimary=true,StringLength=512)] public string BoxCode {get;set;} public string OrderSN {get;set;} public string State {get;set;} }
/// <summary>
/// Lane keys are limited to one character, so each lane row is identified by a single character.
/// </summary>
[Table(Name="prod_dual_pallet_lanes")] public class DualPalletLane { [Column(IsPrimary=true,StringLength=1)] public string Lane {get;set;} public string OrderSN {get;set;} public string CurrentCode {get;set;} }
[Table(Name="prod_dual_pallet_stacks")] public class DualPalletStack { [Column(IsPrimary=true)] public string Code {get;set;} public long PalletNumber {get;set;} public string Lane {get;set;} public string OrderSN {get;set;} [Column(StringLength=-1)] public string OrderSnapshot {get;set;} public int Capacity {get;set;} public int BoxCount {get;set;} public string State {get;set;} public DateTime CreatedAt {get;set;} public DateTime? ClosedAt {get;set;} }
/// <summary>
/// Id is an identity column, so the database assigns it on insert, while the nullable ConfirmedAt
/// may stay unset.
/// </summary>
[Table(Name="prod_dual_pallet_scans")] public class DualPalletScan { [Column(IsIdentity=true)] public long Id {get;set;} public string StackCode {get;set;} public string Lane {get;set;} public string BoxCode {get;set;} public string State {get;set;} public bool Valid {get;set;} public DateTime ScannedAt {get;set;} public DateTime? ConfirmedAt {get;set;} public string Message {get;set;} }
[Table(Name="prod_dual_pallet_sequences")] public class DualPalletSequence { [Column(IsPrimary=true,StringLength=64)] public string Prefix {get;set;} public DateTime LastSecond {get;set;} }
[Table(Name="prod_dual_pallet_local_orders")] public class DualPalletLocalOrder { [Column(IsPrimary=true)] public string OrderSN {get;set;} public int? BackendId {get;set;} public bool ProductionLocked {get;set;} public bool CompletionPending {get;set;} public bool Archived {get;set;} public DateTime? CompletedAt {get;set;} }
}
