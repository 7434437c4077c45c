/*
 * Pairs a loaded AssetBundle with a reference count, so that several users can share one bundle.
 */
using UnityEngine;

namespace Briletro
{
    public class AssetBundleResource
    {
        public AssetBundle assetBundle;
        public int refCount;

        public AssetBundleResource(AssetBundle assetBundle)
        {
            this.assetBundle = assetBundle;
            // The count starts at one, for the caller that created the resource.
            refCount = 1;
        }
    }
}
