/*
 * A thin Web API layer that takes POST requests for payments, points, printing, SMS, surveys, face
 * images, guide menus, robot chat, order records, lookup lists, city-care logs and assistant
 * messages, and hands each one to a matching hospital_XXXX method. Routing uses each method's
 * ActionName, not its C# name. Nearly every action works the same way: it builds an empty output
 * object, returns it with only Message set when ModelState is invalid, and otherwise returns
 * exactly what hospital_XXXX gives back. The controller declares no fields, so any shared state
 * sits behind hospital_XXXX. QueryOnlineBizInfoCityCare is the one action with logic of its own:
 * it chains three service calls and polls the order record until it appears.
 */
using MedicalManage.Controller.Base.Controllers;
using MedicalManage.Controller.Base.Validation;
using MedicalManage.Interface.IService.Base;
using MedicalManage.Interface.Query.Online;
using MedicalManage.Interface.Query.Terminal.Base;
using MedicalManage.Interface.Query.Terminal.Common;
using MedicalManage.Interface.Query.Terminal.Other;
using MedicalManage.Interface.Query.Terminal.WeChatCityCare;
using MedicalManage.Robot.KangfuziService;
using PayLib.Entity;
using PayLib.Entity.Neusoft.PayEntity;
using PayLib.Entity.Neusoft.PayEntity.CardEntityW;
using PayLib.Entity.Neusoft.PayEntity.Enum;
using System.Threading;
using System.Web;
using System.Web.Http;

