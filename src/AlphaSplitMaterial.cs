/*
 * Shares reference-counted alpha-split UI materials. Add returns the base material unchanged when
 * no alpha texture is given. Otherwise it reuses or creates one material for each base material
 * and alpha texture pair, and counts each request. Remove lowers that count and destroys the
 * shared material once the last holder releases it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

namespace Briletro
{
    public static class AlphaSplitMaterial
    {
        public static readonly string ClipRectKeyward = "CLIP_RECT_ENABLED";
        public static readonly string AlphaSplitKeyword = "ALPHA_SPLIT_ENABLED";
        public static readonly int BaseTexId = Shader.PropertyToID("_MainTex");
        public static readonly int AlphaTexId = Shader.PropertyToID("_AlphaTex");

        class MatEntry
        {
            public Material baseMat;
            public Material customMat;
            public int count;
            public Texture alphaTexture;
        }

        /// <summary>
        /// Add and Remove both search this list linearly. An entry stays until its count drops to
        /// zero.
        /// </summary>
        static List<MatEntry> _materialList = new List<MatEntry>();

        public static Material Add(Material baseMat, Texture alphaTexture, bool isClipRect)
        {
            if (alphaTexture == null)
            {
                return baseMat;
            }

            // An existing entry is matched on base material and alpha texture only. On a hit the
            // count grows and isClipRect is not consulted, so the keyword chosen when the entry
            // was created stays.
            for (int i = 0, n = _materialList.Count; i < n; ++i)
            {
                var matEnt = _materialList[i];
                if (matEnt.baseMat == baseMat && matEnt.alphaTexture == alphaTexture)
                {
                    ++matEnt.count;
                    return matEnt.customMat;
                }
            }

            var ent = new MatEntry();
            ent.count = 1;
            ent.baseMat = baseMat;
            ent.alphaTexture = alphaTexture;
            ent.customMat = new Material(Briletro.ShaderManager.Find("Briletro/UI/Unlit/AlphaSplit"));

            if (isClipRect)
            {
                ent.customMat.EnableKeyword(ClipRectKeyward);
            }

            // HideAndDontSave keeps Unity from saving or unloading this runtime material, which is
            // why Remove destroys it explicitly.
            ent.customMat.hideFlags = HideFlags.HideAndDontSave;
            ent.customMat.SetTexture(AlphaTexId, alphaTexture);

            _materialList.Add(ent);

            return ent.customMat;
        }

        public static bool Remove(Material customMat)
        {
            if (customMat == null)
            {
                return false;
            }

            for (int i = 0, n = _materialList.Count; i < n; ++i)
            {
                var ent = _materialList[i];
                if (ent.customMat != customMat)
                {
                    continue;
                }

                // Example: two Adds give count 2. The first Remove returns false and keeps the
                // material; the second destroys it and returns true.
                if (--ent.count <= 0)
                {
                    Object.Destroy(ent.customMat);
                    ent.baseMat = null;
                    _materialList.RemoveAt(i);

                    return true;
                }

                break;
            }

            return false;
        }

        /// <summary>
        /// Calls to this method are compiled away unless the _DEBUG symbol is defined.
        /// </summary>
        [Conditional("_DEBUG")]
        public static void Dump()
        {
        }
    }
}
