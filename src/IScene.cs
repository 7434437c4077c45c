/*
 * A scene with an Update, an IsFinished query and a Destroy.
 */
namespace Briletro
{
	public interface IScene
	{
		void Destroy();

		void Update();

		bool IsFinished();
	}
}
