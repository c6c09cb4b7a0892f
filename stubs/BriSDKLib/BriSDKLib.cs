// 客户宝电话盒 SDK (BriSDKLib / QNV_*) 的替身：这里没有设备。
// 环境变量 KEHUBAO_PORT 指定本机端口时视为设备已插上，替身在 127.0.0.1:KEHUBAO_PORT 上监听；
// 客户端发来一行 "通道 事件类型 数据"（如 "0 4 13812345678"）即由设备产生该事件，
// 程序对设备的每个操作（open/close/dial/speaker/hook/record ...）都以一行文字写回给所有客户端。
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

public class BriSDKLib
{
    //设备事件消息
    private const int BRI_EVENT_MESSAGE = 3024;

    //通道数
    private const int CHANNEL_COUNT = 1;

    //本替身设备的序列号
    private const int SERIAL_NUMBER = 20100815;

    //录音格式：8kHz 16位 单声道
    private const int SAMPLE_RATE = 8000;

    [StructLayout(LayoutKind.Sequential)]
    public struct TBriEvent_Data
    {
        public short uChannelID;
        public int lEventType;
        public int lResult;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szData;
    }

    private class Recording
    {
        public string Filename;
        public DateTime StartTime;
    }

    private static readonly object locker = new object();
    private static bool open;
    private static IntPtr hwnd = IntPtr.Zero;
    private static TcpListener listener;
    private static List<StreamWriter> clients = new List<StreamWriter>();
    private static Dictionary<int, Recording> recordings = new Dictionary<int, Recording>();
    private static int lastHandle;

    public static int QNV_OpenDevice(int type, int value, string param)
    {
        int port;
        if (!int.TryParse(Environment.GetEnvironmentVariable("KEHUBAO_PORT"), out port) || port <= 0)
        {
            return 0;
        }
        lock (locker)
        {
            if (listener == null)
            {
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                Thread th = new Thread(AcceptClients);
                th.IsBackground = true;
                th.Start();
            }
            open = true;
        }
        Send("open");
        return 1;
    }

    public static int QNV_CloseDevice(int type, int value)
    {
        lock (locker)
        {
            open = false;
            hwnd = IntPtr.Zero;
        }
        Send("close");
        return 1;
    }

    public static int QNV_DevInfo(int channel, int type)
    {
        if (!open || channel < -1 || channel >= CHANNEL_COUNT)
        {
            return 0;
        }
        if (type == 7)
        {
            return CHANNEL_COUNT;
        }
        if (type == 6)
        {
            return SERIAL_NUMBER;
        }
        return 0;
    }

    public static int QNV_Event(short channel, int type, int value, string param, StringBuilder result, int size)
    {
        if (!open || type != 30)
        {
            return 0;
        }
        hwnd = new IntPtr(value);
        return 1;
    }

    public static int QNV_SetParam(short channel, int type, int value)
    {
        if (!open)
        {
            return 0;
        }
        Send("param " + channel + " " + type + " " + value);
        return 1;
    }

    public static int QNV_SetDevCtrl(short channel, int type, int value)
    {
        if (!open)
        {
            return 0;
        }
        if (type == 4)
        {
            Send("speaker " + channel + " " + value);
        }
        else if (type == 2)
        {
            Send("hook " + channel + " " + value);
        }
        else
        {
            Send("ctrl " + channel + " " + type + " " + value);
        }
        return 1;
    }

    public static int QNV_General(short channel, int type, int value, string param)
    {
        if (!open)
        {
            return 0;
        }
        if (type == 73)
        {
            //线路空闲
            return 1;
        }
        if (type == 1 && !string.IsNullOrEmpty(param))
        {
            Send("dial " + channel + " " + param);
            return param.Length;
        }
        return 0;
    }

