using System;
using System.Collections.Generic;
using com.torvinex.eventbus;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;

/// <summary>
/// Amounts per resource type. Every change fires ResourceSetEvent on the bus (when there is one)
/// and calls the Changed handlers with the new total and the change.
/// </summary>
public class ResourcesCollection
{
	/// <summary>
	/// Handlers for (type, new total, delta). Supports Add, AddUnique and removal with -=.
	/// </summary>
	public class ChangedHandlers
	{
		readonly List<Action<ResourceType, int, int>> handlers = new List<Action<ResourceType, int, int>>();

		public void Add(Action<ResourceType, int, int> handler)
		{
			handlers.Add(handler);
		}

		public void AddUnique(Action<ResourceType, int, int> handler)
		{
			if (!handlers.Contains(handler))
			{
				handlers.Add(handler);
			}
		}

		public static ChangedHandlers operator -(ChangedHandlers changed, Action<ResourceType, int, int> handler)
		{
			changed.handlers.Remove(handler);
			return changed;
		}

		public void Fire(ResourceType type, int total, int delta)
		{
			foreach (Action<ResourceType, int, int> handler in handlers.ToArray())
			{
				handler(type, total, delta);
			}
		}
	}

	public readonly Dictionary<ResourceType, int> ResourcesByType = new Dictionary<ResourceType, int>();

	public ChangedHandlers Changed = new ChangedHandlers();

	public EventBus EventBus { get; private set; }

	public ResourcesCollection(EventBus eventBus)
	{
		EventBus = eventBus;
	}

	public int Get(ResourceType type)
	{
		int amount;
		ResourcesByType.TryGetValue(type, out amount);
		return amount;
	}

	/// <summary>
	/// Values above the type's cap are cut to the cap.
	/// </summary>
	public void Set(ResourceType type, int value)
	{
		int cap = GetCap(type);
		if (value > cap)
		{
			value = cap;
		}

		int current = Get(type);
		ResourcesByType[type] = value;
		if (value == current)
		{
			return;
		}

		if (EventBus != null)
		{
			EventBus.Fire(new ResourceSetEvent { type = type, newValue = value });
		}
		Changed.Fire(type, value, value - current);
	}

	public void Add(ResourceType type, int amount)
	{
		Set(type, Get(type) + amount);
		if (EventBus != null)
		{
			EventBus.Fire(new ResourceAddedEvent { type = type, delta = amount });
		}
	}

	public void Add(Resource resource)
	{
		if (resource != null)
		{
			Add(resource.type, resource.amount);
		}
	}

	/// <summary>
	/// No cost (null) is always affordable.
	/// </summary>
	public bool CanAfford(Resource cost)
	{
		return cost == null || CanAfford(cost.type, cost.amount);
	}

	public bool CanAfford(ResourceType type, int amount)
	{
		return Get(type) >= amount;
	}

	public virtual int GetCap(ResourceType type)
	{
		return int.MaxValue;
	}

	public List<Resource> CreateTos()
	{
		List<Resource> tos = new List<Resource>();
		foreach (KeyValuePair<ResourceType, int> pair in ResourcesByType)
		{
			tos.Add(new Resource { type = pair.Key, amount = pair.Value });
		}
		return tos;
	}

	/// <summary>
	/// The extra resources a buff grants on top of these session resources: a race-reward buff
	/// (EndOfRace) adds its cash bonus percent of the race's cash.
	/// </summary>
	public IEnumerable<Resource> ComputeBonusResources(PlayerBuffTemplate template)
	{
		if (template.EndOfRace && template.PermanentCashBonusPercent != 0)
		{
			yield return new Resource { type = ResourceType.SoftCurrency1, amount = Get(ResourceType.SoftCurrency1) * template.PermanentCashBonusPercent / 100 };
		}
	}
}
