/*
 * Serializable pair of an actual value and a suggested value, with value-based equality. ToString
 * prefers ActualValue, then SuggestedValue, then an empty string.
 */
using System;

namespace WebApiLibrary.Common {
    [Serializable]
    public class Suggestion<T> : IEquatable<Suggestion<T>> {

        public T ActualValue { get; set; }

        public T SuggestedValue { get; set; }

        public Suggestion() {
        }

        public Suggestion(T value) =>
            ActualValue = value;

        public override string ToString() =>
            (ActualValue != null) ? ActualValue.ToString() :
                               (SuggestedValue != null) ? SuggestedValue.ToString() : "";

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            return obj is Suggestion<T> && Equals((Suggestion<T>)obj);
        }

        /// <summary>
        /// Seed 23 and factor 29 mix both values, with null counting as 0, and unchecked lets
        /// overflow wrap. Changing either property changes the hash, so an instance must not be
        /// mutated while stored in a hash set.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                var result = 23;

                result = result * 29 + (ActualValue != null ? ActualValue.GetHashCode() : 0);
                result = result * 29 + (SuggestedValue != null ? SuggestedValue.GetHashCode() : 0);
                return result;
            }
        }

        public bool Equals(Suggestion<T> other) {
            if (ReferenceEquals(null, other)) {
                return false;
            }

            // Nullness must match on both fields: (5, null) against (5, 7) fails here, before any
            // Equals call.
            if (ActualValue != null ^ other.ActualValue != null ||
               SuggestedValue != null ^ other.SuggestedValue != null) {
                return false;
            }

            if (ActualValue == null && other.ActualValue == null &&
                SuggestedValue == null && other.SuggestedValue == null) {
                return true;
            }

            // Once the earlier checks pass, a non-null left value means the right one is non-null
            // too, so Equals is never called on null; (5, null) against (5, null) gives true.
            var actualValuesEquals = ActualValue == null && other.ActualValue == null || ActualValue.Equals(other.ActualValue);
            var suggestedValuesEquals = SuggestedValue == null && other.SuggestedValue == null || SuggestedValue.Equals(other.SuggestedValue);
            return actualValuesEquals && suggestedValuesEquals;
        }
    }
}
