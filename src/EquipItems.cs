using UnityEngine;

/// <summary>
/// Script that allows you to easily populate the specified equipment with items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// InvEquipment is added when absent.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// There is no database in the demo. We have to fill out the character info manually.
			int maxQualities = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// Int Random.Range excludes the max, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQualities);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}
		// Runs once and then removes only this component; the equipped items stay.
		Destroy(this);
	}
}
