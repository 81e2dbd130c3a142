using Dapper;
using MedicalManage;
using MedicalManage.Interface.Query.Online;
using MedicalManage.Interface.Query.Terminal.Base;
using MedicalManage.Interface.Query.Terminal.Other;
using MedicalManage.Interface.Query.Terminal.WeChatCityCare;
using MedicalManage.Stubs;
using MySqlConnector;
using PayLib.Entity;
using PayLib.Entity.Neusoft.PayEntity;
using PayLib.Entity.Neusoft.PayEntity.CardEntityW;
using PayLib.Entity.Neusoft.PayEntity.Enum;
using System;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Xunit;

namespace MedicalManage.Tests
{
    public class OtherControllerTests
    {
        private static readonly HttpClient client = CreateClient();

        private static HttpClient CreateClient()
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            return new HttpClient(new HttpServer(config));
        }

        private static T Post<T>(string action, object body)
        {
            return client.PostAsJsonAsync("http://localhost/api/other/" + action, body).Result.Content.ReadAsAsync<T>().Result;
        }

        private static T Sql<T>(string sql, object param = null)
        {
            using (var conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["MedicalManage"].ConnectionString))
            {
                return conn.ExecuteScalar<T>(sql, param);
            }
        }

        private static string NewNo()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static string PaidOrder()
        {
            string bizNo = NewNo();
            Assert.True(Post<ResultBase>("save-online-bizinfo-temp", new { BizNo = bizNo, CardNo = "C1", PayAmount = 12.5 }).Success);
            Assert.True(Post<ResultBase>("save-online-bizinfo", new { BizNo = bizNo, mBizNo = "M" + bizNo }).Success);
            return bizNo;
        }

        #region 线上订单
        [Fact]
        public void SaveBizInfoTemp_SavesUnpaidOrderOnce()
        {
            string bizNo = NewNo();
            Assert.True(Post<ResultBase>("save-online-bizinfo-temp", new { BizNo = bizNo }).Success);
            Assert.Equal("订单已存在", Post<ResultBase>("save-online-bizinfo-temp", new { BizNo = bizNo }).Message);
            Assert.NotNull(Post<QueryOnlineBizInfoOutput>("query-online-bizinfo", new { BizNo = bizNo, Status = PayStatus.Unpaid }).id);
        }

        [Fact]
        public void SaveBizInfo_WithoutTempOrderFails()
        {
            Assert.Equal("临时订单不存在", Post<ResultBase>("save-online-bizinfo", new { BizNo = NewNo(), mBizNo = "M" }).Message);
        }

        [Fact]
        public void QueryOnlineBizInfo_FindsOrderInAskedStatus()
        {
            string bizNo = PaidOrder();
            var paid = Post<QueryOnlineBizInfoOutput>("query-online-bizinfo", new { BizNo = bizNo, Status = PayStatus.Paid });
            Assert.True(paid.Success);
            Assert.Equal(32, paid.id.Length);
            Assert.Equal("M" + bizNo, paid.mbizNo);
            Assert.Equal(12.5m, paid.payAmount);
            var unpaid = Post<QueryOnlineBizInfoOutput>("query-online-bizinfo", new { BizNo = bizNo, Status = PayStatus.Unpaid });
            Assert.Equal("未查询到订单信息", unpaid.Message);
            Assert.Null(unpaid.id);
        }

        [Fact]
        public void PayPrint_PrintsPaidOrderOnly()
        {
            string bizNo = PaidOrder();
            string content = Post<PayPrintOut>("pay-print", new { BizNo = bizNo }).PrintContent;
            Assert.Contains("流水号：" + bizNo, content);
            Assert.Contains("金额：12.50", content);
            string unpaid = NewNo();
            Post<ResultBase>("save-online-bizinfo-temp", new { BizNo = unpaid });
            Assert.Equal("未查询到订单信息", Post<PayPrintOut>("pay-print", new { BizNo = unpaid }).Message);
        }

        [Fact]
        public void DoPurchaseMedicalRecordNote_BuysOncePerPaidOrder()
        {
            string bizNo = PaidOrder();
            var note = Post<DoPurchaseMedicalRecordNoteOut>("do-purchase-medical-record-note", new { BizNo = bizNo });
            Assert.True(note.Success);
            Assert.Equal(note.NoteId, Sql<int>("SELECT id FROM medical_record_note WHERE biz_no = @bizNo", new { bizNo }));
            Assert.Equal("订单未支付或病历单已购买", Post<DoPurchaseMedicalRecordNoteOut>("do-purchase-medical-record-note", new { BizNo = bizNo }).Message);
        }

        [Fact]
        public void MissingRequiredField_GivesValidationMessage()
        {
            var result = Post<PayPrintOut>("pay-print", new { BizNo = "" });
            Assert.False(result.Success);
            Assert.Equal("业务单号不能为空", result.Message);
        }
        #endregion

        [Fact]
        public void QueryIntegralInfo_GivesPointsOfCard()
        {
            string cardNo = NewNo();
            Sql<int>("INSERT INTO integral_info VALUES(@cardNo, 88)", new { cardNo });
            Assert.Equal(88, Post<QueryIntegralInfoOut>("query-integral-info", new { CardNo = cardNo }).Integral);
            Assert.Equal("未查询到积分信息", Post<QueryIntegralInfoOut>("query-integral-info", new { CardNo = NewNo() }).Message);
        }

        [Fact]
        public void QueryEpidemiology_GivesNewestRecord()
        {
            string idCardNo = NewNo().Substring(0, 18);
            Sql<int>("INSERT INTO epidemiology(id_card_no, travel_history, create_time) VALUES(@idCardNo, '新', '2026-02-01'), (@idCardNo, '旧', '2026-01-01')", new { idCardNo });
            Assert.Equal("新", Post<EpidemiologyOut>("query-epidemiology", new { IdCardNo = idCardNo }).TravelHistory);
        }

        #region 智能医疗联动
        [Fact]
        public void SaveMobileCityCareLog_SavesThenUpdates()
        {
            string bizNo = NewNo();
            Assert.True(Post<ResultBase>("save-mobile-citycare-log", new { bizNo, mbizNo = "M1" }).Success);
            Assert.True(Post<ResultBase>("save-mobile-citycare-log", new { bizNo, mbizNo = "M2" }).Success);
            Assert.Equal("M2", Sql<string>("SELECT mbiz_no FROM mobile_citycare_log WHERE biz_no = @bizNo", new { bizNo }));
        }

        [Theory]
        [InlineData(false, false, false, null, "未查询到智能医疗联动日志")]
        [InlineData(true, false, true, "-1", "医保支付查询，暂未支付！")]
        [InlineData(true, true, false, null, "医保缴费成功，业务处理失败。")]
        [InlineData(true, true, true, "0", "医保缴费成功，业务处理成功。")]
        public void QueryBizCityCareLog_Outcomes(bool logSaved, bool gatewayPaid, bool orderPaid, string code, string message)
        {
            string bizNo = orderPaid ? PaidOrder() : NewNo(), mbizNo = NewNo();
            if (logSaved)
            {
                Post<ResultBase>("save-mobile-citycare-log", new { bizNo, mbizNo });
            }
            if (gatewayPaid)
            {
                CityCareGateway.MarkPaid(mbizNo);
            }
            var result = Post<QueryOnlineBizInfoCityCareOutput>("query-bizcitycare-log", new { BizNo = bizNo });
            Assert.Equal(code, result.Result);
            Assert.Equal(message, result.Message);
        }
        #endregion
    }
}
