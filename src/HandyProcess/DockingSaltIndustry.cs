/*
 * Calls the platform's open API to download work orders, read factory info and upload code
 * bindings. Each public method names an endpoint and passes it to Request. Request builds the
 * signed URL, sends a GET or a POST, writes the URL and the raw reply to debug output, and unwraps
 * the reply into the caller's data type. Results come back as a bool plus out parameters: data on
 * success, and info carrying the platform's message or the exception text.
 */
using HandyToolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace HandyProcess.DockingSaltIndustry
{
    /// <summary>
    /// Client of the salt-industry platform's open API under {site}/api/cts/openapi/ipc/. Every
    /// request carries timestamp (ms), source=1 and secret = SHA-256 hex of key + timestamp; every
    /// reply is {status_code, message, data}, 200 meaning success.
    /// </summary>
    public static class DockingSaltIndustry
    {
        /// <summary>
        /// One timeout value shared by the GET and POST helpers for every endpoint.
        /// </summary>
        private const int RequestTimeout = 100000;

        public static bool DownloadOrder(string site, string appkey, DownloadOrderRequest request, out OrderData[] datas, out string info)
        {
            // A POST: the request object becomes the JSON body, and the reply's data is read as an
            // array of orders.
            return Request(site, appkey, "downloadOrder", string.Empty, JsonConvert.SerializeObject(request), out datas, out info);
        }

        public static bool GetFactoryInfo(string site, string appkey, string factoryId, out FactoryInfo data, out string info)
        {
            // A GET with factoryId escaped into the query, so spaces or & in the id cannot break
            // the URL. The leading & is needed because query is appended after the signing
            // parameters.
            return Request(site, appkey, "getFactoryInfo", "&factoryId=" + Uri.EscapeDataString(factoryId), null, out data, out info);
        }

        public static bool UpLoadBindingData(string site, string appkey, UploadData upload, out object data, out string info)
        {
            // The reply's data is read as a plain object, so callers go by the bool and info.
            return Request(site, appkey, "uploadBindingData", string.Empty, JsonConvert.SerializeObject(upload), out data, out info);
        }

        /// <summary>GET when body is null, otherwise POST of the JSON body.</summary>
        private static bool Request<T>(string site, string appkey, string name, string query, string body, out T data, out string info)
        {
            // data stays default on every failure path, including a status other than 200.
            data = default;
            try
            {
                // The same timestamp string goes into the URL and into the secret, so both must
                // come from this one value.
                var timestamp = RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                var url = $"{site}/api/cts/openapi/ipc/{name}?timestamp={timestamp}&source=1&secret={CreateSecret(appkey, timestamp)}{query}";
                DebugHelper.WriteLine(url);
                var result = body == null
                    ? RequestMethods.HttpRequestGetMethod(url, RequestTimeout, "application/json")
                    : RequestMethods.HttpRequestPostMethod(url, RequestTimeout, "application/json", body);
                DebugHelper.WriteLine(result);

                // A reply of JSON null or an empty body deserialises to null and is turned into a
                // failure here.
                var response = JsonConvert.DeserializeObject<PlatformResponse<T>>(result);
                if (response == null) { info = "平台返回为空。"; return false; }
                // info takes the platform message even when the status is a failure, so callers
                // can show why the request was refused.
                info = response.message;
                if (response.status_code != 200) { return false; }
                data = response.data;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the request or from parsing ends here, with its message as
                // info.
                info = ex.Message;
                return false;
            }
        }

        private static string CreateSecret(string appkey, string timestamp)
        {
            var result = new StringBuilder();
            // Each hash byte becomes two lowercase hex digits, so a 32-byte SHA-256 hash gives 64
            // characters.
            foreach (var item in Helpers.ComputeSHA256(appkey + timestamp)) { result.Append(item.ToString("x2")); }
            return result.ToString();
        }

        /// <summary>
        /// The property names match the reply's JSON keys.
        /// </summary>
        private class PlatformResponse<T>
        {
            public int status_code { get; set; }
            public string message { get; set; }
            public T data { get; set; }
        }
    }

    /// <summary>
    /// Body of downloadOrder; the lowercase property names are written as the JSON keys.
    /// </summary>
    public class DownloadOrderRequest
    {
        public string factoryId { get; set; }
        public string workshopId { get; set; }
        public string productionLineId { get; set; }
    }

    /// <summary>
    /// One work order in the downloadOrder reply.
    /// </summary>
    public class OrderData
    {
        public int id { get; set; }
        public string orderCode { get; set; }
        public string batchNo { get; set; }
        public string materialCode { get; set; }
        public string materialName { get; set; }
        public string planStartTime { get; set; }
        public string planEndTime { get; set; }
        public int planQuantity { get; set; }
        public int status { get; set; }
        public int factoryId { get; set; }
        public int workshopId { get; set; }
        public int productionLineId { get; set; }
        public int workgroupId { get; set; }
    }

    public class FactoryInfo
    {
        public int id { get; set; }
        public string factoryName { get; set; }
        public WorkgroupItem[] workgroup { get; set; }
    }

    public class WorkgroupItem
    {
        public int id { get; set; }
        public string workgroupCode { get; set; }
        public string workgroupName { get; set; }
        public string creator { get; set; }
        public string updater { get; set; }
    }

    public class MaterialData
    {
        public int totalCount { get; set; }
        public int limit { get; set; }
        public int totalPage { get; set; }
        public int page { get; set; }
        public List<MaterialItem> list { get; set; }
    }

    public class MaterialItem
    {
        public int id { get; set; }
        public string materialCode { get; set; }
        public string materialName { get; set; }
        public string specs { get; set; }
        public PackagingRatio[] packagingRatioList { get; set; }
    }

    public class PackagingRatio
    {
        public int level { get; set; }
        public int level1Quantity { get; set; }
    }

    /// <summary>
    /// Body of uploadBindingData: the order id and the top-level codes.
    /// </summary>
    public class UploadData
    {
        public int orderId { get; set; }
        public List<CodeForms> codeForms { get; set; }
    }

    /// <summary>
    /// One code in the upload. Its own codeForms holds the codes packed inside it, so a package
    /// tree is sent as nested lists.
    /// </summary>
    public class CodeForms
    {
        public string code { get; set; }
        public int packageLevel { get; set; }
        public string packageUnitCode { get; set; }
        public string packageUnitName { get; set; }
        public string turnoverContainer { get; set; }
        public string isMantissa { get; set; }
        public List<CodeForms> codeForms { get; set; }
    }
}
