// 替身：康夫子导诊机器人。初始化时给出新的会话编号和第一个问题，之后按病人的应答生成追问。
using System;

namespace MedicalManage.Robot.KangfuziService
{
    public static class RobotService
    {
        public static string InitRobot(string sex, int age, out string question)
        {
            question = "您好（" + sex + "，" + age + "岁），请问您哪里不舒服？";
            return Guid.NewGuid().ToString("N");
        }

        public static string GetQuestion(string sessionId, string answer)
        {
            return "“" + answer + "”持续多久了？";
        }
    }
}
