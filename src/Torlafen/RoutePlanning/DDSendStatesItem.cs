using Torlafen.DataTypes;

namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// A send state as an item of the state combos: the state and the text shown for it.
	/// </summary>
	public class DDSendStatesItem
	{
		public DeliveryDocSendStates State;
		public string Name;

		public DDSendStatesItem(DeliveryDocSendStates state, string name)
		{
			State = state;
			Name = name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
