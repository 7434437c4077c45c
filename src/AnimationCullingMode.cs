/*
 * Two culling modes: 0 always animates, and 1 stops animating when culled.
 */
using UnityEngine;

namespace Briletro
{
	public enum AnimationCullingMode
    {
		// 常にアニメーション再生
        AlwaysAnimate = 0,
		// 基本的のカリング時はアニメーション再生を行わない
        CullCompletely = 1,
    }
}
