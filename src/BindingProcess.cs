/*
 * Coordinates a production line made of a control board, a scanning camera and an inkjet printer.
 * OpenConnect opens the board, then the camera, then the printer, skipping every later stage once
 * one fails, and starts a background thread that drains a print queue filled by
 * PrintLevelCodeData. StartJob starts the devices, writes the board settings and raises one
 * print-done event. From then on, camera reads are handed to subscribers for a verdict that picks
 * the command sent back to the board, and print-done signals from either the printer or the board
 * advance the shared BindingCounter. The expected order is OpenConnect, StartJob, StopJob, then
 * CloseConnect.
 */
using HandyModule;
using HandyProcess;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace ICRSystem
{
    /// <summary>
    /// Production counts kept by BindingProcess. GoodsCounter rises on every camera read,
    /// PrinterCounter on every print-done signal and once per StartJob, and Lv2Counter on every
    /// read that passes the check.
    /// </summary>
    public class BindingCounter
    {
        public int Lv1AllCounter;
        public int Lv1_OKCounter;
        public int Lv1_NGCounter;
        public int GoodsCounter;
        public int PrinterCounter;
        public int Lv1Counter;
        public int Lv2Counter;

        /// <summary>
        /// Zeroes all seven counters. BindingProcess never calls it, so counts carry across
        /// StartJob and StopJob unless a caller clears them through Counter.
        /// </summary>
        public void Clear()
        {
            Lv1AllCounter = 0;
            Lv1_OKCounter = 0;
            Lv1_NGCounter = 0;
            GoodsCounter = 0;
            PrinterCounter = 0;
            Lv1Counter = 0;
            Lv2Counter = 0;
        }
    }

    //装配流程工艺
    public class BindingProcess
    {
        //生产计数
        private BindingCounter counter;
        //打印机对象
        private Inkjet_Drucker inkjet;
        //相机对象
        private Scanner cameraClient;
        //连接对象
        private SCMDeviceClient machineSCM;
        /// <summary>
        /// 线程退出标志
        /// </summary>
        private bool ExitState = false;
        //扫描连接状态
        private bool scanState = false;

        //指令线程
        private Thread printThread;
        //防止线程冲突
        private readonly PrinterLockList PrinterList = new PrinterLockList();

        //数据结果
        private DataCheckEventArgs<string> dataChecked;
        //构造函数
        public BindingProcess()
        {
            // All device events are wired here, before any connection exists, and the handlers
            // stay attached for the object's lifetime.
            counter = new BindingCounter();
            inkjet = new Inkjet_Drucker(true);
            inkjet.OnMessagedEvent += Inkjet_OnMessagedEvent;
            inkjet.OnReceivedEvent += Inkjet_OnReceivedEvent;

            cameraClient = new Scanner();
            cameraClient.OnReceivedEvent += CameraClient_OnReceivedEvent;
            cameraClient.OnMessagedEvent += CameraClient_OnMessagedEvent;
            machineSCM = new SCMDeviceClient();
            machineSCM.OnReceivedEvent += MachineSCM_OnReceivedEvent;
            machineSCM.OnMessagedEvent += MachineSCM_OnMessagedEvent;
        }
        //工作状态
        public bool WorkingState { get; set; } = false;

        /// <summary>
        /// Returns the same instance the handlers update, so callers read live values, and a Clear
        /// on it resets this process's counts.
        /// </summary>
        public BindingCounter Counter
        {
            get
            {
                return counter;
            }
        }

        /// <summary>
        /// 工艺参数定义
        /// </summary>
        public WorkOrderModel WorkTask { get; set; }
        /// <summary>
        /// 外部参数定义
        /// </summary>
        public HardwareModel Parameter { get; set; }

        /// <summary>
        /// 打印完成事件
        /// </summary>
        public event EventHandler<DataPrintEventArgs> OnDataPrintedEvent;

        /// <summary>
        /// 收到数据校验结果
        /// </summary>
        public event EventHandler<DataCheckEventArgs<string>> OnDataCheckedEvent;
        /// <summary>
        /// 异常消息
        /// </summary>
        public event EventHandler<MessagedEventArgs> OnErrorMessagedEvent;

        //收到喷码机打印完成信号
        private void Inkjet_OnReceivedEvent(object sender, ReceivedEventArgs<DeviceSignal> e)
        {
            // Only the Done signal counts. WorkTask must already be set, because its package
            // number goes into the event; a null WorkTask here throws inside the printer's event.
            if (e.Data == DeviceSignal.Done)
            {
                counter.PrinterCounter++;
                DebugHelper.WriteLine("收到喷码机打印完成信号.");
                DataPrintEventArgs args = new DataPrintEventArgs(counter.PrinterCounter, WorkTask.Lv1GradePackageNumbers);
                OnDataPrintedEvent?.Invoke(this, args);
            }
        }
        //收到喷码机消息
        private void Inkjet_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            DebugHelper.WriteLine("收到喷码机消息:" + e.Message);
        }

        /// <summary>
        /// 收到相机数据
        /// </summary>
        private void CameraClient_OnReceivedEvent(object sender, ReceivedEventArgs<string> e)
        {
            // Every read is counted, including reads that later fail the check, so GoodsCounter
            // can exceed Lv2Counter.
            counter.GoodsCounter++;
            DebugHelper.WriteLine("收到相机数据:" + e.Data);

            // The verdict comes from subscribers. Invoke runs them synchronously, and Result is
            // read only after they return. The field is replaced on every read.
            dataChecked = new DataCheckEventArgs<string>(counter.GoodsCounter, e.Data, -1);

            OnDataCheckedEvent?.Invoke(sender, dataChecked);

            // The board is told the verdict with one of two command codes. Only a passing read
            // advances Lv2Counter.
            if (dataChecked.Result)
            {
                machineSCM.SetCommand(0xB1);
                counter.Lv2Counter++;
            }
            else
            {
                machineSCM.SetCommand(0xB2);
            }
        }

        /// <summary>
        /// 收到相机消息
        /// </summary>
        private void CameraClient_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            // Camera messages go out as error messages, with the camera as sender.
            OnErrorMessagedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// 收到控制板数据
        /// </summary>
        private void MachineSCM_OnReceivedEvent(object sender, ReceivedEventArgs<int> e)
        {
            // Only 0x1A is acted on and every other value is ignored. It shares PrinterCounter
            // with the printer's Done signal, so both sources add to one count.
            if (e.Data == 0x1A)
            {
                counter.PrinterCounter++;
                DebugHelper.WriteLine("收到打印完成信号." + counter.PrinterCounter.ToString());
                DataPrintEventArgs args = new DataPrintEventArgs(counter.PrinterCounter, WorkTask.Lv1GradePackageNumbers);
                OnDataPrintedEvent?.Invoke(this, args);

            }
        }
        /// <summary>
        /// 控制板消息
        /// </summary>
        private void MachineSCM_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            OnErrorMessagedEvent?.Invoke(sender, e);
        }

        //打印线程
        private void PrintLoop()
        {
            // Polls the queue every 10 ms and handles at most one job per pass. The exit flag is
            // checked only after a pass, so the loop always runs at least once.
            do
            {
                if (PrinterList.Count() > 0)
                {
                    // Reads the head job without removing it. Jobs added meanwhile queue behind
                    // it.
                    PrinterLockList.Param param = PrinterList.Get_Param(0);
                    //执行操作
                    for (int i = 0; i < param.Count; i++)
                    {
                        //打印数据
                        inkjet.SendPrintData(param.KeyValues);
                    }
                    // Removal comes only after all Count sends. A Count of zero or less sends
                    // nothing and still removes the job.
                    PrinterList.RemoveAt(0);
                }
                //线程执行频率
                Thread.Sleep(10);
            } while (ExitState == false);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public bool OpenConnect(ConnectArgs argsMachine, ConnectArgs argsScanner, ConnectArgs argsLaser)
        {
            // Any exception is reported and returns false. On that path the print thread is not
            // started.
            try
            {
                // state starts true, and each later stage runs only while it is still true, so the
                // first failure skips every device after it.
                bool state = true;
                if (state)
                {
                    // The board is opened only for the serial type. Any other type skips it and
                    // leaves state true. A null argsMachine throws here and lands in the catch.
                    if (argsMachine.Type == ConnectType.Serial)
                    {
                        //----------------连接控制板-----------------
                        if (machineSCM.OpenConnect(argsMachine.ComPort, argsMachine.Baudrate) == false)
                        {
                            OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板打开失败,请检查串口是否被占用!"));
                            state = false;
                        }
                        else
                        {
                            // Short pause after opening the port, before the first command.
                            Thread.Sleep(10);
                            //设置检查主机地址
                            machineSCM.SetHostAddr(0x55);
                            bool ret = machineSCM.SetHostAddr(0x55);
                            if (ret == false)
                            {
                                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板设置失败,请检查串口和波特率是否正确!"));
                                state = false;
                            }
                            else
                            {
                                // Online is checked only after the host address is set, and the
                                // board's job starts only when it answers.
                                ret = machineSCM.CheckOnline();
                                if (ret == false)
                                {
                                    OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板无响应,请检查串口和波特率是否正确!"));
                                    state = false;
                                }
                                else
                                {
                                    machineSCM.StartJob();
                                }

                            }
                        }

                    }

                }
                //----------------连接扫描相机-----------------
                if (state)
                {
                    // A null or None camera setting is not an error. scanState stays false, and
                    // the camera is then skipped by StartJob, StopJob and CloseConnect.
                    if (argsScanner != null && argsScanner.Type != ConnectType.None)
                    {
                        //串口方式
                        if (argsScanner.Type == ConnectType.Serial)
                        {
                            scanState = cameraClient.OpenConnect(argsScanner.ComPort, argsScanner.Baudrate, 8);
                            if (scanState == false)
                            {
                                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("相机打开失败,请检查串口和波特率是否正确!"));
                                state = false;
                            }
                        }
                        else
                        {
                            //tcp网口方式
                            scanState = cameraClient.OpenConnect(argsScanner.IPAdress, argsScanner.IPPort);
                            if (scanState == false)
                            {
                                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("相机打开失败,请检查IP地址和端口号是否正确!"));
                                state = false;
                            }
                        }
                    }
                    else
                    {
                        scanState = false;
                    }
                }

                //----------------连接1号喷码器-----------------
                if (state)
                {
                    // A null or None printer setting opens nothing and leaves state unchanged, yet
                    // StartJob still calls the printer.
                    if (argsLaser != null && argsLaser.Type != ConnectType.None)
                    {
                        //串口方式
                        if (argsLaser.Type == ConnectType.Serial)
                        {
                            if (inkjet.OpenConnect(argsLaser.ComPort, argsLaser.Baudrate, 8) == false)
                            {
                                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("激光机1打开失败,请检查串口和波特率是否正确!"));
                                state = false;
                            }
                        }
                        //tcp网口方式
                        else
                        {
                            if (inkjet.OpenConnect(argsLaser.IPAdress, argsLaser.IPPort) == false)
                            {
                                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("激光机1打开失败,请检查IP地址和端口号是否正确!"));
                                state = false;
                            }
                        }
                    }
                }

                //---------------启动打印线程-----------------
                ExitState = false;
                // The thread starts even when state is false, so a failed OpenConnect still leaves
                // PrintLoop running until CloseConnect. Being a background thread, it does not
                // keep the process alive.
                printThread = new Thread(PrintLoop) { IsBackground = true };
                printThread.Start();

                // True only if every configured stage succeeded.
                return state;
            }
            catch (Exception err)
            {
                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("打开硬件连接失败!", err));
                return false;
            }
        }

        /// <summary>
        /// 断开关闭硬件连接
        /// </summary>
        public void CloseConnect()
        {
            // Devices close in the order board, camera, printer, and the print thread is stopped
            // last. The camera is closed only if it was opened.
            if (machineSCM != null)
            {
                machineSCM.StopJob();
                machineSCM.CloseConnect();
            }
            if (scanState)
            {
                cameraClient?.CloseConnect();
            }
            if (inkjet != null)
            {
                inkjet.CloseConnect();
            }
            // The flag is set before the Join so PrintLoop ends its loop. The wait can last through a
            // job still printing plus one 10 ms sleep.
            ExitState = true;
            //等待线程退出
            Application.DoEvents();
            // DoEvents handles pending UI messages before this call blocks.
            printThread?.Join();
        }

        /// <summary>
        /// 启动生产
        /// </summary>
        public bool StartJob()
        {
            // A 50 ms pause and pending UI messages come first. The camera starts only if
            // connected, then the printer starts with the station number cast to byte.
            Thread.Sleep(50);
            Application.DoEvents();
            //相机线程
            if (scanState)
            {
                cameraClient.StartJob();
            }
            //启动喷码机
            inkjet.StartJob((byte)Program.Parameter.Station);
            inkjet?.StartPrint();

            #region 写入参数

            //写入外部设置参数
            if (Parameter != null)
            {
                //输出PLC参数
                if (Parameter.PLCParameters.Count > 0)
                {
                    // PLC settings are only logged, never sent.
                    foreach (var item in Parameter.PLCParameters)
                    {
                        DebugHelper.WriteLine(string.Format("PLCSetting:{0}", item.ToString()));
                    }
                }
                //写入控制板参数
                if (Parameter.SCMParameters.Count > 0 && machineSCM.Connected)
                {
                    // The package count is written first, and only when board settings exist and
                    // the board is connected. A failed write is logged and does not stop the
                    // start.
                    bool ret = machineSCM.SetCommand(0xE7, WorkTask.Lv1GradePackageNumbers);
                    if (ret)
                    {
                        DebugHelper.WriteLine(string.Format("包装比例{0};写入成功!", WorkTask.Lv1GradePackageNumbers.ToString()));
                    }
                    else
                    {
                        DebugHelper.WriteLine(string.Format("包装比例{0};写入失败!", WorkTask.Lv1GradePackageNumbers.ToString()));
                    }
                    Application.DoEvents();

                    // Each setting is written by address and value. Failures are only logged, so
                    // the job starts even if every write fails.
                    foreach (var item in Parameter.SCMParameters)
                    {
                        //设置参数
                        ret = machineSCM.SetCommand(item.Address, item.Value);
                        if (ret)
                        {
                            DebugHelper.WriteLine(string.Format("SBCSetting:{0};写入成功!", item.ToString()));
                        }
                        else
                        {
                            DebugHelper.WriteLine(string.Format("SBCSetting:{0};写入失败!", item.ToString()));
                        }
                        Application.DoEvents();
                    }
                }
            }

            //启动用户程序
            machineSCM.SetCommand(0xA1);

            #endregion

            // Set and returned as true whatever the writes returned, and reached even when
            // Parameter is null. In that case the writes are skipped, but the user program command
            // is still sent.
            this.WorkingState = true;
            //立即打印一个垃圾码,确保打印机喷头处于工作状态
            counter.PrinterCounter++;
            // This startup print bumps PrinterCounter too. From zero the count becomes 1 here, so
            // the first real done signal reports 2.
            DebugHelper.WriteLine("启动时自动打印一个码." + counter.PrinterCounter.ToString());
            // WorkTask must be non-null here, and for the package-count write above.
            DataPrintEventArgs args = new DataPrintEventArgs(counter.PrinterCounter, WorkTask.Lv1GradePackageNumbers);
            OnDataPrintedEvent?.Invoke(this, args);

            return true;
        }

        /// <summary>
        /// 停止生产
        /// </summary>
        public void StopJob()
        {
            // WorkingState drops first. Any exception is swallowed, so StopJob never throws, but
            // if the camera stop throws, the printer stop and the board command are skipped.
            try
            {
                this.WorkingState = false;
                if (scanState)
                {
                    cameraClient.StopJob();
                }
                inkjet?.StopJob();

                machineSCM.SetCommand(0xA2);
            }
            catch (Exception)
            {
                //软件可能还没有连接,此时会崩溃,因此不需要处理
            }
        }
        /// <summary>
        /// 发送声光报警
        /// </summary>
        public void SoftAlarm()
        {
            // Sent without checking the result.
            machineSCM.SetCommand(0xDE);
        }
        /// <summary>
        /// 软复位
        /// </summary>
        public void SoftReset()
        {
            // Sent without checking the result.
            machineSCM.SetCommand(0xDF);
        }
        /// <summary>
        /// 一级喷码机打印
        /// </summary>
        /// <param name="keyValues">替换数据</param>
        /// <param name="count">产品数量</param>
        public void PrintLevelCodeData(Dictionary<string, string> keyValues, int count = 1)
        {
            // Value is left null. Count is how many times PrintLoop sends the same data: with a
            // count of 3, SendPrintData runs three times with these keyValues before the job is
            // removed.
            var param = new PrinterLockList.Param
            {
                Value = null,
                Count = count,
                KeyValues = keyValues
            };
            // The job is only queued here. PrintLoop sends it on its own thread in first-in, first-out
            // order.
            PrinterList.Add(param);
        }
    }
}
