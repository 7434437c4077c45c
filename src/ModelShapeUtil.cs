/*
 * Helpers that adjust a model's materials, either by swapping each shader for a named variant or
 * by toggling the light-probe shader keyword.
 */
using UnityEngine;

namespace Briletro {

    /// <summary>
    /// モデルのシェイプに関するユーティリティ
    /// </summary>
    public static class ModelShapeUtil {

        /// <summary>
        /// For each material, tries the shader name with a "Gacha" suffix, then with "Alpha". For
        /// example, "Toon" looks up "ToonGacha", then "ToonAlpha", and the material keeps its
        /// shader if neither is found.
        /// </summary>
        public static void ApplyGachaShader(Shape shape) {
            var materials = shape.GetMaterials();
            foreach (var mat in materials) {
                var name = mat.shader.name;
                var shader = ShaderManager.Find(name + "Gacha");
                if (null != shader) {
                    mat.shader = shader;
                }
                else {
                    shader = ShaderManager.Find(name + "Alpha");
                    if (null != shader) {
                        mat.shader = shader;
                    }
                }
            }
        }

        public static void SetLightProbeEnabled(Material material, bool b) {
            MaterialPropertyEditor.SetKeywordEnabled(material, "SH_LIGHTING_ENABLED", b);
        }

    }

}
