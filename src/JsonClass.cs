/*
 * Data contracts for product lists, production orders, code relations, callback results and result
 * responses, one of which carries a list of QR code records. Data contract serializers read only
 * members marked DataMember. Namespace "" keeps the contracts out of the default data contract
 * namespace, and Name fixes the contract name apart from the class name. Members without
 * IsRequired keep their default value, null or 0, when absent from the input.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ICRSystem
{
    [DataContract(Namespace = "", Name = "ProductResponse")]
    public class ProductResponse
    {
        /// <summary>
        /// Member names default to the property names; with no Order set, XML output lists members
        /// alphabetically.
        /// </summary>
        [DataMember]
        public List<ProductDetail> ProductDetails { get; set; }
        
    }

    [DataContract(Namespace = "", Name = "ProductDetail")]
    public class ProductDetail
    {
        [DataMember]
        public string PCode { get; set; }
        [DataMember]
        public string PName { get; set; }
        [DataMember]
        public string SpecCnt { get; set; }
        [DataMember]
        public string Spec { get; set; }
        [DataMember]
        public string Pzwh { get; set; }
        [DataMember]
        public string Effect { get; set; }
        [DataMember]
        public string ExecuteStandard { get; set; }
        [DataMember]
        public string Manufacturer { get; set; }
        [DataMember]
        public string ManufactAddr { get; set; }
        [DataMember]
        public string Producer { get; set; }
        [DataMember]
        public string ProducerAddr { get; set; }
        [DataMember]
        public string LogoUrl { get; set; }
    }


    [DataContract(Namespace = "", Name = "ProductOrderRequest")]
    public class ProductOrderRequest {
        [DataMember]
        public string WorkCode { get; set; }
        [DataMember]
        public string PCode { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string Spec { get; set; }
        [DataMember]
        public string SpecCnt { get; set; }
        /// <summary>
        /// Quantities are Decimal, unlike the other numeric fields, so fractional values are kept
        /// without binary floating-point rounding.
        /// </summary>
        [DataMember]
        public Decimal PlanQty { get; set; }
        [DataMember]
        public Decimal RealQty { get; set; }
        /// <summary>
        /// Dates and times here are plain strings, so no format is checked when serializing.
        /// </summary>
        [DataMember]
        public string PlanDate { get; set; }
        [DataMember]
        public int Flag { get; set; }
        [DataMember]
        public string CreatorId { get; set; }
        [DataMember]
        public string CreateTime { get; set; }
        [DataMember]
        public string ApproverId { get; set; }
        [DataMember]
        public string ApproveDate { get; set; }
        [DataMember]
        public string ProduceDate { get; set; }
        [DataMember]
        public string ProducerId { get; set; }
        [DataMember]
        public string LineCode { get; set; }
        [DataMember]
        public string GroupCode { get; set; }
        [DataMember]
        public string BatchCode { get; set; }
        [DataMember]
        public string ValidDate { get; set; }
        [DataMember]
        public int IsUpload { get; set; }
        [DataMember]
        public int IsDownLoad { get; set; }
        [DataMember]
        public string ModifyUserId { get; set; }
        [DataMember]
        public string ModifyTime { get; set; }
    }


    /// <summary>
    /// IsReference makes the serializer keep object identity, writing an instance once with an id
    /// and later occurrences as references; with no Namespace or Name set, the contract uses the
    /// default namespace and the class name.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CallBackResult
    {
        [DataMember]
        public bool Result { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Message { get; set; }
    }


    /// <summary>
    /// Integer fields such as CodeType, CodeFlg and ChildQty come back as 0 when the input leaves
    /// them out.
    /// </summary>
    [DataContract(Namespace = "", Name = "RelationRequest")]
    public class RelationRequest
    {
        [DataMember]
        public String Code { get; set; }
        [DataMember]
        public String LaserCode { get; set; }
        [DataMember]
        public Int32 CodeType { get; set; }
        [DataMember]
        public Int32 ParentType { get; set; }
        [DataMember]
        public String ParentCode { get; set; }
        [DataMember]
        public String BatchNo { get; set; }
        [DataMember]
        public String ProductId { get; set; }
        [DataMember]
        public String ProductName { get; set; }
        [DataMember]
        public String ProTime { get; set; }
        [DataMember]
        public String UpUserId { get; set; }
        [DataMember]
        public String UpTime { get; set; }
        [DataMember]
        public Int32 CodeFlg { get; set; }
        [DataMember]
        public String ModifyUserId { get; set; }
        [DataMember]
        public String ModifyTime { get; set; }
        [DataMember]
        public Int32 ChildQty { get; set; }
    }

    [DataContract(Namespace = "", Name = "ResultResponse")]
    public class ResultResponse
    {
        /// <summary>
        /// IsRequired makes deserialization throw a SerializationException when ResultCode is
        /// absent; Order places it before Message.
        /// </summary>
        [DataMember(Name = "ResultCode", IsRequired = true, Order = 1)]
        public String ResultCode { get; set; }

        [DataMember(Name = "Message", IsRequired = true, Order = 2)]
        public string Message { get; set; }
    }


    [DataContract(Namespace = "", Name = "ResultResponseQrCodeList")]
    public class ResultResponseQrCodeList
    {
        [DataMember(Name = "ResultCode", IsRequired = true, Order = 1)]
        public String ResultCode { get; set; }

        [DataMember(Name = "Message", IsRequired = true, Order = 2)]
        public string Message { get; set; }

        /// <summary>
        /// A missing QrCodeList fails deserialization, but an empty list is accepted.
        /// </summary>
        [DataMember(Name = "QrCodeList", IsRequired = true, Order = 3)]
        public List<ResultQrCodeList> QrCodeList { get; set; }
    }

    [DataContract(Namespace = "", Name = "ResultQrCodeList")]
    public class ResultQrCodeList
    {
        /// <summary>
        /// Every record field is required, so each entry must carry all six values, and output
        /// writes them in this order.
        /// </summary>
        [DataMember(Name = "QrCode", IsRequired = true, Order = 1)]
        public string QrCode { get; set; }
        [DataMember(Name = "OrderCode", IsRequired = true, Order = 2)]
        public string OrderCode { get; set; }
        [DataMember(Name = "ProductCode", IsRequired = true, Order = 3)]
        public string ProductCode { get; set; }
        [DataMember(Name = "ProductName", IsRequired = true, Order = 4)]
        public string ProductName { get; set; }
        [DataMember(Name = "BatchNo", IsRequired = true, Order = 5)]
        public string BatchNo { get; set; }
        [DataMember(Name = "GatherTime", IsRequired = true, Order = 6)]
        public string GatherTime { get; set; }

    }
    
}
