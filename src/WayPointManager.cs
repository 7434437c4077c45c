/*
 * Loads a graph of 3D waypoints and plans a path for a body of a given size from a start point to
 * an end point. LoadFile requests a binary resource whose callback runs Load and LoadBinary, which
 * fill waypoints and set isReady. GetRoute snaps start and end to the nearest waypoints they can
 * reach by sphere cast. It then runs an A* search over the child links, using straight-line
 * distance to end as the estimate, and trims the resulting positions so the path starts and
 * finishes where direct movement is possible. isLoad marks a requested load, isReady one that has
 * been parsed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Briletro;

namespace Briletro
{
  public class WayPointManager
  {
    private WayPointManager.WayPoint[] waypoints;

    private IResource waypointResource;

    public bool isLoad;

    public bool isReady;

    public WayPointManager()
    {
    }

    /// <summary>
    /// Uses a sphere cast sized by bodySize with a fixed layer mask. The result decides which
    /// waypoints the start and end can use and which path points can be skipped.
    /// </summary>
    private bool IsConnected(Vector3 from, Vector3 to, float bodySize)
    {
      return CharacterMoveCalculator.IsSphereCastConnected(from, to, bodySize, 1792);
    }

    /// <summary>
    /// actualCost is the distance walked so far, measured from start for the first node, and
    /// expectCost adds the straight-line distance to end. Example: start (0,0,0), child (3,4,0) and
    /// end (3,10,0) give 5 walked and 5 + 6 = 11 expected. The list stays sorted by expectCost, and
    /// a node goes after existing nodes of equal cost, so ties leave in insertion order.
    /// </summary>
    private void OpenListInsert(ref List<WayPointManager.RouteNode> openList, WayPointManager.RouteNode parent, WayPointManager.WayPoint child, Vector3 start, Vector3 end)
    {
      bool inserted = false;
      float remainingDistance = Vector3.Distance(end, child.position);
      float actualCost = 0f;
      float stepDistance = 0f;
      if (parent != null)
      {
        actualCost = parent.actualCost;
        stepDistance = Vector3.Distance(parent.baseNode.position, child.position);
      }
      else
      {
        stepDistance = Vector3.Distance(start, child.position);
      }
      WayPointManager.RouteNode routeNode = new WayPointManager.RouteNode(child, parent, actualCost + stepDistance, actualCost + stepDistance + remainingDistance);
      int index = 0;
      int count = openList.Count;
      while (index < count)
      {
        if (routeNode.expectCost < openList[index].expectCost)
        {
          openList.Insert(index, routeNode);
          inserted = true;
          break;
        }
        else
        {
          index++;
        }
      }
      if (!inserted)
      {
        openList.Add(routeNode);
      }
    }

    private void ClearWayPointData()
    {
      if (this.waypoints != null)
      {
        for (int i = 0; i < this.waypoints.Length; i++)
        {
          this.waypoints[i].Finalization();
        }
      }
      this.isReady = false;
    }

    public void Finalization()
    {
      this.ClearWayPointData();
      this.waypoints = null;
      this.isLoad = false;
      ResourceManager.UnloadImmidiate(this.waypointResource);
      this.waypointResource = null;
    }

    public bool LoadFile(string fileName)
    {
      this.Finalization();
      if (string.IsNullOrEmpty(fileName))
      {
        return false;
      }
      string str = "system/waypoint/" + fileName + ".bin";
      this.waypointResource = ResourceManager.Load(str, (object param, UnityEngine.Object res, Result result) => {
        if (result.GetCode() == ResultCode.Success)
        {
          this.Load(res);
        }
      });
      this.isLoad = true;
      return true;
    }

    public bool Load(UnityEngine.Object res)
    {
      if (res == null)
      {
        this.Unload();
        return false;
      }
      TextAsset textAsset = res as TextAsset;
      return this.LoadBinary(textAsset.bytes);
    }

    /// <summary>
    /// Layout: an unread int, a version int that must be 1, a count, count positions, then for each
    /// waypoint a child count and its child indices. Positions are read in a first pass so that a
    /// child index can point to any waypoint, earlier or later.
    /// </summary>
    public bool LoadBinary(byte[] data)
    {
      ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(data);
      byteArrayInputStream.ReadInt();
      int version = byteArrayInputStream.ReadInt();
      if (version != 1)
      {
        this.Unload();
        return false;
      }
      int count = byteArrayInputStream.ReadInt();
      this.waypoints = new WayPointManager.WayPoint[count];
      for (int i = 0; i < count; i++)
      {
        WayPointManager.WayPoint wayPoint = new WayPointManager.WayPoint();
        wayPoint.index = i;
        byteArrayInputStream.ReadVector3(out wayPoint.position);
        this.waypoints[i] = wayPoint;
      }
      for (int j = 0; j < count; j++)
      {
        int childCount = byteArrayInputStream.ReadInt();
        WayPointManager.WayPoint wayPoint = this.waypoints[j];
        wayPoint.child = new WayPointManager.WayPoint[childCount];
        for (int k = 0; k < childCount; k++)
        {
          wayPoint.child[k] = this.waypoints[byteArrayInputStream.ReadInt()];
        }
      }
      this.isReady = true;
      return true;
    }

    public void Unload()
    {
      this.waypoints = new WayPointManager.WayPoint[0];
    }

    /// <summary>
    /// Uses the position of waypoint number index as the end point.
    /// </summary>
    public bool GetRoute(Vector3 start, int index, float bodySize, out List<Vector3> ret)
    {
      return this.GetRoute(start, this.waypoints[index].position, bodySize, out ret);
    }

    /// <summary>
    /// Fails if not ready, or if no waypoint can be reached from start or from end. Nodes are taken
    /// from the front of the sorted open list and a waypoint already expanded is skipped. The
    /// search ends on reaching the waypoint nearest the end.
    /// </summary>
    public bool GetRoute(Vector3 start, Vector3 end, float bodySize, out List<Vector3> ret)
    {
      ret = new List<Vector3>();
      if (!this.isReady)
      {
        return false;
      }
      List<WayPointManager.RouteNode> routeNodes = new List<WayPointManager.RouteNode>();
      List<WayPointManager.RouteNode> closedList = new List<WayPointManager.RouteNode>(this.waypoints.Length);
      WayPointManager.WayPoint wayPoint = null;
      float nearestStartDistance = float.MaxValue;
      int startIndex = -1;
      float nearestEndDistance = float.MaxValue;
      for (int i = 0; i < this.waypoints.Length; i++)
      {
        WayPointManager.WayPoint candidate = this.waypoints[i];
        if (this.IsConnected(start, candidate.position, bodySize))
        {
          float startDistance = Vector3.Distance(candidate.position, start);
          if (startDistance < nearestStartDistance)
          {
            startIndex = i;
            nearestStartDistance = startDistance;
          }
        }
        if (this.IsConnected(end, candidate.position, bodySize))
        {
          float endDistance = Vector3.Distance(candidate.position, end);
          if (endDistance < nearestEndDistance)
          {
            wayPoint = candidate;
            nearestEndDistance = endDistance;
          }
        }
      }
      if (wayPoint == null)
      {
        return false;
      }
      if (startIndex != -1)
      {
        this.OpenListInsert(ref routeNodes, null, this.waypoints[startIndex], start, end);
      }
      else
      {
        return false;
      }
      WayPointManager.RouteNode routeNode = null;
      while (routeNodes.Count > 0)
      {
        WayPointManager.RouteNode item = routeNodes[0];
        routeNodes.RemoveAt(0);
        if (wayPoint.index != item.baseNode.index)
        {
          bool closed = false;
          int index = 0;
          while (index < closedList.Count)
          {
            if (closedList[index].baseNode.index != item.baseNode.index)
            {
              index++;
            }
            else
            {
              closed = true;
              break;
            }
          }
          if (closed)
          {
            continue;
          }
          closedList.Add(item);
          for (int j = 0; j < item.baseNode.child.Length; j++)
          {
            this.OpenListInsert(ref routeNodes, item, item.baseNode.child[j], start, end);
          }
        }
        else
        {
          routeNode = item;
          break;
        }
      }
      if (routeNode != null)
      {
        // Walking parents from the goal and inserting at the front gives positions in travel
        // order, first waypoint first.
        for (WayPointManager.RouteNode i = routeNode; i != null; i = i.parentNode)
        {
          ret.Insert(0, i.baseNode.position);
        }
      }
      else
      {
        return false;
      }
      // If start reaches the second point directly, the first point is dropped. Otherwise, if
      // start reaches the midpoint of the first two, that midpoint replaces the first point.
      if (ret.Count >= 2)
      {
        if (this.IsConnected(start, ret[1], bodySize))
        {
          ret.RemoveAt(0);
        }
        else
        {
          Vector3 midpoint = (ret[0] + ret[1]) / 2f;
          if (this.IsConnected(start, midpoint, bodySize))
          {
            ret[0] = midpoint;
          }
        }
      }
      // Likewise, the last waypoint is dropped when end is reachable from the one before it.
      if (ret.Count >= 2 && this.IsConnected(end, ret[ret.Count - 2], bodySize))
      {
        ret.RemoveAt(ret.Count - 1);
      }
      // A lone waypoint farther from start than end is dropped: a waypoint 5 away against an end 4
      // away compares 25 with 16 and is removed, leaving only end.
      if (ret.Count == 1)
      {
        Vector3 vector3 = end - start;
        if ((ret[0] - start).sqrMagnitude > vector3.sqrMagnitude)
        {
          ret.RemoveAt(0);
        }
      }
      // The exact end position is always the final point, so a successful route has at least one
      // entry.
      ret.Add(end);
      return true;
    }

    private class WayPoint
    {
      public int index;

      public Vector3 position;

      public WayPointManager.WayPoint[] child;

      public WayPoint()
      {
        this.index = -1;
        this.position = Vector3.zero;
      }

      public WayPoint(int i, Vector3 p)
      {
        this.index = i;
        this.position = p;
      }

      public void Finalization()
      {
        this.child = null;
      }
    }

    private class RouteNode
    {
      public WayPointManager.WayPoint baseNode;

      public WayPointManager.RouteNode parentNode;

      public float actualCost;

      public float expectCost;

      public RouteNode(WayPointManager.WayPoint b, WayPointManager.RouteNode p, float ac, float ec)
      {
        this.baseNode = b;
        this.parentNode = p;
        this.actualCost = ac;
        this.expectCost = ec;
      }
    }
  }
}
