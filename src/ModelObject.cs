using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The model of a character: the GameObject that holds its renderers. SetColor tints every
	/// material under it through "_Color" (white is the model's own colour).
	/// </summary>
	public partial class ModelObject : MonoBehaviour
	{
		private static readonly int ColorId = Shader.PropertyToID("_Color");

		private Color _color = new Color(1f, 1f, 1f, 1f);

		public Color GetColor()
		{
			return _color;
		}

		/// <summary>
		/// Gives each renderer its own copies of its materials, so that changes to this model leave
		/// the shared materials as they are.
		/// </summary>
		public void DuplicateMaterial()
		{
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
			{
				renderer.sharedMaterials = renderer.materials;
			}
		}

		public void SetColor(Color color)
		{
			_color = color;
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
			{
				foreach (Material material in renderer.materials)
				{
					if (material != null)
					{
						material.SetColor(ColorId, color);
					}
				}
			}
		}

		/// <summary>
		/// The hips and feet bones, set when the skeleton is loaded; until then the positions are
		/// the model's own.
		/// </summary>
		public Transform hipsBone;
		public Transform leftFootBone;
		public Transform rightFootBone;

		public Vector3 GetHipsPosition()
		{
			return hipsBone != null ? hipsBone.position : transform.position;
		}

		public Vector3 GetLeftFootPosition()
		{
			return leftFootBone != null ? leftFootBone.position : transform.position;
		}

		public Vector3 GetRightFootPosition()
		{
			return rightFootBone != null ? rightFootBone.position : transform.position;
		}
	
		/// <summary>
		/// The head bone, set with the skeleton like the hips; until then the model's own place.
		/// </summary>
		public Transform headBone;

		public Vector3 GetHeadPosition()
		{
			return headBone != null ? headBone.position : transform.position;
		}
	}

	// status: the render switches the status menu puts back when it hands the party to the field.
	public partial class ModelObject
	{
		private int _orderInLayer;
		private bool _lookAtIKEnabled = true;
		private bool _updateWhenOffscreen;

		public void SetOrderInLayer(int order) { _orderInLayer = order; }
		public int GetOrderInLayer() { return _orderInLayer; }
		public void SetLookAtIKEnabled(bool enabled) { _lookAtIKEnabled = enabled; }
		public bool IsLookAtIKEnabled() { return _lookAtIKEnabled; }
		public void SetUpdateWhenOffscreen(bool enabled) { _updateWhenOffscreen = enabled; }
		public bool IsUpdateWhenOffscreen() { return _updateWhenOffscreen; }
	}
}
