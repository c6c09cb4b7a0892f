/*
 * Uploads files over FTP on a raw TCP control connection, using passive mode and binary type.
 * Callers must first Connect, which retries the TCP connect and then logs in. MakeDir and
 * OpenUpload then issue commands on that session, and DoUpload is called repeatedly, sending one 8
 * KB chunk per call, until it returns 0; that final call closes the data connection and reads the
 * closing reply. Every command goes through Send, which keeps the last status line in reply, and
 * failures set errormessage and return false instead of throwing.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace 客服通软件.dormeren.lanremex.com
{
    //简单的FTP上传(被动模式，二进制传输)
    public class FtpHelper
    {
        //最近一次失败的原因
        public string errormessage = string.Empty;

        private string host, user, password;
        /// <summary>
        /// timeout is held in milliseconds and bounds connecting as well as each socket read and
        /// write.
        /// </summary>
        private int port, retries, timeout;

        //控制连接与最近一条应答
        private TcpClient client;
        private NetworkStream stream;
        private StreamReader reader;
        private string reply = string.Empty;

        //数据连接与正在上传的文件
        private TcpClient dataClient;
        private NetworkStream dataStream;
        private FileStream file;
        /// <summary>
        /// One chunk is sent per DoUpload call, and the buffer is reused across calls.
        /// </summary>
        private byte[] buffer = new byte[8192];

        public FtpHelper(string host, int port, string user, string password, int retries, int timeoutSeconds)
        {
            this.host = host;
            this.port = port;
            this.user = user;
            this.password = password;
            this.retries = retries;
            // For example, timeoutSeconds 30 is stored as 30000 ms.
            this.timeout = timeoutSeconds * 1000;
        }

        //连接并登录
        public bool Connect()
        {
            // Any previous session is dropped first, so a reconnect starts from a closed state.
            Disconnect();
            // With retries 2 this makes at most three attempts, stopping at the first that
            // succeeds; errormessage keeps the last failure.
            for (int i = 0; i <= retries && client == null; i++)
            {
                try
                {
                    client = Open(host, port);
                }
                catch (Exception er)
                {
                    errormessage = "连接 " + host + ":" + port + " 失败：" + er.Message;
                }
            }
            if (client == null)
            {
                return false;
            }
            try
            {
                stream = client.GetStream();
                reader = new StreamReader(stream, Encoding.UTF8);
                string step = "服务器拒绝连接：";
                // Send(null) only reads the greeting, and 220 means the server is ready.
                if (Send(null) == 220)
                {
                    step = "登录失败：";
                    int code = Send("USER " + user);
                    // 331 asks for a password; any other code skips PASS and is checked for 230
                    // below, so a server that logs in on USER alone also succeeds.
                    if (code == 331)
                    {
                        code = Send("PASS " + password);
                    }
                    // step names the stage that failed and is joined with the last reply text in
                    // errormessage.
                    step = code == 230 ? "设置二进制模式失败：" : step;
                    if (code == 230 && Send("TYPE I") == 200)
                    {
                        return true;
                    }
                }
                errormessage = step + reply;
            }
            catch (Exception er)
            {
                errormessage = "连接ftp出错：" + er.Message;
            }
            // Every failed step tears down the connection, so a false result leaves client null.
            Disconnect();
            return false;
        }

        //创建目录，目录已存在不算错误
        public bool MakeDir(string dir)
        {
            try
            {
                // 257 means the directory was created.
                if (Send("MKD " + dir) == 257)
                {
                    return true;
                }
                // Saved because the CWD probe below overwrites reply.
                string mkdReply = reply;
                // If MKD failed but the directory can be entered, it already exists; CDUP returns
                // to the parent so later relative paths are unaffected.
                if (Send("CWD " + dir) == 250)
                {
                    Send("CDUP");
                    return true;
                }
                errormessage = "创建目录失败：" + mkdReply;
                return false;
            }
            catch (Exception er)
            {
                errormessage = "创建目录出错：" + er.Message;
                return false;
            }
        }

        //发送QUIT并关闭连接
        public void Disconnect()
        {
            CloseData();
            if (client != null)
            {
                try
                {
                    // Errors from QUIT are ignored because the socket is closed either way.
                    Send("QUIT");
                }
                catch
                {
                }
                client.Close();
                client = null;
            }
        }

        //打开本地文件与数据连接，准备上传；resume 为 true 时续传服务器上已有的部分
        public bool OpenUpload(string localFile, string remoteFile, bool resume)
        {
            if (client == null)
            {
                errormessage = "未连接到ftp服务器";
                return false;
            }
            try
            {
                // The local file stays open in the file field until DoUpload reaches the end or
                // CloseData runs.
                file = File.OpenRead(localFile);
                string command = "STOR ";
                // For resume, a 213 reply carries the remote byte count after the code; for
                // example, "213 4096" seeks the local file to offset 4096 and switches to APPE, so
                // only the rest is appended.
                if (resume && Send("SIZE " + remoteFile) == 213)
                {
                    file.Seek(long.Parse(reply.Substring(4).Trim()), SeekOrigin.Begin);
                    command = "APPE ";
                }
                if (Send("PASV") != 227)
                {
                    throw new IOException("进入被动模式失败：" + reply);
                }
                // The PASV reply holds six numbers, and the last two give the data port as
                // high*256+low; for example, 19,137 gives 19*256+137 = 4999. The data connection
                // goes to the control connection's host, not to the first four numbers.
                Match m = Regex.Match(reply, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
                dataClient = Open(host, int.Parse(m.Groups[5].Value) * 256 + int.Parse(m.Groups[6].Value));
                dataStream = dataClient.GetStream();
                int code = Send(command + remoteFile);
                // 125 and 150 both mean the server is ready to receive on the data connection.
                if (code != 125 && code != 150)
                {
                    throw new IOException("服务器拒绝上传：" + reply);
                }
                return true;
            }
            catch (Exception er)
            {
                errormessage = "打开上传失败：" + er.Message;
                // On failure the local file and any data connection are closed, and the control
                // session stays open.
                CloseData();
                return false;
            }
        }

        //上传一块数据，返回本次发送的字节数；文件传完返回0
        public long DoUpload()
        {
            // Without a successful OpenUpload there is nothing to send, so this returns 0 at once.
            if (file == null)
            {
                return 0;
            }
            int count = file.Read(buffer, 0, buffer.Length);
            if (count > 0)
            {
                dataStream.Write(buffer, 0, count);
                return count;
            }
            // At end of file the data connection is closed before the final reply is read, because
            // the FTP server reports completion only after the transfer closes. The return value
            // is 0 either way, and a code other than 226 or 250 is recorded only in errormessage.
            CloseData();
            int code = Send(null);
            if (code != 226 && code != 250)
            {
                errormessage = "上传未完成：" + reply;
            }
            return 0;
        }

        /// <summary>
        /// Waits for the connect no longer than timeout; on timeout or error the socket is closed
        /// before the exception is rethrown.
        /// </summary>
        private TcpClient Open(string h, int p)
        {
            TcpClient c = new TcpClient();
            c.ReceiveTimeout = c.SendTimeout = timeout;
            IAsyncResult ar = c.BeginConnect(h, p, null, null);
            try
            {
                if (!ar.AsyncWaitHandle.WaitOne(timeout))
                {
                    throw new TimeoutException("连接超时");
                }
                c.EndConnect(ar);
            }
            catch
            {
                c.Close();
                throw;
            }
            return c;
        }

        //发送命令(为 null 时只读应答)，返回应答码
        private int Send(string command)
        {
            if (command != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(command + "\r\n");
                stream.Write(bytes, 0, bytes.Length);
            }
            //多行应答读到 "xyz " 开头的最后一行
            string line = reader.ReadLine();
            // For example, "230-Welcome" is skipped as a continuation line and "230 OK" ends the
            // loop.
            while (line != null && !Regex.IsMatch(line, @"^\d{3}( |$)"))
            {
                line = reader.ReadLine();
            }
            // End of stream before a status line means the server closed the connection.
            if (line == null)
            {
                throw new IOException("ftp服务器断开了连接");
            }
            reply = line;
            // The first three characters are the status code, for example 227 from "227 Entering
            // Passive Mode".
            return int.Parse(line.Substring(0, 3));
        }

        /// <summary>
        /// The null checks make repeated calls harmless, and this method never touches the control
        /// connection.
        /// </summary>
        private void CloseData()
        {
            if (file != null)
            {
                file.Close();
                file = null;
            }
            if (dataClient != null)
            {
                dataClient.Close();
                dataClient = null;
                dataStream = null;
            }
        }
    }
}
