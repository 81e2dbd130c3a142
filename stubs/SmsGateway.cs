// 替身：短信网关。不连接真实网关，只把短信和手机号打印到控制台，并答复已发送。
using System;

namespace MedicalManage.Stubs
{
    public static class SmsGateway
    {
        public static bool Send(string phone, string content)
        {
            Console.WriteLine("[短信] " + phone + "：" + content);
            return true;
        }
    }
}