namespace MedicalManage.Controller.Other.Controllers
{
    /// <summary>
    /// 医院综合：其它业务相关接口
    /// </summary>
    public class OtherController : BaseController
    {
        #region accT:互联网诊间支付
        /// <summary>
        /// accT:互联网诊间支付
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("do-purchase-medical-record-note")]
        public DoPurchaseMedicalRecordNoteOut DoPurchaseMedicalRecordNote(DoPurchaseMedicalRecordNoteIn input)
        {
            // Built up front so the invalid-model branch has a typed
            // DoPurchaseMedicalRecordNoteOut to carry the error text; on the valid path this
            // instance is thrown away.
            DoPurchaseMedicalRecordNoteOut result = new DoPurchaseMedicalRecordNoteOut();
            // ModelState holds the binding and validation results for input; when it is invalid
            // the service is never called, so no purchase is attempted.
            if (!ModelState.IsValid)
            {
                // Whatever text ValidationHelper.GetModelValidationErrMsg builds from ModelState
                // becomes Message; every other field keeps the value the constructor gave it.
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                // The service result replaces the local object outright, so anything hospital_XXXX
                // returns, including null, reaches the caller unchanged.
                result = hospital_XXXX.DoPurchaseMedicalRecordNote(input);
            }
            return result;
        }
        #endregion
        #region acp:补录作用：获取积分信息
        /// <summary>
        /// acp:获取积分信息
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("query-integral-info")]
        [HttpPost]
        public QueryIntegralInfoOut QueryIntegralInfo(QueryIntegralInfoIn input)
        {
            // An invalid model yields a new QueryIntegralInfoOut whose only assigned field is
            // Message; the points lookup runs only on valid input.
            QueryIntegralInfoOut result = new QueryIntegralInfoOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                // All point data comes from hospital_XXXX.QueryIntegralInfo; this action neither
                // reads nor changes it.
                result = hospital_XXXX.QueryIntegralInfo(input);
            }
            return result;
        }
        #endregion
        #region  acq:自助机打印功能
        /// <summary>
        /// acq:自助机打印功能
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("pay-print")]
        [HttpPost]
        public PayPrintOut PayPrint(PayPrintIn input)
        {
            // The controller adds nothing to the print output, so its content comes wholly from
            // hospital_XXXX.PayPrint.
            PayPrintOut result = new PayPrintOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.PayPrint(input);
            }
            return result;
        }
        #endregion
        #region ar:接口:发送短信(T:发送短信（读秒）)
        /// <summary>
        /// ar:发送短信
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("send-sms")]
        public SendSMSOut SendSMS(SendSMSIn input)
        {
            // Declared with var, but the type is still SendSMSOut, so hospital_XXXX.SendSMS must
            // return something assignable to SendSMSOut for the line below to compile.
            var result = new SendSMSOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                // The SMS is sent only on this branch; a request that fails validation produces no
                // message at all.
                result = hospital_XXXX.SendSMS(input);
            }
            return result;
        }
        #endregion
        #region V1.0:T：工作人员调用接口->获取满意度列表
        /// <summary>
        /// 获取满意度列表
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("get-satisfaction-records")]
        [HttpPost]
        public BaseList<GetSatisfactionListOut> GetSatisfactionList(GetSatisfactionListIn input)
        {
            // Because the return type is BaseList, an invalid request still gets a freshly
            // constructed list wrapper carrying the message, not null.
            var result = new BaseList<GetSatisfactionListOut>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetSatisfactionList(input);
            }
            return result;
        }
        #endregion
        #region V1.0:T：上报问卷调查记录
        /// <summary>
        /// 上报问卷调查记录
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("upload-answer-records")]
        [HttpPost]
        public UploadAnswerListOut UploadAnswerList(UploadAnswerListIn input)
        {
            // The answers in input reach hospital_XXXX.UploadAnswerList only after validation
            // passes; on failure nothing is stored.
            var result = new UploadAnswerListOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.UploadAnswerList(input);
            }
            return result;
        }
        #endregion
        /// <summary>
        /// 查询问卷表前10条记录.
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("query-questionnaire")]
        [HttpPost]
        public ResultBase QueryQuestionnaire(QueryQuestionnaireIn input)
        {
            // Declared as the general ResultBase, so the client receives whatever object
            // hospital_XXXX.QueryQuestionnaire returns; this action applies no record limit of its
            // own.
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.QueryQuestionnaire(input);
            }
            return result;
        }

        /// <summary>
        /// 上报问卷调查结果.
        /// </summary>
        /// <param name="surveyJson">问卷的Json.</param>
        /// <returns></returns>
        [ActionName("upload-survey")]
        [HttpPost]
        public ResultBase UploadSurvey(string surveyJson)
        {
            // surveyJson is a simple string with no [FromBody], so Web API's default binding reads
            // it from the URI rather than the request body; the text is passed on unparsed.
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                // The JSON is not checked or deserialized here; any parsing or failure handling
                // happens inside hospital_XXXX.UploadSurvey.
                result = hospital_XXXX.UploadSurvey(surveyJson);
            }
            return result;
        }
        #region 人脸识别：注册人脸
        /// <summary>
        /// 注册人脸
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("facedetect-upload")]
        [HttpPost]
        public ResultBase FaceDetect_Upload(FaceDetectUploadIn input)
        {
            // Face registration has no dedicated output type; the declared ResultBase is what an
            // invalid request receives, with only Message set.
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.FaceDetect_Upload(input);
            }
            return result;
        }
        #endregion
        #region 人脸识别：检索人脸
        /// <summary>
        /// 检索人脸
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("facedetect-findperson")]
        [HttpPost]
        public FaceDetectFindPersonOut FaceDetect_FindPerson(FaceDetectFindPersonIn input)
        {
            // Search requests that fail validation never reach
            // hospital_XXXX.FaceDetect_FindPerson; the empty FaceDetectFindPersonOut returned then
            // carries only the error text.
            FaceDetectFindPersonOut result = new FaceDetectFindPersonOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.FaceDetect_FindPerson(input);
            }
            return result;
        }
        #endregion
        #region 人脸识别：检测图片中人脸
        /// <summary>
        /// 检测图片中人脸
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("facedetect-checkface")]
        [HttpPost]
        public FaceDetectCheckFaceOut FaceDetect_CheckFace(FaceDetectCheckFaceIn input)
        {
            // Same guard as the other face actions; the image check runs only in
            // hospital_XXXX.FaceDetect_CheckFace and only on valid input.
            FaceDetectCheckFaceOut result = new FaceDetectCheckFaceOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.FaceDetect_CheckFace(input);
            }
            return result;
        }
        #endregion
        #region !!人脸识别：核实身份证
        /// <summary>
        /// 核实用户身份证
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("facedetect-detectpicture")]
        [HttpPost]
        public FaceDetectDetectPictureOut FaceDetect_DetectPicture(FaceDetectDetectPictureIn input)
        {
            // The ID-card check is done entirely by hospital_XXXX.FaceDetect_DetectPicture; this
            // action only gates it on ModelState.
            FaceDetectDetectPictureOut result = new FaceDetectDetectPictureOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.FaceDetect_DetectPicture(input);
            }
            return result;
        }
        #endregion
        #region !!V1.0:T：获取一级分类菜单列表（人工接口层）
        /// <summary>
        /// 获取一级分类列表
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("get-guide-body")]
        [HttpPost]
        public BaseList<NameValue> GetGuideBody(GetGuideBodyIn input)
        {
            // First level of the guide menu as name/value pairs; an invalid request gets an empty
            // wrapper plus the error message.
            var result = new BaseList<NameValue>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetGuideBody(input);
            }
            return result;
        }
        #endregion
        #region !!V1.0:T：获取左侧三级分类菜单列表（人工接口层）
        /// <summary>
        /// 获取左侧三级分类菜单列表
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("get-guide-body-detail")]
        [HttpPost]
        public BaseList<NameValue> GetGuideBodyDetail(GetGuideBodyDetailIn input)
        {
            // The GetGuideBodyDetailIn argument is passed through unchanged; any level or parent
            // filtering is done by the service.
            var result = new BaseList<NameValue>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetGuideBodyDetail(input);
            }
            return result;
        }
        #endregion
        #region !!V1.0:T：获取右侧科室列表1（人工接口层）
        /// <summary>
        /// 获取右侧科室列表1
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("get-guide-body-department")]
        [HttpPost]
        public BaseList<NameValue> GetGuideBodyDepartmentInfo(GetGuideBodyDepartmentInfoIn input)
        {
            // Returns the same NameValue list shape as the two guide-menu actions above, so
            // clients can read all three responses with one parser.
            var result = new BaseList<NameValue>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetGuideBodyDepartmentInfo(input);
            }
            return result;
        }
        #endregion

        #region  2017-2-23新增接口（定时器查询接口）
        /// <summary>
        /// 获取一级分类列表2017-2-23
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("get-guide-body_neusoft")]
        [HttpPost]
        public BaseList<NameValue> GetGuideBody_Neusoft(GetGuideBodyIn input)
        {
            // Takes the same GetGuideBodyIn as GetGuideBody; the two actions differ only in which
            // hospital_XXXX method answers them.
            var result = new BaseList<NameValue>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetGuideBody_Neusoft(input);
            }
            return result;
        }
        /// <summary>
        /// 获取左侧三级分类菜单列表2017-2-23
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("get-guide-body-detail_neusoft")]
        [HttpPost]
        public BaseList<NameValue> GetGuideBodyDetail_Neusoft(GetGuideBodyDetailIn input)
        {
            // Mirrors GetGuideBodyDetail with the same GetGuideBodyDetailIn input, but calls the
            // _Neusoft service method.
            var result = new BaseList<NameValue>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetGuideBodyDetail_Neusoft(input);
            }
            return result;
        }
        /// <summary>
        /// 获取右侧科室列表1 2017-2-23
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("get-guide-body-department_neusoft")]
        [HttpPost]
        public BaseList<NameValue> GetGuideBodyDepartmentInfo_Neusoft(GetGuideBodyDepartmentInfoIn input)
        {
            // Counterpart of GetGuideBodyDepartmentInfo; the input and output types are identical,
            // and only the service call differs.
            var result = new BaseList<NameValue>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetGuideBodyDepartmentInfo_Neusoft(input);
            }
            return result;
        }
        #endregion



        #region !!机器人：机器人初始化接口（人工接口层）
        /// <summary>
        /// 机器人：机器人初始化接口
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("robotservice-initrobot")]
        [HttpPost]
        public InitRobotOut RobotService_InitRobot(InitRobotIn input)
        {
            // Robot initialization runs only after validation; the returned InitRobotOut comes
            // straight from hospital_XXXX.RobotService_InitRobot.
            var result = new InitRobotOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.RobotService_InitRobot(input);
            }
            return result;
        }
        #endregion
        #region !!机器人：机器人获取果答会话列表（人工接口层）
        /// <summary>
        /// 机器人：机器人获取果答会话列表
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("robotservice-getquestion-from-robot")]
        [HttpPost]
        public GetQuestionFromRobotOut RobotService_GetQuestionFromRobot(AnswerObject input)
        {
            // The request body binds to AnswerObject rather than an ...In type, and it is passed
            // unchanged to hospital_XXXX.RobotService_GetQuestionFromRobot.
            var result = new GetQuestionFromRobotOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.RobotService_GetQuestionFromRobot(input);
            }
            return result;
        }
        #endregion
        #region accR:支付宝：BizNo/mbizno方式支付（dll调用）
        /// <summary>
        /// accR:支付宝：BizNo/mbizno方式支付
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("save-online-bizinfo")]
        [HttpPost]
        public SaveBizInfoOutput SaveOnlineBizInfo(SaveBizInfoInput input)
        {
            // The action name is save-online-bizinfo, but the service method is SaveBizInfo; the
            // query counterpart QueryBizInfo is also what QueryOnlineBizInfoCityCare polls.
            var result = new SaveBizInfoOutput();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.SaveBizInfo(input);
            }
            return result;
        }
        #endregion
        #region accR:支付宝：BizNo方式保存临时订单（dll调用）
        /// <summary>
        /// accR:支付宝：BizNo方式保存临时订单
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("save-online-bizinfo-temp")]
        [HttpPost]
        public ResultBase SaveBizInfoTemp(SaveBizInfoTempInput input)
        {
            // Saves a temporary order through hospital_XXXX.SaveBizInfoTemp; the declared type is
            // ResultBase, with no dedicated output class.
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.SaveBizInfoTemp(input);
            }
            return result;
        }
        #endregion
        #region accR:支付宝：BizNo查询业务订单信息
        /// <summary>
        /// accR:支付宝：BizNo查询业务订单信息
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("query-online-bizinfo")]
        public QueryOnlineBizInfoOutput QueryOnlineBizInfo(QueryOnlineBizInfoInput input)
        {
            // This is the same QueryBizInfo call that QueryOnlineBizInfoCityCare repeats in its
            // loop, but here it runs once with whatever BizNo and Status the client supplies.
            var result = new QueryOnlineBizInfoOutput();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.QueryBizInfo(input);
            }
            return result;
        }
        #endregion
        #region accR:TravelCare：医保处方疫苗支付回写订单(自助机支付成功后,调用此接口)
        /// <summary>
        /// accR:TravelCare：医保处方疫苗支付回写订单
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("query-epidemiology")]
        public EpidemiologyOut QueryEpidemiology(EpidemiologyIn input)
        {
            // The route is query-epidemiology, but the work is done by hospital_XXXX.Epidemiology;
            // the input is forwarded as is.
            var result = new EpidemiologyOut();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.Epidemiology(input);
            }
            return result;
        }
        #endregion
        #region acr:查询职业列表
        /// <summary>
        /// acr:查询职业列表
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ActionName("query-career-list")]
        public BaseList<CareerInfo> GetCareerList()
        {
            // The action has no parameters, so model binding has nothing to mark invalid and the
            // else branch is the normal path.
            var result = new BaseList<CareerInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetCareerList();
            }
            return result;
        }
        #endregion
        #region acr:查询关系列表
        /// <summary>
        /// acr:查询关系列表
        /// </summary>
        /// <returns></returns>
        [ActionName("query-relationship-list")]
        [HttpPost]
        public BaseList<RelationshipInfo> GetRelationshipList()
        {
            // Parameterless lookup like GetCareerList; the list of relationship entries comes
            // wholly from hospital_XXXX.GetRelationshipList.
            var result = new BaseList<RelationshipInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetRelationshipList();
            }
            return result;
        }
        #endregion
        #region acr:查询陪同人关系列表
        /// <summary>
        /// acr:查询陪同人关系列表
        /// </summary>
        /// <returns></returns>
        [ActionName("query-relationship-of-accompany-list")]
        [HttpPost]
        public BaseList<RelationshipInfo> GetRelationshipOfAccompanyList()
        {
            // Returns the same RelationshipInfo type as GetRelationshipList but from a separate
            // service method, so the two lists can hold different entries.
            var result = new BaseList<RelationshipInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetRelationshipOfAccompanyList();
            }
            return result;
        }
        #endregion
        #region acr:查询国家列表
        /// <summary>
        /// acr:查询国家列表
        /// </summary>
        /// <returns></returns>
        [ActionName("query-country-list")]
        [HttpPost]
        public BaseList<CountryInfo> GetCountryList()
        {
            // Country entries come from hospital_XXXX.GetCountryList; no filtering or sorting
            // happens in this action.
            var result = new BaseList<CountryInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else {
                result = hospital_XXXX.GetCountryList();
            }
            return result;
        }
        #endregion
        #region acr:查询民族列表
        /// <summary>
        /// acr:查询民族列表
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ActionName("query-nationalityl-list")]
        public BaseList<NationalitylInfo> GetNationalitylList()
        {
            // The route segment and method name keep the spelling Nationalityl, so clients must
            // call query-nationalityl-list exactly as written.
            var result = new BaseList<NationalitylInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetNationalitylList();
            }
            return result;
        }
        #endregion
        #region acr:查询婚姻状态列表
        /// <summary>
        /// acr:查询婚姻状态列表
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ActionName("query-maritalstatus-list")]
        public BaseList<MaritalStatusInfo> GetMaritalStatusList()
        {
            // Marital-status options are returned just as the service builds them; the validation
            // branch is only reached if ModelState is somehow invalid.
            var result = new BaseList<MaritalStatusInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetMaritalStatusList();
            }
            return result;
        }
        #endregion
        #region acr:查询合同单位列表
        /// <summary>
        /// acr:查询合同单位列表
        /// </summary>
        /// <returns></returns>
        [ActionName("query-pact-list")]
        [HttpPost]
        public BaseList<ContractCodeInfo> GetPactList()
        {
            // Contract-unit entries arrive typed as ContractCodeInfo, which is the type callers
            // must expect under the name "pact".
            var result = new BaseList<ContractCodeInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetPactList();
            }
            return result;
        }
        #endregion
        #region acr:查询病区列表
        /// <summary>
        /// acr:查询病区列表
        /// </summary>
        /// <returns></returns>
        [ActionName("query-ward-list")]
        [HttpPost]
        public BaseList<WardInfo> GetWardList()
        {
            // Parameterless; the ward list is produced entirely by hospital_XXXX.GetWardList.
            var result = new BaseList<WardInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetWardList();
            }
            return result;
        }
        #endregion
        #region acr:查询地区列表
        /// <summary>
        /// acr:查询地区列表
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ActionName("query-area-list")]
        public BaseList<AreaInfo> GetAreaList()
        {
            // Last of the parameterless lookups; it follows the same construct, check and replace
            // steps as the ones above.
            var result = new BaseList<AreaInfo>();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.GetAreaList();
            }
            return result;
        }
        #endregion
        #region acr:保存智能医疗联动日志
        /// <summary>
        /// acr:保存智能医疗联动日志
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [ActionName("save-mobile-citycare-log")]
        [HttpPost]
        public ResultBase SaveMobileCityCareLog(TableMobileCityCareLog input)
        {
            // The log row type itself is the request body, so ModelState validation runs on
            // TableMobileCityCareLog before hospital_XXXX.SaveMobileCityCareLog writes it.
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                ///修改"智能医疗联动日志"表中内容
                result = hospital_XXXX.SaveMobileCityCareLog(input);
            }
            return result;
        }
        #endregion
        #region acr:查询智能医疗联动业务订单信息(更新mobile_citycare_log中的内容)
        /// <summary>
        /// acr:查询智能医疗联动业务订单信息(更新mobile_citycare_log 中的内容)
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("query-bizcitycare-log")]
        public QueryOnlineBizInfoCityCareOutput QueryOnlineBizInfoCityCare(QueryOnlineBizInfoCityCareInput input)
        {
            // Starts as a new object, not a copy of output: only Result and Message are set below,
            // so fields such as bizNo from the service output are not passed back to the client.
            var result = new QueryOnlineBizInfoCityCareOutput();
            // Unlike the other actions, this one calls the service directly; the bizNo and mbizNo
            // it returns feed the WeChatCityCareQueryOrder request.
            QueryOnlineBizInfoCityCareOutput output = hospital_XXXX.QueryOnlineBizInfoCityCare(input);
            // Attempt counter for the polling loop; the do-while increments it before comparing,
            // so attempts run for i = 0 through 7, eight in all.
            int i = 0;
            // Built once, before the success check, and reused unchanged on every poll; only BizNo
            // comes from the request.
            QueryOnlineBizInfoInput parma = new QueryOnlineBizInfoInput();
            parma.BizNo = input.BizNo;
            // Status is sent as Paid on every poll; QueryBizInfo is expected to return a record with
            // a non-empty id once the order has been written.
            parma.Status = PayStatus.Paid;
            // If the first lookup fails, its Message is copied over, Result keeps its constructor
            // value, and no WeChat query or polling happens.
            if (output.Success)
            {
                WeChatCityCareQueryOrderInput weChatCityCareQueryOrderInput = new WeChatCityCareQueryOrderInput();
                weChatCityCareQueryOrderInput.hosp_out_trade_no = output.bizNo;//自助机订单
                weChatCityCareQueryOrderInput.med_trans_id = output.mbizNo;//医保订单
                // Asks the WeChat city-care side about the order using both numbers; the local
                // order record is polled only when this reports Success.
                WeChatCityCareQueryOrderOutput weChatCityCareQueryOrderOutput = hospital_XXXX.WeChatCityCareQueryOrder(weChatCityCareQueryOrderInput);
                if (weChatCityCareQueryOrderOutput.Success)
                {
                    // Polls rather than reading once, so the order record has time to appear; the
                    // worst case is eight QueryBizInfo calls and eight 300 ms sleeps, about 2.4 s
                    // plus call time, all on the request thread.
                    do
                    {
                        QueryOnlineBizInfoOutput payout = hospital_XXXX.QueryBizInfo(parma);
                        // A non-empty id is the only success signal; the record's status and other
                        // fields are not inspected.
                        if (!string.IsNullOrEmpty(payout.id))
                        {
                            result.Result = "0";
                            break;
                        }
                        // The sleep also runs after the eighth failed attempt, before the loop
                        // condition ends the loop.
                        Thread.Sleep(300);
                    } while (++i < 8);
                    // Result is "0" only if the break path ran; otherwise it keeps its default,
                    // and the message says payment succeeded but business processing failed.
                    if (result.Result == "0")
                    {//“pay_plug_wx_out_units_pay_async_call_back”接收高医保网关返回数据，也进行了修改缴费业务主单状态操作，即ps_type=4
                        result.Message = "医保缴费成功，业务处理成功。";
                    }
                    else
                    {//此处和下面“医保支付已成功，但告知缴费失败”属于异常情况，需根据日志分析下单流程的异常原因
                        result.Message = "医保缴费成功，业务处理失败。";
                    }
                }
                else
                {//由于医保网关还未及时返回,待病人漫游充值完成后,再查询医保是否完成
                    // "-1" marks insurance payment as not yet confirmed and worth querying again,
                    // which sets it apart from the processing-failure case that leaves Result at
                    // its default.
                    result.Result = "-1";
                    result.Message = "医保支付查询，暂未支付！";
                }
            }
            else
            {
                // The failure text from the first lookup is passed through unchanged, so the
                // client sees the service's own reason.
                result.Message = output.Message;
            }
            return result;
        }
        #endregion
        /// <summary>
        /// 发送客服语音提醒医院按照医师建议处理消息.
        /// </summary>
        /// <param name="input">接口调用入参</param>
        /// <returns>
        /// 0:发送成功。
        /// 112:发送失败。
        /// 120:发送余额不足。
        /// 121:请求地址为空。
        /// 122:参数为空。
        /// 123:令牌为空。
        /// 406:令牌失效。
        /// </returns>
        [ActionName("send-assistant-msg")]
        [HttpPost]
        public ResultBase SendAssistantMsg(MedicalAssistantInitParam input)
        {
            // The numeric codes in the summary come from hospital_XXXX.SendAssistantMsg; this
            // action neither sets nor maps them, apart from the validation message.
            var result = new ResultBase();
            if (!ModelState.IsValid)
            {
                result.Message = ValidationHelper.GetModelValidationErrMsg(ModelState);
            }
            else
            {
                result = hospital_XXXX.SendAssistantMsg(input);
            }
            return result;
        }
    }
}
