/*
 * Blurs parts of the camera image by focus distance, using the depth texture it requests from the
 * camera while enabled. Each frame it runs pass 0 over the source in place. It then either shows
 * the result with pass 3, or blurs a quarter-resolution copy with pass 1 and composites it back
 * with pass 2.
 */
namespace Briletro {
	using UnityEngine;

	[ExecuteInEditMode]
	public class DepthOfField : IPostEffect {
		public bool visualizeFocus;
		public Transform focalTransform;

		private Material material;
		public float focalLength = 10.0f;
		public float focalSize = 0.05f;
		public float aperture = 11.5f;

		// Use this for initialization
		void Start() {
			CheckSupport(true);
		}

		void OnEnable() {
			UseDepthTexture(true);
		}

		void OnDisable() {
			if (material != null) {
				Object.DestroyImmediate(material);
				material = null;
			}

			UseDepthTexture(false);
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination) {
			initResource();
			if (!IsSupport()) {
				defaultBlit(source, destination);
				return;
			}

			// The clamps write back to the public fields, so out-of-range inspector values are
			// corrected for good.
			if (aperture < 0.0f) {
				aperture = 0.0f;
			}

			focalSize = Mathf.Clamp(focalSize, 0.0f, 2.0f);

			float focalDistance01 = getFocalDistance();

			// With the default aperture of 11.5, z receives 1.15; w is the focal distance as a
			// fraction of the clip range.
			material.SetVector("_CurveParams", new Vector4(1.0f, focalSize, aperture/10.0f , focalDistance01));

			if (visualizeFocus) {
				writeCoc(source);
				Graphics.Blit(source, destination, material, 3);
			} else {
				source.filterMode = FilterMode.Bilinear;
				writeCoc(source);

				// The >>2 shift gives a quarter size, so 1920x1080 becomes 480x270.
				RenderTexture lowRez = RenderTexture.GetTemporary(source.width>>2, source.height>>2, 0, source.format);
				if (lowRez) {
					Graphics.Blit(source, lowRez, material, 1);

					material.SetTexture("_LowRez", lowRez);
					// Integer division of the widths, for example 1920/480 = 4, is placed in every
					// component.
					material.SetVector("_Offsets", Vector4.one * (float)(source.width / lowRez.width));
					Graphics.Blit(source, destination, material, 2);
					RenderTexture.ReleaseTemporary(lowRez);
				} else {
					defaultBlit(source, destination);
				}
			}
		}

		private void initResource() {
			if (IsSupport() && material == null) {
				material = new Material(ShaderManager.Find("Briletro/PostEffect/DepthOfField"));
				material.hideFlags = HideFlags.HideAndDontSave;
			}
		}

		private float getFocalDistance() {
			float focalDistance01;

			Camera cachedCamera = GetCamera();
			if (focalTransform) {
				focalDistance01 = cachedCamera.WorldToViewportPoint(focalTransform.position).z / cachedCamera.farClipPlane;
			} else {
				// Without a focal transform, a point focalLength minus the near plane ahead of the
				// camera is used. For example, focalLength 10, near 0.3 and far 1000 give z 9.7,
				// and 9.7/999.7 ≈ 0.0097.
				Vector3 viewPoint = cachedCamera.WorldToViewportPoint(((focalLength-cachedCamera.nearClipPlane) * cachedCamera.transform.forward) + cachedCamera.transform.position);
				focalDistance01 = viewPoint.z / (cachedCamera.farClipPlane-cachedCamera.nearClipPlane);
			}

			return focalDistance01;
		}

		private void writeCoc(RenderTexture fromTo) {
			Graphics.Blit(fromTo, fromTo, material, 0);
		}

		private void defaultBlit(RenderTexture source, RenderTexture destination) {
			Graphics.Blit(source, destination);
		}
	}
}
