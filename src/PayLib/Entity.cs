using System.ComponentModel.DataAnnotations;

namespace PayLib.Entity
{
    /// <summary>
    /// 出参基类
    /// </summary>
    public class ResultBase
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 结果代码
        /// </summary>
        public string Result { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get; set; }
    }
}

namespace PayLib.Entity.Neusoft.PayEntity
{
    /// <summary>
    /// 互联网诊间支付：购买病历单入参
    /// </summary>
    public class DoPurchaseMedicalRecordNoteIn
    {
        [Required(ErrorMessage = "业务单号不能为空")]
        public string BizNo { get; set; }
    }
    /// <summary>
    /// 互联网诊间支付：购买病历单出参
    /// </summary>
    public class DoPurchaseMedicalRecordNoteOut : ResultBase
    {
        /// <summary>
        /// 病历单编号
        /// </summary>
        public int NoteId { get; set; }
    }
    /// <summary>
    /// 自助机打印入参
    /// </summary>
    public class PayPrintIn
    {
        [Required(ErrorMessage = "业务单号不能为空")]
        public string BizNo { get; set; }
    }
    /// <summary>
    /// 自助机打印出参
    /// </summary>
    public class PayPrintOut : ResultBase
    {
        /// <summary>
        /// 打印内容
        /// </summary>
        public string PrintContent { get; set; }
    }
}

namespace PayLib.Entity.Neusoft.PayEntity.CardEntityW
{
    /// <summary>
    /// 获取积分信息入参
    /// </summary>
    public class QueryIntegralInfoIn
    {
        [Required(ErrorMessage = "卡号不能为空")]
        public string CardNo { get; set; }
    }
    /// <summary>
    /// 获取积分信息出参
    /// </summary>
    public class QueryIntegralInfoOut : ResultBase
    {
        /// <summary>
        /// 积分
        /// </summary>
        public int Integral { get; set; }
    }
}

namespace PayLib.Entity.Neusoft.PayEntity.Enum
{
    /// <summary>
    /// 线上订单状态
    /// </summary>
    public enum PayStatus
    {
        Paid = 0,
        Unpaid = 1
    }
}
