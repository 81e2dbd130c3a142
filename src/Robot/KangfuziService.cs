/*
 * The caller's reply to the robot's current question. The SessionId must come from InitRobotOut,
 * and both fields are required.
 */
using System.ComponentModel.DataAnnotations;

namespace MedicalManage.Robot.KangfuziService
{
    /// <summary>
    /// 机器人会话应答
    /// </summary>
    public class AnswerObject
    {
        [Required(ErrorMessage = "会话编号不能为空")]
        public string SessionId { get; set; }
        [Required(ErrorMessage = "应答内容不能为空")]
        public string Answer { get; set; }
    }
}
