using System;
using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	public class SkillTests
	{
		[Fact]
		public void LearningIsOnceLevelUpIsInPlaceAndTheDeckComesFromItsPacket()
		{
			var status = new StatusSkill();
			status.FromPacket(new[] { new HaveSkillPacket { skillId = 7, skillLevel = 2 } });
			Assert.Equal(LearnSkillResult.Success, status.LearnSkillId(9));
			Assert.Equal(LearnSkillResult.CompletedSkill, status.LearnSkillId(7, 5));
			Assert.Equal(2, status.GetSkill(7).level);
			Assert.True(status.SkillLevelUp(7, 1));
			Assert.Equal(3, status.GetSkill(7).level);
			Assert.False(status.SkillLevelUp(8, 1));

			var buffer = new ByteBuffer(4);
			new NetworkWriter(buffer).WriteParameterPacket(new SkillDeckPacket { name = "デッキ1", autoSkillId = 9, skillIds = new[] { 7, 9, 0 } });
			var bytes = new byte[buffer.GetPosition()];
			Array.Copy(buffer.GetBuffer(), bytes, bytes.Length);
			var deck = new SkillDeck();
			deck.FromPacket(new NetworkReader(bytes).ReadParameterPacket<SkillDeckPacket>());
			Assert.Equal("デッキ1", deck.deckName);
			Assert.Equal(9, deck.autoSkillId);
			Assert.Equal(new[] { 7, 9, 0 }, deck.skillIds);
		}
	}
}
