/*
 * Holds the application's settings as one object that derives from SettingsBase, with itself as
 * the type argument. Typed properties with defaults cover module links, site identity,
 * duplicate-check limits, work-order import, devices, printer variables, sound and hardware
 * presets, and each is tagged with a Category and a Description. Public fields hold further state
 * without those attributes: the work order, the hardware preset list, the selected preset name and
 * six connection argument sets. The constructor body calls ApplyDefaultPropertyValues after every
 * initializer has run.
 */
using HandyModule;
using HandyProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ICRSystem
{
    public class ParametersConfig : SettingsBase<ParametersConfig>
    {
        /// <summary>
        /// Four flags link adjacent code levels. By default only the level one-two and level
        /// four-five links are on, and the two middle links start false.
        /// </summary>
        [Category("Modules"), Description("一级二级关联启用状态。")]
        public bool Lv1Lv2Enable { get; set; } = true;

        [Category("Modules"), Description("二级三级关联启用状态。")]
        public bool Lv2Lv3Enable { get; set; }

        [Category("Modules"), Description("三级四级关联启用状态。")]
        public bool Lv3Lv4Enable { get; set; }

        [Category("Modules"), Description("四级五级关联启用状态。")]
        public bool Lv4Lv5Enable { get; set; } = true;

        [Category("Modules"), Description("生产计数功能启用钻沟通。")]
        public bool QuantityEnable { get; set; }

        [Category("Information"), Description("公司代码。")]
        public string CompanyCode { get; set; } = "C01";

        [Category("Information"), Description("工厂代码。")]
        public string FactoryCode { get; set; } = "GC01";

        [Category("Information"), Description("工厂名称。")]
        public string FactoryName { get; set; } = "";

        [Category("Information"), Description("车间代码。")]
        public string ShopCode { get; set; } = "CJ01";

        [Category("Information"), Description("产线代码。")]
        public string LineCode { get; set; } = "CX01";

        /// <summary>
        /// With the defaults, the memory limit of 501000 sits 1000 above the history limit of
        /// 500000, and the temporary limit is 100.
        /// </summary>
        [Category("Validation Rules"), Description("重码验证临时队列最大数量。")]
        public int CheckLinRecords { get; set; } = 100;

        [Category("Validation Rules"), Description("重码验证历史队列最大数量。")]
        public int CheckMinRecords { get; set; } = 500000;

        [Category("Validation Rules"), Description("重码验证内存队列最大数量。")]
        public int CheckMaxRecords { get; set; } = 501000;

        /// <summary>
        /// The Lv1 and Lv2 rule groups have the same shape and the same default values: the check
        /// is on, they share one prefix, the split character is '/' and the length is 20.
        /// </summary>
        [Category("Validation Rules"), Description("启用一级码重码验证功能。")]
        public bool Lv1CheckEnable { get; set; } = true;

        [Category("Validation Rules"), Description("一级码网址前缀。")]
        public string Lv1ReplaceURL { get; set; } = "127.0.0.1";

        [Category("Validation Rules"), Description("一级码分割字符。")]
        public char Lv1SplitChar { get; set; } = '/';

        [Category("Validation Rules"), Description("一级码长度。")]
        public int Lv1CodeLength { get; set; } = 20;

        [Category("Validation Rules"), Description("启用二级码重码验证功能。")]
        public bool Lv2CheckEnable { get; set; } = true;

        [Category("Validation Rules"), Description("二级码网址前缀。")]
        public string Lv2ReplaceURL { get; set; } = "127.0.0.1";

        [Category("Validation Rules"), Description("二级码分割字符。")]
        public char Lv2SplitChar { get; set; } = '/';

        [Category("Validation Rules"), Description("二级码长度。")]
        public int Lv2CodeLength { get; set; } = 20;

        /// <summary>
        /// Each entry is a colon-separated list of numbers. The defaults give one three-part scale,
        /// 100:10:1, and one two-part scale, 10:1.
        /// </summary>
        [Category("WorkOrder"), Description("自定义产品包装比例。")]
        public string[] ProductScales { get; set; } = new string[]
        {
            "100:10:1",
            "10:1"
        };

        [Category("WorkOrder"), Description("导入码包的标题行数。")]
        public int HeaderLines { get; set; }

        [Category("WorkOrder"), Description("自定义码包名称。")]
        public string Package { get; set; } = "ICR202503001";

        /// <summary>
        /// This is a public field rather than a property, and unlike its neighbours it carries no
        /// Category or Description.
        /// </summary>
        public WorkOrderModel WorkOrder = new WorkOrderModel();

        [Category("Devices"), Description("喷码机的站地址。")]
        public int Station { get; set; } = 1;

        [Category("Devices"), Description("工单同步主机地址。")]
        public string DataHostAddress { get; set; } = "127.0.0.1";

        [Category("Devices"), Description("工单同步主机端口。")]
        public int DataSynchrPort { get; set; } = 9001;

        [Category("Devices"), Description("保存设置后是否重启软件。")]
        public bool ReStartEnable { get; set; }

        /// <summary>
        /// The property has no initializer, so it holds false until the constructor body runs,
        /// while the DefaultValue attribute states true.
        /// </summary>
        [Category("Paths"), DefaultValue(true), Description("失败图片保存。")]
        public bool FailPictureEnable { get; set; }

        /// <summary>
        /// Both default variables, Barcode and Code, are enabled and have an empty Format.
        /// </summary>
        [Category("Printer"), Description("激光机变量配置。")]
        public PrinterVariable[] LaserVariables { get; set; } = new PrinterVariable[]
        {
            new PrinterVariable
            {
                Name = "Barcode",
                Type = PrinterDataType.Barcode,
                Enable = true,
                Format = "",
                Description = "条码内容"
            },
            new PrinterVariable
            {
                Name = "Code",
                Type = PrinterDataType.Code,
                Enable = true,
                Format = "",
                Description = "验证码"
            }
        };

        [Category("Sound"), DefaultValue(false), Description("启用/禁用自定义提示声音。")]
        public bool UseCustomTipsSound { get; set; }

        /// <summary>
        /// DefaultPara and SelectedData both start from the preset named Default, and HardwareList
        /// is filled from HardwareModel's preset list when the object is built.
        /// </summary>
        [Category("Hardware"), Description("默认参考参数。")]
        public HardwareModel DefaultPara { get; set; } = HardwareModel.GetPresets("Default");
        public List<HardwareModel> HardwareList = HardwareModel.GetPresetsList();
        public string SelectedData = "Default";

        /// <summary>
        /// Each of the six connection argument sets is its own new ConnectArgs instance, so
        /// changing one does not change another.
        /// </summary>
        public ConnectArgs PmSCM = new ConnectArgs();

        public ConnectArgs PmPLC = new ConnectArgs();

        public ConnectArgs PmPPI = new ConnectArgs();

        public ConnectArgs PmSCA = new ConnectArgs();

        public ConnectArgs PmScanner = new ConnectArgs();

        public ConnectArgs PmLaser = new ConnectArgs();

        /// <summary>
        /// This public field is separate from the FailPictureEnable property and starts true.
        /// </summary>
        public bool FailedPictureSaved = true;

        public ParametersConfig()
        {
            // This call runs after all property and field initializers, so any value it assigns
            // replaces the ones written above.
            this.ApplyDefaultPropertyValues();
        }
    }
}
