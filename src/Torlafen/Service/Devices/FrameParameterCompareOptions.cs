/*
 * Holds two parameter keys to compare and the largest difference allowed between them.
 */
namespace Torlafen.Service.Devices
{
	public class FrameParameterCompareOptions
	{
		public ParameterFullKey FirstParamFullKey { get; set; }
		public ParameterFullKey SecondParamFullKey { get; set; }
		public long MaxDifference { get; set; }
	}
}
