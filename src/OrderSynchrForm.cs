/*
 * Lets the operator pull one work-order batch from the remote sync service, store it locally,
 * review it on the form and then make it the current order. The sync handler parses the
 * comma-separated reply, reuses or inserts a WorkOrder row keyed by order and batch number, and
 * fills the fields, including the read-only order serial. Save relies on that serial: it reloads
 * the stored order, reads the product's packing ratio and copies everything into the shared
 * OrderManager.OrderInfo before closing with OK. Sync must therefore run before Save can succeed.
 */
using DSkin.Forms;
using HandyProcess;
using HandyProcess.Models;
using HandyToolkit;
using System;
using System.Drawing;
using System.Windows.Forms;
using ELDEVO.Interface.DockingSynchro;

namespace ICRSystem
{

    public partial class OrderSynchrForm : BaseForm
    {
        public OrderSynchrForm()
        {
            // The lists are loaded after InitializeComponent because the combo boxes only exist
            // once it has run.
            InitializeComponent();
            DataManager.Instance.LoadProduct(dComboBoxProductInfo);
            DataManager.Instance.LoadWorkTeam(dComboBoxTeamInfo);
            dTextBoxLineCode.Text = Program.Parameter.LineCode;
        }

        private void OrderSynchrForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // Alpha 255 makes the owner's colour fully opaque.
                BackColor = Color.FromArgb(255, Owner.BackColor);
                BackgroundImage = Owner.BackgroundImage;
            }
            else
            {
                BackColor = Color.FromArgb(48, 166, 106);
            }
        }

        private void DButtonSave_Click(object sender, EventArgs e)
        {
            // The serial box is disabled, so it is only non-empty after a sync. Only the serial is
            // used below; the other fields just block a save when they are blank.
            if (dTextBoxOrderSN.Text == ""||dTextBoxBatchNo.Text == "" || dTextBoxLineCode.Text == "" || dComboBoxProductInfo.Text == "")
            {
                MessageBoxTips.Show("请填写正确的工单信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The order is re-read from the database, so edits made on the form are never copied
            // into OrderInfo.
            WorkOrder order = Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderSN == dTextBoxOrderSN.Text).ToOne();
            if (order == null)
            {
                MessageBoxTips.Show("同步的工单未保存，请重新同步！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ProductModel product= DataManager.Instance.SelectProduct(order.ProductCode);
            if (product==null)
            {
                MessageBoxTips.Show("选择的工单绑定的产品不存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // RelationPackages holds counts per level separated by ':'. For example, "100:10:1"
            // gives Lv1 = 100/10 = 10 and Lv2 = 10/1 = 10. Integer division drops any remainder. A
            // later part of 0 throws DivideByZeroException, and a non-numeric part throws
            // FormatException.
            string[] packings = product.RelationPackages.Split(':');
            OrderManager.OrderInfo.Parameter = order.ProductCode;
            OrderManager.OrderInfo.OrderSN = order.OrderSN;
            OrderManager.OrderInfo.OrderNo= order.OrderNo;
            OrderManager.OrderInfo.BatchNo= order.BatchNo;
            OrderManager.OrderInfo.ProductCode= order.ProductCode;
            OrderManager.OrderInfo.ProductName= order.ProductName;
            OrderManager.OrderInfo.ProduceDate= order.ProduceDate;
            OrderManager.OrderInfo.ExpiredDate= order.ExpiredDate;
            OrderManager.OrderInfo.PlannedQuantity = order.PlanNumber;
            // Exceeding the plan is allowed only for ProduceType 0, which is what the sync handler
            // gives new orders.
            OrderManager.OrderInfo.ExceededPlanned = order.ProduceType==0;
            // Three or more parts set two levels, two parts set one level, and fewer parts leave
            // the level fields at whatever OrderInfo already held.
            if (packings.Length>=3)
            {
                OrderManager.OrderInfo.Lv1GradePackageNumbers = Convert.ToInt32(packings[0]) / Convert.ToInt32(packings[1]);
                OrderManager.OrderInfo.Lv2GradePackageNumbers = Convert.ToInt32(packings[1]) / Convert.ToInt32(packings[2]);
                OrderManager.OrderInfo.Lv3GradePackageNumbers = 0;
                OrderManager.OrderInfo.Lv4GradePackageNumbers = 0;
                OrderManager.OrderInfo.Lv1Lv2Relation = true;
                OrderManager.OrderInfo.Lv2Lv3Relation = true;
                OrderManager.OrderInfo.Lv3Lv4Relation = false;
                OrderManager.OrderInfo.Lv4Lv5Relation = false;
            }
            else if (packings.Length== 2)
            {
                OrderManager.OrderInfo.Lv1GradePackageNumbers = Convert.ToInt32(packings[0]) / Convert.ToInt32(packings[1]);
                OrderManager.OrderInfo.Lv2GradePackageNumbers = 0;
                OrderManager.OrderInfo.Lv3GradePackageNumbers = 0;
                OrderManager.OrderInfo.Lv4GradePackageNumbers = 0;
                OrderManager.OrderInfo.Lv1Lv2Relation = true;
                OrderManager.OrderInfo.Lv2Lv3Relation = false;
                OrderManager.OrderInfo.Lv3Lv4Relation = false;
                OrderManager.OrderInfo.Lv4Lv5Relation = false;
            }
            // Setting DialogResult closes a modally shown form and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void dButtonSynchr_Click(object sender, EventArgs e)
        {
            // The connection is closed straight after the single request, before the result is
            // inspected.
            SynchronousClient.Open(Program.Parameter.DataHostAddress, Program.Parameter.DataSynchrPort);
            bool result = SynchronousClient.SynchroBatchData(out string data, out string error);
            SynchronousClient.Close();
            if (result)
            {
                string[] items = data.Split(',');
                // Fields beyond the first fourteen are ignored. With fewer fields the raw reply is
                // shown as the failure text.
                if (items.Length >= 14)
                {
                    WorkOrder order = new WorkOrder();
                    order.OrderNo = items[0];
                    order.BatchNo = items[1];
                    order.ProductCode = items[2];
                    order.ProductName = items[3];
                    order.PackingRatio = items[4];
                    // Unparseable date or number fields throw here, and the handler has no catch.
                    order.ProduceDate = Convert.ToDateTime(items[5]);
                    order.ExpiredDate = Convert.ToDateTime(items[6]);
                    order.PlanNumber = Convert.ToInt32(items[7]);
                    order.CompanyCode = items[8];
                    order.FactoryCode = items[9];
                    order.ShopCode = items[10];
                    order.LineCode = items[11];
                    order.TeamCode = items[12];
                    order.OtherAttribute = items[13];
                    // An existing row with the same OrderNo and BatchNo replaces the parsed object
                    // entirely, so the stored values win over the freshly synced ones.
                    if (Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderNo == order.OrderNo && a.BatchNo == order.BatchNo).Count() > 0)
                    {
                        order = Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderNo == order.OrderNo && a.BatchNo == order.BatchNo).ToOne();
                    }
                    else
                    {
                        // A new serial is the GUID in upper case with hyphens removed, which is 32
                        // hex characters.
                        order.OrderSN = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                        order.CreationDate = DateTime.Now;
                        order.ProduceType = 0;
                        order.OrderState = 0;
                        order.HandleCount = 0;
                        // A failed insert is only logged, so the form is still filled. Save then
                        // reports that the order was not saved.
                        if (Program.Manager.Insert(order) > 0)
                        {
                            DebugHelper.WriteLine("2#批次数据保存成功," + order.OrderSN);
                        }
                        else
                        {
                            DebugHelper.WriteLine("2#批次数据保存失败," + order.OrderSN);
                        }
                    }

                    dTextBoxOrderSN.Text = order.OrderSN;
                    dTextBoxOrderNo.Text = order.OrderNo;
                    dTextBoxBatchNo.Text = order.BatchNo;
                    dComboBoxProductInfo.Text = order.ProductCode + " " + order.ProductName;
                    dDtpProduceDate.Value = order.ProduceDate;
                    dDtpExpiredDate.Value = order.ExpiredDate;
                    // The control's Maximum is 999999. A larger PlanNumber makes this assignment
                    // throw.
                    dNudPlanNumber.Value = order.PlanNumber;
                    dTextBoxLineCode.Text = Program.Parameter.LineCode;
                    WorkTeamModel team = DataManager.Instance.SelectWorkTeam(order.TeamCode);
                    // When no team matches TeamCode, the combo keeps its previous text.
                    if (team != null && team.Id!=null)
                    {
                        dComboBoxTeamInfo.Text = team.Id + " " + team.Name;
                    }
                    DebugHelper.WriteLine("同步2#批次数据成功," + data);
                    MessageBoxTips.Show("同步2#批次数据成功," + order.OrderNo, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBoxTips.Show("同步2#批次失败," + data, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBoxTips.Show("同步2#批次失败," + error, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
