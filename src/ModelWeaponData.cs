/*
 * Keeps a model's weapon attachment data for the sheathed and drawn states plus a current
 * selection, and the sheathe setters hand the model's root transform to the sheathe attach data.
 */
using UnityEngine;

namespace Briletro {

    public class ModelWeaponData {
        public ModelObject model;
        public ModelWeaponAttachData current;
        public ModelWeaponAttachData sheatheWeapon = new ModelWeaponAttachData();
        public ModelWeaponAttachData drawWeapon = new ModelWeaponAttachData();

        /// <summary>
        /// model must be assigned before any of these setters is called, since each reads its
        /// transform.
        /// </summary>
        public void SetSheathePosition(Vector3 pos) {
            var root = model.transform;
            sheatheWeapon.SetPosition(root, pos);
        }

        public void SetSheatheRotation(Quaternion rot) {
            var root = model.transform;
            sheatheWeapon.SetRotation(root, rot);
        }

        public void SetSheatheScale(Vector3 scale) {
            var root = model.transform;
            sheatheWeapon.SetScale(root, scale);
        }

    }
}
