namespace ICRSystem
{

    /// <summary>
    /// Reply from the manufacturing execution system after an upload; property names are lowercase
    /// with underscores to match the field names of the exchanged data.
    /// </summary>
    public class UploadResponse
    {
        /// <summary>
        /// 上传状态码
        /// </summary>
        public int status_code { get; set; }

        public string message { get; set; }

        /// <summary>
        /// Typed as object because the reply's data is optional and has no fixed shape.
        /// </summary>
        public object data { get; set;}
    }

    /// <summary>
    /// One packaging barcode record; parent_qrcode links a code to its carton.
    /// </summary>
    public class UploadQrCodeCmd
    {
        /// <summary>
        /// 订单号Like MOUT-2022031111
        /// </summary>
        public string orderno { get; set; }

        /// <summary>
        /// 产品型号
        /// </summary>
        public string product_code { get; set; }

        /// <summary>
        /// 条码号
        /// </summary>
        public string qrcode { get; set; }

        /// <summary>
        /// 包装等级
        /// </summary>
        public int packing_unit_levle { get; set; }

        /// <summary>
        /// 大箱号
        /// </summary>
        public string parent_qrcode { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public string create_user { get; set; }

        /// <summary>
        /// 生产时间
        /// </summary>
        public string produce_time { get; set; }
    }

}
