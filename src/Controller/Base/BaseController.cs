using MedicalManage.Interface.IService.Base;
using MedicalManage.Service;
using System.Web.Http;

namespace MedicalManage.Controller.Base.Controllers
{
    /// <summary>
    /// 控制器基类
    /// </summary>
    public class BaseController : ApiController
    {
        /// <summary>
        /// 医院业务服务
        /// </summary>
        protected IHospitalService hospital_XXXX = new Hospital_XXXX();
    }
}
