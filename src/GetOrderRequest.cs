using Newtonsoft.Json;

namespace ICRSystem
{
    /// <summary>
    /// 查询订单列表请求实体类
    /// </summary>
    public class GetOrderRequest
    {
        /// <summary>
        /// 工厂代码
        /// </summary>
        [JsonProperty("factoryCode")]
        public string FactoryCode { get; set; }


        /// <summary>
        /// 计划日期
        /// </summary>
        [JsonProperty("planDate")]
        public string PlanDate { get; set; }


        /// <summary>
        /// 产线代码
        /// </summary>
        [JsonProperty("workLineCode")]
        public string WorkLineCode { get; set; }


        /// <summary>
        /// 车间代码
        /// </summary>
        [JsonProperty("workshopCode")]
        public string WorkshopCode { get; set; }
    }
}
