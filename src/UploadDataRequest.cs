using Newtonsoft.Json;
using System.Collections.Generic;
namespace ICRSystem
{
    /// <summary>
    /// 上传数据请求实体类
    /// </summary>
        public class UploadDataRequest
    {
        /// <summary>
        /// 批次号
        /// </summary>
        [JsonProperty("batchNo")]
        public string BatchNo { get; set; }


        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }


        /// <summary>
        /// 产品代码
        /// </summary>
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        /// <summary>
        /// 码信息列表
        /// </summary>
        [JsonProperty("qrCodeList")]
        public List< UploadDataItem> QrCodeList { get; set; }
    }

    /// <summary>
    /// One scanned QR code and the time it was collected. CollectionTime is a long rather than a
    /// DateTime, so the JSON carries a bare number; its unit and epoch must match what the server
    /// expects.
    /// </summary>
    public class UploadDataItem
    {
        /// <summary>
        /// 采集时间
        /// </summary>
        [JsonProperty("collectionTime")]
        public long CollectionTime { get; set; }

        /// <summary>
        /// 二维码值
        /// </summary>
        [JsonProperty("qrCode")]
        public string QrCode { get; set; }
    }
}
