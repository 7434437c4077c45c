/*
 * Turns a character like a clock minute hand. On each Start and Update it reads the field's
 * day/night time, taking the fractional hour as minutes. The hand moves 6 degrees per minute, so
 * it makes one turn per hour.
 */
using UnityEngine;

namespace Briletro
{
  public class CharacterClockMinuteHandCommand : ICommand
  {
    private Character _chara;

    private FieldContext _fieldContext;

    public CharacterClockMinuteHandCommand( Character chara, FieldContext fieldContext )
    {
      _chara = chara;
      _fieldContext = fieldContext;
    }

    public override void Start()
    {
      base.Start();
      UpdateTime();
    }

    public override void Update()
    {
      UpdateTime();
    }

    private void UpdateTime()
    {
      float dayNightTime = _fieldContext.GetCurrentDayNightTime();
      float m = MathHelper.Frac( dayNightTime ) * 60f;
      float s = MathHelper.Frac( m ) * 60f;
      // The seconds are truncated, so the hand steps once per second. For example, a time of 2.5
      // gives m=30 and s=0, which is a rotation of -180 degrees.
      float time = ( int )m + ( int )s / 60f;

      _chara.Rotation = Quaternion.Euler( new Vector3( 0, -( time * 6 ), 0 ) );
    }
  }
}
