/*
 * Frame-type id with its display name, which ToString returns.
 */
namespace Torlafen.Service.Devices
{
	public class FrameTypeInfo
	{
		public int Id { get; set; }
		public string Name { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
