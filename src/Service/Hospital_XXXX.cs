/*
 * Implements the hospital service. Database work runs as parameterized MySQL statements through
 * Dapper, and every other operation goes to static gateway classes: CityCareGateway, FaceService,
 * RobotService, SmsGateway and VoicePlatform. Every database call opens its own connection through
 * Open. The helpers First, List, Dictionary and Execute turn a query or statement into a
 * ResultBase with Success and Message set. Online orders live in online_bizinfo and pass from
 * Unpaid, set by SaveBizInfoTemp, to Paid, set by SaveBizInfo. Printing and buying a record note
 * read only Paid rows. No state is kept in memory between calls.
 */
extern alias NewtonsoftJson;
using Dapper;
using MedicalManage.Interface.IService.Base;
using MedicalManage.Interface.Query.Online;
using MedicalManage.Interface.Query.Terminal.Base;
using MedicalManage.Interface.Query.Terminal.Common;
using MedicalManage.Interface.Query.Terminal.Other;
using MedicalManage.Interface.Query.Terminal.WeChatCityCare;
using MedicalManage.Robot.KangfuziService;
using MedicalManage.Stubs;
using MySqlConnector;
using NewtonsoftJson::Newtonsoft.Json;
using PayLib.Entity;
using PayLib.Entity.Neusoft.PayEntity;
using PayLib.Entity.Neusoft.PayEntity.CardEntityW;
using PayLib.Entity.Neusoft.PayEntity.Enum;
using System;
using System.Configuration;
using System.Linq;

namespace MedicalManage.Service
{
    /// <summary>
    /// 医院业务服务
    /// </summary>
    public class Hospital_XXXX : IHospitalService
    {
        static Hospital_XXXX()
        {
            // This runs before any query here and is a process-wide Dapper setting. It lets
            // snake_case columns such as pay_amount map onto PayAmount or payAmount.
            DefaultTypeMap.MatchNamesWithUnderscores = true;
        }

