using System.ComponentModel;

namespace ICRSystem.Enums
{
    /// <summary>
    /// Order matters: the remove type combo box lists these in this order.
    /// </summary>
    public enum EDeleteDataType
    {
        [Description("按一级码解除一级二级关联")]
        DeleteLv1Lv2TableByLv1Code,
        [Description("按二级码解除一级二级关联")]
        DeleteLv1Lv2TableByLv2Code,
        [Description("按二级码解除二级三级关联")]
        DeleteLv2Lv3TableByLv2Code,
        [Description("按三级码解除二级三级关联")]
        DeleteLv2Lv3TableByLv3Code
    }
}
