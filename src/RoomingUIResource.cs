using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// The images and texts that make up one room book item (LegacyUIRoomingViewItem), in the
	/// order the item built them; Duplicate finds them again on a copy of an item's object.
	/// </summary>
	public class RoomingUIResource
	{
		public LegacyUIRawImage[] Images;
		public CustomText[] Texts;

		public RoomingUIResource(LegacyUIRawImage[] images, CustomText[] texts)
		{
			Images = images;
			Texts = texts;
		}

		/// <summary>
		/// The images and texts among the direct children of target, in child order.
		/// </summary>
		public static RoomingUIResource Duplicate(GameObject target)
		{
			var images = new List<LegacyUIRawImage>();
			var texts = new List<CustomText>();
			Transform transform = target.transform;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				RawImage image = child.GetComponent<RawImage>();
				if (image != null)
				{
					images.Add(new LegacyUIRawImage(image));
					continue;
				}
				CustomText text = child.GetComponent<CustomText>();
				if (text != null)
				{
					texts.Add(text);
				}
			}
			return new RoomingUIResource(images.ToArray(), texts.ToArray());
		}
	}
}
