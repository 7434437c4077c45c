/*
 * Groups the resource handles of one model (mesh, texture, utility texture and motion) with a
 * GameObject slot, and resolves each handle on request through IResource.GetResource.
 */
using UnityEngine;

namespace Briletro {
    public struct ModelResource {
        public IResource mesh;
        public IResource texture;
        public IResource utilityTexture;
        public IResource motion;
        public GameObject go;

        /// <summary>
        /// go always starts null, and the shorter overloads chain here, passing null for each
        /// omitted handle.
        /// </summary>
        public ModelResource(IResource mesh, IResource texture, IResource utilityTexture, IResource physics, IResource motion) {
            this.mesh = mesh;
            this.texture = texture;
            this.utilityTexture = utilityTexture;
            this.motion = motion;
            go = null;
        }

        public ModelResource(IResource mesh, IResource texture, IResource utilityTexture) : this(mesh, texture, utilityTexture, null, null) {
        }

        public ModelResource(IResource mesh, IResource texture) : this(mesh, texture, null, null, null) {
        }

        /// <summary>
        /// Each getter returns null for an unset handle instead of calling into it.
        /// </summary>
        public UnityEngine.Object GetMesh() {
            return null != mesh ? mesh.GetResource() : null;
        }

        public UnityEngine.Object GetTexture() {
            return null != texture ? texture.GetResource() : null;
        }

        public UnityEngine.Object GetUtilityTexture() {
            return null != utilityTexture ? utilityTexture.GetResource() : null;
        }
    }
}
