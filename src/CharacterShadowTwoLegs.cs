/*
 * Extends the one-leg shadow for two-legged characters. The shadow is stretched along Z to the
 * spread of the feet and tilted to the ground normal under the character.
 */
using UnityEngine;

namespace Briletro
{
  public class CharacterShadowTwoLegs : CharacterShadowOneLeg
  {
    public CharacterShadowTwoLegs( Character c )
        : base( c )
    {
    }

    public override void Update()
    {
      if ( !shadow.activeSelf ) { return; }

      ModelObject mo = character.modelObject;
      if ( mo == null ) { return; }

      Vector3 pos = mo.GetHipsPosition();
      pos.y = character.Position.y + ShadowOffsetY;
      shadowTransform.localPosition = pos;

      Vector3 local = mo.GetRightFootPosition() - mo.GetLeftFootPosition();
      local.y = 0.0f;

      // Twice the horizontal foot spread, with a floor of 1. For example, feet 0.8 apart give a Z
      // scale of 1.6.
      float localScaleZ = local.magnitude * 0.5f * 4.0f;
      if ( localScaleZ < 1.0f ) { localScaleZ = 1.0f; }
      Vector3 localScale = new Vector3( 1.0f, 1.0f, localScaleZ );

      shadowTransform.localScale = localScale;

      // 地面の向きから足型オブジェクトを回転させる.

      Vector3 cNormal = character.groundNormal;
      Vector3 normal = Vector3.up;

      Vector3 axis = Vector3.Cross( normal, cNormal );
      float angle = Vector3.Angle( normal, cNormal );

      // This tilt carries world up onto the ground normal. It is applied after the character's own
      // rotation, so the shadow keeps the character's heading.
      Quaternion q = Quaternion.AngleAxis( angle, axis );
      shadowTransform.localRotation = q * character.Rotation;
    }
  }
}
