/*
 * Base camera with virtual hooks that do nothing and a Type of Unknown. Concrete cameras override
 * these and write their result into Posture: the position, look-at point, roll, field of view and
 * clip planes.
 */
using System;
using UnityEngine;

namespace Briletro
{
  public class CameraBase
  {
    public CameraBase.CameraPosture Posture;

    protected CameraBase.CameraPosture inheritPosture;

    /// <summary>
    /// Defaults are a field of view of 40 and a near clip of 0.3; the far clip and the other fields
    /// start at zero.
    /// </summary>
    public CameraBase()
    {
      this.Posture = new CameraBase.CameraPosture();
      this.Posture.Fov = 40f;
      this.Posture.NearClipPlane = 0.3f;
      this.inheritPosture = new CameraBase.CameraPosture();
    }

    public virtual void Calculate()
    {
    }

    public virtual void OnActive(bool isInherit, ref CameraBase.CameraPosture posture)
    {
    }

    public virtual void OnDeactive()
    {
    }

    public virtual CameraBase.CameraType Type
    {
      get
      {
        return CameraBase.CameraType.Unknown;
      }
    }

    public struct CameraPosture
    {
      public Vector3 Position;

      public Vector3 LookAt;

      public float Roll;

      public float Fov;

      public float NearClipPlane;

      public float FarClipPlane;
    }

    public enum CameraType
    {
      Unknown,
      NoProcess,
      Field,
      Battle,
      Script,
      Motion,
      Cutscene,
      Animation,
      Snap,
      Mining
    }
  }
}
