using PayLib.Entity;
using System.ComponentModel.DataAnnotations;

namespace MedicalManage.Interface.Query.Terminal.WeChatCityCare
{
    /// <summary>
    /// 智能医疗联动日志
    /// </summary>
    public class TableMobileCityCareLog
    {
        /// <summary>
        /// 自助机订单号
        /// </summary>
        [Required(ErrorMessage = "自助机订单号不能为空")]
        public string bizNo { get; set; }
        /// <summary>
        /// 医保订单号
        /// </summary>
        public string mbizNo { get; set; }
    }
    /// <summary>
    /// 查询智能医疗联动业务订单信息入参
    /// </summary>
    public class QueryOnlineBizInfoCityCareInput
    {
        public string BizNo { get; set; }
    }
    /// <summary>
    /// 查询智能医疗联动业务订单信息出参
    /// </summary>
    public class QueryOnlineBizInfoCityCareOutput : ResultBase
    {
        public string bizNo { get; set; }
        public string mbizNo { get; set; }
    }
    /// <summary>
    /// 医保网关订单查询入参
    /// </summary>
    public class WeChatCityCareQueryOrderInput
    {
        /// <summary>
        /// 自助机订单号
        /// </summary>
        public string hosp_out_trade_no { get; set; }
        /// <summary>
        /// 医保订单号
        /// </summary>
        public string med_trans_id { get; set; }
    }
    /// <summary>
    /// 医保网关订单查询出参
    /// </summary>
    public class WeChatCityCareQueryOrderOutput : ResultBase { }
}
