/*
 * Holds the update and platform interface settings as editable properties; the Category and
 * Description attributes group and label each one.
 */
using HandyProcess;
using System.ComponentModel;

namespace ICRSystem
{
    /// <summary>Program settings, saved as ApplicationConfig.json in the personal folder.</summary>
    public class ApplicationConfig : SettingsBase<ApplicationConfig>
    {
        /// <summary>
        /// {0} is filled in with the update info file name, so a changed value must keep that
        /// placeholder.
        /// </summary>
        [Category("Update"), Description("检查更新地址，{0} 为更新信息文件名。")]
        public string CheckUpdateURL { get; set; } = "http://127.0.0.1/update/{0}";

        [Category("Interface"), Description("平台接口地址。")]
        public string InterfaceUrl { get; set; } = "http://127.0.0.1:8080";

        [Category("Interface"), Description("平台接口密钥。")]
        public string InterfaceKey { get; set; } = "";
    }
}
