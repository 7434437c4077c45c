/*
 * Makes a character follow a target. Every few ticks it either steps straight toward the target or
 * walks a waypoint route. The direct approach switches to route following when the target is out
 * of sight and a route can be found. The route is dropped when the map changes, when the route is
 * used up, or after the target has been seen repeatedly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
  public class CharacterTraceDecision : MoveDecisionBase
  {
    /// <summary>
    /// The counter has to exceed this, so decisions run on every 11th Update call.
    /// </summary>
    private const int RouteSearchInterval = 10;
    /// <summary>
    /// Direct-reachability hits needed while on a route before it is dropped. The count is not
    /// reset on a miss.
    /// </summary>
    private const int TargetConnectedCount = 6;
    public const float trackLength = 2.5f;

    private Character character;
    private Character target;
    private int        counter;
    /// <summary>
    /// This is the distance passed to ApproachToTargetArea as the approach limit.
    /// </summary>
    private float      stopLenght;

    // 経路探索用.
    private bool                routeSearchFlag;
    private int                 routeSearchMapID;
    private List<Vector3>       routeList;
    private int                 routeIndex;
    private int                 targetConnectCounter;
    private WayPointManager     wayPointManager;
    private MapManager          mapManager;

    public CharacterTraceDecision( Character c, Character t, float length, WayPointManager wayPointManager, MapManager mapManager )
    {
      character         = c;
      target            = t;
      counter           = 0;
      stopLenght        = length;
      routeSearchMapID  = 0;
      routeList         = new List<Vector3>();
      routeIndex        = 0;
      routeSearchFlag   = false;
      targetConnectCounter = 0;
      this.wayPointManager = wayPointManager;
      this.mapManager   = mapManager;
    }
    /// <summary>
    /// Initialization gives the same reset as Finalization.
    /// </summary>
    public void Initialization() { Finalization(); }
    public void Finalization()
    {
      routeSearchFlag = false;
      counter = 0;
      routeSearchMapID = 0;
      routeList.Clear();
      routeIndex = 0;
      targetConnectCounter = 0;
    }

    /// <summary>
    /// Between decision ticks this returns true. A false result comes only from the direct-approach
    /// step, while route following always returns true.
    /// </summary>
    public bool Update()
    {
      counter++;
      if ( counter > RouteSearchInterval )
      {
        counter = 0;

        if ( routeSearchFlag )
        {
          // When the route ends, the flag is cleared, so the next tick goes back to the direct
          // approach.
          routeSearchFlag = RouteSearchUpdate();
          return true;
        }

        return TargetTraceUpdate();
      }
      return true;
    }

    private bool TargetTraceUpdate()
    {
      // A missing target ends the trace.
      if ( Character.IsNullOrDestroy( target ) ) { return false; }

      Vector3 nextPosition;
      Quaternion nextRotation;

      CharacterMotionStateType motionState = character.GetMotionState();

      // 対象との距離の判定.
      bool result = CharacterMoveCalculator.ApproachToTargetArea(
        out nextPosition, out nextRotation,
        ref motionState, target.Position, character.Position,
        stopLenght );

      if ( result )
      {
        // 接近.
        if ( IsConnectedOfTarget() == false && SetRouteSearch() )
        {
          return true;
        }

        character.InputNextStatus( nextPosition, nextRotation );
      }
      // The motion state is applied even when not approaching, so the motion chosen by the
      // calculator still takes effect.
      character.SetNextMotion( motionState );

      return result;
    }

    private bool RouteSearchUpdate()
    {
      //---ターゲットが見つかるまで.
      if ( Character.IsNullOrDestroy( target ) ) { return false; }

      // This local is separate from the field. The field is set from this method's return value in
      // Update.
      bool routeSearchFlag = false;
      if ( routeSearchMapID != mapManager.mapId )
      {
        // マップが変化した.
        routeSearchFlag = true;
      }

      if ( IsConnectedOfTarget() )
      {
        // ターゲットの位置と最も近い有効な経路を検出できる場合.
        targetConnectCounter++;
        // For example, on the sixth reachable check the route is abandoned and the counter
        // restarts.
        if ( targetConnectCounter == TargetConnectedCount )
        {
          routeSearchFlag = true;
          targetConnectCounter = 0;
        }
      }

      // Moving straight toward the target here hands control back to the direct approach.
      if ( routeSearchFlag )
      {
        character.SetNextPosition( target.Position );
        return false;
      }

      if ( character.IsArrivedNextPosition() )
      {
        // Every waypoint has been used.
        if ( routeIndex >= routeList.Count )
        {
          // 目的地到達.
          character.SetNextPosition( target.Position );
          return false;
        }

        return SetNextRoute();
      }

      return true;
    }

    private bool SetRouteSearch()
    {
      // Without loaded, ready waypoint data no route is tried, and the caller keeps stepping
      // directly.
      if ( wayPointManager.isLoad && wayPointManager.isReady )
      {
        // 経路探索.
        //---前に経路探索したマップIDと現在のマップIDが異なった時も時も改めて経路探索を実行する.
        routeSearchMapID = mapManager.mapId;

        routeList.Clear();
        routeIndex = 0;
        targetConnectCounter = 0;

        // Both endpoints are raised one unit, and GetRoute replaces routeList through the out
        // parameter.
        routeSearchFlag = wayPointManager.GetRoute( character.Position + Vector3.up, target.Position + Vector3.up, character.GetBodySizeAtScale(), out routeList );
        if ( routeSearchFlag )
        {
          // If the first waypoints are already reached this call may use up the list, and
          // RouteSearchUpdate then heads for the target.
          SetNextRoute();
          character.SetNextMotion( CharacterMotionStateType.Run );
          return true;
        }
      }

      return false;
    }

    private bool SetNextRoute()
    {
      if ( routeIndex >= routeList.Count )
      {
        return false;
      }

      character.SetNextPosition( routeList[ routeIndex ] );

      // The height difference is ignored, so the character only turns about the vertical axis.
      Vector3 forward = routeList[ routeIndex ] - character.Position;
      forward.y = 0.0f;
      character.SetNextRotation( Quaternion.LookRotation( forward ) );
      routeIndex++;

      // Waypoints already reached are skipped by recursion. routeIndex rises on each call, so the
      // recursion stops at the end of the list.
      if ( character.IsArrivedNextPosition() )
      {
        return SetNextRoute();
      }
      return true;
    }

    /// <summary>
    /// 指定された場所に到達できるか.
    /// </summary>
    private bool IsConnected( Vector3 from, Vector3 to, int mask )
    {
      return CharacterMoveCalculator.IsSphereCastConnected( from, to, character.GetBodySizeAtScale(), mask );
    }

    /// <summary>
    /// ターゲットに到達できるか.
    /// </summary>
    private bool IsConnectedOfTarget()
    {
      // Uses a sphere cast the size of the scaled body, with layer mask 1792.
      return IsConnected( character.Position, target.Position, 1792 );
    }

    /// <summary>
    /// 次のウェイポイントに到達できるか.
    /// </summary>
    /// <returns></returns>
    private bool IsConnectedOfWayPoint()
    {
      // routeIndex has already been advanced past the waypoint being walked to, so the last one
      // assigned is at routeIndex - 1.
      return IsConnected( character.Position, routeList[ routeIndex - 1 ], 1792 );
    }
  }
}
