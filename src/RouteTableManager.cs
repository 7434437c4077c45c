/*
 * Loads a table of links between maps and finds the cheapest chain of maps from one map to
 * another. LoadFile requests a binary resource, and its callback passes the asset to Load, which
 * hands the bytes to LoadBinary. LoadBinary builds nodes, one RoutePoint per map with its outgoing
 * links. GetRoute runs a lowest-cost-first search over nodes, with RoutePointNode entries
 * recording how each map was reached, and returns map IDs from the destination back to the start.
 * GetRoute reads nodes directly, so it needs loading to have finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Briletro;

namespace Briletro
{
  public class RouteTableManager
  {
    private RoutePoint[] nodes;

    private IResource routeResource;

    public RouteTableManager()
    {
    }

    public void Finalization()
    {
      this.nodes = null;
      ResourceManager.UnloadImmidiate(this.routeResource);
      this.routeResource = null;
    }

    /// <summary>
    /// Clears any previous table first. Returns true once the request is made, not when the data is
    /// loaded, and a failed load leaves nodes null.
    /// </summary>
    public bool LoadFile(string fileName)
    {
      this.Finalization();
      if (string.IsNullOrEmpty(fileName))
      {
        return false;
      }
      string str = "system/route/" + fileName + ".bin";
      this.routeResource = ResourceManager.Load(str, (object param, UnityEngine.Object res, Result result) => {
        if (result.GetCode() == ResultCode.Success)
        {
          this.Load(res);
        }
      });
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
    /// Layout: an unread int, a version int that must be 1, an entry count, then for each entry a
    /// map ID int, a type byte, a cost byte and a target int. A new RoutePoint starts whenever the
    /// map ID differs from the previous entry's, so a map's entries must be consecutive. Entries
    /// for maps 5, 5, 7 give two points, with two links and one link.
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
      List<RoutePoint> routePoints = new List<RoutePoint>();
      RoutePoint routePoint = null;
      int currentMapId = 0;
      List<RouteParameter> routeParameters = new List<RouteParameter>();
      for (int i = 0; i < count; i++)
      {
        int mapId = byteArrayInputStream.ReadInt();
        if (currentMapId != mapId)
        {
          currentMapId = mapId;
          if (routePoint != null)
          {
            routePoint.next = routeParameters.ToArray();
            routeParameters.Clear();
          }
          routePoint = new RoutePoint();
          routePoints.Add(routePoint);
          routePoint.mapID = mapId;
        }
        RouteParameter routeParameter = new RouteParameter();
        routeParameter.type = (RouteParameter.ProcessType)byteArrayInputStream.ReadByte();
        routeParameter.cost = byteArrayInputStream.ReadByte();
        routeParameter.nextWaypointID = byteArrayInputStream.ReadInt();
        routeParameters.Add(routeParameter);
      }
      if (routePoint != null)
      {
        // The last point's links are attached here, because the loop only closes a point when the
        // next map begins.
        routePoint.next = routeParameters.ToArray();
        this.nodes = routePoints.ToArray();
        RoutePoint[] routePointArray = this.nodes;
        // Converts each link's nextWaypointID from a map ID to that map's position in nodes, which
        // is how AddOpenList indexes nodes.
        for (int j = 0; j < routePointArray.Length; j++)
        {
          RouteParameter[] routeParameterArray = routePointArray[j].next;
          for (int k = 0; k < routeParameterArray.Length; k++)
          {
            RouteParameter link = routeParameterArray[k];
            link.nextWaypointID = this.GetNodeIndex(link.nextWaypointID);
          }
        }
      }
      else
      {
        this.nodes = new RoutePoint[0];
      }
      return true;
    }

    public void Unload()
    {
      this.nodes = new RoutePoint[0];
    }

    /// <summary>
    /// Returns false if beginMapID is not in the table or endMapID cannot be reached. The result
    /// runs from end to begin: links 10 to 20 to 30, searched from 10 to 30, give 30, 20, 10.
    /// </summary>
    public bool GetRoute(int beginMapID, int endMapID, out List<int> ret)
    {
      ret = new List<int>();
      if (beginMapID == endMapID)
      {
        ret.Add(endMapID);
        return true;
      }
      List<RouteTableManager.RoutePointNode> routePointNodes = new List<RouteTableManager.RoutePointNode>();
      List<RouteTableManager.RoutePointNode> closedList = new List<RouteTableManager.RoutePointNode>(this.nodes.Length);
      int nodeIndex = this.GetNodeIndex(beginMapID);
      if (nodeIndex == -1)
      {
        return false;
      }
      RouteTableManager.RoutePointNode routePointNode = new RouteTableManager.RoutePointNode();
      routePointNode.basePoint = this.nodes[nodeIndex];
      routePointNode.parentNode = null;
      routePointNode.totalCost = 0;
      this.AddOpenList(routePointNode, routePointNodes);
      RouteTableManager.RoutePointNode openedListNode = null;
      while (routePointNodes.Count > 0)
      {
        RouteTableManager.RoutePointNode currentNode = this.GetOpenedListNode(routePointNodes);
        // The goal is tested when an entry is taken from the open list, not when it is added, so
        // the cheapest entry for the end map wins.
        if (currentNode.basePoint.mapID == endMapID)
        {
          openedListNode = currentNode;
          break;
        }
        bool closed = false;
        int index = 0;
        while (index < closedList.Count)
        {
          if (!closedList[index].basePoint.Equals(currentNode.basePoint))
          {
            index++;
          }
          else
          {
            closed = true;
            break;
          }
        }
        // A map already expanded is skipped; without this, cycles in the table would refill the
        // open list forever.
        if (closed)
        {
          continue;
        }
        closedList.Add(currentNode);
        this.AddOpenList(currentNode, routePointNodes);
      }
      if (openedListNode == null)
      {
        return false;
      }
      for (RouteTableManager.RoutePointNode i = openedListNode; i != null; i = i.parentNode)
      {
        ret.Add(i.basePoint.mapID);
      }
      return true;
    }

    private void AddOpenList(RouteTableManager.RoutePointNode node, List<RouteTableManager.RoutePointNode> openList)
    {
      for (int i = 0; i < node.basePoint.next.Length; i++)
      {
        RouteTableManager.RoutePointNode routePointNode = new RouteTableManager.RoutePointNode();
        routePointNode.basePoint = this.nodes[node.basePoint.next[i].nextWaypointID];
        routePointNode.parentNode = node;
        // Costs add up along the chain: a link of 5 followed by one of 3 gives 8.
        routePointNode.totalCost = node.totalCost + node.basePoint.next[i].cost;
        openList.Add(routePointNode);
      }
    }

    /// <summary>
    /// Removes and returns the entry with the strictly lowest cost; among equal costs, the earliest
    /// added wins.
    /// </summary>
    private RouteTableManager.RoutePointNode GetOpenedListNode(List<RouteTableManager.RoutePointNode> openList)
    {
      RouteTableManager.RoutePointNode routePointNode = null;
      int lowestCost = int.MaxValue;
      for (int i = 0; i < openList.Count; i++)
      {
        if (openList[i].totalCost < lowestCost)
        {
          routePointNode = openList[i];
          lowestCost = openList[i].totalCost;
        }
      }
      openList.Remove(routePointNode);
      return routePointNode;
    }

    private int GetNodeIndex(int beginMapID)
    {
      for (int i = 0; i < this.nodes.Length; i++)
      {
        if (this.nodes[i].mapID == beginMapID)
        {
          return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// An entry of the route search: the map, the entry it was reached from, and the cost so far.
    /// </summary>
    private class RoutePointNode
    {
      public RoutePoint basePoint;

      public RouteTableManager.RoutePointNode parentNode;

      public int totalCost;
    }
  }
}
