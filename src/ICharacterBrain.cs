/*
 * Character logic driven by a single Update that is given the elapsed time as a float.
 */
namespace Briletro
{
	public interface ICharacterBrain
	{
		void Update(float deltaTime);
	}
}
