using System.ComponentModel;

namespace ICRSystem.Enums
{
    /// <summary>
    /// Order matters: the replace type combo box lists these in this order.
    /// </summary>
    public enum EUpdateDataType
    {
        [Description("替换一级二级关联的一级码")]
        UpdateLv1CodeFromLv1Lv2Table,
        [Description("替换一级二级关联的二级码")]
        UpdateLv2CodeFromLv1Lv2Table,
        [Description("替换二级三级关联的二级码")]
        UpdateLv2CodeFromLv2Lv3Table,
        [Description("替换二级三级关联的三级码")]
        UpdateLv3CodeFromLv2Lv3Table
    }
}
