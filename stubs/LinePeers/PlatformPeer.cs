// Stands in for the salt-industry platform's open API (materials, factory and work teams, work orders, binding upload), answering from platform.json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace LinePeers
{
    /// <summary>
    /// HttpListener on the given prefix (http://127.0.0.1:PORT/). Every request must carry
    /// timestamp and secret = SHA-256 hex of key + timestamp; replies are {status_code, message, data}.
    /// </summary>
    public sealed class PlatformPeer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly JObject data;
        private readonly string key;

        /// <summary>key: the interface key the program must sign with; the file's "key" when null.</summary>
        public PlatformPeer(string prefix, string key = null)
        {
            data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "platform.json")));
            this.key = key ?? (string)data["key"];
            listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) { body = reader.ReadToEnd(); }
                JObject reply;
                try { reply = Answer(context.Request.Url.AbsolutePath.TrimEnd('/').Split('/').Last(), context.Request.QueryString, body); }
                catch (Exception ex) { reply = Reply(500, ex.Message, null); }
                byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(string name, NameValueCollection query, string body)
        {
            if (query["secret"] != Secret(key + query["timestamp"])) { return Reply(401, "签名校验失败", null); }
            switch (name)
            {
                case "getMaterialList":
                    var all = (JArray)data["materials"];
                    int limit = Math.Min(int.Parse(query["limit"]), (int)data["pageSize"]);
                    int page = int.Parse(query["page"]);
                    return Reply(200, "查询成功", new JObject
                    {
                        ["totalCount"] = all.Count,
                        ["limit"] = limit,
                        ["totalPage"] = (all.Count + limit - 1) / limit,
                        ["page"] = page,
                        ["list"] = new JArray(all.Skip((page - 1) * limit).Take(limit))
                    });
                case "getFactoryInfo":
                    var factory = data["factories"].FirstOrDefault(a => (string)a["id"] == query["factoryId"]);
                    return factory == null ? Reply(404, "厂区不存在", null) : Reply(200, "查询成功", factory);
                case "downloadOrder":
                    var request = JObject.Parse(body);
                    return Reply(200, "查询成功", new JArray(data["orders"].Where(a => new[] { "factoryId", "workshopId", "productionLineId" }
                        .All(field => JToken.DeepEquals(a[field], request[field])))));
                case "uploadBindingData":
                    var upload = JObject.Parse(body);
                    if (!data["orders"].Any(a => JToken.DeepEquals(a["id"], upload["orderId"]))) { return Reply(404, "工单不存在", null); }
                    return upload["codeForms"]?.HasValues == true ? Reply(200, "上传成功", null) : Reply(400, "没有关联数据", null);
                default:
                    return Reply(404, "接口不存在", null);
            }
        }

        private static JObject Reply(int status, string message, JToken value)
        {
            return new JObject { ["status_code"] = status, ["message"] = message, ["data"] = value };
        }

        private static string Secret(string text)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
