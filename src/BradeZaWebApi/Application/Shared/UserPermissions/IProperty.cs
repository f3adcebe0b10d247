using System;

namespace BradeZaWebApi.Application.Shared.UserPermissions
{
    /// <summary>
    /// Typ właściwości
    /// </summary>
    public interface IProperty
    {
        /// <summary>
        /// Id Właściwości
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Nazwa Właściwości
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Typ wlasciowsci
        /// </summary>
        byte Type { get; }

        /// <summary>
        /// If Type Property is string = ValueString. Else = null
        /// </summary>
        string ValueString { get; }

        /// <summary>
        /// If Type Property is Select = ProperrtyItemId. Else = null
        /// </summary>
        int? Value { get; }
    }
}
