/*
 * Keeps a file-backed outbox of pallet-save messages and forwards them to a backend on a
 * background thread. Enqueue writes each message to a JSON file named by a hash of its request ID.
 * Start's worker loop calls ProcessOnce, which renames a file to .done on a confirmed save or to
 * .failed on a non-retryable rejection. A shared lock guards directory reads, writes and renames,
 * while sends run outside it. The wake event lets Enqueue and Dispose end the worker's 100 ms wait
 * early.
 */
using System; using System.Collections.Generic; using System.IO; using System.Linq; using System.Threading; using HandyProcess.Transport; using Newtonsoft.Json;
namespace ICRSystem { public sealed class BoxForwarder : IDisposable {
 /// <summary>
 /// Retry state is saved with the message, so it survives a restart.
 /// </summary>
 private sealed class ForwardItem { public ProcessingArgs Message { get; set; } public int Attempts { get; set; } public DateTime NextAttemptUtc { get; set; } public string Error { get; set; } }
 private readonly string directory; private readonly object gate=new object(); private readonly AutoResetEvent wake=new AutoResetEvent(false); private ProcessingClient client; private Thread worker; private volatile bool stopping; public string LastError { get; private set; } = ""; public bool Connected { get { return client?.Connected == true; } } public int PendingCount { get { return Directory.GetFiles(directory,"*.json").Length; } } public int FailedCount { get { return Directory.GetFiles(directory,"*.failed").Length; } }
 public BoxForwarder(string root){ directory=Path.Combine(root,"Transfer","BoxPalletOutbox"); Directory.CreateDirectory(directory); }
 /// <summary>
 /// The work order is copied by a JSON round trip, then the resolved ratio levels overwrite its
 /// package fields. Lv2Lv3Relation is true only when lv3 is 3. A positive source timestamp is kept;
 /// otherwise the current time is used.
 /// </summary>
 public static ProcessingArgs Create(ProcessingArgs source, HandyProcess.Models.WorkOrder order, string ratio){ if(order==null || order.OrderSN!=source.Data.BagBoxRelation.OrderSN) throw new InvalidOperationException("转发工单与箱码所属工单不一致。"); int lv1, lv2, lv3; string error; if(!PackagingRatioResolver.TryResolve(ratio,out lv1,out lv2,out lv3,out error)) throw new InvalidOperationException(error); var wo=JsonConvert.DeserializeObject<WorkOrderSyncData>(JsonConvert.SerializeObject(order)); wo.PlannedQuantity=order.PlanNumber; wo.ExceededPlanned=true; wo.Lv1GradePackageNumbers=lv1; wo.Lv2GradePackageNumbers=lv2; wo.Lv1Lv2Relation=true; wo.Lv2Lv3Relation=lv3==3; return new ProcessingArgs{RequestId=source.RequestId,Type=ProcessingType.BoxSavePallet,TimestampUtcMs=source.TimestampUtcMs>0?source.TimestampUtcMs:DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),Data=new ProcessingData{Value=source.Data.BagBoxRelation.BoxCode,WorkOrder=wo}}; }
 /// <summary>
 /// Only RequestId, Type and Data are hashed, so a resend with another timestamp counts as the same
 /// content.
 /// </summary>
 private static string MessageHash(ProcessingArgs message){ return BoxWorkOrderProtocol.Hash(new { message.RequestId, message.Type, message.Data }); }
 /// <summary>
 /// A repeated request ID with the same content returns without writing, whether the stored file is
 /// pending, done or failed. Different content throws.
 /// </summary>
 public void Enqueue(ProcessingArgs message){ var path=Path.Combine(directory,BoxWorkOrderProtocol.Hash(message.RequestId)); lock(gate){ foreach(var suffix in new[]{".json",".done",".failed"}){ var existing=path+suffix; if(File.Exists(existing)){ var stored=JsonConvert.DeserializeObject<ForwardItem>(File.ReadAllText(existing)); if(MessageHash(stored.Message)!=MessageHash(message)) throw new InvalidOperationException("转发请求ID内容冲突。"); return; } } Save(path+".json",new ForwardItem{Message=message}); } wake.Set(); }
 /// <summary>
 /// Never-attempted files sort first (false before true), then by creation time.
 /// </summary>
 internal void ProcessOnce(Func<ProcessingArgs,ProcessingResult> send){ List<Tuple<string,ForwardItem>> work; lock(gate){ work=Directory.GetFiles(directory,"*.json").Select(file=>Tuple.Create(file,JsonConvert.DeserializeObject<ForwardItem>(File.ReadAllText(file)))).OrderBy(x=>x.Item2.Attempts>0).ThenBy(x=>File.GetCreationTimeUtc(x.Item1)).ToList(); }
 // At most one due item is sent per call, since every branch returns after the first send. The
 // backoff is min(60, 2^min(Attempts-1,6)) seconds: attempt 1 waits 1 s, attempt 3 waits 4 s, and
 // attempt 7 or later gives 64, capped to 60.
 foreach(var pair in work){ if(stopping) return; var path=pair.Item1; var item=pair.Item2; if(item.NextAttemptUtc>DateTime.UtcNow) continue; ProcessingResult result; try{ result=send(item.Message);}catch(Exception ex){ result=BoxWorkOrderProtocol.Reply(item.Message.RequestId,false,"SEND_FAILED",ex.Message,true);} lock(gate){ if(result!=null && result.RequestId==item.Message.RequestId && result.Success && result.ErrorCode=="BOX_WORK_ORDER_SAVED"){File.Move(path,Path.ChangeExtension(path,".done"));return;} LastError=result?.Message ?? "后端未返回有效回执。"; item.Error=LastError; item.Attempts++; item.NextAttemptUtc=DateTime.UtcNow.AddSeconds(Math.Min(60,Math.Pow(2,Math.Min(item.Attempts-1,6)))); Save(path,item); if(result!=null && result.RequestId==item.Message.RequestId && !result.Success && !result.Retryable) File.Move(path,Path.ChangeExtension(path,".failed")); return; }}}
 /// <summary>
 /// Worker exceptions only update LastError, and each send waits up to 5000 ms.
 /// </summary>
 public void Start(string host,int port){ if(string.IsNullOrWhiteSpace(host)||port<1||port>65535) throw new InvalidOperationException("请配置有效的后端地址和端口。"); client=new ProcessingClient(host,port){StructuredResponse=true}; client.OpenConnect("BoxPalletConnection"); worker=new Thread(()=>{while(!stopping){try{ProcessOnce(m=>client.RequestDataAsync(m,5000).GetAwaiter().GetResult());}catch(Exception ex){LastError=ex.Message;} wake.WaitOne(100);}}){IsBackground=true,Name="BoxPalletForwarder"}; worker.Start(); }
 /// <summary>
 /// The data goes to a .tmp file and is flushed to disk before it is moved or swapped over the
 /// target.
 /// </summary>
 private static void Save(string path,ForwardItem item){ var tmp=path+".tmp"; using(var fs=new FileStream(tmp,FileMode.Create,FileAccess.Write,FileShare.None)) using(var sw=new StreamWriter(fs)){sw.Write(JsonConvert.SerializeObject(item));sw.Flush();fs.Flush(true);} if(File.Exists(path)) File.Replace(tmp,path,null); else File.Move(tmp,path); }
 /// <summary>
 /// The 6 s join gives a 5 s send in progress time to finish.
 /// </summary>
 public void Dispose(){stopping=true;wake.Set();worker?.Join(6000);client?.CloseConnect();}
}}
