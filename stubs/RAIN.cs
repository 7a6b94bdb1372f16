// Stand-in for the RAIN AI plug-in (RAIN.Core): an AIRig whose AI keeps a working memory of named items.
// No sensors, behaviour trees or navigation: the host sets the items that a sensor would report.
using System.Collections.Generic;
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		public AI AI { get; } = new AI();
	}

	public class AI
	{
		public WorkingMemory WorkingMemory { get; } = new WorkingMemory();
	}

	public class WorkingMemory
	{
		readonly Dictionary<string, object> items = new Dictionary<string, object>();

		// An item never set reads as its default.
		public T GetItem<T>(string name) => items.TryGetValue(name, out var item) ? (T)item : default;
		public void SetItem<T>(string name, T value) => items[name] = value;
	}
}
