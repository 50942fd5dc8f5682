/*
 * Lists two ways to reprint a case code, each with a Chinese Description attribute.
 */
using System.ComponentModel;

namespace ICRSystem.Enums
{
    public enum EReprintType
    {
        /// <summary>
        /// Reprints a case code looked up from that same case code.
        /// </summary>
        [Description("根据箱码补印箱码")]
        ReprintByLv2Code,
        /// <summary>
        /// Reprints a case code looked up from a box code.
        /// </summary>
        [Description("根据盒码补印箱码")]
        ReprintByLv1Code
    }
}
