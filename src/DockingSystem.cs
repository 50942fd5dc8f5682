/*
 * Wraps a JSON-over-HTTP service for logging in, downloading products, lines and tasks, starting
 * and ending tasks, and uploading or removing aggregation relations. Every public call ends in
 * Post. Login calls it directly without a token, while the others go through PostAuthorized, which
 * wraps the payload in a token plus reqParam envelope. List downloads add DownloadDataList, which
 * takes retVal as a raw JToken and locates the array inside it. Post serializes the request, logs
 * request and response with token and uPwd masked, sends it, and treats retCode 200 as success,
 * plus 2001 only where the caller opts in. Each call reports through a return value and an out
 * info message, and no state is kept between calls.
 */
using HandyToolkit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace ICRSystem
{
    public class DockingSystem
    {
        /// <summary>
        /// Passed unchanged as the timeout argument of every HttpRequestPostMethod call made by
        /// Post.
        /// </summary>
        private const int RequestTimeout = 100000;

        /// <summary>
        /// Returns null with info set on any failure. A blank or whitespace-only user name is
        /// rejected, but the password check is IsNullOrEmpty, so a whitespace-only password passes
        /// and is hashed and sent. The body uses LoginRequest, not RequestEnvelope, so it carries
        /// no token field.
        /// </summary>
        public static LoginVo Login(string site, string userName, string password, out string info)
        {
            LoginVo data = null;

            if (string.IsNullOrWhiteSpace(userName))
            {
                info = "用户账号不能为空。";
                return data;
            }

            if (string.IsNullOrEmpty(password))
            {
                info = "登录密码不能为空。";
                return data;
            }

            // The password is sent as the 64-character lowercase hex SHA-256 of its UTF-8 bytes,
            // never as plain text.
            LoginCmd cmd = new LoginCmd
            {
                uLogin = userName,
                uPwd = ComputeSha256(password)
            };
            // The boolean result is ignored. Post leaves data at null on failure, so a null return
            // together with info is the failure signal.
            Post(site, "api/login", new LoginRequest { reqParam = cmd }, out data, out info);
            return data;
        }

        public static ProductVo[] DownloadProducts(string site, string token, out string info)
        {
            // EmptyRequest serializes as {}, so reqParam is sent as an empty object rather than
            // omitted.
            return DownloadDataList<ProductVo>(site, "api/product/list", token, new EmptyRequest(), out info);
        }

        public static ProductDetailVo DownloadProductDetail(string site, string token, int productId, out string info)
        {
            ProductDetailVo data = null;
            ProductDetailCmd cmd = new ProductDetailCmd
            {
                productId = productId
            };
            // Goes through PostAuthorized, not DownloadDataList, so retVal is deserialized
            // straight into ProductDetailVo without the dataList lookup.
            PostAuthorized(site, "api/product/detail", token, cmd, out data, out info);
            return data;
        }

        public static LineVo[] DownloadLines(string site, string token, out string info)
        {
            return DownloadDataList<LineVo>(site, "api/line/list", token, new EmptyRequest(), out info);
        }

        public static TaskVo[] DownloadTasks(string site, string token, out string info)
        {
            return DownloadDataList<TaskVo>(site, "api/task/list", token, new EmptyRequest(), out info);
        }

        public static TaskVo DownloadTaskDetail(string site, string token, long taskId, out string info)
        {
            TaskCmd cmd = new TaskCmd
            {
                taskId = taskId
            };

            // acceptSingleObject lets the detail endpoint answer with either a bare task object or
            // a dataList array. Both shapes end up as an array here.
            TaskVo[] dataList = DownloadDataList<TaskVo>(site, "api/task/detail", token, cmd, out info, true);
            // Null means DownloadDataList already failed and wrote the reason into info, so that
            // message is kept.
            if (dataList == null)
            {
                return null;
            }

            // The helper reported success but returned no items, so its success message is
            // replaced with an explicit missing-detail message.
            if (dataList.Length == 0)
            {
                info = "接口未返回任务详情。";
                return null;
            }

            return dataList[0];
        }

        public static bool StartTask(string site, string token, long taskId, out string info)
        {
            object data;
            TaskCmd cmd = new TaskCmd
            {
                taskId = taskId
            };
            // Only success matters, so retVal is read as object and discarded. retCode 2001 counts
            // as failure here.
            return PostAuthorized(site, "api/task/start", token, cmd, out data, out info);
        }

        public static bool EndTask(string site, string token, long taskId, out string info)
        {
            object data;
            TaskCmd cmd = new TaskCmd
            {
                taskId = taskId
            };
            return PostAuthorized(site, "api/task/end", token, cmd, out data, out info);
        }

        public static bool UploadAggregate(string site, string token, AggregateCmd aggregate, out string info)
        {
            // The label "reqParam" makes messages name the JSON path of the faulty node, for
            // example reqParam.epcList[2].epc. A failing tree is never sent.
            if (!TryValidateAggregate(aggregate, "reqParam", out info))
            {
                return false;
            }

            object data;
            // This endpoint and Disaggregate are the only callers that also accept retCode 2001 as
            // success.
            return PostAuthorized(site, "api/relation/aggregate", token, aggregate, out data, out info, true);
        }

        public static bool Disaggregate(string site, string token, string epc, out string info)
        {
            // An empty or whitespace epc is rejected locally, before any request is built.
            if (string.IsNullOrWhiteSpace(epc))
            {
                info = "大箱码不能为空。";
                return false;
            }

            object data;
            DisaggregateCmd cmd = new DisaggregateCmd
            {
                epc = epc
            };
            return PostAuthorized(site, "api/relation/disaggregate", token, cmd, out data, out info, true);
        }

        /// <summary>
        /// Rejects a blank token before touching the network, then sends {"token":…,"reqParam":…}.
        /// On any failure data stays default(TResponse).
        /// </summary>
        private static bool PostAuthorized<TRequest, TResponse>(string site, string path, string token, TRequest reqParam, out TResponse data, out string info, bool acceptRetCode2001 = false)
        {
            data = default(TResponse);

            if (string.IsNullOrWhiteSpace(token))
            {
                info = "令牌不能为空。";
                return false;
            }

            RequestEnvelope<TRequest> request = new RequestEnvelope<TRequest>
            {
                token = token,
                reqParam = reqParam
            };
            return Post(site, path, request, out data, out info, acceptRetCode2001);
        }

        /// <summary>
        /// Reads retVal as a raw JToken so its shape can be checked before binding. An array retVal
        /// is used as the list directly, and an object supplies its dataList property. When
        /// dataList is missing, acceptSingleObject is set and retVal is an object, that object
        /// becomes a one-element array. Any other shape yields null plus a message.
        /// </summary>
        private static T[] DownloadDataList<T>(string site, string path, string token, object reqParam, out string info, bool acceptSingleObject = false)
        {
            JToken retVal;
            if (!PostAuthorized(site, path, token, reqParam, out retVal, out info))
            {
                return null;
            }

            try
            {
                // Example: retVal [{…},{…}] is used as is, while retVal {"dataList":[…]} yields
                // the inner array. An object without dataList gives null, which leads to the next
                // two checks.
                JToken dataList = retVal != null && retVal.Type == JTokenType.Array
                    ? retVal
                    : (retVal == null ? null : retVal["dataList"]);

                if (dataList == null && acceptSingleObject && retVal != null && retVal.Type == JTokenType.Object)
                {
                    T single = retVal.ToObject<T>();
                    info = "操作成功";
                    // ToObject returning null gives an empty array rather than null, so callers
                    // still see success.
                    return single == null ? Array.Empty<T>() : new[] { single };
                }

                // JTokenType.Null covers a response that contains "dataList": null explicitly, as
                // distinct from the key being absent.
                if (dataList == null || dataList.Type == JTokenType.Null)
                {
                    info = "接口返回缺少 retVal.dataList。";
                    return null;
                }

                if (dataList.Type != JTokenType.Array)
                {
                    info = "接口返回的 retVal.dataList 不是数组。";
                    return null;
                }

                // Element binding errors surface as JsonException and are caught below, so a
                // malformed item fails the whole list.
                T[] list = dataList.ToObject<T[]>();
                info = "操作成功";
                // A null result is normalized to an empty array, so success always returns a
                // non-null array.
                return list ?? Array.Empty<T>();
            }
            catch (JsonException ex)
            {
                DebugHelper.WriteException(ex);
                info = "接口返回的数据列表解析失败，" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The single network path for every call. It rejects a blank site, builds the URL,
        /// serializes and logs the request, posts it, and binds the response envelope. Any
        /// exception, whether network, timeout or deserialization, is caught and turned into false
        /// with the exception message in info.
        /// </summary>
        private static bool Post<TResponse>(string site, string path, object request, out TResponse data, out string info, bool acceptRetCode2001 = false)
        {
            data = default(TResponse);

            if (string.IsNullOrWhiteSpace(site))
            {
                info = "接口地址不能为空。";
                return false;
            }

            try
            {
                string url = CombineUrl(site, path);
                // Serialization happens before logging so the log shows exactly the bytes sent,
                // after masking.
                string requestJson = JsonConvert.SerializeObject(request);
                DebugHelper.WriteLine("瑞德接口请求 [" + path + "]：" + RedactSensitiveJson(requestJson));
                string responseJson = RequestMethods.HttpRequestPostMethod(url, RequestTimeout, "application/json; charset=utf-8", requestJson);
                DebugHelper.WriteLine("瑞德接口响应 [" + path + "]：" + RedactSensitiveJson(responseJson));

                // A null result comes from a body such as an empty string or the literal null.
                ResultResponse<TResponse> response = JsonConvert.DeserializeObject<ResultResponse<TResponse>>(responseJson);
                if (response == null)
                {
                    info = "接口返回内容为空。";
                    return false;
                }

                // info is set before the success check, so a server error message reaches the
                // caller. Example: retCode 500 with an empty retMsg gives the fallback text ending
                // in 500.
                info = string.IsNullOrWhiteSpace(response.retMsg)
                    ? string.Format("接口返回状态码：{0}", response.retCode)
                    : response.retMsg;

                if (!IsSuccessCode(response.retCode, acceptRetCode2001))
                {
                    return false;
                }

                // data is assigned only after the code check, so a failed call never exposes a
                // partial retVal.
                data = response.retVal;
                return true;
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex);
                info = "接口请求失败，" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins, with info prefixed by the node
        /// path. epc and clientNo are required and capped at 50 and 200 characters. epcNo and
        /// printInfo are optional with caps of 50 and 1000. Both times must match the exact format,
        /// boxFlag must be one of four codes, packLevel must fall within its range, and amount must
        /// be positive. Children are then checked recursively.
        /// </summary>
        private static bool TryValidateAggregate(AggregateCmd aggregate, string path, out string info)
        {
            if (aggregate == null)
            {
                info = path + " 关联关系不能为空。";
                return false;
            }
            if (aggregate.taskId <= 0)
            {
                info = path + ".taskId 必须大于 0。";
                return false;
            }
            if (string.IsNullOrWhiteSpace(aggregate.epc) || aggregate.epc.Length > 50)
            {
                info = path + ".epc 不能为空且长度不能超过 50。";
                return false;
            }
            if (string.IsNullOrWhiteSpace(aggregate.clientNo) || aggregate.clientNo.Length > 200)
            {
                info = path + ".clientNo 不能为空且长度不能超过 200。";
                return false;
            }
            // Optional fields are length-checked only when non-empty, so null and "" both pass.
            if (!string.IsNullOrEmpty(aggregate.epcNo) && aggregate.epcNo.Length > 50)
            {
                info = path + ".epcNo 长度不能超过 50。";
                return false;
            }
            if (!string.IsNullOrEmpty(aggregate.printInfo) && aggregate.printInfo.Length > 1000)
            {
                info = path + ".printInfo 长度不能超过 1000。";
                return false;
            }
            // A null or empty printTime fails here, so both times are effectively required.
            if (!IsInterfaceTime(aggregate.printTime))
            {
                info = path + ".printTime 必须使用 yyyy-MM-dd HH:mm:ss 格式。";
                return false;
            }
            if (!IsInterfaceTime(aggregate.aggregateTime))
            {
                info = path + ".aggregateTime 必须使用 yyyy-MM-dd HH:mm:ss 格式。";
                return false;
            }
            if (!AggregateBoxFlags.IsDefined(aggregate.boxFlag))
            {
                info = path + ".boxFlag 不是有效的包装状态。";
                return false;
            }
            if (!AggregatePackLevels.IsDefined(aggregate.packLevel))
            {
                info = path + ".packLevel 必须在 318001 至 318004 之间。";
                return false;
            }
            if (aggregate.amount <= 0)
            {
                info = path + ".amount 必须大于 0。";
                return false;
            }

            // A null epcList is allowed, but a null element inside it fails the null check with
            // its own indexed path.
            if (aggregate.epcList != null)
            {
                for (int index = 0; index < aggregate.epcList.Count; index++)
                {
                    if (!TryValidateAggregate(aggregate.epcList[index], string.Format("{0}.epcList[{1}]", path, index), out info))
                    {
                        return false;
                    }
                }
            }

            // Only reached when this node and every descendant passed, so the top-level call
            // leaves this success text in info.
            info = "操作成功";
            return true;
        }

        /// <summary>
        /// Exact match with invariant culture means two-digit month, day and hour are required,
        /// with a 24-hour clock and a single space. A value like "2024-1-5 8:00:00" fails, and null
        /// also returns false.
        /// </summary>
        private static bool IsInterfaceTime(string value)
        {
            DateTime parsed;
            return DateTime.TryParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed);
        }

        /// <summary>
        /// Returns a compact re-serialization with secrets masked. Text that cannot be parsed is
        /// replaced by a placeholder giving only its length, so raw unparsed bodies are never
        /// logged. Null or whitespace input is returned unchanged.
        /// </summary>
        private static string RedactSensitiveJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return json;
            }

            try
            {
                JToken token = JToken.Parse(json);
                RedactSensitiveValues(token);
                return token.ToString(Formatting.None);
            }
            catch (JsonException)
            {
                return string.Format("<无法解析的 JSON，长度 {0}>", json.Length);
            }
        }

        /// <summary>
        /// Walks objects and arrays recursively. A property named token or uPwd, in any letter case
        /// and at any depth, has its whole value replaced and not descended into. Primitive tokens
        /// are left untouched.
        /// </summary>
        private static void RedactSensitiveValues(JToken token)
        {
            JObject obj = token as JObject;
            if (obj != null)
            {
                foreach (JProperty property in obj.Properties())
                {
                    if (string.Equals(property.Name, "token", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(property.Name, "uPwd", StringComparison.OrdinalIgnoreCase))
                    {
                        property.Value = "***REDACTED***";
                    }
                    else
                    {
                        RedactSensitiveValues(property.Value);
                    }
                }
                return;
            }

            JArray array = token as JArray;
            if (array != null)
            {
                foreach (JToken item in array)
                {
                    RedactSensitiveValues(item);
                }
            }
        }

        private static string CombineUrl(string site, string path)
        {
            // Trims so exactly one slash joins the parts. Example: "srv/" and "/api/login" give
            // "srv/api/login", and "srv" with "api/login" gives the same.
            return site.TrimEnd('/') + "/" + path.TrimStart('/');
        }

        private static bool IsSuccessCode(int retCode, bool acceptRetCode2001)
        {
            // Only 200 is success by default. 2001 is added only when the caller passes true.
            return retCode == 200 || (acceptRetCode2001 && retCode == 2001);
        }

        private static string ComputeSha256(string value)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(value));
                // Capacity of two hex characters per byte. The 32-byte digest gives 64 characters.
                StringBuilder builder = new StringBuilder(bytes.Length * 2);
                foreach (byte item in bytes)
                {
                    builder.Append(item.ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Has no token property, so the login body is {"reqParam":{"uLogin":…,"uPwd":…}}.
        /// </summary>
        private class LoginRequest
        {
            public LoginCmd reqParam { get; set; }
        }

        private class RequestEnvelope<T>
        {
            public string token { get; set; }

            public T reqParam { get; set; }
        }

        private class EmptyRequest
        {
        }

        private class LoginCmd
        {
            public string uLogin { get; set; }

            public string uPwd { get; set; }
        }

        private class ProductDetailCmd
        {
            public int productId { get; set; }
        }

        private class TaskCmd
        {
            public long taskId { get; set; }
        }

        private class DisaggregateCmd
        {
            public string epc { get; set; }
        }

        /// <summary>
        /// Response envelope shared by all endpoints. retVal binds to whatever TResponse the caller
        /// chose, including a raw JToken.
        /// </summary>
        private class ResultResponse<T>
        {
            public int retCode { get; set; }

            public string retMsg { get; set; }

            public T retVal { get; set; }
        }

        /// <summary>
        /// Property names bind to JSON keys by default name matching, so renaming any property of
        /// these classes changes which key is read or written.
        /// </summary>
        public class LoginVo
        {
            public string token { get; set; }

            public long exprie { get; set; }
        }

        public class ProductVo
        {
            public int productId { get; set; }

            public string physicName { get; set; }

            public string goodsName { get; set; }

            public string displayName { get; set; }

            public string packRatio { get; set; }

            public string erpCode { get; set; }
        }

        public class ProductDetailVo
        {
            public LineVo[] clientInfo { get; set; }

            public ProductDetailProductVo[] productInfo { get; set; }
        }

        /// <summary>
        /// Inherits every ProductVo field, so a detail item carries list fields plus level and
        /// pallet counts and its pack levels.
        /// </summary>
        public class ProductDetailProductVo : ProductVo
        {
            public int levelCnt { get; set; }

            public int palletCount { get; set; }

            public ProductPackLevelVo[] packList { get; set; }
        }

        public class ProductPackLevelVo
        {
            public string gtin { get; set; }

            public int packLevel { get; set; }
        }

        public class LineVo
        {
            public int lineId { get; set; }

            public string lineName { get; set; }

            public string lineNo { get; set; }

            public string workshopName { get; set; }

            public string workshopNo { get; set; }
        }

        /// <summary>
        /// Used for both the task list and the task detail, so both endpoints bind into the same
        /// shape.
        /// </summary>
        public class TaskVo
        {
            public long taskId { get; set; }

            public string taskNo { get; set; }

            public int productId { get; set; }

            public string displayName { get; set; }

            public string productName { get; set; }

            public string packRatio { get; set; }

            public string batch { get; set; }

            public string batchPack { get; set; }

            public string produceDate { get; set; }

            public string expireDate { get; set; }

            public string workshopName { get; set; }

            public string workshopNo { get; set; }

            public int lineId { get; set; }

            public string lineName { get; set; }

            public string lineNo { get; set; }

            public int planAmount { get; set; }

            public int realAmount { get; set; }

            public int status { get; set; }

            public string statusName { get; set; }

            public string erpCode { get; set; }
        }

        /// <summary>
        /// Forms a tree through epcList, and TryValidateAggregate checks every node. Properties
        /// marked NullValueHandling.Ignore are left out of the JSON when null instead of being sent
        /// as null.
        /// </summary>
        public class AggregateCmd
        {
            public long taskId { get; set; }

            public string epc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string epcNo { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string clientNo { get; set; }

            public int boxFlag { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string printInfo { get; set; }

            public string printTime { get; set; }

            public string aggregateTime { get; set; }

            public int packLevel { get; set; }

            public int amount { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<AggregateCmd> epcList { get; set; }
        }

        public static class AggregateBoxFlags
        {
            public const int Normal = 329000;
            public const int Mixed = 329001;
            public const int Zero = 329002;
            public const int MixedZero = 329003;

            public static bool IsDefined(int value)
            {
                // Accepts exactly these four codes by equality, and any other value fails
                // validation.
                return value == Normal || value == Mixed || value == Zero || value == MixedZero;
            }
        }

        public static class AggregatePackLevels
        {
            public const int Level1 = 318001;
            public const int Level2 = 318002;
            public const int Level3 = 318003;
            public const int Level4 = 318004;

            public static bool IsDefined(int value)
            {
                // An inclusive range check. It matches equality with the four constants only
                // because they are consecutive, so adding a non-adjacent level would need this
                // changed.
                return value >= Level1 && value <= Level4;
            }
        }
    }
}
