namespace 客服通软件.dormeren.lanremex.com
{
    //一次通话录音的参数(StopRecord 填写，RecordToServer 与 UploadToServerByFTP 使用)
    public class 录音参数类
    {
        //通道号
        public int ChannelNum;

        //电话号码
        public string Num;

        //呼叫类型 in/out
        public string Type;

        //通话时长(秒)
        public double TotalSeconds;

        //本地录音文件
        public string LocalFilename;

        //服务器上的文件名(日期目录/文件名)
        public string RemoteFilename;
    }
}
