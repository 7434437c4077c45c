/*
 * Holds an accessory model's parent transform, its adjustable position, rotation and scale, base
 * pose values and lock flags.
 */
namespace Briletro
{
    using UnityEngine;

    public class ModelAccessoryData
    {
        public ModelObject model;
        public Transform   parent;

        public Vector3    position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3    scale    = Vector3.one;

        public Vector3    basePos;
        public Quaternion baseRot;
        public Vector3    baseScale;
        public Quaternion invPoseRot;

        public bool adjustPositionLocked;
        public bool adjustRotationLocked;
        public bool adjustScaleLocked;
        public bool standardPositionLocked;

        public void SetPosition(Vector3 pos)
        {
            position = pos;
        }

        /// <summary>
        /// Unlike SetPosition, this and SetScale tell the model through SetScaleChanged, so model
        /// must be set before calling them.
        /// </summary>
        public void SetRotation(Quaternion rot)
        {
            rotation = rot;
            model.SetScaleChanged();
        }

        public void SetScale(Vector3 scale)
        {
            this.scale = scale;
            model.SetScaleChanged();
        }

        public void SetAdjustLock(AvatarAccessoryFlag acceFlags)
        {
            // Each flag is tested on its own, so any mix of the four locks can be set, and every
            // lock is rewritten on each call.
            adjustPositionLocked = ((acceFlags & AvatarAccessoryFlag.AdjustPositionLocked) != 0);
            adjustRotationLocked = ((acceFlags & AvatarAccessoryFlag.AdjustRotationLocked) != 0);
            adjustScaleLocked = ((acceFlags & AvatarAccessoryFlag.AdjustScaleLocked) != 0);
            standardPositionLocked = ((acceFlags & AvatarAccessoryFlag.StandardPositionLocked) != 0);
        }

        public ModelAccessoryData()
        {
        }
    }
}
