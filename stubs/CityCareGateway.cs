// 替身：智能医疗（医保）网关。属计费服务，不真正查询，订单一律答复未支付；
// 只有测试自己的调用MarkPaid能把某医保订单标记为已支付。
using System.Collections.Concurrent;

namespace MedicalManage.Stubs
{
    public static class CityCareGateway
    {
        private static readonly ConcurrentDictionary<string, bool> paid = new ConcurrentDictionary<string, bool>();

        public static void MarkPaid(string medTransId)
        {
            paid[medTransId] = true;
        }

        public static bool QueryOrder(string hospOutTradeNo, string medTransId)
        {
            return medTransId != null && paid.ContainsKey(medTransId);
        }
    }
}
