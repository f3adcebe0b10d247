/*
 * Named values tagged with an ID and an owner number, each passed to ObserverManager.Add from the
 * base constructor. Observer<T> holds one value, ListObserver<T> adds a list that can be read by
 * index as plain objects, and ObjectObserver holds an untyped object. Subclasses set Type only
 * after that registration.
 */
using System.Collections.Generic;

namespace FentaTo.Observer
{

	public class Observer<T> : IObserver
	{

		private T _T;

		public T Value { get { return _T; } set { _T = value; } }

		public string Name
		{
			get;
			private set;
		}
		public int ID
		{
			get;
			private set;
		}
		public int Owner
		{
			get;
			private set;
		}
		public ObserverTypes Type
		{
			get;
			protected set;
		}
		public Observer(int id, string name, int owner)
		{
			ID = id;
			Name = name;
			Owner = owner;
			Type = ObserverTypes.Variable;
			// Runs before any subclass constructor body, so at this point Type is still Variable
			// and a ListObserver's List is still null.
			ObserverManager.Add(this);
		}
		public override string ToString()
		{
			return (_T != null) ? _T.ToString() : base.ToString();
		}
	}

	class ListObserver<T> : Observer<T>, IListObserver
	{
		public List<T> List;

		public ListObserver(int id, string name, int owner) : base(id, name, owner)
		{
			List = new List<T>();
			Type = ObserverTypes.List;
		}

		public int ObjectCount
		{
			get { return List.Count; }
		}

		public string TypeOfObject
		{
			get { return typeof(T).ToString(); }
		}

		public object GetObject(int index)
		{
			if (index >= List.Count)
				return null;
			return List[index];
		}
	}

	class ObjectObserver : Observer<object>
	{
		public ObjectObserver(int id, string name, int owner) : base(id, name, owner)
		{
			Type = ObserverTypes.Object;
		}
	}
}
