/*
 * Turns Web API model-state errors into one message string for returning to the caller.
 */
using System.Linq;
using System.Web.Http.ModelBinding;

namespace MedicalManage.Controller.Base.Validation
{
    /// <summary>
    /// 入参校验帮助类
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// 获取入参校验错误信息，多条以";"分隔
        /// </summary>
        public static string GetModelValidationErrMsg(ModelStateDictionary modelState)
        {
            // Flattens the errors of every field in order. When an error has no ErrorMessage, the
            // exception's message is used instead, as happens with binding failures. With no
            // errors the result is an empty string.
            return string.Join(";", modelState.Values.SelectMany(v => v.Errors)
                .Select(e => string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception.Message : e.ErrorMessage));
        }
    }
}
