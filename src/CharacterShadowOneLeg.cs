/*
 * Places a pooled blob shadow under a character's hips and keeps it on the ground. It takes a slot
 * from a shared free-index list and a GameObject array, and hands the slot back on Finalization.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Briletro
{
  public class CharacterShadowOneLeg : CharacterShadowBase
  {
    protected const float ShadowOffsetY = 0.02f;

    protected GameObject shadow;
    protected Transform shadowTransform;

    /// <summary>
    /// The value -1 means no pool slot has been taken yet, so IsUsed is false.
    /// </summary>
    protected int index = -1;

    public CharacterShadowOneLeg( Character c )
    {
      character = c;
    }

    public override bool IsUsed() { return ( index != -1 ); }

    public override void Initialization( GameObject[] list, List<int> free )
    {
      // Takes the first free index, so the free list must not be empty when this is called.
      index = free[ 0 ];
      free.RemoveAt( 0 );

      shadow = list[ index ];
      if ( shadow == null )
      {
        // An empty slot gets a new shadow that survives scene loads and is stored for reuse.
        shadow = GlobalData.CreateShadow();
        Object.DontDestroyOnLoad( shadow );
        list[ index ] = shadow;
      }

      shadow.SetActive( true );
      shadowTransform = shadow.transform;
    }

    public override void Finalization( List<int> free )
    {
      if ( shadow != null ) { shadow.SetActive( false ); }
      free.Add( index );
    }

    public override void Update()
    {
      if ( !shadow.activeSelf ) { return; }

      ModelObject mo = character.modelObject;
      if ( mo == null ) { return; }

      Vector3 pos = mo.GetHipsPosition();
      // The shadow follows the hips horizontally, but its height is pinned just above the
      // character's root position.
      pos.y = character.Position.y + ShadowOffsetY;
      shadowTransform.localPosition = pos;
    }

    public override void SetVisible( bool b )
    {
      shadow.SetActive( b );
    }
  }
}
