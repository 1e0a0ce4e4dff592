using UnityEngine;

public class RenderQueueSetter : MonoBehaviour
{	
	/// <summary>
	/// Group of materials with the same queue.
	/// </summary>
	[System.Serializable]
	public class QueueGroup
	{
		public string name;
		public int queue;
		public Material[] materials;
	}
	
	/// <summary>
	/// Array of groups of materials with the same queue.
	/// </summary>
	public QueueGroup[] queueGroups;
	private static bool queuesSet = false;
	
	/// <summary>
	/// Each group's queue goes to every non-null material in it. The component then removes itself,
	/// since it only does work in Awake.
	/// </summary>
	void Awake()
	{
		// Queues should be set one time at game inicialization
		if (queuesSet)
		{
			// Removing only the component leaves the GameObject in place.
			Destroy(this);
			return;
		}
		
		for (int i = 0; i < queueGroups.Length; ++i)
		{
			QueueGroup tQueueGroup = queueGroups[i];
			
			for (int j = 0; j < tQueueGroup.materials.Length; ++j)
			{
				if (tQueueGroup.materials[j] != null)
				{
					tQueueGroup.materials[j].renderQueue = tQueueGroup.queue;
				}
			}
		}
		
		Destroy(this);
	}
}
