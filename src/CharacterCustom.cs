using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// キャラクターカスタマイズの共通処理: the shader property ids the customisation writes
	/// (_Colors0.._Colors8: 0 main, 1 skin, 2..5 the sub colours / eyes and brows on a face,
	/// 5..8 cheek, nose, shy and pale on a face), and the signed morph sliders: a slider of
	/// -100..100 drives a pair of morphs, S (the small side) for negative values and B (the big
	/// side) for positive ones.
	/// </summary>
	public static class CharacterCustom
	{
		public const int ColorCount = 9;
		public const int DecalCount = 4;

		private static readonly int[] ColorIds = CreateIds("_Colors{0}", ColorCount);
		private static readonly int[] DecalTextureIds = CreateIds("_DecalTex{0}", DecalCount);
		private static readonly int[] DecalAreaIds = CreateIds("_DecalArea{0}", DecalCount);
		private static readonly int[] DecalPositionIds = CreateIds("_DecalPos{0}", DecalCount);
		private static readonly int[] DecalMatrixIds = CreateIds("_DecalMatrix{0}", DecalCount);
		private static readonly int[] DecalColorIds = CreateIds("_DecalColor{0}", DecalCount);

		public static readonly int Colors0Id = ColorIds[0];
		public static readonly int Colors1Id = ColorIds[1];
		public static readonly int Colors2Id = ColorIds[2];
		public static readonly int Colors3Id = ColorIds[3];
		public static readonly int Colors4Id = ColorIds[4];
		public static readonly int Colors5Id = ColorIds[5];
		public static readonly int Colors6Id = ColorIds[6];
		public static readonly int Colors7Id = ColorIds[7];
		public static readonly int Colors8Id = ColorIds[8];
		public static readonly int ShadeAddColorId = Shader.PropertyToID("_ShadeAddColor");
		public static readonly int UtilityTexId = Shader.PropertyToID("_UtilityTex");

		//! 色の初期値 (色を変えない白)
		public static readonly Color ColorsDefaultColor = Color.white;

		private static int[] CreateIds(string format, int count)
		{
			int[] ids = new int[count];
			for (int i = 0; i < count; i++) {
				ids[i] = Shader.PropertyToID(string.Format(format, i));
			}
			return ids;
		}

		public static int GetColorNameId(int index)
		{
			return ColorIds[index];
		}

		public static int GetDecalTextureNameId(int index)
		{
			return DecalTextureIds[index];
		}

		public static int GetDecalAreaNameId(int index)
		{
			return DecalAreaIds[index];
		}

		public static int GetDecalPositionNameId(int index)
		{
			return DecalPositionIds[index];
		}

		public static int GetDecalMatrixNameId(int index)
		{
			return DecalMatrixIds[index];
		}

		public static int GetDecalColorNameId(int index)
		{
			return DecalColorIds[index];
		}

		/// <summary>
		/// The morphs of these names over every shape of the model, parallel to names (the first
		/// shape that has a name wins); a name no shape has comes as MorphTarget(null, -1).
		/// </summary>
		public static MorphTarget[] GetMorphTargets(string[] names, ModelObject modelObject)
		{
			MorphTarget[] results = new MorphTarget[names.Length];
			for (int i = 0; i < modelObject.GetShapeCount(); i++) {
				Shape shape = modelObject.GetShape(i);
				for (int j = 0; j < shape.GetMorphCount(); j++) {
					string morphName = shape.GetMorphName(j);
					// Blend shape names may carry their group prefix ("blendShape1.toji_m").
					int dot = morphName.LastIndexOf('.');
					string shortName = dot >= 0 ? morphName.Substring(dot + 1) : morphName;
					for (int k = 0; k < names.Length; k++) {
						if (results[k] == null && shortName == names[k]) {
							results[k] = new MorphTarget(shape, j);
						}
					}
				}
			}
			for (int i = 0; i < results.Length; i++) {
				if (results[i] == null) {
					results[i] = new MorphTarget(null, -1);
				}
			}
			return results;
		}

		/// <summary>
		/// value -100..100: e.g. -40 sets S to 40 and B to 0; 30 sets S to 0 and B to 30.
		/// </summary>
		public static void SetMorphValue(MorphTarget morphS, MorphTarget morphB, int value)
		{
			value = Mathf.Clamp(value, -100, 100);
			morphS.SetWeight(value < 0 ? -value : 0);
			morphB.SetWeight(value > 0 ? value : 0);
		}

		public static sbyte GetMorphValue(MorphTarget morphS, MorphTarget morphB)
		{
			return (sbyte)Mathf.RoundToInt(morphB.GetWeight() - morphS.GetWeight());
		}
	}
}
