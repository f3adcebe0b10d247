using System.Collections.Generic;

namespace BradeZa.AggregationTypes
{
    public interface IAggregationType
    {
        /// <summary>
        /// IsUserDefined separates aggregation types that users create from the built-in private
        /// and business route types.
        /// </summary>
        int Id { get; }
        string Name { get;  }
        bool IsUserDefined { get; }
    }

    /// <summary>
    /// Vsechny metody potrebujici z DB cist Types of aggregation by mely byt dostupne pres tento reader.
    /// </summary>
    public interface IAggregationTypesReader
    {
        /// <summary>
        /// Returns every aggregation type that is stored.
        /// </summary>
        IEnumerable<IAggregationType> GetAll();
    }
}
