/*
 * Builds camera-facing square hit areas over a character's head and hips each Update. Contains
 * then casts a screen-point ray through both squares. Contains uses whatever positions the last
 * Update stored.
 */
using UnityEngine;

namespace Briletro
{
  /// <summary>
  /// キャラクタータッチ用の当たり判定.
  /// </summary>
  public class CharacterTouchArea
  {
    private Character _character = null;
    public CharacterTouchArea( Character character )
    {
      // テストでキャラクター生成していないときnullになる.
      _character = character;
    }


    /// <summary>
    /// 当たり判定要素
    /// </summary>
    public static readonly Vector3[]  characterTouchAreaOffset = 
    {
      new Vector3( -0.3f, 0.3f ,0.0f ),
      new Vector3( 0.3f, 0.3f , 0.0f ),
      new Vector3( 0.3f, -0.3f , 0.0f ),
      new Vector3( -0.3f, -0.3f , 0.0f ),
    };

    public void Update()
    {
      // Nothing is refreshed until the model exists, so the stored squares keep their previous
      // values.
      if( Character.IsNullOrDestroy( _character ) || ( _character.IsModelReady() == false ))
      {
        return;
      }

      // Max is the part count, so this refreshes the head and the hips.
      for( int i = 0; i < (int)CharacterTouchAreaParts.Max; ++i )
      {
        UpdateTouchArea( (CharacterTouchAreaParts)i );
      }
    }

    // 更新してないとき頭が回転させて再び戻ってきた時、初期位置と頭の位置が違うので
    // Update時に行っている
    private Vector3[][] partnerTouchAreas = new Vector3[ (int)CharacterTouchAreaParts.Max ][]
    { 
      new Vector3[ characterTouchAreaOffset.Length ],
      new Vector3[ characterTouchAreaOffset.Length ],
    };

    /// <summary>
    /// 部位ごとのタッチエリア. 
    /// </summary>
    /// <param name="partsIndex"></param>
    private void UpdateTouchArea( CharacterTouchAreaParts partsIndex )
    {
      int partsIndexOfInt = (int)partsIndex;
      // This guards against casts to indices outside the area arrays.
      if( partsIndexOfInt >= (int)CharacterTouchAreaParts.Max )
      {
        return;
      }

      for( int i = 0; i < characterTouchAreaOffset.Length; ++i )
      {
        Vector3 modelPos;
        
        if( partsIndex == CharacterTouchAreaParts.Head )
        {
          modelPos = _character.modelObject.GetHeadPosition();
        }
        else if(partsIndex == CharacterTouchAreaParts.Hip )
        {
          modelPos = _character.modelObject.GetHipsPosition();
        }
        else
        {
          // This falls back to the character root for any part other than head or hips.
          modelPos = _character.GetPosition();
        }

        // LookRotation turns the XY offsets into a plane facing the view direction. The result is
        // a 0.6 by 0.6 square centred on the part that always faces the camera.
        partnerTouchAreas[ partsIndexOfInt ][ i ] = Quaternion.LookRotation( modelPos - CameraManager.CameraPos ) * characterTouchAreaOffset[ i ] + modelPos;
      }
    }

    /// <summary>
    /// 部位ごとの当たり判定に触れたか?
    /// </summary>
    /// <param name="touchPos"></param>
    /// <returns></returns>
    public bool Contains( Vector3 touchPos )
    {
      bool result = false;
      // touchPos is read as screen coordinates.
      Ray ray = CameraManager.Camera.ScreenPointToRay( touchPos );
      float u, v, distance;
      Vector3 rayOrigin = ray.origin;
      Vector3 rayDirection = ray.direction;

      for( int i = 0; i < partnerTouchAreas.Length; ++i )
      {
        Vector3[] area = partnerTouchAreas[ i ];
           
        // The two triangles 0-1-2 and 2-3-0 together cover the whole square.
        if( CollisionHelper.IntersectRayTriangle( ref rayOrigin, ref rayDirection, ref area[0], 
          ref area[1], ref area[2], out u, out v, out distance ) ||
          CollisionHelper.IntersectRayTriangle( ref rayOrigin, ref rayDirection, ref area[2], 
          ref area[3], ref area[0], out u, out v, out distance ))
        {
          result = true;
          // The first part hit is enough, so the remaining parts are skipped.
          break;
        }
      }

      return result;
    }
    /// <summary>
    /// The numeric values index partnerTouchAreas, and Max sizes it.
    /// </summary>
    private enum CharacterTouchAreaParts : int
    {
      Head = 0,
      Hip,
      Max,
    }
  }
}
