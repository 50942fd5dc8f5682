using System.Collections.Generic;
using System.Linq;

namespace HandyProcess
{
    /// <summary>What a coder field is filled with from the package code (see VariableManager).</summary>
    public enum PrinterDataType
    {
        Barcode,
        Data1,
        Code
    }

    /// <summary>One named field sent to the coder.</summary>
    public class PrinterVariable
    {
        public string Name { get; set; }

        public PrinterDataType Type { get; set; }

        public bool Enable { get; set; }

        public string Format { get; set; }

        public string Description { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>One value written to the PLC or to the control board at start.</summary>
    public class HardwareParameter
    {
        public byte Address { get; set; }

        public int Value { get; set; }

        public string Description { get; set; }

        public override string ToString() => string.Format("0x{0:X2}={1} {2}", Address, Value, Description);
    }

    /// <summary>A named set of PLC and control-board parameters.</summary>
    public class HardwareModel
    {
        public string Name { get; set; }

        public List<HardwareParameter> PLCParameters { get; set; } = new List<HardwareParameter>();

        public List<HardwareParameter> SCMParameters { get; set; } = new List<HardwareParameter>();

        /// <summary>The built-in presets, each call a new list.</summary>
        public static List<HardwareModel> GetPresetsList() => new List<HardwareModel> { new HardwareModel { Name = "Default" } };

        /// <summary>The built-in preset of that name, or an empty set under that name.</summary>
        public static HardwareModel GetPresets(string name) => GetPresetsList().FirstOrDefault(p => p.Name == name) ?? new HardwareModel { Name = name };

        public override string ToString() => Name;
    }
}
