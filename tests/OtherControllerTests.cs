/*
 * Integration tests that post JSON to the api/other routes through an in-memory Web API server
 * configured by WebApiConfig, then check the replies and, where needed, rows read back from MySQL
 * with Dapper. All tests share one HttpClient and one database, so most tests key their rows with
 * fresh Guid numbers to keep them apart from earlier runs and from each other. Tests that need
 * fixed ids seed them with REPLACE INTO, so a rerun overwrites instead of hitting a duplicate key.
 * A paid order is always built in two calls: a temp save, then the final save.
 */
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
        /// <summary>
        /// Built once, when the class is first used, and shared by every test.
        /// </summary>
        private static readonly HttpClient client = CreateClient();

        private static HttpClient CreateClient()
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // HttpServer runs the Web API pipeline in memory, so requests to localhost never leave
            // the process.
            return new HttpClient(new HttpServer(config));
        }

        private static T Post<T>(string action, object body)
        {
            // Blocks on .Result and reads the body as T whatever the status code, so failures show
            // up through the Success and Message fields.
            return client.PostAsJsonAsync("http://localhost/api/other/" + action, body).Result.Content.ReadAsAsync<T>().Result;
        }

        /// <summary>
        /// Opens a new connection for each call. ExecuteScalar gives the first column of the first
        /// row, and the seeding INSERT and REPLACE calls ignore that value.
        /// </summary>
        private static T Sql<T>(string sql, object param = null)
        {
            using (var conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["MedicalManage"].ConnectionString))
            {
                return conn.ExecuteScalar<T>(sql, param);
            }
        }

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens.
        /// </summary>
        private static string NewNo()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The temp save stores an unpaid order with card C1 and amount 12.5, and the second save
        /// with mBizNo "M"+bizNo makes it findable as Paid. Calling them in the other order fails,
        /// as SaveBizInfo_WithoutTempOrderFails shows.
        /// </summary>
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
            // A second temp save of the same BizNo is refused rather than overwritten.
            Assert.Equal("订单已存在", Post<ResultBase>("save-online-bizinfo-temp", new { BizNo = bizNo }).Message);
            // A temp order alone counts as Unpaid.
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
            // The order id comes from the server and is 32 characters long.
            Assert.Equal(32, paid.id.Length);
            Assert.Equal("M" + bizNo, paid.mbizNo);
            Assert.Equal(12.5m, paid.payAmount);
            // Status is part of the lookup, so a paid order is not found when Unpaid is asked for.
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
            // 12.5 is printed with two decimals, as 12.50.
            Assert.Contains("金额：12.50", content);
            string unpaid = NewNo();
            Post<ResultBase>("save-online-bizinfo-temp", new { BizNo = unpaid });
            // The temp save alone leaves this order unpaid, so pay-print refuses it.
            Assert.Equal("未查询到订单信息", Post<PayPrintOut>("pay-print", new { BizNo = unpaid }).Message);
        }

        [Fact]
        public void DoPurchaseMedicalRecordNote_BuysOncePerPaidOrder()
        {
            string bizNo = PaidOrder();
            var note = Post<DoPurchaseMedicalRecordNoteOut>("do-purchase-medical-record-note", new { BizNo = bizNo });
            Assert.True(note.Success);
            // The returned NoteId is the id of the row stored under this biz_no.
            Assert.Equal(note.NoteId, Sql<int>("SELECT id FROM medical_record_note WHERE biz_no = @bizNo", new { bizNo }));
            // The same paid order cannot buy a second note.
            Assert.Equal("订单未支付或病历单已购买", Post<DoPurchaseMedicalRecordNoteOut>("do-purchase-medical-record-note", new { BizNo = bizNo }).Message);
        }

        [Fact]
        public void MissingRequiredField_GivesValidationMessage()
        {
            // An empty BizNo fails with the required-field message.
            var result = Post<PayPrintOut>("pay-print", new { BizNo = "" });
            Assert.False(result.Success);
            Assert.Equal("业务单号不能为空", result.Message);
        }
        #endregion

        [Fact]
        public void QueryIntegralInfo_GivesPointsOfCard()
        {
            string cardNo = NewNo();
            // Seeds card number and points, in column order.
            Sql<int>("INSERT INTO integral_info VALUES(@cardNo, 88)", new { cardNo });
            Assert.Equal(88, Post<QueryIntegralInfoOut>("query-integral-info", new { CardNo = cardNo }).Integral);
            Assert.Equal("未查询到积分信息", Post<QueryIntegralInfoOut>("query-integral-info", new { CardNo = NewNo() }).Message);
        }

        [Fact]
        public void QueryEpidemiology_GivesNewestRecord()
        {
            string idCardNo = NewNo().Substring(0, 18);
            // Two rows for the same ID card. Only the one with the later create_time, "新", should
            // come back. The 32-digit number is cut to 18 characters.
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
            // The second save with the same bizNo leaves M2 stored, not M1.
            Assert.Equal("M2", Sql<string>("SELECT mbiz_no FROM mobile_citycare_log WHERE biz_no = @bizNo", new { bizNo }));
        }

        /// <summary>
        /// Each case adds one condition. No log gives only a message. A log whose gateway payment
        /// is unpaid gives "-1". A paid gateway with a local order that is not paid gives a null
        /// Result and the failure message. With all three met, the code is "0".
        /// </summary>
        [Theory]
        [InlineData(false, false, false, null, "未查询到智能医疗联动日志")]
        [InlineData(true, false, true, "-1", "医保支付查询，暂未支付！")]
        [InlineData(true, true, false, null, "医保缴费成功，业务处理失败。")]
        [InlineData(true, true, true, "0", "医保缴费成功，业务处理成功。")]
        public void QueryBizCityCareLog_Outcomes(bool logSaved, bool gatewayPaid, bool orderPaid, string code, string message)
        {
            // Only the orderPaid cases use a real paid order; the others use a number that was
            // never saved.
            string bizNo = orderPaid ? PaidOrder() : NewNo(), mbizNo = NewNo();
            if (logSaved)
            {
                Post<ResultBase>("save-mobile-citycare-log", new { bizNo, mbizNo });
            }
            if (gatewayPaid)
            {
                // The gateway sees mbizNo, not bizNo, as paid, so the log entry linking the two is
                // what connects them.
                CityCareGateway.MarkPaid(mbizNo);
            }
            var result = Post<QueryOnlineBizInfoCityCareOutput>("query-bizcitycare-log", new { BizNo = bizNo });
            Assert.Equal(code, result.Result);
            Assert.Equal(message, result.Message);
        }
        #endregion

        #region 外部服务
        [Fact]
        public void SendSMS_SendsThroughGateway()
        {
            // The fixed phone and text only need to pass through to the gateway.
            Assert.True(Post<SendSMSOut>("send-sms", new { Phone = "13800000000", Content = "请按时就诊" }).Success);
        }

        [Fact]
        public void FaceDetect_RegistersFindsAndCompares()
        {
            // Each image is the Base64 of 16 random bytes, so face and other differ from each
            // other and from anything stored in earlier runs.
            string userId = NewNo(), face = Convert.ToBase64String(Guid.NewGuid().ToByteArray()), other = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            Assert.True(Post<ResultBase>("facedetect-upload", new { UserId = userId, Image = face }).Success);
            var found = Post<FaceDetectFindPersonOut>("facedetect-findperson", new { Image = face });
            Assert.Equal(userId, found.UserId);
            // The registered image itself matches with a score of 100.
            Assert.Equal(100, found.Score);
            Assert.Equal("未找到匹配人员", Post<FaceDetectFindPersonOut>("facedetect-findperson", new { Image = other }).Message);
            Assert.Equal(1, Post<FaceDetectCheckFaceOut>("facedetect-checkface", new { Image = face }).FaceNum);
            // Text that is not Base64 image data counts as no face.
            Assert.Equal("未检测到人脸", Post<FaceDetectCheckFaceOut>("facedetect-checkface", new { Image = "非图片" }).Message);
            // Identical ID-card and live images pass, and different ones fail with the mismatch
            // message.
            Assert.True(Post<FaceDetectDetectPictureOut>("facedetect-detectpicture", new { IdCardImage = face, Image = face }).Success);
            Assert.Equal("人证不符", Post<FaceDetectDetectPictureOut>("facedetect-detectpicture", new { IdCardImage = face, Image = other }).Message);
        }

        [Fact]
        public void Robot_StartsSessionAndAsksFromAnswer()
        {
            var robot = Post<InitRobotOut>("robotservice-initrobot", new { Sex = "女", Age = 30 });
            // Matches the 32-character "N" Guid that the RobotService stub returns as the session
            // id.
            Assert.Equal(32, robot.SessionId.Length);
            Assert.NotEmpty(robot.Question);
            // The follow-up question has to mention the answer it was given.
            Assert.Contains("头痛", Post<GetQuestionFromRobotOut>("robotservice-getquestion-from-robot", new { robot.SessionId, Answer = "头痛" }).Question);
        }

        /// <summary>
        /// Each row leaves one field empty, and each empty field has its own code: 121 for the url,
        /// 122 for the content, 123 for the token. Only code "0", with every field set, counts as
        /// success.
        /// </summary>
        [Theory]
        [InlineData("", "t", "13800000000", "请复诊", "121")]
        [InlineData("http://localhost/", "t", "13800000000", "", "122")]
        [InlineData("http://localhost/", "", "13800000000", "请复诊", "123")]
        [InlineData("http://localhost/", "t", "13800000000", "请复诊", "0")]
        public void SendAssistantMsg_AnswersCodes(string url, string token, string phone, string content, string code)
        {
            var result = Post<ResultBase>("send-assistant-msg", new { Url = url, Token = token, Phone = phone, Content = content });
            Assert.Equal(code, result.Result);
            Assert.Equal(code == "0", result.Success);
        }
        #endregion

        #region 问卷调查
        [Fact]
        public void QueryQuestionnaire_GivesFirstTenRows()
        {
            // Other rows may already exist, so the test checks only the cap of ten and the title
            // of id 2.
            Sql<int>("REPLACE INTO questionnaire VALUES(1, '门诊满意度'), (2, '住院满意度')");
            var list = Post<BaseList<QuestionnaireInfo>>("query-questionnaire", new { });
            Assert.True(list.Data.Count <= 10);
            Assert.Equal("住院满意度", list.Data.Single(q => q.Id == 2).Title);
        }

        [Theory]
        [InlineData("upload-answer-records", false)]
        [InlineData("upload-survey", true)]
        public void UploadAnswers_StoresEveryAnswer(string action, bool asJsonText)
        {
            string answer = NewNo();
            var input = new { AnswerList = new[] { new { QuestionnaireId = 1, Answer = answer }, new { QuestionnaireId = 2, Answer = answer } } };
            string json = "{\"AnswerList\":[{\"QuestionnaireId\":1,\"Answer\":\"" + answer + "\"},{\"QuestionnaireId\":2,\"Answer\":\"" + answer + "\"}]}";
            Assert.True(Post<ResultBase>(asJsonText ? action + "?surveyJson=" + Uri.EscapeDataString(json) : action, input).Success);
            Assert.Equal(2, Sql<int>("SELECT COUNT(*) FROM answer_record WHERE answer = @answer", new { answer }));
        }

        [Theory]
        [InlineData("不是json")]
        [InlineData("{\"AnswerList\":[]}")]
        public void UploadSurvey_RejectsOtherText(string surveyJson)
        {
            // Text that is not JSON and an empty AnswerList are both refused with the same
            // message. No body is sent.
            Assert.Equal("问卷格式错误", Post<ResultBase>("upload-survey?surveyJson=" + Uri.EscapeDataString(surveyJson), null).Message);
        }

        [Fact]
        public void GetSatisfactionList_GivesAnswersBetweenDates()
        {
            string inside = NewNo(), outside = NewNo();
            // The inside row is at 23:00 on the queried day and the outside row at midnight of the
            // next day. A query with BeginDate equal to EndDate must cover that whole day and no
            // more.
            Sql<int>("REPLACE INTO questionnaire VALUES(1, '门诊满意度'); INSERT INTO answer_record(questionnaire_id, answer, create_time) VALUES(1, @inside, '2020-01-31 23:00'), (1, @outside, '2020-02-01')", new { inside, outside });
            var list = Post<BaseList<GetSatisfactionListOut>>("get-satisfaction-records", new { BeginDate = "2020-01-31", EndDate = "2020-01-31" }).Data;
            Assert.Equal("门诊满意度", list.Single(a => a.Answer == inside).Title);
            Assert.DoesNotContain(list, a => a.Answer == outside);
        }
        #endregion

        [Theory]
        [InlineData("get-guide-body", "", "头部,胸部")]
        [InlineData("get-guide-body_neusoft", "", "头部,胸部")]
        [InlineData("get-guide-body-detail", "901", "头痛,头晕")]
        [InlineData("get-guide-body-detail_neusoft", "901", "头痛,头晕")]
        [InlineData("get-guide-body-department", "911", "神经内科,急诊科")]
        [InlineData("get-guide-body-department_neusoft", "911", "神经内科,急诊科")]
        public void Guide_GivesChildrenOfParent(string action, string parentId, string names)
        {
            // Columns are id, parent id, name and value. Top-level parts have parent 0. Every
            // value starts with "9", so other rows in the table can be filtered out. Each plain
            // route and its _neusoft route must give the same children.
            Sql<int>("REPLACE INTO guide VALUES(901, 0, '头部', '901'), (902, 0, '胸部', '902'), (911, 901, '头痛', '911'), (912, 901, '头晕', '912'), (921, 911, '神经内科', '9NK'), (922, 911, '急诊科', '9JZ')");
            // Both BodyId and DetailId are sent, so one input fits all three kinds of route.
            var data = Post<BaseList<NameValue>>(action, new { BodyId = parentId, DetailId = parentId }).Data;
            // Assert.Equal compares sequences, so the order of the children matters too.
            Assert.Equal(names.Split(','), data.Where(d => d.Value.StartsWith("9")).Select(d => d.Name));
        }

        [Theory]
        [InlineData("query-career-list", "career")]
        [InlineData("query-relationship-list", "relationship")]
        [InlineData("query-relationship-of-accompany-list", "accompany_relationship")]
        [InlineData("query-country-list", "country")]
        [InlineData("query-nationalityl-list", "nationality")]
        [InlineData("query-maritalstatus-list", "marital_status")]
        [InlineData("query-pact-list", "pact")]
        [InlineData("query-ward-list", "ward")]
        [InlineData("query-area-list", "area")]
        public void Dictionary_GivesRowsOfType(string action, string type)
        {
            // Two rows per type, with values Z1 and Z2 and names built from the type, so each
            // route has to pick only its own type.
            Sql<int>("REPLACE INTO dictionary VALUES(@type, 'Z1', @a), (@type, 'Z2', @b)", new { type, a = type + "甲", b = type + "乙" });
            var data = Post<BaseList<NameValue>>(action, new { }).Data;
            // The "Z" prefix drops rows seeded elsewhere. The names must come back in value order.
            Assert.Equal(new[] { type + "甲", type + "乙" }, data.Where(d => d.Value.StartsWith("Z")).Select(d => d.Name));
        }
    }
}
