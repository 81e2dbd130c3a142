/*
 * Shared response shapes: a ResultBase that carries a list, and a name/value pair used by
 * dictionaries and guidance.
 */
using PayLib.Entity;
using System.Collections.Generic;

namespace MedicalManage.Interface.Query.Terminal.Base
{
    /// <summary>
    /// 列表出参
    /// </summary>
    public class BaseList<T> : ResultBase
    {
        /// <summary>
        /// Hospital_XXXX fills this from a query, so a query with no rows gives an empty list.
        /// </summary>
        public List<T> Data { get; set; }
    }
    /// <summary>
    /// 名称/值
    /// </summary>
    public class NameValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
