using MedicalManage.Interface.Query.Terminal.Base;

namespace MedicalManage.Interface.Query.Terminal.Common
{
    /// <summary>
    /// 职业
    /// </summary>
    public class CareerInfo : NameValue { }
    /// <summary>
    /// 关系
    /// </summary>
    public class RelationshipInfo : NameValue { }
    /// <summary>
    /// 国家
    /// </summary>
    public class CountryInfo : NameValue { }
    /// <summary>
    /// 民族
    /// </summary>
    public class NationalitylInfo : NameValue { }
    /// <summary>
    /// 婚姻状态
    /// </summary>
    public class MaritalStatusInfo : NameValue { }
    /// <summary>
    /// 合同单位
    /// </summary>
    public class ContractCodeInfo : NameValue { }
    /// <summary>
    /// 病区
    /// </summary>
    public class WardInfo : NameValue { }
    /// <summary>
    /// 地区
    /// </summary>
    public class AreaInfo : NameValue { }
}