    public static int QNV_RecordFile(short channel, int type, int handle, int mask, string path)
    {
        if (type == 1)
        {
            if (!open || string.IsNullOrEmpty(path))
            {
                return -1;
            }
            string filename = path.Replace('\\', Path.DirectorySeparatorChar);
            try
            {
                WriteWave(filename, 0);
                Recording rec = new Recording();
                rec.Filename = filename;
                rec.StartTime = DateTime.Now;
                lock (locker)
                {
                    handle = ++lastHandle;
                    recordings[handle] = rec;
                }
            }
            catch
            {
                return -1;
            }
            Send("record " + channel + " start " + filename);
            return handle;
        }
        if (type == 9)
        {
            Recording rec;
            lock (locker)
            {
                if (!recordings.TryGetValue(handle, out rec))
                {
                    return 0;
                }
                recordings.Remove(handle);
            }
            // This stub records only silence: at stop the file is rewritten with 8000 zero samples
            // per second of elapsed time, so its length matches the call, whereas the real device
            // captures the line's audio.
            long samples = (long)((DateTime.Now - rec.StartTime).TotalSeconds * SAMPLE_RATE);
            try
            {
                WriteWave(rec.Filename, samples);
            }
            catch
            {
                return 0;
            }
            Send("record " + channel + " stop " + rec.Filename);
            return 1;
        }
        return 0;
    }

    //写入一个静音的 PCM WAV 文件
    private static void WriteWave(string filename, long samples)
    {
        long dataLength = samples * 2;
        using (BinaryWriter writer = new BinaryWriter(new FileStream(filename, FileMode.Create, FileAccess.Write)))
        {
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write((int)(36 + dataLength));
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(SAMPLE_RATE);
            writer.Write(SAMPLE_RATE * 2);
            writer.Write((short)2);
            writer.Write((short)16);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write((int)dataLength);
            byte[] silence = new byte[SAMPLE_RATE * 2];
            for (long left = dataLength; left > 0; left -= silence.Length)
            {
                writer.Write(silence, 0, (int)Math.Min(left, silence.Length));
            }
        }
    }

    //把设备收到的操作写回给所有客户端
    private static void Send(string line)
    {
        lock (clients)
        {
            for (int i = clients.Count - 1; i >= 0; i--)
            {
                try
                {
                    clients[i].WriteLine(line);
                    clients[i].Flush();
                }
                catch
                {
                    clients.RemoveAt(i);
                }
            }
        }
    }

    private static void AcceptClients()
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Thread th = new Thread(ReadClient);
            th.IsBackground = true;
            th.Start(client);
        }
    }

    private static void ReadClient(object obj)
    {
        TcpClient client = (TcpClient)obj;
        NetworkStream stream = client.GetStream();
        StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
        lock (clients)
        {
            clients.Add(writer);
        }
        try
        {
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                short channel;
                int eventType;
                if (parts.Length >= 2 && short.TryParse(parts[0], out channel) && int.TryParse(parts[1], out eventType))
                {
                    RaiseEvent(channel, eventType, parts.Length > 2 ? parts[2] : string.Empty);
                }
            }
        }
        catch
        {
        }
        lock (clients)
        {
            clients.Remove(writer);
        }
        client.Close();
    }

    //设备产生事件：把 TBriEvent_Data 以 BRI_EVENT_MESSAGE 消息送给登记的窗口
    private static void RaiseEvent(short channel, int eventType, string data)
    {
        IntPtr target = hwnd;
        if (!open || target == IntPtr.Zero)
        {
            return;
        }
        Control control = Control.FromHandle(target);
        if (control == null)
        {
            return;
        }
        TBriEvent_Data eventData = new TBriEvent_Data();
        eventData.uChannelID = channel;
        eventData.lEventType = eventType;
        eventData.szData = new byte[256];
        byte[] bytes = Encoding.ASCII.GetBytes(data);
        Array.Copy(bytes, eventData.szData, Math.Min(bytes.Length, eventData.szData.Length - 1));
        IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TBriEvent_Data)));
        Marshal.StructureToPtr(eventData, ptr, false);
        MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        control.BeginInvoke(new MethodInvoker(delegate
        {
            try
            {
                wndProc.Invoke(control, new object[] { Message.Create(target, BRI_EVENT_MESSAGE, IntPtr.Zero, ptr) });
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }));
    }
}
