/*
 * Lists the ways to look up code relations. Lookups go by level-1, level-2 or level-3 code, or by
 * work order, over the level 1–2 link, the level 2–3 link and the whole three-level chain.
 */
using System.ComponentModel;

namespace ICRSystem.Enums
{
    /// <summary>
    /// Order matters: the query type combo box lists these in this order.
    /// </summary>
    public enum ESelectDataType
    {
        [Description("按一级码查询一级二级关联")]
        SelectLv1Lv2DataByLv1Code,
        [Description("按二级码查询一级二级关联")]
        SelectLv1Lv2DataByLv2Code,
        [Description("按工单查询一级二级关联")]
        SelectLv1Lv2DataByOrderNo,
        [Description("按二级码查询二级三级关联")]
        SelectLv2Lv3DataByLv2Code,
        [Description("按三级码查询二级三级关联")]
        SelectLv2Lv3DataByLv3Code,
        [Description("按工单查询二级三级关联")]
        SelectLv2Lv3DataByOrderNo,
        /// <summary>
        /// The three-level chain is looked up only by level-2 code or by work order.
        /// </summary>
        [Description("按二级码查询三级关联")]
        SelectLv1Lv2Lv3DataByLv2Code,
        [Description("按工单查询三级关联")]
        SelectLv1Lv2Lv3DataByOrderNo
    }
}
