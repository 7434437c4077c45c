/*
 * Describes a face model and builds its model, texture and facial asset paths, with checks for the
 * optional utility texture, facial data and blink flag.
 */
using UnityEngine;

namespace Briletro
{
	public class AvatarFaceData : IdData
	{
		public string modelName;
		public string textureName;
		public string utilityTextureName;
		public string facialName;
		public AvatarFaceFlag flags;

		public void GetFullPath(GenderType gender, out string modelPath, out string texturePath)
		{
			modelPath = "models/pc/" + modelName;
			texturePath = "models/pc/" + textureName;
		}

		public void GetUtilityTexturePath(out string path)
		{
			path = "models/pc/" + utilityTextureName;
		}

		public void GetFacialPath(GenderType gender, out string path)
		{
			path = "models/pc/" + facialName + ".bin";
		}

		public bool HasUtilityTexture()
		{
			return (utilityTextureName.Length > 0);
		}

		public bool IsFacialEnabled()
		{
			return (facialName.Length > 0);
		}

		public bool IsEyeBlinkEnabled()
		{
			// The flag disables blinking, so a zero flags value, which the version 1 loader leaves
			// in place, means blinking is on.
			return ((flags & AvatarFaceFlag.EyeBlinkDisabled) == 0);
		}
	}
}
