/*
 * Builds the name-to-text map that SendPrintData writes, one entry per enabled variable in array
 * order, filled from the package's barcode, data or code by variable type.
 */
using HandyProcess;
using ICRSystem.Models;
using System.Collections.Generic;
using System.Linq;

namespace ICRSystem
{
    public class VariableManager
    {
        public static Dictionary<string, string> GetPrintDatas(PrinterVariable[] variables, DataPackage data)
        {
            Dictionary<string, string> printDatas = new Dictionary<string, string>();
            var enabledVariables = variables.Where(v => v.Enable);
            foreach (PrinterVariable variable in enabledVariables)
            {
                var value = "";
                switch (variable.Type)
                {
                    case PrinterDataType.Barcode:
                        value = data.Barcode;                        
                        // Escapes =, + and ; with a backslash, so "A=B;C" becomes "A\=B\;C"; a
                        // null barcode throws here.
                        if (value.Contains("=")) { value = value.Replace("=", "\\="); }
                        if (value.Contains("+")) { value = value.Replace("+", "\\+"); }
                        if (value.Contains(";")) { value = value.Replace(";", "\\;"); }
                        break;
                    case PrinterDataType.Data1: value = data.Data; break;
                    case PrinterDataType.Code: value = data.Code; break;
                }
                // A duplicate name among enabled variables makes Add throw; unlisted types map to
                // an empty string.
                printDatas.Add(variable.Name, value);
            }
            return printDatas;
        }
    }
}
