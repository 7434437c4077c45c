/*
 * Plain data holder for one ride skill entry and its levels.
 */
namespace Briletro {

	public class UIRideSkillData {

		public int allIndex;
		public int level;
		public SkillData skillData;
		public int learningLevel;

		public UIRideSkillData() {
		}
	}

}
