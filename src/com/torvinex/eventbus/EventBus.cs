using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.torvinex.eventbus
{
	/// <summary>
	/// Typed publish/subscribe bus. Listeners are called in the order they were added; a listener
	/// given an owner is dropped once that owner has been destroyed. Child buses receive every event
	/// fired here, after the local listeners.
	/// </summary>
	public class EventBus
	{
		class Listener
		{
			public Delegate Handler;
			public GameObject Owner;
			public bool HasOwner;
			public bool OneShot;
			public bool Removed;
		}

		readonly Dictionary<Type, List<Listener>> listeners = new Dictionary<Type, List<Listener>>();
		readonly List<EventBus> childBuses = new List<EventBus>();

		public void AddListener<T>(Action<T> handler, GameObject owner = null)
		{
			Add(handler, owner, false);
		}

		public void AddOneShotListener<T>(Action<T> handler)
		{
			Add(handler, null, true);
		}

		public void RemoveListener<T>(Action<T> handler)
		{
			List<Listener> list;
			if (handler == null || !listeners.TryGetValue(typeof(T), out list))
			{
				return;
			}

			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Handler.Equals(handler))
				{
					list[i].Removed = true;
					list.RemoveAt(i);
					return;
				}
			}
		}

		public void AddChildBusListener(EventBus child)
		{
			if (child != null && child != this && !childBuses.Contains(child))
			{
				childBuses.Add(child);
			}
		}

		public void RemoveChildBusListener(EventBus child)
		{
			childBuses.Remove(child);
		}

		public void Fire<T>(T evt)
		{
			List<Listener> list;
			if (listeners.TryGetValue(typeof(T), out list) && list.Count > 0)
			{
				// A snapshot, so handlers may add or remove listeners while the event is delivered.
				Listener[] snapshot = list.ToArray();
				for (int i = 0; i < snapshot.Length; i++)
				{
					Listener listener = snapshot[i];
					if (listener.Removed)
					{
						continue;
					}

					if (listener.HasOwner && listener.Owner == null)
					{
						listener.Removed = true;
						list.Remove(listener);
						continue;
					}

					if (listener.OneShot)
					{
						listener.Removed = true;
						list.Remove(listener);
					}

					((Action<T>)listener.Handler)(evt);
				}
			}

			EventBus[] children = childBuses.ToArray();
			for (int i = 0; i < children.Length; i++)
			{
				children[i].Fire(evt);
			}
		}

		void Add<T>(Action<T> handler, GameObject owner, bool oneShot)
		{
			if (handler == null)
			{
				return;
			}

			List<Listener> list;
			if (!listeners.TryGetValue(typeof(T), out list))
			{
				list = new List<Listener>();
				listeners[typeof(T)] = list;
			}

			list.Add(new Listener { Handler = handler, Owner = owner, HasOwner = !ReferenceEquals(owner, null), OneShot = oneShot });
		}
	}
}
