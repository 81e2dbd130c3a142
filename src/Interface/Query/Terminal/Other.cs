/*
 * Request and response shapes for the terminal's auxiliary features: SMS, questionnaires, face
 * recognition on base64 images, symptom guidance, the inquiry robot, epidemiology lookup and voice
 * reminders. Web API model validation applies the [Required] attributes. On strings they reject
 * null, empty and whitespace values; on other types they reject only null. Each output derives
 * from ResultBase, so every one carries Success, Result and Message alongside its own fields.
 */
using PayLib.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MedicalManage.Interface.Query.Terminal.Other
{
    #region 短信
    /// <summary>
    /// Only presence is checked; the phone number's format is not validated.
    /// </summary>
    public class SendSMSIn
    {
        [Required(ErrorMessage = "手机号不能为空")]
        public string Phone { get; set; }
        [Required(ErrorMessage = "短信内容不能为空")]
        public string Content { get; set; }
    }
    public class SendSMSOut : ResultBase { }
    #endregion
    #region 问卷调查
    /// <summary>
    /// 问卷答案
    /// </summary>
    public class AnswerInfo
    {
        /// <summary>
        /// GetSatisfactionList joins this value against questionnaire.id, so an answer whose id has
        /// no questionnaire row never appears there.
        /// </summary>
        public int QuestionnaireId { get; set; }
        public string Answer { get; set; }
    }
    public class UploadAnswerListIn
    {
        /// <summary>
        /// [Required] on a list rejects only null, so an empty list passes validation. UploadSurvey
        /// rejects an empty list separately.
        /// </summary>
        [Required(ErrorMessage = "答案列表不能为空")]
        public List<AnswerInfo> AnswerList { get; set; }
    }
    public class UploadAnswerListOut : ResultBase { }
    /// <summary>
    /// 满意度列表入参，日期格式yyyy-MM-dd
    /// </summary>
    public class GetSatisfactionListIn
    {
        /// <summary>
        /// Both dates are passed as strings straight into the SQL comparison, and the end date
        /// counts as a whole day.
        /// </summary>
        [Required(ErrorMessage = "开始日期不能为空")]
        public string BeginDate { get; set; }
        [Required(ErrorMessage = "结束日期不能为空")]
        public string EndDate { get; set; }
    }
    public class GetSatisfactionListOut
    {
        public string Title { get; set; }
        public string Answer { get; set; }
        public DateTime CreateTime { get; set; }
    }
    /// <summary>
    /// Carries no fields; the questionnaire query takes no filters.
    /// </summary>
    public class QueryQuestionnaireIn { }
    public class QuestionnaireInfo
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }
    #endregion
    #region 人脸识别（图片为base64）
    public class FaceDetectUploadIn
    {
        [Required(ErrorMessage = "用户编号不能为空")]
        public string UserId { get; set; }
        [Required(ErrorMessage = "图片不能为空")]
        public string Image { get; set; }
    }
    public class FaceDetectFindPersonIn
    {
        [Required(ErrorMessage = "图片不能为空")]
        public string Image { get; set; }
    }
    public class FaceDetectFindPersonOut : ResultBase
    {
        public string UserId { get; set; }
        /// <summary>
        /// Zero when no enrolled face matches.
        /// </summary>
        public int Score { get; set; }
    }
    public class FaceDetectCheckFaceIn
    {
        [Required(ErrorMessage = "图片不能为空")]
        public string Image { get; set; }
    }
    public class FaceDetectCheckFaceOut : ResultBase
    {
        public int FaceNum { get; set; }
    }
    public class FaceDetectDetectPictureIn
    {
        [Required(ErrorMessage = "身份证照片不能为空")]
        public string IdCardImage { get; set; }
        [Required(ErrorMessage = "图片不能为空")]
        public string Image { get; set; }
    }
    public class FaceDetectDetectPictureOut : ResultBase
    {
        /// <summary>
        /// Hospital_XXXX counts a score of 80 or more as a match.
        /// </summary>
        public int Score { get; set; }
    }
    #endregion
    #region 导诊
    /// <summary>
    /// Carries no fields; the top level of the guidance tree needs no key.
    /// </summary>
    public class GetGuideBodyIn { }
    public class GetGuideBodyDetailIn
    {
        /// <summary>
        /// This is the Value of a body part, which the guidance query uses as parent_id.
        /// </summary>
        [Required(ErrorMessage = "部位编号不能为空")]
        public string BodyId { get; set; }
    }
    public class GetGuideBodyDepartmentInfoIn
    {
        [Required(ErrorMessage = "症状编号不能为空")]
        public string DetailId { get; set; }
    }
    #endregion
    #region 机器人
    public class InitRobotIn
    {
        [Required(ErrorMessage = "性别不能为空")]
        public string Sex { get; set; }
        /// <summary>
        /// Not required; when omitted, the value is 0.
        /// </summary>
        public int Age { get; set; }
    }
    public class InitRobotOut : ResultBase
    {
        /// <summary>
        /// The caller must send this back as AnswerObject.SessionId to get the robot's next
        /// question.
        /// </summary>
        public string SessionId { get; set; }
        public string Question { get; set; }
    }
    public class GetQuestionFromRobotOut : ResultBase
    {
        public string Question { get; set; }
    }
    #endregion
    #region 流调
    public class EpidemiologyIn
    {
        [Required(ErrorMessage = "身份证号不能为空")]
        public string IdCardNo { get; set; }
    }
    public class EpidemiologyOut : ResultBase
    {
        public string TravelHistory { get; set; }
        /// <summary>
        /// Nullable, so a "not found" response leaves it null.
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
    #endregion
    /// <summary>
    /// 客服语音提醒入参
    /// </summary>
    public class MedicalAssistantInitParam
    {
        /// <summary>
        /// No attributes here. SendAssistantMsg checks the fields itself and returns result codes
        /// 121, 122 or 123.
        /// </summary>
        public string Url { get; set; }
        public string Token { get; set; }
        public string Phone { get; set; }
        public string Content { get; set; }
    }
}
