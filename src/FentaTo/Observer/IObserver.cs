namespace FentaTo.Observer
{
	public enum ObserverTypes
	{
		Variable,
		List,
		Object,
	}

	/// <summary>
	/// What ObserverManager reads of every observer it holds.
	/// </summary>
	public interface IObserver
	{
		int ID { get; }
		string Name { get; }
		int Owner { get; }
		ObserverTypes Type { get; }
	}

	public interface IListObserver
	{
		int ObjectCount { get; }
		string TypeOfObject { get; }
		object GetObject(int index);
	}
}
