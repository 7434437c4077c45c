/*
 * Turns a character like a clock hour hand, reading the field's day/night time as hours on each
 * Start and Update. The hand moves 30 degrees per hour, so it makes a full turn every 12.
 */
using UnityEngine;

namespace Briletro
{
  public class CharacterClockHourHandCommand : ICommand
  {
    private Character _chara;

    private FieldContext _fieldContext;

    public CharacterClockHourHandCommand( Character chara, FieldContext fieldContext )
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
      float fraction = MathHelper.Frac( dayNightTime ) * 60f;
      // The minutes are truncated to whole values, so the hand steps once per minute. For example,
      // 3.76 gives fraction 45.6, minutes 45 and time 3.75, which is a rotation of -112.5 degrees.
      float time = ( int )dayNightTime + ( int )fraction / 60f;

      _chara.Rotation = Quaternion.Euler( new Vector3( 0, -( time * 30 ), 0 ) );
    }
  }
}
