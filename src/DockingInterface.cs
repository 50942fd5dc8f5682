/*
 * Wraps four JSON-over-HTTP calls and a GS1 UDI parser. GetToken and Login post credentials and
 * return a token through an out parameter. BindUdi and BindBox send a token as a Bearer header
 * along with the data to bind. Each call logs the URL and raw reply through DebugHelper and
 * deserializes the reply into a response class. It reports success as a bool and a message in
 * info, turning any exception into a failure message instead of throwing. UdiParserWithDates
 * separately splits a scanned UDI string into application identifier/value pairs using its AiRules
 * table, and can rebuild a bracketed string from those pairs.
 */
using FreeSql.DataAnnotations;
using HandyToolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ICRSystem
{
    public class DockingInterface
    {
        /// <summary>
        /// Posts {usern, passw, app} as JSON with 50000 as the timeout argument. It returns true
        /// only when the reply's code is 200, and then copies token and msg out. Any other code
        /// leaves token null and passes msg through. A null deserialization or any exception yields
        /// the fixed failure text, with the exception message appended in the latter case.
        /// </summary>
        public static bool GetToken(string url, string username, string password, string appid,out string token, out string info)
        {
            bool result = false;
            token = null;
            try
            {
                var request = new TokenRequest
                {
                    usern = username,
                    passw = password,
                    app = appid
                };

                // 将请求对象序列化为JSON字符串
                string jsonRequest = JsonConvert.SerializeObject(request);

                DebugHelper.WriteLine(url);
                // 发送POST请求
                string jsonResponse = RequestMethods.HttpRequestPostMethod(url, 50000, "application/json", jsonRequest);

                DebugHelper.WriteLine(jsonResponse);
                // 反序列化JSON响应为响应对象
                var response = JsonConvert.DeserializeObject<TokenResponse>(jsonResponse);
                if (response != null)
                {
                    if (response.code == 200)
                    {
                        token = response.token;
                        info = response.msg;
                        result = true;
                    }
                    else
                    {
                        info = response.msg;
                    }
                }
                else
                {
                    info = "下载工单失败！";
                }

            }
            catch (Exception e)
            {
                info = "下载工单失败,"+e.Message;
            }
            return result;
        }

        /// <summary>
        /// Sends code and udi as URL-encoded query parameters with an empty body, so characters
        /// like '&amp;' or the GS1 separator reach the service as data.
        /// </summary>
        public static bool BindUdi(string url, string code, string udi, string token, out string info)
        {
            bool result = false;
            try
            {
                // Both values are escaped before joining. For example, code "A&B" becomes "A%26B",
                // so the query still has exactly the two parameters secuCode and udi.
                string surl = url + "?" + $"secuCode={Uri.EscapeDataString(code)}&udi={Uri.EscapeDataString(udi)}";
                DebugHelper.WriteLine(surl);
                // 设置请求头
                var headers = new Dictionary<string, string>
                {
                    { "Authorization", "Bearer " + token }
                };
                // 发送POST请求
                string jsonResponse = RequestMethods.HttpRequestPostMethod(surl, 600*1000, "application/json", "",headers);

                DebugHelper.WriteLine(jsonResponse);
                // 反序列化JSON响应为响应对象
                var response = JsonConvert.DeserializeObject<TokenResponse>(jsonResponse);
                if (response != null)
                {
                    if (response.code == 200)
                    {
                        info = response.msg;
                        result = true;
                    }
                    else
                    {
                        info = response.msg;
                    }
                }
                else
                {
                    info = "绑定UDI失败！";
                }

            }
            catch (Exception e)
            {
                info = "绑定UDI失败," + e.Message;
            }
            return result;
        }
        
        /// <summary>
        /// Same shape as GetToken, but the service replies with a U8ResultResponse. Success is its
        /// Success flag rather than a code, and the token is Data converted with ToString.
        /// </summary>
        public static bool Login(string url, string username, string password, string caccid, out string token, out string info)
        {
            bool result = false;
            token = null;
            try
            {
                var request = new LoginRequest
                {
                    userName = username,
                    password = password,
                    caccid = caccid
                };

                // 将请求对象序列化为JSON字符串
                string jsonRequest = JsonConvert.SerializeObject(request);

                DebugHelper.WriteLine(url);
                // 发送POST请求
                string jsonResponse = RequestMethods.HttpRequestPostMethod(url, 50000, "application/json", jsonRequest);

                DebugHelper.WriteLine(jsonResponse);
                // 反序列化JSON响应为响应对象
                U8ResultResponse response = JsonConvert.DeserializeObject<U8ResultResponse>(jsonResponse);
                if (response != null)
                {
                    if (response.Success)
                    {
                        token = response.Data.ToString();
                        info = response.Msg;
                        result = true;
                    }
                    else
                    {
                        // Error code and message are joined with no separator, so ErrorCode 401
                        // and Msg "denied" give "401denied".
                        info = response.ErrorCode+response.Msg;
                    }
                }
                else
                {
                    info = "下载工单失败！";
                }

            }
            catch (Exception e)
            {
                info = "下载工单失败,"+e.Message;
            }
            return result;
        }
        /// <summary>
        /// Serializes the whole BindBoxRequest, including main and its details list, as the JSON
        /// body with the token as a Bearer header. Success sets info to an empty string; failure
        /// reports "ErrorCode-Msg".
        /// </summary>
        public static bool BindBox(string url, BindBoxRequest request, string token, out string info)
        {
            bool result = false;
            try
            {

                // 将请求对象序列化为JSON字符串
                string jsonRequest = JsonConvert.SerializeObject(request);

                DebugHelper.WriteLine(url);
                DebugHelper.WriteLine(jsonRequest);
                // 设置请求头
                var headers = new Dictionary<string, string>
                {
                    { "Authorization", "Bearer " + token }
                };
                // 发送POST请求
                string jsonResponse = RequestMethods.HttpRequestPostMethod(url, 600 * 1000, "application/json", jsonRequest,headers);

                DebugHelper.WriteLine(jsonResponse);
                // 反序列化JSON响应为响应对象
                var response = JsonConvert.DeserializeObject<U8ResultResponse>(jsonResponse);
                if (response != null)
                {
                    if (response.Success)
                    {
                        info = "";
                        result = true;
                    }
                    else
                    {
                        info = response.ErrorCode + "-" + response.Msg;
                    }
                }
                else
                {
                    info = "装箱失败！";
                }

            }
            catch (Exception e)
            {
                info = "装箱失败," + e.Message;
            }
            return result;
        }
    }
    /// <summary>
    /// Reply envelope read by Login and BindBox. Data is typed as object, so its JSON shape is not
    /// fixed here.
    /// </summary>
    public class U8ResultResponse
    {
        public string Msg { get; set; }
        public bool Success { get; set; }

        public int ErrorCode { get; set; }

        public object Data { get; set;}
    }
    /// <summary>
    /// Reply shape for GetToken, also reused by BindUdi.
    /// </summary>
    public class TokenResponse
    { 
        public string msg {  get; set; }

        public int code { get; set; }

        public string token { get; set; }
    }
    /// <summary>
    /// The property names are the JSON keys GetToken sends, so renaming them changes the request.
    /// </summary>
    public class TokenRequest
    {
        public string usern { get; set; }
        public string passw { get; set; }
        public string app { get; set; }
    }
    /// <summary>
    /// The property names are the JSON keys Login sends.
    /// </summary>
    public class LoginRequest
    {
        public string userName { get; set; }
        public string password { get; set; }
        public string caccid { get; set; }
    }
    /// <summary>
    /// Body for BindBox. Both this class and main carry their own ddate, and each DetailsItem pairs
    /// a box code with a barcode.
    /// </summary>
    public class BindBoxRequest
    {
        public string caccid { get; set; }
        public string ddate { get; set; }
        public Main main { get; set; }
    }
    public class Main
    {
        public string ddate { get; set; }
        public string cmaker { get; set; }
        public string ioccasion { get; set; }
        public string bmultilayer { get; set;}
        public List<DetailsItem> details { get; set; }
    }

    public class DetailsItem
    {
        public string cboxcode { get; set; }
        public string cbarcode { get; set; }
        public string cbmemo { get; set; }
    }
    // UDI解析类
    public class UdiParserWithDates
    {
        // 定义AI编码规则（按优先级排序）
        private static readonly AiRule[] AiRules = new[]
        {
        new AiRule("01", "全球贸易项目代码（GTIN）", 14, false,false),
        new AiRule("10", "批次号", 20, true,false),
        new AiRule("11", "生产日期", 6, false,false), // 固定6位日期
        new AiRule("17", "有效期至", 6, false,false), // 固定6位日期
        new AiRule("21", "序列号", 20, true,false)
    };

        // 解析UDI条码
        public static Dictionary<string, string> ParseUdi(string udiData)
        {
            var result = new Dictionary<string, string>();
            // Null or empty input gives an empty dictionary rather than null.
            if (string.IsNullOrEmpty(udiData)) return result;

            // 按分隔符拆分（GS1的FNC1对应\x1d）
            const char SEPARATOR = '\x1d'; // 十六进制1D，对应ASCII 29
            // A GS character ends a variable-length field, so each group is parsed on its own.
            // Empty groups from doubled separators are dropped.
            string[] groups = udiData.Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var group in groups)
            {
                string remaining = group;
                while (!string.IsNullOrEmpty(remaining))
                {
                    if (remaining.Length < 2) break;

                    // 尝试匹配AI编码
                    string aiCandidate = remaining.Substring(0, 2);
                    // Only the first two characters are matched against the rule table. For
                    // example, "011234567890123410LOT7", then GS, then "21SN9" yields 01 =
                    // "12345678901234" and 10 = "LOT7" from the first group, and 21 = "SN9" from
                    // the second.
                    var rule = AiRules.FirstOrDefault(r => r.AiCode == aiCandidate);

                    // An unknown AI stops only the current group. Values already taken from it are
                    // kept, and parsing moves on to the next group.
                    if (rule == null)
                    {
                        // 无法识别的AI编码，停止解析当前分组
                        break;
                    }

                    // 计算数据长度
                    string description = rule.Description;
                    int maxLength = rule.MaxLength;
                    bool isVariable = rule.IsVariable;
                    bool isDate = rule.IsDate;
                    // A variable AI takes whatever is left in the group, up to its maximum of 20,
                    // so it has to be the last field before a separator. A fixed AI takes exactly
                    // MaxLength characters: 14 for 01 and 6 for 11 and 17.
                    int dataLength = isVariable ? Math.Min(remaining.Length - 2, maxLength) : maxLength;

                    // Only a fixed AI can fall short here. For example, "11" followed by five
                    // digits gives 5 < 6, so the group stops without adding it.
                    if (remaining.Length - 2 < dataLength)
                    {
                        // 数据长度不足，跳过当前解析
                        break;
                    }

                    // 提取并格式化数据
                    string rawData = remaining.Substring(2, dataLength);
                    // The raw value goes through ParseDate only when the rule's IsDate flag is
                    // set; otherwise it is stored unchanged.
                    string formattedValue = isDate ? ParseDate(rawData, aiCandidate) : rawData;

                    // Dictionary.Add throws ArgumentException when the same AI appears twice
                    // anywhere in the input, and ParseUdi does not catch it.
                    result.Add(aiCandidate??"", formattedValue);
                    // Skips the two-character AI and the value just read. For a variable field of
                    // 20 characters or fewer, this empties the group and ends the inner loop.
                    remaining = remaining.Substring(2 + dataLength);
                }
            }
            return result;
        }

        // UDI转换为字符串格式
        public static string ToUdiString(Dictionary<string, string> data)
        {
            // Each pair is written as (AI)value in the dictionary's enumeration order, for example
            // "(01)12345678901234(10)LOT7".
            if (data == null || data.Count == 0) return string.Empty;
            return string.Join("", data.Select(kv => $"({kv.Key}){kv.Value}"));
        }

        // 格式化日期（支持6位/12位）
        private static string ParseDate(string dateStr, string ai)
        {
            try
            {
                // Short input returns readable error text instead of throwing, so callers always
                // receive a string.
                if (dateStr.Length < 6) return $"无效日期（不足6位）：{dateStr}";

                // 提取年月日时分秒
                int year = 2000 + int.Parse(dateStr.Substring(0, 2));
                int month = int.Parse(dateStr.Substring(2, 2));
                int day = int.Parse(dateStr.Substring(4, 2));

                // The time defaults to midnight, and input of 12 or more characters reads HHmmss
                // from positions 6–11. A six-character expiry (AI 17) is moved to 23:59:59 so the
                // whole last day counts. For example, "250131" gives 2025-01-31 23:59:59 for AI 17
                // and 2025-01-31 00:00:00 for AI 11.
                int hour = 0, minute = 0, second = 0;

                // 处理12位完整格式（YYMMDDHHmmss）
                if (dateStr.Length >= 12)
                {
                    hour = int.Parse(dateStr.Substring(6, 2));
                    minute = int.Parse(dateStr.Substring(8, 2));
                    second = int.Parse(dateStr.Substring(10, 2));
                }
                // 有效期为6位格式时取当天最后时刻
                else if (ai == "17")
                {
                    hour = 23;
                    minute = 59;
                    second = 59;
                }

                // 构造DateTime并验证有效性
                DateTime dt = new DateTime(year, month, day, hour, minute, second);
                return dt.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception ex)
            {
                // Non-digit characters (from int.Parse) and impossible dates such as month 13 in
                // "251301" (from the DateTime constructor) both end up here. The result is a
                // message string rather than an exception.
                return $"日期解析失败：{dateStr}（{ex.Message}）";
            }
        }

    }

    // AI规则结构
    public class AiRule
    {
        /// <summary>
        /// For fixed rules, MaxLength is the exact value length; for variable rules, it caps the
        /// value. ParseUdi compares AiCode against exactly two characters.
        /// </summary>
        public string AiCode { get; set; }          // AI编码字段
        public string Description { get; set; }      // 字段描述
        public int MaxLength { get; set; }          // 最大长度
        public bool IsVariable { get; set; }         // 是否可变长度
        public bool IsDate { get; set; }            // 日期标识

        public AiRule(string aiCode, string description, int maxLength, bool isVariable, bool isDate)
        {
            AiCode = aiCode;
            Description = description;
            MaxLength = maxLength;
            IsVariable = isVariable;
            IsDate = isDate;
        }

    }
}
