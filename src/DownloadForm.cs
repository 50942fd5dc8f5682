/*
 * Lets the user pick a work order number and a product and hands both back to whoever opened the
 * dialog. The constructor fills the product list through the data manager and the order list with
 * the OrderNo of every stored WorkOrder. While the user types an order number, the list is
 * filtered. On confirm, the inputs are checked, OrderNo and ProductCode are set and DialogResult
 * becomes OK. The caller reads the two properties only after an OK result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ICRSystem
{
    public partial class DownloadForm : HandyProcess.BaseForm
    {
        public DownloadForm()
        {
            InitializeComponent();

           
            HandyProcess.DataManager.Instance.LoadProduct(dComboBoxProductInfo, "", 1);
            
            this.dComboBoxOrderNo.Items.Clear();
            foreach (var item in Program.Manager.Select<HandyProcess.Models.WorkOrder>().Select(a => a.OrderNo).ToArray())
            {
                this.dComboBoxOrderNo.Items.Add(item);
            }
            // Filtering is hooked up only when the order combo accepts typed text.
            if (this.dComboBoxOrderNo.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                dComboBoxOrderNo.DropDownHeight = 350;

                this.dComboBoxOrderNo.TextUpdate += dComboBox_TextUpdate;
            }

        }

       
        /// <summary>
        /// Set only by a successful confirm, so it stays null after Cancel. It holds the typed
        /// text, which need not be one of the listed orders.
        /// </summary>
        public string OrderNo { get; set; }

        public string ProductCode { get; set; }

        private void DownloadForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // Copies the owner's color with alpha forced to 255, so the dialog background is
                // always opaque.
                this.BackColor = Color.FromArgb(255, Owner.BackColor);
                this.BackgroundImage = Owner.BackgroundImage;
            }
            else 
            {
                this.BackColor = Color.FromArgb(48, 166, 106);
            }
           
        }



        private void DButtonSave_Click(object sender, EventArgs e)
        {
            if (this.dComboBoxOrderNo.Text == "" || this.dComboBoxProductInfo.Text == "")
            {
                HandyProcess.MessageBoxTips.Show("请填写正确的工单信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Product text is expected as a code followed by a space and more text. For example,
            // "P001 Widget" splits into two parts and yields ProductCode "P001", while "P001"
            // alone gives one part and is rejected.
            string[] productParts = this.dComboBoxProductInfo.Text.Split(' ');
            if (productParts.Length <= 1)
            {
                HandyProcess.MessageBoxTips.Show("请选择正确的产品信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.OrderNo = this.dComboBoxOrderNo.Text;
            this.ProductCode = productParts[0];

            // Setting DialogResult on a modal dialog closes it and returns this value to the
            // caller.
            this.DialogResult = DialogResult.OK;

        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// 自动处理com下拉框的筛选问题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dComboBox_TextUpdate(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb.Text != null)
            {
                // Match is by substring, so typing "12" lists every order number containing "12",
                // and clearing the text lists every order again. When nothing matches, the previous
                // list is left unchanged.
                string[] orderNos = Program.Manager.Select<HandyProcess.Models.WorkOrder>(a => a.OrderNo.Contains(string.Format("{0}", cmb.Text))).Select(a => a.OrderNo).ToArray();
                if (orderNos != null && orderNos.Length > 0)
                {
                    cmb.Items.Clear();
                    foreach (var p in orderNos)
                    {
                        this.dComboBoxOrderNo.Items.Add(p);
                    }


                    // Puts the caret after the typed text so the next keystroke adds to it.
                    cmb.SelectionStart = cmb.Text.Length;
                    //保持鼠标指针原来状态
                    cmb.Cursor = Cursors.Default;
                    cmb.DroppedDown = true;//自动弹出下拉框
                }
            }
        }
    }
}
