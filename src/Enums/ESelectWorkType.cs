using System.ComponentModel;

namespace ICRSystem.Enums
{
    /// <summary>
    /// Order matters: the package list's type combo box lists these in this order; All is 0.
    /// </summary>
    public enum ESelectWorkType
    {
        [Description("全部")]
        All
    }
}
