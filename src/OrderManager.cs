/*
 * Holds static state shared across the program: a counter, a readiness flag, the current order and
 * one form.
 */
using HandyProcess;
using Newtonsoft.Json;
using System.IO.Ports;
using System.Windows.Forms;

namespace ICRSystem
{
    public class OrderManager
    {
        public static int Printer_Counter = 0;
        public static bool IsReady = false;
        public static WorkOrderModel OrderInfo = new WorkOrderModel();
        public static OrderCheckedForm checkedForm = new OrderCheckedForm();
    }
}
