namespace Briletro
{
	/// <summary>
	/// The player's matching (FieldMain.matchingInfo): started when he steps into a matching
	/// trigger and given up when he steps out; the room the server reports (people, time left,
	/// host) until the result comes.
	/// </summary>
	public class MatchingInfo
	{
		private FieldContext _fieldContext;
		private bool _matching;
		private MatchingType _type;

		public int maxPeople;
		public int currentPeople;
		public int minPeople;
		public int remainingTime;
		public int hostCharacterId;
		public MatchingResponseCode result;

		public MatchingInfo(FieldContext fieldContext)
		{
			_fieldContext = fieldContext;
		}

		public bool IsMatching()
		{
			return _matching;
		}

		public void MatchingStart(MatchingType type)
		{
			_matching = true;
			_type = type;
			if (_fieldContext.sendBuffer != null)
			{
				_fieldContext.sendBuffer.SendMatchingStart(type);
			}
		}

		public void MatchingAbort()
		{
			_matching = false;
			if (_fieldContext.sendBuffer != null)
			{
				_fieldContext.sendBuffer.SendMatchingAbort(_type);
			}
		}

		public void OnRecvMatchingStartEvent(MatchingStartEvent packet)
		{
			_type = packet.type;
			maxPeople = packet.maxPeople;
			currentPeople = packet.currentPeople;
			minPeople = packet.minPeople;
			remainingTime = packet.remainingTime;
			hostCharacterId = packet.HostCharacterId;
		}

		public void OnRecvMatchingChangedEvent(MatchingChangedEvent packet)
		{
			maxPeople = packet.maxPeople;
			currentPeople = packet.currentPeople;
			minPeople = packet.minPeople;
			remainingTime = packet.remainingTime;
			hostCharacterId = packet.HostCharacterId;
		}

		/// <summary>
		/// The matching is over, whatever its result.
		/// </summary>
		public void OnRecvMatchingResultEvent(MatchingResultEvent packet)
		{
			result = packet.result;
			_matching = false;
		}
	}
}
