using Newtonsoft.Json;

namespace ICRSystem
{
    /// <summary>
    /// 返回订单列表实体类
    /// </summary>
    public class OrderEntity
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }


        /// <summary>
        /// 工厂代码
        /// </summary>
        [JsonProperty("factoryCode")]
        public string FactoryCode { get; set; }


        /// <summary>
        /// 工厂名称
        /// </summary>
        [JsonProperty("factoryName")]
        public string FactoryName { get; set; }


        /// <summary>
        /// 车间代码
        /// </summary>
        [JsonProperty("workshopCode")]
        public string WorkshopCode { get; set; }


        /// <summary>
        /// 车间名称
        /// </summary>
        [JsonProperty("workshopName")]
        public string WorkshopName { get; set; }


        /// <summary>
        /// 产线代码
        /// </summary>
        [JsonProperty("workLineCode")]
        public string WorkLineCode { get; set; }


        /// <summary>
        /// 产线名称
        /// </summary>
        [JsonProperty("workLineName")]
        public string WorkLineName { get; set; }


        /// <summary>
        /// 规格
        /// </summary>
        [JsonProperty("scale")]
        public string Scale { get; set; }


        /// <summary>
        /// 产品代码
        /// </summary>
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }


        /// <summary>
        /// 产品名称
        /// </summary>
        [JsonProperty("productName")]
        public string ProductName { get; set; }


        /// <summary>
        /// 批次号
        /// </summary>
        [JsonProperty("batchNo")]
        public string BatchNo { get; set; }


        /// <summary>
        /// 生产状态：0-未开始  1-已开始 2-已完成
        /// </summary>
        [JsonProperty("produceState")]
        public int ProduceState { get; set; }


        /// <summary>
        /// 计划数量
        /// </summary>
        [JsonProperty("planQty")]
        public int PlanQty { get; set; }

        /// <summary>
        /// 计划日期
        /// </summary>
        [JsonProperty("planDate")]
        public string PlanDate { get; set; }
    }



}