        private static MySqlConnection Open()
        {
            // A fresh connection is opened on every call, and each caller disposes it with using.
            // The connection string comes from the "MedicalManage" entry.
            var conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["MedicalManage"].ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 查询第一行，无记录时返回notFound信息
        /// </summary>
        private static T First<T>(string sql, object param, string notFound) where T : ResultBase, new()
        {
            using (var conn = Open())
            {
                // Only the first row is mapped. With no row, a new T is returned with Success
                // still false and the notFound text. Otherwise Success is set here, because no
                // column fills it. For example, QueryIntegralInfo on an unknown card gives Success
                // false, Integral 0 and the message 未查询到积分信息.
                T result = conn.QueryFirstOrDefault<T>(sql, param);
                if (result == null)
                {
                    return new T { Message = notFound };
                }
                result.Success = true;
                return result;
            }
        }

        private static BaseList<T> List<T>(string sql, object param = null)
        {
            using (var conn = Open())
            {
                // Always reports success. A query with no rows yields an empty Data list rather
                // than a failure.
                return new BaseList<T> { Success = true, Data = conn.Query<T>(sql, param).ToList() };
            }
        }

        private static BaseList<T> Dictionary<T>(string type) where T : NameValue
        {
            // Every dictionary list comes from the one dictionary table, filtered by its type key.
            // The code column is aliased to value so that it fills NameValue.Value.
            return List<T>("SELECT name, code AS value FROM dictionary WHERE type = @type ORDER BY code", new { type });
        }

        private static T Execute<T>(string sql, object param, string failure) where T : ResultBase, new()
        {
            using (var conn = Open())
            {
                // Success means at least one row was affected. Zero affected rows gives Success
                // false and the failure text, which may be null.
                bool success = conn.Execute(sql, param) > 0;
                return new T { Success = success, Message = success ? null : failure };
            }
        }

        #region 线上订单
        public ResultBase SaveBizInfoTemp(SaveBizInfoTempInput input)
        {
            // The id is a new GUID in "N" form: 32 hex digits with no hyphens. The enum is sent as
            // its number, so Unpaid stores 1. INSERT IGNORE affects zero rows when MySQL skips the
            // row, for example on a key clash, and then Execute returns 订单已存在.
            return Execute<ResultBase>("INSERT IGNORE INTO online_bizinfo(id, biz_no, card_no, pay_amount, status) VALUES(@id, @BizNo, @CardNo, @PayAmount, @status)",
                new { id = Guid.NewGuid().ToString("N"), input.BizNo, input.CardNo, input.PayAmount, status = PayStatus.Unpaid }, "订单已存在");
        }

        public SaveBizInfoOutput SaveBizInfo(SaveBizInfoInput input)
        {
            // Sets the payment number and Paid (0) on the row with this biz_no. When no row has
            // that number, the result is 临时订单不存在.
            return Execute<SaveBizInfoOutput>("UPDATE online_bizinfo SET mbiz_no = @mBizNo, status = @status WHERE biz_no = @BizNo",
                new { input.mBizNo, input.BizNo, status = PayStatus.Paid }, "临时订单不存在");
        }

        public QueryOnlineBizInfoOutput QueryBizInfo(QueryOnlineBizInfoInput input)
        {
            // Both the number and the status must match, and the whole input is bound by property
            // name. An order saved with SaveBizInfoTemp but not yet paid is therefore not found
            // when Status is left at its default, Paid.
            return First<QueryOnlineBizInfoOutput>("SELECT id, biz_no, mbiz_no, card_no, pay_amount, status FROM online_bizinfo WHERE biz_no = @BizNo AND status = @Status",
                input, "未查询到订单信息");
        }

        public PayPrintOut PayPrint(PayPrintIn input)
        {
            // Printing is allowed only for paid orders. A missing or unpaid order passes on the
            // lookup's Success false and 未查询到订单信息.
            QueryOnlineBizInfoOutput order = QueryBizInfo(new QueryOnlineBizInfoInput { BizNo = input.BizNo, Status = PayStatus.Paid });
            var result = new PayPrintOut { Success = order.Success, Message = order.Message };
            if (order.Success)
            {
                // Each line ends with \r\n, and the amount is shown with two decimals; for
                // example, 12.5 prints as 金额：12.50.
                result.PrintContent = string.Format("流水号：{0}\r\n支付单号：{1}\r\n卡号：{2}\r\n金额：{3:F2}\r\n", order.bizNo, order.mbizNo, order.cardNo, order.payAmount);
            }
            return result;
        }

        public DoPurchaseMedicalRecordNoteOut DoPurchaseMedicalRecordNote(DoPurchaseMedicalRecordNoteIn input)
        {
            using (var conn = Open())
            {
                // Both statements go in one command. The INSERT yields no result set, so the
                // scalar is the SELECT's value: the new auto-increment id when a row was copied,
                // otherwise 0. A row is copied only from a Paid order, and INSERT IGNORE copies
                // nothing when the row is skipped.
                int noteId = conn.ExecuteScalar<int>("INSERT IGNORE INTO medical_record_note(biz_no, card_no, pay_amount) SELECT biz_no, card_no, pay_amount FROM online_bizinfo WHERE biz_no = @BizNo AND status = @status;"
                    + " SELECT IF(ROW_COUNT() > 0, LAST_INSERT_ID(), 0)", new { input.BizNo, status = PayStatus.Paid });
                if (noteId == 0)
                {
                    return new DoPurchaseMedicalRecordNoteOut { Message = "订单未支付或病历单已购买" };
                }
                return new DoPurchaseMedicalRecordNoteOut { Success = true, NoteId = noteId };
            }
        }
        #endregion

        #region 智能医疗联动
        public ResultBase SaveMobileCityCareLog(TableMobileCityCareLog input)
        {
            // An upsert keyed by whatever unique key mobile_citycare_log defines. A repeated bizNo
            // replaces mbiz_no instead of failing. Because the failure text is null, a zero count
            // gives Success false with no message.
            return Execute<ResultBase>("INSERT INTO mobile_citycare_log(biz_no, mbiz_no) VALUES(@bizNo, @mbizNo) ON DUPLICATE KEY UPDATE mbiz_no = VALUES(mbiz_no)", input, null);
        }

        public QueryOnlineBizInfoCityCareOutput QueryOnlineBizInfoCityCare(QueryOnlineBizInfoCityCareInput input)
        {
            // A null BizNo matches no row, because = NULL is never true in SQL, so the "not found"
            // message is returned.
            return First<QueryOnlineBizInfoCityCareOutput>("SELECT biz_no, mbiz_no FROM mobile_citycare_log WHERE biz_no = @BizNo", input, "未查询到智能医疗联动日志");
        }

        public WeChatCityCareQueryOrderOutput WeChatCityCareQueryOrder(WeChatCityCareQueryOrderInput input)
        {
            bool paid = CityCareGateway.QueryOrder(input.hosp_out_trade_no, input.med_trans_id);
            // Success simply mirrors the gateway's paid answer; an unpaid order gets the message
            // 未支付.
            return new WeChatCityCareQueryOrderOutput { Success = paid, Message = paid ? null : "未支付" };
        }
        #endregion

        public QueryIntegralInfoOut QueryIntegralInfo(QueryIntegralInfoIn input)
        {
            return First<QueryIntegralInfoOut>("SELECT integral FROM integral_info WHERE card_no = @CardNo", input, "未查询到积分信息");
        }

        public EpidemiologyOut Epidemiology(EpidemiologyIn input)
        {
            // Returns only the newest record. Rows with equal create_time are ordered by the
            // higher id, so the result is deterministic.
            return First<EpidemiologyOut>("SELECT travel_history, create_time FROM epidemiology WHERE id_card_no = @IdCardNo ORDER BY create_time DESC, id DESC LIMIT 1",
                input, "未查询到流调信息");
        }

        #region 问卷调查
        public BaseList<QuestionnaireInfo> QueryQuestionnaire(QueryQuestionnaireIn input)
        {
            // Returns at most the 10 lowest ids; the input carries nothing.
            return List<QuestionnaireInfo>("SELECT id, title FROM questionnaire ORDER BY id LIMIT 10");
        }

        public UploadAnswerListOut UploadAnswerList(UploadAnswerListIn input)
        {
            using (var conn = Open())
            {
                // Given a list, Dapper runs the INSERT once per element, binding QuestionnaireId
                // and Answer. An empty list inserts nothing, yet the method still reports success.
                conn.Execute("INSERT INTO answer_record(questionnaire_id, answer) VALUES(@QuestionnaireId, @Answer)", input.AnswerList);
                return new UploadAnswerListOut { Success = true };
            }
        }

        public ResultBase UploadSurvey(string surveyJson)
        {
            UploadAnswerListIn input = null;
            try
            {
                // A null string becomes "". Malformed JSON throws a JsonException, which is
                // caught, so input stays null. Either case then gets the format error below.
                input = JsonConvert.DeserializeObject<UploadAnswerListIn>(surveyJson ?? "");
            }
            catch (JsonException)
            {
            }
            // An empty AnswerList is also rejected. For example, {"AnswerList":[]} returns 问卷格式错误,
            // while a single element in the list inserts one answer_record row.
            if (input == null || input.AnswerList == null || input.AnswerList.Count == 0)
            {
                return new ResultBase { Message = "问卷格式错误" };
            }
            return UploadAnswerList(input);
        }

        public BaseList<GetSatisfactionListOut> GetSatisfactionList(GetSatisfactionListIn input)
        {
            // The end date is inclusive, because the bound is below EndDate plus one day: equal
            // begin and end dates cover that whole day. The inner join drops answers that have no
            // matching questionnaire.
            return List<GetSatisfactionListOut>("SELECT q.title, a.answer, a.create_time FROM answer_record a JOIN questionnaire q ON q.id = a.questionnaire_id"
                + " WHERE a.create_time >= @BeginDate AND a.create_time < DATE_ADD(@EndDate, INTERVAL 1 DAY) ORDER BY a.id", input);
        }
        #endregion

        #region 导诊
        public BaseList<NameValue> GetGuideBody(GetGuideBodyIn input)
        {
            // The top level of the guidance tree is the rows whose parent_id is 0.
            return List<NameValue>("SELECT name, value FROM guide WHERE parent_id = 0 ORDER BY id");
        }

        public BaseList<NameValue> GetGuideBodyDetail(GetGuideBodyDetailIn input)
        {
            // The children of a body part are the rows whose parent_id equals the BodyId passed
            // in.
            return List<NameValue>("SELECT name, value FROM guide WHERE parent_id = @BodyId ORDER BY id", input);
        }

        public BaseList<NameValue> GetGuideBodyDepartmentInfo(GetGuideBodyDepartmentInfoIn input)
        {
            return List<NameValue>("SELECT name, value FROM guide WHERE parent_id = @DetailId ORDER BY id", input);
        }

        public BaseList<NameValue> GetGuideBody_Neusoft(GetGuideBodyIn input)
        {
            // Same query as GetGuideBody; the _Neusoft methods below return identical results to
            // their plain counterparts.
            return GetGuideBody(input);
        }

        public BaseList<NameValue> GetGuideBodyDetail_Neusoft(GetGuideBodyDetailIn input)
        {
            return GetGuideBodyDetail(input);
        }

        public BaseList<NameValue> GetGuideBodyDepartmentInfo_Neusoft(GetGuideBodyDepartmentInfoIn input)
        {
            return GetGuideBodyDepartmentInfo(input);
        }
        #endregion

        #region 字典
        public BaseList<CareerInfo> GetCareerList()
        {
            return Dictionary<CareerInfo>("career");
        }

        public BaseList<RelationshipInfo> GetRelationshipList()
        {
            return Dictionary<RelationshipInfo>("relationship");
        }

        public BaseList<RelationshipInfo> GetRelationshipOfAccompanyList()
        {
            // Uses the same RelationshipInfo type as GetRelationshipList, but reads a different
            // dictionary type key.
            return Dictionary<RelationshipInfo>("accompany_relationship");
        }

        public BaseList<CountryInfo> GetCountryList()
        {
            return Dictionary<CountryInfo>("country");
        }

        public BaseList<NationalitylInfo> GetNationalitylList()
        {
            return Dictionary<NationalitylInfo>("nationality");
        }

        public BaseList<MaritalStatusInfo> GetMaritalStatusList()
        {
            return Dictionary<MaritalStatusInfo>("marital_status");
        }

        public BaseList<ContractCodeInfo> GetPactList()
        {
            return Dictionary<ContractCodeInfo>("pact");
        }

        public BaseList<WardInfo> GetWardList()
        {
            return Dictionary<WardInfo>("ward");
        }

        public BaseList<AreaInfo> GetAreaList()
        {
            return Dictionary<AreaInfo>("area");
        }
        #endregion

        #region 外部服务
        public SendSMSOut SendSMS(SendSMSIn input)
        {
            // Success follows the gateway's return value, and Message is left null on failure.
            return new SendSMSOut { Success = SmsGateway.Send(input.Phone, input.Content) };
        }

        public ResultBase FaceDetect_Upload(FaceDetectUploadIn input)
        {
            // Success is reported unless Upload throws.
            FaceService.Upload(input.UserId, input.Image);
            return new ResultBase { Success = true };
        }

        public FaceDetectFindPersonOut FaceDetect_FindPerson(FaceDetectFindPersonIn input)
        {
            int score;
            string userId = FaceService.Search(input.Image, out score);
            // A null userId means no match. Score is still passed through and reports 0 in that
            // case.
            return new FaceDetectFindPersonOut { Success = userId != null, UserId = userId, Score = score, Message = userId != null ? null : "未找到匹配人员" };
        }

        public FaceDetectCheckFaceOut FaceDetect_CheckFace(FaceDetectCheckFaceIn input)
        {
            int faceNum = FaceService.Detect(input.Image);
            // Success requires at least one face, and FaceNum reports how many were found.
            return new FaceDetectCheckFaceOut { Success = faceNum > 0, FaceNum = faceNum, Message = faceNum > 0 ? null : "未检测到人脸" };
        }

        public FaceDetectDetectPictureOut FaceDetect_DetectPicture(FaceDetectDetectPictureIn input)
        {
            int score = FaceService.Match(input.IdCardImage, input.Image);
            // A score of 80 or more counts as a match; for example, 79 returns 人证不符 with Score 79.
            return new FaceDetectDetectPictureOut { Success = score >= 80, Score = score, Message = score >= 80 ? null : "人证不符" };
        }

        public InitRobotOut RobotService_InitRobot(InitRobotIn input)
        {
            string question;
            string sessionId = RobotService.InitRobot(input.Sex, input.Age, out question);
            // Always reports success. The caller needs SessionId for every later
            // RobotService_GetQuestionFromRobot call.
            return new InitRobotOut { Success = true, SessionId = sessionId, Question = question };
        }

        public GetQuestionFromRobotOut RobotService_GetQuestionFromRobot(AnswerObject input)
        {
            // Always reports success, whatever question the robot returns.
            return new GetQuestionFromRobotOut { Success = true, Question = RobotService.GetQuestion(input.SessionId, input.Answer) };
        }

        public ResultBase SendAssistantMsg(MedicalAssistantInitParam input)
        {
            var result = new ResultBase();
            // The checks run in order and only the first failure is reported. For example, an
            // empty Url together with an empty Token gives "121".
            if (string.IsNullOrEmpty(input.Url))
            {
                result.Result = "121";
                result.Message = "请求地址为空";
            }
            else if (string.IsNullOrEmpty(input.Phone) || string.IsNullOrEmpty(input.Content))
            {
                result.Result = "122";
                result.Message = "参数为空";
            }
            else if (string.IsNullOrEmpty(input.Token))
            {
                result.Result = "123";
                result.Message = "令牌为空";
            }
            else
            {
                // The gateway's return value is stored as text, and only "0" means sent.
                result.Result = VoicePlatform.Send(input.Url, input.Token, input.Phone, input.Content).ToString();
                result.Message = result.Result == "0" ? "发送成功" : "发送失败";
            }
            // Derived from Result for every branch, so each validation code (121, 122, 123) gives
            // Success false.
            result.Success = result.Result == "0";
            return result;
        }
        #endregion
    }
}
