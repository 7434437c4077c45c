/*
 * Blinks a character for a set duration by pulsing the green and blue channels of its model
 * colour, then sets the colour back to opaque white when stopped.
 */
using UnityEngine;

namespace Briletro
{
  public class CharacterBlinkCommand : DurationCommand
  {
    private Character _chara;

    public CharacterBlinkCommand( float duration, Character chara )
      : base( duration )
    {
      _chara = chara;
    }

    public override void Stop()
    {
      base.Stop();
      _chara.modelObject.SetColor( new Color( 1f, 1f, 1f, 1f ) );
    }
      
    protected override void OnUpdate( float t )
    {
      const float ud = 5f;
      float rate = t * ud;
      rate -= Mathf.Floor( rate );
      // The pulse repeats every 0.2 of t. The fold |2r-1| gives 1.0 at cycle ends and 0.3
      // mid-cycle. For example, t=0.1 gives rate 0.5, which fades the model to (1, 0.3, 0.3).
      rate = Mathf.Lerp( 0.3f, 1.0f, MathHelper.Abs( rate * 2f - 1f ) );
      _chara.modelObject.SetColor( new Color( 1f, rate, rate, 1f ) );
    }
  }
}
