/*
 * Declares a sink that takes MeasurementElement values, alongside an enum of HTTP verbs.
 */
namespace FentaTo.Measurement
{
  public interface Measurement
  {
    void PickMeasure(MeasurementElement value);
  }
  enum httpVerb { GET, POST, PUT, DELETE };
}
