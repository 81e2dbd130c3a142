/*
 * Defines every backend operation that the self-service terminal API exposes. BaseController
 * reaches them through its hospital_XXXX field, which holds a new Hospital_XXXX per controller
 * instance. The operations cover online orders, smart-medical (insurance) linkage, points,
 * epidemiology records, questionnaires, symptom guidance, dictionaries and external services. Each
 * result derives from ResultBase, and every list comes back as BaseList. Online orders have a
 * required order of calls in Hospital_XXXX. SaveBizInfoTemp creates the unpaid order, and
 * SaveBizInfo then marks it paid. PayPrint and DoPurchaseMedicalRecordNote only find the order
 * after that step.
 */
using MedicalManage.Interface.Query.Online;
using MedicalManage.Interface.Query.Terminal.Base;
using MedicalManage.Interface.Query.Terminal.Common;
using MedicalManage.Interface.Query.Terminal.Other;
using MedicalManage.Interface.Query.Terminal.WeChatCityCare;
using MedicalManage.Robot.KangfuziService;
using PayLib.Entity;
using PayLib.Entity.Neusoft.PayEntity;
using PayLib.Entity.Neusoft.PayEntity.CardEntityW;

namespace MedicalManage.Interface.IService.Base
{
    /// <summary>
    /// 医院业务服务接口
    /// </summary>
    public interface IHospitalService
    {
        #region 线上订单
        /// <summary>
        /// 保存临时订单（未支付）
        /// </summary>
        ResultBase SaveBizInfoTemp(SaveBizInfoTempInput input);
        /// <summary>
        /// 支付回写订单（已支付）
        /// </summary>
        SaveBizInfoOutput SaveBizInfo(SaveBizInfoInput input);
        /// <summary>
        /// 查询业务订单信息
        /// </summary>
        QueryOnlineBizInfoOutput QueryBizInfo(QueryOnlineBizInfoInput input);
        /// <summary>
        /// 自助机打印已支付订单
        /// </summary>
        PayPrintOut PayPrint(PayPrintIn input);
        /// <summary>
        /// 购买已支付订单的病历单
        /// </summary>
        DoPurchaseMedicalRecordNoteOut DoPurchaseMedicalRecordNote(DoPurchaseMedicalRecordNoteIn input);
        #endregion
        #region 智能医疗联动
        /// <summary>
        /// 保存（或更新）智能医疗联动日志
        /// </summary>
        ResultBase SaveMobileCityCareLog(TableMobileCityCareLog input);
        /// <summary>
        /// 查询智能医疗联动日志
        /// </summary>
        QueryOnlineBizInfoCityCareOutput QueryOnlineBizInfoCityCare(QueryOnlineBizInfoCityCareInput input);
        /// <summary>
        /// 医保网关查询订单是否已支付
        /// </summary>
        WeChatCityCareQueryOrderOutput WeChatCityCareQueryOrder(WeChatCityCareQueryOrderInput input);
        #endregion
        /// <summary>
        /// 获取积分信息
        /// </summary>
        QueryIntegralInfoOut QueryIntegralInfo(QueryIntegralInfoIn input);
        /// <summary>
        /// 查询最新流调信息
        /// </summary>
        EpidemiologyOut Epidemiology(EpidemiologyIn input);
        #region 问卷调查
        /// <summary>
        /// 查询问卷表前10条记录
        /// </summary>
        BaseList<QuestionnaireInfo> QueryQuestionnaire(QueryQuestionnaireIn input);
        /// <summary>
        /// 上报问卷调查记录
        /// </summary>
        UploadAnswerListOut UploadAnswerList(UploadAnswerListIn input);
        /// <summary>
        /// 上报问卷调查结果（Json）
        /// </summary>
        ResultBase UploadSurvey(string surveyJson);
        /// <summary>
        /// 获取满意度列表
        /// </summary>
        BaseList<GetSatisfactionListOut> GetSatisfactionList(GetSatisfactionListIn input);
        #endregion
        #region 导诊
        /// <summary>
        /// Symptom guidance is a three-level tree. This call returns the top level, body parts; in
        /// Hospital_XXXX these are the guide rows with parent_id 0.
        /// </summary>
        BaseList<NameValue> GetGuideBody(GetGuideBodyIn input);
        /// <summary>
        /// Returns the children of the body part whose Value is passed as BodyId.
        /// </summary>
        BaseList<NameValue> GetGuideBodyDetail(GetGuideBodyDetailIn input);
        /// <summary>
        /// Returns the children of the symptom whose Value is passed as DetailId, as name/value
        /// pairs.
        /// </summary>
        BaseList<NameValue> GetGuideBodyDepartmentInfo(GetGuideBodyDepartmentInfoIn input);
        /// <summary>
        /// The three _Neusoft variants share the plain methods' contract, and Hospital_XXXX
        /// forwards them to those methods, so they return identical results.
        /// </summary>
        BaseList<NameValue> GetGuideBody_Neusoft(GetGuideBodyIn input);
        BaseList<NameValue> GetGuideBodyDetail_Neusoft(GetGuideBodyDetailIn input);
        BaseList<NameValue> GetGuideBodyDepartmentInfo_Neusoft(GetGuideBodyDepartmentInfoIn input);
        #endregion
        #region 字典
        /// <summary>
        /// The dictionary lists take no input. In Hospital_XXXX each one reads name/code pairs of a
        /// single type from one dictionary table, ordered by code.
        /// </summary>
        BaseList<CareerInfo> GetCareerList();
        BaseList<RelationshipInfo> GetRelationshipList();
        /// <summary>
        /// Uses the same element type as GetRelationshipList, but Hospital_XXXX reads it from a
        /// separate dictionary type.
        /// </summary>
        BaseList<RelationshipInfo> GetRelationshipOfAccompanyList();
        BaseList<CountryInfo> GetCountryList();
        BaseList<NationalitylInfo> GetNationalitylList();
        BaseList<MaritalStatusInfo> GetMaritalStatusList();
        /// <summary>
        /// Despite its name, this returns contract-unit entries typed as ContractCodeInfo.
        /// </summary>
        BaseList<ContractCodeInfo> GetPactList();
        BaseList<WardInfo> GetWardList();
        BaseList<AreaInfo> GetAreaList();
        #endregion
        #region 外部服务
        /// <summary>
        /// 发送短信
        /// </summary>
        SendSMSOut SendSMS(SendSMSIn input);
        /// <summary>
        /// 人脸识别：注册人脸
        /// </summary>
        ResultBase FaceDetect_Upload(FaceDetectUploadIn input);
        /// <summary>
        /// 人脸识别：检索人脸
        /// </summary>
        FaceDetectFindPersonOut FaceDetect_FindPerson(FaceDetectFindPersonIn input);
        /// <summary>
        /// 人脸识别：检测图片中人脸
        /// </summary>
        FaceDetectCheckFaceOut FaceDetect_CheckFace(FaceDetectCheckFaceIn input);
        /// <summary>
        /// 人脸识别：核实身份证
        /// </summary>
        FaceDetectDetectPictureOut FaceDetect_DetectPicture(FaceDetectDetectPictureIn input);
        /// <summary>
        /// 机器人初始化
        /// </summary>
        InitRobotOut RobotService_InitRobot(InitRobotIn input);
        /// <summary>
        /// 机器人获取下一个问题
        /// </summary>
        GetQuestionFromRobotOut RobotService_GetQuestionFromRobot(AnswerObject input);
        /// <summary>
        /// 发送客服语音提醒，Result为返回代码
        /// </summary>
        ResultBase SendAssistantMsg(MedicalAssistantInitParam input);
        #endregion
    }
}
