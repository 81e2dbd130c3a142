/*
 * Request and response shapes for the online order lifecycle: saving an unpaid order, writing back
 * payment and querying an order. The [Required] attributes reject null or blank values during
 * model validation.
 */
using PayLib.Entity;
using PayLib.Entity.Neusoft.PayEntity.Enum;
using System.ComponentModel.DataAnnotations;

namespace MedicalManage.Interface.Query.Online
{
    /// <summary>
    /// 保存临时订单入参
    /// </summary>
    public class SaveBizInfoTempInput
    {
        [Required(ErrorMessage = "业务单号不能为空")]
        public string BizNo { get; set; }
        /// <summary>
        /// Not validated; it is stored as given.
        /// </summary>
        public string CardNo { get; set; }
        /// <summary>
        /// When omitted from the request, the value is 0.
        /// </summary>
        public decimal PayAmount { get; set; }
    }
    /// <summary>
    /// 支付回写订单入参
    /// </summary>
    public class SaveBizInfoInput
    {
        [Required(ErrorMessage = "业务单号不能为空")]
        public string BizNo { get; set; }
        /// <summary>
        /// 支付单号
        /// </summary>
        [Required(ErrorMessage = "支付单号不能为空")]
        public string mBizNo { get; set; }
    }
    /// <summary>
    /// 支付回写订单出参
    /// </summary>
    public class SaveBizInfoOutput : ResultBase { }
    /// <summary>
    /// 查询业务订单信息入参
    /// </summary>
    public class QueryOnlineBizInfoInput
    {
        [Required(ErrorMessage = "业务单号不能为空")]
        public string BizNo { get; set; }
        /// <summary>
        /// PayStatus defaults to Paid (0), so a request that omits Status queries only paid orders.
        /// </summary>
        public PayStatus Status { get; set; }
    }
    /// <summary>
    /// 查询业务订单信息出参
    /// </summary>
    public class QueryOnlineBizInfoOutput : ResultBase
    {
        /// <summary>
        /// These lower-case properties are filled from the snake_case columns biz_no, pay_amount
        /// and so on, through Dapper's underscore matching.
        /// </summary>
        public string id { get; set; }
        public string bizNo { get; set; }
        public string mbizNo { get; set; }
        public string cardNo { get; set; }
        public decimal payAmount { get; set; }
        public PayStatus status { get; set; }
    }
}
