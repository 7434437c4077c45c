using System;
using System.Collections.Generic;
using System.Reflection;

namespace Briletro
{
	/// <summary>
	/// The field's side of the connection (FieldMain.netField). Each frame it takes the events the
	/// server sent, reads each by its class (the EventPacketBase whose GetEventCode names the code)
	/// and hands it to the OnRecv* handlers of the receivers: the screen the field's mode hosts, then
	/// each owner added with AddReceiver (network controllers, managers). A receiver's handler is a
	/// public method named OnRecv... that takes the event's class. Where a receiver has several for
	/// one class, the one named after the event's trade (OnRecvInventoryUpdateEventForHarvest for a
	/// harvest) is taken, else the one named after the class alone (OnRecvInventoryUpdateEvent).
	/// </summary>
	public partial class FieldNetwork
	{
		public EventPacketQueue receiveBuffer = new EventPacketQueue();

		private NetworkClient _networkClient;
		private List<object> _receivers = new List<object>();

		private static Dictionary<EventCode, Type> s_eventTypes;

		public FieldNetwork(NetworkClient networkClient)
		{
			_networkClient = networkClient;
		}

		public void AddReceiver(object receiver)
		{
			_receivers.Add(receiver);
		}

		public void RemoveReceiver(object receiver)
		{
			_receivers.Remove(receiver);
		}

		/// <summary>
		/// Receives what the connection holds and hands out every queued event; then sends the
		/// requests made meanwhile.
		/// </summary>
		public void Update(IScene modeScene)
		{
			PeerConnection peer = _networkClient != null ? _networkClient.peer : null;
			if (peer != null)
			{
				peer.ReceiveBuffer(receiveBuffer);
			}
			while (receiveBuffer.EventList.Count > 0)
			{
				SerializedEventBytes eventBytes = receiveBuffer.PopEvent();
				if (!Route(eventBytes))
				{
					Dispatch(eventBytes, modeScene);
				}
			}
			if (peer != null)
			{
				peer.FlushSendBuffer();
			}
		}

		/// <summary>
		/// Reads one event and hands it to the receivers; false if no class reads its code or no
		/// receiver has a handler for it.
		/// </summary>
		public bool Dispatch(SerializedEventBytes eventBytes, IScene modeScene)
		{
			EventPacketBase packet = Read(eventBytes);
			if (packet == null)
			{
				return false;
			}
			bool handled = false;
			if (modeScene != null)
			{
				handled |= HandTo(modeScene, packet);
			}
			foreach (object receiver in _receivers.ToArray())
			{
				handled |= HandTo(receiver, packet);
			}
			return handled;
		}

		/// <summary>
		/// The event read by its class, or null when no class reads its code.
		/// </summary>
		public static EventPacketBase Read(SerializedEventBytes eventBytes)
		{
			Type type;
			if (!GetEventTypes().TryGetValue(eventBytes.GetEventCode(), out type))
			{
				return null;
			}
			EventPacketBase packet = (EventPacketBase)Activator.CreateInstance(type);
			packet.Read(new NetworkReader(eventBytes.eventBytes, eventBytes.offset));
			return packet;
		}

		private static Dictionary<EventCode, Type> GetEventTypes()
		{
			if (s_eventTypes == null)
			{
				s_eventTypes = new Dictionary<EventCode, Type>();
				foreach (Type type in typeof(EventPacketBase).Assembly.GetTypes())
				{
					if (type.IsAbstract || !typeof(EventPacketBase).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
					{
						continue;
					}
					EventPacketBase packet = (EventPacketBase)Activator.CreateInstance(type);
					// Where two classes name one code, the first found reads it.
					if (!s_eventTypes.ContainsKey(packet.GetEventCode()))
					{
						s_eventTypes.Add(packet.GetEventCode(), type);
					}
				}
			}
			return s_eventTypes;
		}

		/// <summary>
		/// Calls the receiver's handler for the packet; false if it has none.
		/// </summary>
		public static bool HandTo(object receiver, EventPacketBase packet)
		{
			Type eventType = packet.GetType();
			List<MethodInfo> handlers = new List<MethodInfo>();
			foreach (MethodInfo method in receiver.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!method.Name.StartsWith("OnRecv"))
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType == eventType)
				{
					handlers.Add(method);
				}
			}
			if (handlers.Count == 0)
			{
				return false;
			}
			MethodInfo handler = handlers[0];
			if (handlers.Count > 1)
			{
				string name = "OnRecv" + eventType.Name;
				string reason = GetTradeReason(packet);
				handler = handlers.Find(m => reason != null && m.Name == name + "For" + reason);
				if (handler == null)
				{
					handler = handlers.Find(m => m.Name == name);
				}
				if (handler == null)
				{
					return false;
				}
			}
			handler.Invoke(receiver, new object[] { packet });
			return true;
		}

		/// <summary>
		/// The trade an event belongs to (its tradeType field), or null.
		/// </summary>
		private static string GetTradeReason(EventPacketBase packet)
		{
			FieldInfo field = packet.GetType().GetField("tradeType");
			if (field == null || field.FieldType != typeof(TradeType))
			{
				return null;
			}
			TradeType tradeType = (TradeType)field.GetValue(packet);
			return tradeType == TradeType.None ? null : tradeType.ToString();
		}
	}

	// ---- walking and presence (title helper) ----
	public partial class FieldNetwork
	{
		/// <summary>
		/// The bond invite events, drained by FieldNetworkBondInviteUpdater.
		/// </summary>
		public EventPacketQueue bondInviteReceiveBuffer = new EventPacketQueue();

		/// <summary>
		/// The queue of the field's NetworkControllerForWalk (entrants, leavings, moves, battle
		/// flags, field changes), which the field pops in order; null: those events are dispatched.
		/// </summary>
		public EventPacketQueue walkReceiveBuffer;

		/// <summary>
		/// Puts an event that has its own queue there; false for the others.
		/// </summary>
		private bool Route(SerializedEventBytes eventBytes)
		{
			switch (eventBytes.GetEventCode())
			{
			case EventCode.BondInvite:
			case EventCode.BondConfirm:
				bondInviteReceiveBuffer.Add(eventBytes);
				return true;
			case EventCode.FieldEntrant:
			case EventCode.FieldLeaving:
			case EventCode.Move:
			case EventCode.EntrantBattleChanged:
			case EventCode.AbleToEnterBattle:
			case EventCode.ReplaceField:
			case EventCode.ExitField:
				if (walkReceiveBuffer == null)
				{
					return false;
				}
				walkReceiveBuffer.Add(eventBytes);
				return true;
			}
			return false;
		}
	}
}
