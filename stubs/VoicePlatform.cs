// 替身：客服语音提醒平台。不请求url，只把消息和手机号打印到控制台，并答复代码0（发送成功）。
using System;

namespace MedicalManage.Stubs
{
    public static class VoicePlatform
    {
        public static int Send(string url, string token, string phone, string content)
        {
            Console.WriteLine("[语音提醒] " + phone + "：" + content);
            return 0;
        }
    }
}
