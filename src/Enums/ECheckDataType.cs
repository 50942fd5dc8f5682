using System.ComponentModel;

namespace ICRSystem.Enums
{
    /// <summary>
    /// Order matters: the check type combo box lists these in this order.
    /// </summary>
    public enum ECheckDataType
    {
        [Description("按一级码查询二级码")]
        SelectLv2CodeDataByLv1Code,
        [Description("按二级码查询一级码")]
        SelectLv1CodeDataByLv2Code,
        [Description("按二级码查询三级码")]
        SelectLv3CodeDataByLv2Code,
        [Description("按三级码查询二级码")]
        SelectLv2CodeDataByLv3Code
    }
}
