using Newtonsoft.Json;

namespace ICRSystem
{
    /// <summary>
    /// Request body for changing one order's production state. ProduceState is a long here, while
    /// OrderEntity returns it as an int.
    /// </summary>
    public class UpdateOrderRequest
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }


        /// <summary>
        /// 生产状态： 0-未开始  1-已开始 2-已完成
        /// </summary>
        [JsonProperty("produceState")]
        public long ProduceState { get; set; }
    }
}
